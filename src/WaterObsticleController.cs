/*
 * Drives the water playground level, with rain music from the start. Three seconds after start it
 * subscribes to PersonageHero.Go, starts a repeating monster roar, and spawns a pooled obstacle
 * every 5 seconds and a pooled pedestrian every 3. PersonageHero.Stop and Go toggle isMooved,
 * which both spawners check, so nothing spawns while the hero stands still.
 * PlaygroundController.BossTime ends the level: it logs Finish and cancels the roar and all
 * repeating spawns.
 */
using OBTAVEL;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL.Audio;
using DG.Tweening;

public class WaterObsticleController : MonoBehaviour {

    public Transform box_3D_pos;
    public Transform[] massovkaObj_pos;
    public Transform kran_pos;
    public Transform luk_pos;
    public Transform parent;
    public Transform parent2;

    private bool isMooved;
    private GameObject current3DBox;
    private GameObject massovkaObj;
    private GameObject lukObj;
    private GameObject kranObj;
    private int lastPersIndex;
    private int randPersIndex;
    private int lastObstIndex;
    private int randObstIndex;
    /// <summary>
    /// Pool keys for the three box obstacles; GenerateBox3D picks one at random and repeats are
    /// allowed.
    /// </summary>
    private string[] obstacles_3D = { "Trash1", "Trash2", "Trash3" };
    private string[] massovka_prefs = { "Pers1_d2", "Pers2_d2", "Pers3_d2", "Pers4_d2", "Pers5_d2", "Pers6_d1" };

    void Start () {
        isMooved = true;
        OBTAVEL.AnalyticsManager.LogEvent("Playground_Water", "Start");

        DOVirtual.DelayedCall(3, delegate ()
        {
            PersonageHero.Go += Go;
            StartCoroutine("MonsterScream");
            InvokeRepeating("GenerateLet", 0, 5);
            InvokeRepeating("GeneratePers", 0, 3);
        });

        AudioControllerBase.PlayMusic("wt_rain_loop", 1);
    }

    IEnumerator MonsterScream()
    {
        // The int overload of Random.Range excludes its maximum, so the first roar waits 2 or 3
        // seconds.
        yield return new WaitForSeconds(Random.Range(2, 4));

        // After that, the roar repeats every third of timeforlevel.
        var repeatRate = PlaygroundController.Instance.timeforlevel / 3;
        while (true)
        {
            AudioControllerBase.Play("big monster7").SetVolume(1).SetGroup(StreamGroup.FX).Start();
            yield return new WaitForSeconds(repeatRate);
        }
    }

    void OnEnable ()
    {
        PersonageHero.Stop += Stop;
        PlaygroundController.BossTime += BreakAllInvoke;
    }

    void OnDisable ()
    {
        PersonageHero.Go -= Go;
        PersonageHero.Stop -= Stop;
        PlaygroundController.BossTime -= BreakAllInvoke;
    }

    void Stop()
    {
        isMooved = false;
    }

    void Go()
    {
        isMooved = true;
    }

    void GenerateLet()
    {
        if (isMooved)
        {
            // Both indexes start at 0, so the loop rerolls at least once. It keeps rerolling until
            // the pick differs from the last one; after 1, only 0 or 2 can follow, so no obstacle
            // type repeats back to back.
            while (lastObstIndex == randObstIndex)
            {
                randObstIndex = Random.Range(0, 3);
            }

            lastObstIndex = randObstIndex;

            switch (randObstIndex)
            {
                case 0: GenerateBox3D(); break;
                case 1: GenerateKran(); break;
                case 2: GenerateLuk(); break;
            }
        }
    }

    void GeneratePers()
    {
        if(isMooved)
            GenerateMassovkaObj();
    }

    void GenerateBox3D()
    {
        var index = Random.Range(0, obstacles_3D.Length);

        current3DBox = PoolManager.GetObject(obstacles_3D[index], box_3D_pos.position);
        current3DBox.transform.SetParent(parent.transform);
        // Depths differ per type inside their parents: -2 for boxes, -7 for Kran and -10 for Luk.
        // This keeps the types on separate depth layers.
        current3DBox.transform.localPosition = new Vector3(current3DBox.transform.localPosition.x, current3DBox.transform.localPosition.y, -2);
    }

    void GenerateLuk()
    {
        lukObj = PoolManager.GetObject("Luk", luk_pos.position);
        lukObj.transform.SetParent(parent2.transform);
        lukObj.transform.localPosition = new Vector3(lukObj.transform.localPosition.x, lukObj.transform.localPosition.y, -10);
    }

    void GenerateKran()
    {
        kranObj = PoolManager.GetObject("Kran", kran_pos.position);
        kranObj.transform.SetParent(parent2.transform);
        kranObj.transform.localPosition = new Vector3(kranObj.transform.localPosition.x, kranObj.transform.localPosition.y, -7);
    }

    void GenerateMassovkaObj()
    {  
        while (lastPersIndex == randPersIndex)
        {
            randPersIndex = Random.Range(0, massovka_prefs.Length);
        }
        lastPersIndex = randPersIndex;

        var index = Random.Range(0, massovkaObj_pos.Length);

        massovkaObj = PoolManager.GetObject(massovka_prefs[randPersIndex], massovkaObj_pos[index].position);
        massovkaObj.transform.SetParent(parent.transform);

        // Spawn point 0 puts the pedestrian at world z 0 with SetInBack, and any other point uses
        // z -8 with SetInFront. Unlike the obstacles, world rather than local position is set
        // after parenting.
        if (index == 0)
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[index].position.x, massovkaObj_pos[index].position.y, 0);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInBack();
        }
        else
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[index].position.x, massovkaObj_pos[index].position.y, -8);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInFront();
        }
    }

    void BreakAllInvoke()
    {
        OBTAVEL.AnalyticsManager.LogEvent("Playground_Water", "Finish");

        isMooved = false;
        // Stopping by name works because the coroutine was started by name; CancelInvoke ends both
        // InvokeRepeating spawners.
        StopCoroutine("MonsterScream");
        CancelInvoke();
    }
}
