/*
 * Runs the meteor playground stage. Two seconds after Start it subscribes to the hero's Go event,
 * starts a scream loop, spawns a pooled obstacle every 8 s and a pooled background character every
 * 3 s. The hero's Stop and Go events toggle isMooved, which gates obstacles only. BossTime
 * triggers BreakAllInvoke, which logs the finish and cancels the loops. OnDisable removes all
 * three event subscriptions.
 */
#region

using UnityEngine;
using System.Collections;
using OBTAVEL.Audio;
using DG.Tweening;
using OBTAVEL;

#endregion

public class FireObstacleController : MonoBehaviour
{
    #region Public Fields

    public Transform box_3D_pos;
    public Transform[] massovkaObj_pos;
    public Transform parent;

    #endregion

    #region Private Fields

    private string[] obstacles_3D = new string[] { "Trash1", "Trash2", "Trash3" };
    private string[] massovka_prefs = new string[] { "Pers1", "Pers2", "Pers3", "Pers4", "Pers5", "Pers6" };
    private GameObject current3DBox;
    private GameObject massovkaObj;

    private int lastPersIndex;
    private int randIndex;

    private bool isMooved = true;

    #endregion

    #region Public Methods

    void Start()
    {
        isMooved = true;

        AnalyticsManager.LogEvent("Playground_Meteor", "Start");

        DOVirtual.DelayedCall(2, () =>
        {
             // Go is subscribed only after the 2 s delay, while Stop and BossTime are subscribed
             // in OnEnable.
             PersonageHero.Go += Go;
             StartCoroutine("MonsterScream");
             InvokeRepeating("GenerateLet", 0.00f, 8f);
             InvokeRepeating("GeneratePers", 0.00f, 3f);
        });
    }


    IEnumerator MonsterScream()
    {
      yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
      // Screams after a first wait of 2 or 3 s; the int overload of Random.Range excludes 4. After
      // that, screams repeat at a third of the level time, so a 60 s level gives one every 20 s.
      float repeatRate = PlaygroundController.Instance.timeforlevel/3;
      while (true)
      {
            AudioControllerBase.Play("big monster3").SetVolume(1).SetGroup(StreamGroup.FX).Start();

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
    #endregion

    #region Private Methods

    private void Stop()
    {
        isMooved = false;
    }

    private void Go()
    {
        isMooved = true;
    }

    private void GeneratePers()
    {
        GenerateMassovkaObj();
    }

    /// <summary>
    /// Obstacles are skipped while the hero is stopped, but background characters keep spawning.
    /// </summary>
    private void GenerateLet()
    {
        if (isMooved)
        {
            GenerateBox3D();
        }
    }
    private void GenerateBox3D()
    {
        int index = UnityEngine.Random.Range(0, obstacles_3D.Length);
        current3DBox = PoolManager.GetObject(obstacles_3D[index], box_3D_pos.position);
        current3DBox.transform.parent = parent.transform;
        // Keeps the pooled x and y under the new parent and forces local z to -2.
        current3DBox.transform.localPosition = new Vector3(current3DBox.transform.localPosition.x, current3DBox.transform.localPosition.y, -2);
    }
    private void GenerateMassovkaObj()
    {
        // Rerolls until the index differs from the previous one, so the same character never
        // appears twice in a row. Both indexes start at 0, so the first call always rolls at least
        // once. The loop needs at least two names to end.
        while (lastPersIndex == randIndex)
        {
            randIndex = UnityEngine.Random.Range(0, massovka_prefs.Length);
        }

        lastPersIndex = randIndex;

        int posIndex = UnityEngine.Random.Range(0, massovkaObj_pos.Length);
        massovkaObj = PoolManager.GetObject(massovka_prefs[randIndex], massovkaObj_pos[posIndex].position);
        // Spawn point 0 counts as the back lane (z 0, SetInBack). Every other point is the front
        // lane (z -8, SetInFront).
        if (posIndex == 0)
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[posIndex].position.x, massovkaObj_pos[posIndex].position.y, 0);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInBack();
        }
        else
        {
            massovkaObj.transform.position = new Vector3(massovkaObj_pos[posIndex].position.x, massovkaObj_pos[posIndex].position.y, -8);
            massovkaObj.GetComponent<APersMassovkaPlayground>().SetInFront();
        }
    }

    /// <summary>
    /// CancelInvoke stops both repeating generators, and clearing isMooved also blocks obstacle
    /// spawning.
    /// </summary>
    private void BreakAllInvoke()
    {
        AnalyticsManager.LogEvent("Playground_Meteor", "Finish");
        isMooved = false;
        StopCoroutine("MonsterScream");
        CancelInvoke();
    }

    #endregion

    #region Coroutines

    #endregion
}
