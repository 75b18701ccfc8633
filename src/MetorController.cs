/*
 * Runs the meteor playground level. Two seconds after start it begins a repeating monster roar
 * and, every 3 seconds, both a spawn attempt (a 3D trash obstacle or a falling Metor) and a crowd
 * character. It listens to Metor.Crash to place a scaled pooled explosion and, for crater crashes,
 * a crater. It listens to PersonageHero Go and Stop to pause obstacle spawning while the hero
 * stands. PlaygroundController.BossTime ends the level, stopping the roar and both repeating
 * spawns. Each subscription made in OnEnable is removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using OBTAVEL;

public class MetorController : MonoBehaviour
{
    public GameObject CraterPrefab;
    public GameObject MeteorPrefab;
    public Transform parent; // Объект для позиционирования в UI
    public Transform GroundPos; // Конечная позиция метеорита
    public Transform MeteorSpawnPosition; // Стартовая позиция метеорита
    public Transform box_3D_pos;

    int lastRandomValue;
    int randomValue;
    int lastPersIndex;
    int randIndex;
    float CurrentDistance;
    float CurrentBigDistance;

    public Transform[] massovkaObj_pos;

    GameObject current3DBox;
    GameObject massovkaObj;
    GameObject explosion;   

    float SpawnDistance = 1f;
    float SpawnBigDistance = 5f;
    bool isMooved = true;

    string[] obstacles_3D = new string[] { "Trash1", "Trash2", "Trash3" };
    string[] massovka_prefs = new string[]{"Pers1", "Pers2", "Pers3", "Pers4", "Pers5", "Pers6"};

    // Use this for initialization
    void Start()
    {
        isMooved = true;
        OBTAVEL.AnalyticsManager.LogEvent("Playground_Meteor", "Start");
        // The roar and both spawn timers begin only after this 2-second delay.
        DOVirtual.DelayedCall(2f, () =>
        {
            StartCoroutine("MonsterScream");
            InvokeRepeating("GenerateLet", 0, 3);
            InvokeRepeating("GeneratePers", 0, 3);
        });
    }

    IEnumerator MonsterScream()
    {
        // Integer Random.Range(2, 4) gives a first wait of 2 or 3 seconds.
        yield return new WaitForSeconds(Random.Range(2, 4));
        // The period is read once, as a third of the level time: a level time of 90 gives a roar
        // every 30 s.
        float repeatRate = PlaygroundController.Instance.timeforlevel / 3;
        while (true)
        {
            AudioController.Play("big monster3").SetVolume(1f).SetGroup(StreamGroup.FX).Start();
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
    void Finish()
    {
        OBTAVEL.AnalyticsManager.LogEvent("Playground_Meteor", "Finish");
        isMooved = false;
        this.StopCoroutine("MonsterScream");
        // With no arguments, this stops both GenerateLet and GeneratePers.
        CancelInvoke();
    }

    void OnDisable()
    {
        Metor.Crash -= MeteorCrash;
        PersonageHero.Go -= Go;
        PersonageHero.Stop -= Stop;
        PlaygroundController.BossTime -= Finish;
    }

    void SpawnMeteor()
    {
        GameObject newMeteor = Instantiate(MeteorPrefab);
        Vector3 SpawnPos = MeteorSpawnPosition.position;
        Metor meteor = newMeteor.GetComponent<Metor>();        
        float scale;
        // Values 3, 4 and 5 make a big meteor at the spawn point's exact x with scale 1.5, which
        // crosses Metor's crater threshold of 1. Other values shift x by -4 to 0 (the integer
        // range excludes 1) with scale 1.
        if (randomValue == 3 | randomValue == 4 | randomValue == 5)
            {
            CurrentBigDistance = 0;
            scale = 1.5f;
            } 
            else
            {
                SpawnPos.x += Random.Range(-4, 1);
                scale = 1;
            }
            //Задание позиции и внуренних параметров метеорита
            newMeteor.transform.position = SpawnPos;
            newMeteor.transform.parent = parent;
            // Init gets the start and ground heights plus the scale, then Fall releases the
            // meteor.
            meteor.Init(MeteorSpawnPosition.position.y, GroundPos.position.y, scale);
            meteor.Fall();    
            OBTAVEL.AudioController.PlaySound("mt_fly", StreamGroup.FX);       
    }

    void MeteorCrash(Transform meteor, float scale, bool crater = false)
    {        
        explosion = PoolManager.GetObject("meteor_explosion", meteor.position);
        // The explosion is parented next to the meteor and sized by its scale, so big meteors give
        // a 1.5× blast.
        explosion.transform.parent = meteor.parent;
        explosion.transform.position = meteor.position;
        explosion.transform.localScale = Vector3.one * scale;
        if (crater)
        {
            GameObject newKrater = Instantiate(CraterPrefab);
            Krater krater = newKrater.GetComponent<Krater>();
            krater.Appear(meteor, GroundPos.position.y);
        }       
    }

    void GenerateBox3D()
    {
        int index = Random.Range(0, obstacles_3D.Length);
        current3DBox = PoolManager.GetObject(obstacles_3D[index], box_3D_pos.position);
        current3DBox.transform.parent = parent.transform;
        current3DBox.transform.localPosition = new Vector3(current3DBox.transform.localPosition.x, current3DBox.transform.localPosition.y,-2);
    }

    void GenerateMassovkaObj ()
    {      
        // Both indexes start at 0, so the first character is never Pers1, and no character appears
        // twice in a row.
        while (lastPersIndex == randIndex)
        {
            randIndex = UnityEngine.Random.Range(0, massovka_prefs.Length);
        }

        lastPersIndex = randIndex;

        int pos = Random.Range(0, massovkaObj_pos.Length);

        massovkaObj = PoolManager.GetObject(massovka_prefs[randIndex], massovkaObj_pos[pos].position);
        // Slot 0 is the back lane at z 0, and every other slot is the front lane at z -8.
        if (pos == 0)
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[pos].position.x, massovkaObj_pos[pos].position.y, 0);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInBack();
        }
        else
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[pos].position.x, massovkaObj_pos[pos].position.y, -8);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInFront();
        }
    }

    void GeneratePers()
    {
        // Not gated by isMooved, so characters keep appearing while the hero is stopped.
        GenerateMassovkaObj();    
    }

    void GenerateLet()
    {
        // While the hero is stopped, nothing is drawn and nothing spawns.
        if (isMooved)
        {
            while (lastRandomValue == randomValue)
            {
                // Draws 0 to 6 until the value differs from the last one. A 0 spawns a trash box,
                // and 1 to 6 spawn a meteor, of which 3 to 5 are big.
                randomValue = Random.Range(0, 7);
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


}
