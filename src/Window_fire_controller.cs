/*
 * Makes this object catch fire when a Sosulka-tagged collider enters it, and puts the fire out
 * when the player taps it. A pointing-hand hint appears after five idle seconds. The inherited
 * frozen flag marks the burning state. PlaygroundController.BossTime clears everything when time
 * runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL.Audio;
using OBTAVEL;

public class Window_fire_controller : APersMassovkaPlayground {

    public GameObject handPrefab;
    public GameObject explosion;
    public ParticleSystem fire;

    GameObject hand;
    int timer = 0;

    WaitForSeconds waiter = new WaitForSeconds(1f);

    public override void OnEnable(){
        base.OnEnable();
        EasyTouch.On_TouchStart += OnFingerDown;
        PlaygroundController.BossTime += OnTimeFinished;
    }

    public override void OnDisable(){
        base.OnDisable();
        EasyTouch.On_TouchStart -= OnFingerDown;
        PlaygroundController.BossTime -= OnTimeFinished;
    }

    void CreateHand()
    {
        // countHintHand lives on the shared game controller, so only one hint hand exists at a
        // time across all instances.
        if (C_Game_Controller.Instance.countHintHand == 0)
        {
            hand = Instantiate(handPrefab);
            hand.transform.position = gameObject.transform.position;
            hand.transform.SetParent(gameObject.transform);
            hand.transform.localPosition = new Vector3(-5, 5, 0);
            C_Game_Controller.Instance.countHintHand++;
        }
    }

    void DestroyHand()
    {
        // Resets the shared count, so any burning instance can show the next hint.
        C_Game_Controller.Instance.countHintHand = 0;
        timer = 0;
        Destroy(hand);
    }

    IEnumerator StartHand()
    {
        while (true)
        {
            // Counts a second only while no hint is shown anywhere. After 5 such seconds of a
            // tap-free burn, the loop exits and creates the hand.
            if (C_Game_Controller.Instance.countHintHand == 0)
            {
                yield return waiter;
                timer++;

                if (timer >= 5)
                    break;
            
            }
            else
            {
                yield return waiter;
            }
        }

        timer = 0;
        CreateHand();
    }
        
        public void OnFingerDown(Gesture gesture){
        
        if (gesture.pickedObject == gameObject && frozen){
            PlayStar();
            // Stopping by name only works because OnTriggerEnter started the coroutine by name.
            StopCoroutine("StartHand");
            DestroyHand();
            PostEventShotIn();
            frozen = false;
            fire.Stop();
        }
    }

    void OnTriggerEnter(Collider other){
        
        if(other.gameObject.tag.Equals("Sosulka") && !frozen){
            AudioControllerBase.Play("mt_boom_small").SetGroup(StreamGroup.FX).Start();
            StartCoroutine("StartHand");
            explosion.SetActive(true);
            frozen = true;
            other.gameObject.SetActive(false);
            fire.Play();
        }
    }

    void OnTimeFinished(){
        StopAllCoroutines();
        DestroyHand();
        frozen = false;
        fire.Stop();
    }
}
