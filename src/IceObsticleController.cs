/*
 * Spawns trash obstacles and crowd characters for the water playground level while the hero moves.
 * Three seconds after Start, it subscribes to PersonageHero.Go, starts the scream loop and
 * schedules GenerateLet every 5 seconds and GeneratePers every 3. Both spawners check isMooved,
 * which PersonageHero's Stop and Go events toggle, so spawning pauses while the hero stands.
 * PlaygroundController.BossTime ends everything by logging a finish event, clearing isMooved,
 * stopping the coroutine and cancelling the invokes. Spawned objects come from PoolManager and are
 * parented under parent.
 */
using System.Collections;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class IceObsticleController : MonoBehaviour
{
    public Transform box_3D_pos;
    public Transform[] massovkaObj_pos;
    public Transform parent;

    private string[] obstacles_3D = {"Trash1", "Trash2", "Trash3"};
    private string[] massovka_prefs = {"Pers1_d3", "Pers2_d3", "Pers3_d3", "Pers4_d3", "Pers5_d3"};

    private bool isMooved = false;
    private GameObject current3DBox;
    private GameObject massovkaObj;

    private int lastPersIndex;
    private int randIndex;

    // Use this for initialization
    void Start()
    {
        // Spawning is allowed from the first tick, before any Go event arrives.
        isMooved = true;
        OBTAVEL.AnalyticsManager.LogEvent("Playground_Water", "Start");
        // OnDisable removes Go whether or not this delay has run; removing a handler that was
        // never added does nothing in C#.
        DOVirtual.DelayedCall(3f, () =>
        {
            PersonageHero.Go += Go;
            StartCoroutine("MonsterScream");
            // A delay of 0 makes the first spawns happen right after the 3-second wait.
            InvokeRepeating("GenerateLet", 0, 5);
            InvokeRepeating("GeneratePers", 0, 3);
        });
        AudioControllerBase.PlayMusic("wt_rain_loop");
    }

    IEnumerator MonsterScream()
    {
        // The integer overload excludes 4, so the first scream comes after 2 or 3 seconds.
        yield return new WaitForSeconds(Random.Range(2, 4));
        // The monster screams three times per level length; a timeforlevel of 90 gives a 30-second
        // spacing.
        float repeatRate = PlaygroundController.Instance.timeforlevel / 3;
        while (true)
        {
            AudioControllerBase.Play("big monster7").SetVolume(1).SetGroup(OBTAVEL.StreamGroup.FX).Start();
            yield return new WaitForSeconds(repeatRate);
        }
    }

    void OnEnable()
    {
        // Stop and BossTime are subscribed on enable, unlike Go, which waits for the start delay.
        PersonageHero.Stop += Stop;
        PlaygroundController.BossTime += BreakAllInvoke;
    }

    void OnDisable()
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
            GenerateBox3D();
        }
    }

    void GeneratePers()
    {
        if (isMooved)
        {
            GenerateMassovkaObj();
        }
    }

    void GenerateBox3D()
    {
        int index = Random.Range(0, obstacles_3D.Length);
        current3DBox = PoolManager.GetObject(obstacles_3D[index], box_3D_pos.position);
        current3DBox.transform.SetParent(parent.transform);
        // After parenting, z is forced to -2 in the parent's space, while x and y keep the spawn
        // point.
        current3DBox.transform.localPosition = new Vector3(current3DBox.transform.localPosition.x,
            current3DBox.transform.localPosition.y, -2);
    }

    void GenerateMassovkaObj()
    {
        // The reroll keeps the same character from appearing twice in a row and needs at least two
        // prefabs to end. Both indices start at 0, so the first character is never index 0.
        while (lastPersIndex == randIndex)
            randIndex = Random.Range(0, massovka_prefs.Length);
        lastPersIndex = randIndex;

        int posIndex = Random.Range(0, massovkaObj_pos.Length);
        massovkaObj = PoolManager.GetObject(massovka_prefs[randIndex], massovkaObj_pos[posIndex].position);
        massovkaObj.transform.SetParent(parent.transform);
        // Position 0 is the back lane, with world z 0 and SetInBack; any other position is the
        // front lane, with z -8 and SetInFront.
        if (posIndex == 0)
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[posIndex].position.x,
                massovkaObj_pos[posIndex].position.y, 0);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInBack();
        }
        else
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[posIndex].position.x,
                massovkaObj_pos[posIndex].position.y, -8);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInFront();
        }
    }

    void BreakAllInvoke()
    {
        OBTAVEL.AnalyticsManager.LogEvent("Playground_Water", "Finish");
        isMooved = false;
        StopCoroutine("MonsterScream");
        // With no arguments, this cancels every Invoke on this component, including both spawn
        // repeaters.
        CancelInvoke();
    }
}
