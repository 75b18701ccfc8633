/*
 * Spawns pooled scenery while the hero is moving. Three seconds after Start it subscribes to
 * PersonageHero.Go, starts a scream loop, and begins spawning a random trash obstacle every 5
 * seconds and a massovka_prefs character every 3 seconds. PersonageHero.Stop and Go toggle
 * isMooved, which gates both spawners. PlaygroundController.BossTime ends everything.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.ADS;

public class StoneObsticleController : MonoBehaviour
{
    public Transform box_3D_pos;
    public Transform[] massovkaObj_pos;
    public Transform parent;

    private bool isMooved;

    private GameObject current3DBox;
    private GameObject massovkaObj;

    string[] obstacles_3D = { "Trash1", "Trash2", "Trash3" };
    string[] massovka_prefs = { "Pers1_d1", "Pers2_d1", "Pers3_d1", "Pers4_d1", "Pers5_d1" };

    int lastPersIndex;
    int randIndex;

    void Start()
    {
        isMooved = true;
        AnalyticsManager.LogEvent("Playground_Water", "Start");
        // Go is subscribed only after this scaled-time delay, while Stop is subscribed in
        // OnEnable.
        DOVirtual.DelayedCall(3, () => {
            PersonageHero.Go += Go;
            StartCoroutine("MonsterScream");
            InvokeRepeating("GenerateLet", 0f, 5f);
            InvokeRepeating("GeneratePers", 0f, 3f);
        }, false);

        OBTAVEL.Audio.AudioControllerBase.PlayMusic("wt_rain_loop", 1f, true);
    }

    IEnumerator MonsterScream()
    {
        // The int Random.Range(2, 4) gives 2 or 3 seconds. The repeat rate is a third of the level
        // time, for example 90 gives a scream every 30.
        yield return new WaitForSeconds(Random.Range(2, 4));
        float repeatRate = PlaygroundController.Instance.timeforlevel / 3;
        while (true)
        {
            OBTAVEL.Audio.AudioControllerBase.Play("big monster7").SetVolume(1).SetGroup(StreamGroup.FX).Start();
            yield return new WaitForSeconds(repeatRate);
        }
    }

    private void OnEnable()
    {
        PersonageHero.Stop += Stop;
        PlaygroundController.BossTime += BreakAllInvoke;
    }

    private void OnDisable()
    {
        PersonageHero.Go -= Go;
        PersonageHero.Stop -= Stop;
        PlaygroundController.BossTime -= BreakAllInvoke;
    }

    #region StopHeroCallBackMethods

    private void Stop()
    {
        isMooved = false;
    }

    private void Go()
    {
        isMooved = true;
    }

    #endregion

    #region GeneratedLet

    private void GenerateLet()
    {
        if (isMooved)
        {
            GenerateBox3D();
        }
    }

    private void GeneratePers()
    {
        if (isMooved)
        {
            GenerateMassovkaObj();
        }
    }

    #endregion

    #region Generate Box3D

    private void GenerateBox3D()
    {
        int randPref = Random.Range(0, obstacles_3D.Length);
        current3DBox = PoolManager.GetObject(obstacles_3D[randPref], box_3D_pos.position);
        current3DBox.transform.SetParent(parent.transform);
        // After parenting, local z is forced to -2 while local x and y keep the spawn position.
        current3DBox.transform.localPosition = new Vector3(current3DBox.transform.localPosition.x, current3DBox.transform.localPosition.y, -2);
    }

    #endregion

    #region GenratePers


    private void GenerateMassovkaObj()
    {
        // Rerolls until the index differs from the previous one, so the same character never
        // spawns twice in a row. Both fields start at 0, so index 0 can't be first.
        while (lastPersIndex == randIndex)
        {
            randIndex = Random.Range(0, massovka_prefs.Length);
        }
        lastPersIndex = randIndex;
        int randPos = Random.Range(0, massovkaObj_pos.Length);
        massovkaObj = PoolManager.GetObject(massovka_prefs[randIndex], massovkaObj_pos[randPos].position);
        massovkaObj.transform.SetParent(parent.transform);

        // Spawn point 0 uses z 0 and SetInBack; every other point uses z -8 and SetInFront.
        if (randPos == 0)
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[randPos].position.x, massovkaObj_pos[randPos].position.y, 0);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInBack();
        }
        else
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[randPos].position.x, massovkaObj_pos[randPos].position.y, -8);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInFront();
        }
    }

    #endregion

    private void BreakAllInvoke() {
        AnalyticsManager.LogEvent("Playground_Water", "Finish");

        // With isMooved false, the spawners stay idle even if the delayed start runs after this,
        // unless a Go event sets it back.
        isMooved = false;
        
        StopCoroutine("MonsterScream");
        CancelInvoke();
    }

}
