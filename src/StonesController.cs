/*
 * Runs a level that spawns falling meteors and 3D obstacles on a timer and plays explosions where
 * meteors crash. Two seconds after Start it begins a repeating monster sound and calls GenerateLet
 * every three seconds, which picks a value from 0 to 6 that differs from the last one: 0 takes an
 * obstacle from the pool, and any other value spawns a meteor. Meteor crash events place the next
 * explosion from a fixed round-robin pool and can add a crater. Hero Stop and Go events pause and
 * resume spawning, and the boss-time event ends the sound and spawning for good.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class StonesController : MonoBehaviour
{
    public GameObject[] ExplosionPool;
    private int ExplodeIndex;
    public GameObject CraterPrefab;
    public GameObject MeteorPrefab;
    public GameObject MeteorPrefab2;
    public Transform parent;
    public Transform GroundPos;
    public Transform MeteorSpawnPosition;
    public Transform box_3D_pos;
    private float SpawnDistance = 1f;
    private float SpawnBigDistance = 5f;
    public int lastRandomValue;
    public int randomValue;
    private float CurrentDistance;
    private float CurrentBigDistance;
    private bool isMooved = true;
    private GameObject current3DBox;
    
    /// <summary>
    /// Pool keys for GenerateBox3D; each one is passed to PoolManager.GetObject.
    /// </summary>
    private string[] obstacles_3D = {"box3D", "barrel3D", "trash3D", "wood_barrel3D", "gray_box3D"};

    void Start()
    {
        AnalyticsManager.LogEvent("Playground_Stone", "Start level");

        DOVirtual.DelayedCall(2f, () =>
        {
            StartCoroutine("MonsterScream");
            // The first call runs at once, then every 3 seconds until Finish calls CancelInvoke.
            InvokeRepeating("GenerateLet", 0f, 3f);
            
        });
    }

    private IEnumerator MonsterScream()
    {
        // The integer overload of Random.Range excludes its upper bound, so the first scream waits
        // 2 or 3 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
        float repeatRate = PlaygroundController.Instance.timeforlevel / 3;
        
        while (true)

        {
            AudioControllerBase.Play("big monster3").SetVolume(1f).SetGroup(StreamGroup.FX).Start();
            yield return new WaitForSeconds(repeatRate);
        }
    }

    void OnEnable()
    {
        Metor.Crash += MeteorCrash;
        PersonageHero.Go += Go;
        PersonageHero.Stop += Stop;
        PlaygroundController.BossTime += Finish;
    }
    
    void Stop()
    {
        isMooved = false;
    }
    
    void Go()
    {
        isMooved = true;
    }

    void Finish ()
    {
        AnalyticsManager.LogEvent("Playground_Stone", "Finish level");
        
        isMooved = false;
        // Stopping by name works only because the coroutine was started by the same string name.
        StopCoroutine("MonsterScream");
        CancelInvoke();
    }
    
    void OnDisable()
    {
        Metor.Crash -= MeteorCrash;
        PersonageHero.Go -= Go;
        PersonageHero.Stop -= Stop;
        PlaygroundController.BossTime -= Finish;
    }

    private void SpawnMeteor()
    {
        Vector3 pos = MeteorSpawnPosition.position;
        GameObject newMeteor;
        Metor meteor;
        float scale;
        // Value 3 picks the second prefab; 1, 2, 4, 5 and 6 pick the first.
        if (randomValue == 3)
        {
            newMeteor = Instantiate(MeteorPrefab2);
            meteor = newMeteor.GetComponent<Metor>();

            // The integer Range gives an offset of -4 to 0 inclusive, so meteors spawn at or left
            // of the spawn point.
            pos.x += UnityEngine.Random.Range(-4, 1);
            CurrentBigDistance = 0;
            scale = 1f;
        }
        else
        {
            newMeteor = Instantiate(MeteorPrefab);
            meteor = newMeteor.GetComponent<Metor>();

            pos.x += UnityEngine.Random.Range(-4, 1);
            scale = 1f;
        }
        newMeteor.transform.position = pos;
        newMeteor.transform.parent = parent;
        meteor.Init(MeteorSpawnPosition.position.y, GroundPos.position.y, scale);
        meteor.Fall();
        AudioController.PlaySound("mt_fly");
    }

    private void MeteorCrash(Transform meteor, float scale, bool crater = false)
    {
        // Turning the entry off before turning it back on re-enables an explosion that is still
        // active, so its enable-time behaviour runs again at the new spot.
        ExplosionPool[ExplodeIndex].SetActive(false);
        ExplosionPool[ExplodeIndex].transform.parent = meteor.parent;
        ExplosionPool[ExplodeIndex].transform.position = meteor.position;
        ExplosionPool[ExplodeIndex].transform.localScale = Vector3.one * scale;
        ExplosionPool[ExplodeIndex].SetActive(true);
        ExplodeIndex++;
        // With a pool of 3 the index goes 0, 1, 2, 0, so the fourth crash reuses the first
        // explosion.
        if (ExplodeIndex >= ExplosionPool.Length)
        {
            ExplodeIndex = 0;
        }
        if (crater)
        {
            GameObject newCrater = Instantiate(CraterPrefab);
            newCrater.GetComponent<Krater>().Appear(meteor, GroundPos.position.y);
        }
    }
    
    void GenerateBox3D()
    {
        var rand = UnityEngine.Random.Range(0, obstacles_3D.Length);
        current3DBox = PoolManager.GetObject(obstacles_3D[rand], box_3D_pos.position);
        current3DBox.transform.parent = parent.transform;
        // Keeps the pooled object's local x and y but forces local z to 4.
        current3DBox.transform.localPosition = new Vector3(current3DBox.transform.localPosition.x,
            current3DBox.transform.localPosition.y, 4f);

    }
    
    void GenerateLet()
    {
	    	if (isMooved)
            {
                // Redraws until the value differs from the previous one. Both start at 0, so the
                // first call always redraws and cannot pick an obstacle on the first try.
                while(lastRandomValue == randomValue){
    	    		randomValue = UnityEngine.Random.Range(0, 7);
    	    	}
                if (randomValue == 0)
                {
                    GenerateBox3D();
                    
                }
                else
                {
                    if (lastRandomValue == 0)
                    {
                        lastRandomValue = 2;
                    }
                    SpawnMeteor();
              
                }

                lastRandomValue = randomValue;
            }
    }

    private void Update()
    {
      
       
    }
}
