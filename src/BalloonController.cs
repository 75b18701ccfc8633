/*
 * Pools balloons that are popped, hidden and respawned below the screen. BalloonCenter.OnPop calls
 * PopBalloon, whose tween hides the balloon and then calls ShowBallon, which hands inactive pool
 * entries to SpawnBalloon. The popped count raises spawnIndex, which sets how many balloons one
 * respawn may bring, and a level-won event runs eighty respawn rounds. Meanwhile the fixed
 * Balloons are shaken in place.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


public class BalloonController : MonoBehaviour
{
    /// <summary>
    /// Cleared when a shake round starts and set again by the first shake that completes, so rounds
    /// never overlap.
    /// </summary>
    bool move;
    int poppedCount;

    /// <summary>
    /// Cursor into InactiveBalloons that persists between ShowBallon calls and wraps at the list's
    /// current size.
    /// </summary>
    int iterator = 0;
    int spawnIndex = 0;

    public bool create_pool = true;

    private Vector3 tmpV3;

    public Transform[] Balloons;
    public GameObject[] BalloonPrefabs;

    private List<Transform> BalloonsPool;
    public ParticleSystem[] PoofParticles;

    public Text poppedCountLabel;

    private int poolSize = 40;
    private int[] howMuchToSpawn = new int[] { 2, 2, 3, 4, 5 }; //Сколько заспавнить шариков (не более, чем размер массива)
    private int[] poppedBalloons = new int[] { 5, 25, 100, 200, 500 }; //сколько лопнуть шариков до спавна (spawn index increase condition)
    private List<int> InactiveBalloons = new List<int>();
    RaycastHit2D hit;

    Transform focus;

	private string[] levelUpSounds = {"BalloonPop1", "BalloonPop2", "BalloonPop3"};

    BalloonCenter ball_c;

    Vector2 touch_offset = Vector2.zero;

    void OnEnable()    {
        BalloonCenter.OnPop += PopBalloon;
        PlaygroundController.LevelWon += ShowSomeBallons;
        Fight_Controller.LevelWon += ShowSomeBallons;
    }

    /// <summary>
    /// Each of the 80 rounds rescans the pool, so once all 40 pooled balloons are active the
    /// remaining rounds spawn nothing.
    /// </summary>
    void ShowSomeBallons() {
        int count = 80;
        for(int i = 0; i< count; i++) {
            ShowBallon(true);
        }
    }

    void OnDisable()   {
        BalloonCenter.OnPop -= PopBalloon;
        PlaygroundController.LevelWon -= ShowSomeBallons;
        Fight_Controller.LevelWon -= ShowSomeBallons;
    }

    /// <summary>
    /// With defaultPos false, pos is replaced by the prefab's own position. Each copy is parented
    /// to this controller.
    /// </summary>
    GameObject CreateGameObject(GameObject obj, bool defaultPos = true, Vector3 pos = default(Vector3))  {
        if (!defaultPos)
            pos = obj.transform.position;

        GameObject created = Instantiate(obj, pos, Quaternion.identity);
        created.transform.SetParent(transform);
        return created;
    }

    void MoveBalloon(Transform balloon, Vector2 pos)    {
        tmpV3 = balloon.position;
        tmpV3.x = pos.x + touch_offset.x;
        balloon.position = tmpV3;
    }

    void PoofEffect(Vector3 pos)    {
        // Int Random.Range excludes its maximum, so the first pick is never the last system. The
        // loop walks forward, wrapping, to one that is not playing. After trying them all, it
        // stops the current one and reuses it.
        int poofIndex = UnityEngine.Random.Range(0, this.PoofParticles.Length - 1);
        int k = 0;
        while (this.PoofParticles[poofIndex].isPlaying)
        {
            if (k >= this.PoofParticles.Length) {
                this.PoofParticles[poofIndex].Stop();
                break;
            }

            poofIndex = (poofIndex + 1) % PoofParticles.Length;
            k++;
        }

        PoofParticles[poofIndex].transform.position = pos;
        PoofParticles[poofIndex].Play();
		AudioController.PlaySound(levelUpSounds[UnityEngine.Random.Range(0, levelUpSounds.Length)], StreamGroup.FX);
    }

    public void PopBalloon(Transform balloon, bool destroyer = false)    {

        if (spawnIndex >= poppedBalloons.Length) Debug.Log("spawn index = " + spawnIndex + " gone out poppedBalloons.length  = " + poppedBalloons.Length);

        // Checked by equality before this pop is counted, so each threshold matches only once.
        // With poppedCount 5 at index 0, this pop moves spawnIndex to 1. It stops at 4, the last
        // howMuchToSpawn entry.
        if (spawnIndex < howMuchToSpawn.Length - 1 && poppedCount == poppedBalloons[spawnIndex]) spawnIndex++;

        // Disabled at once so the same balloon can't be popped again while its tween runs.
        balloon.GetComponent<Collider2D>().enabled = false;

        Sequence seq = DOTween.Sequence();
        seq.Append(balloon.DOShakeScale(0.1f, 1f, 10, 50));
        seq.Append(balloon.DOScale(Vector3.zero, 0.01f));
        // Runs after the 0.1 s shake and 0.01 s shrink. If this controller was deactivated
        // meanwhile, the balloon stays visible and is not replaced.
        seq.AppendCallback(() =>
        {
            if (this.gameObject.activeInHierarchy) {
                if (!destroyer) {
                    PoofEffect(balloon.transform.position);
                }

                balloon.gameObject.SetActive(false);

                ShowBallon();
            }
        });
        // Pops raised by a Finish collision are respawned but not counted.
        if (!destroyer) {
            SetPoppedCount();
        }
    }

    private void ShowBallon(bool init = false) {
        if (create_pool) {
            GetInactiveBalloons(ref InactiveBalloons);
            // The maximum is exclusive. At index 0 or 1 (value 2) exactly one balloon spawns; at
            // index 4 (value 5), one to four spawn.
            int spawnCount = UnityEngine.Random.Range(1, howMuchToSpawn[spawnIndex]);

            for (int i = 0; i < spawnCount; i++) {
                // If the inactive list shrank below iterator, this spawn is skipped, but the
                // cursor still wraps back into range.
                if (iterator < InactiveBalloons.Count) SpawnBalloon(InactiveBalloons[iterator], init);
                if (InactiveBalloons.Count != 0) iterator = (iterator + 1) % InactiveBalloons.Count;
            }
        }
    }

    /// <summary>
    /// Passing false resets the count to zero and blanks the label.
    /// </summary>
    void SetPoppedCount(bool increase = true)    {
        poppedCount = increase ? poppedCount + 1 : 0;

        if (poppedCountLabel != null) poppedCountLabel.text = increase ? "" + poppedCount : string.Empty;
    }

    void FillPool(int count, Vector3 pos)    {
        for (int i = 0; i < count; i++) {            
            BalloonsPool.Add(CreateGameObject(BalloonPrefabs[UnityEngine.Random.Range(0, BalloonPrefabs.Length)], true, pos).transform);
            BalloonsPool[BalloonsPool.Count - 1].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the pool only if none exists; otherwise it hides the existing entries at the inactive
    /// position. Then it restores the fixed balloons to full size at their parent's origin.
    /// </summary>
    void Start()    {
        spawnIndex = 0;

        SetPoppedCount(false);

        Vector3 inactivePosition = new Vector3(0, -6, -1);

        if (create_pool) {
            if (BalloonsPool == null || BalloonsPool.Count == 0) {
                BalloonsPool = new List<Transform>();

                FillPool(poolSize, inactivePosition);

                foreach (ParticleSystem particleSystem in PoofParticles) {
                    Renderer renderer = particleSystem.GetComponent<Renderer>();

                    renderer.sortingLayerName = "Default"; renderer.sortingOrder = 6;
                }
            } else {
                for (int i = 0; i < BalloonsPool.Count; i++) {
                    BalloonsPool[i].position = inactivePosition;
                    BalloonsPool[i].gameObject.SetActive(false);
                }
            }
        }

        foreach (Transform balloon in Balloons) {            
            balloon.GetComponent<Collider2D>().enabled = true;
            balloon.transform.localScale = Vector3.one;
            balloon.transform.localPosition = Vector3.zero;
            balloon.gameObject.SetActive(true);
        }

        move = true;
    }

    private void Update()    {
        if (move) MoveBalloons();
    }

    private void OnDestroy()    {
        if (BalloonsPool != null) {
            for (int i = 0; i < BalloonsPool.Count; i++)
                Destroy(BalloonsPool[i].gameObject);

            BalloonsPool.Clear();
        }
    }

    public void MoveBalloons()    {
        move = false;

        foreach (Transform balloon in Balloons)
        {
            balloon.DOShakePosition(5.0f, 0.5f, -1, 100f, false).SetEase(Ease.Linear).OnComplete(() => { move = true; });
        }
    }

    /// <summary>
    /// Collects the indices of pool entries that are not active in the hierarchy into the reused
    /// list.
    /// </summary>
    void GetInactiveBalloons(ref List<int> result) {
        result.Clear();

        for (int i = 0; i < BalloonsPool.Count; i++) {
            if (!BalloonsPool[i].gameObject.activeInHierarchy)
                result.Add(i);
        }
    }

    void SpawnBalloon(int index, bool init = false) {
        // Vector3.down times 7 or 10 gives a y of -7 or -10, and then 4 to 6 more is subtracted.
        // Init spawns start between -11 and -13, others between -14 and -16. Drag lands between
        // 4.5 and 10.
        Vector3 spawnPos = Vector3.down * (init ? 7 : 10);

        spawnPos.x = UnityEngine.Random.Range(GetScreen.left, GetScreen.right);
        spawnPos.y -= UnityEngine.Random.Range(4f, 6f);
        spawnPos.z = -1;

        BalloonsPool[index].transform.DORotate(Vector3.zero, 0);
        BalloonsPool[index].position = spawnPos;
        BalloonsPool[index].GetComponent<Collider2D>().enabled = true;
        BalloonsPool[index].gameObject.SetActive(true);
        BalloonsPool[index].localScale = new Vector3(2, 2, 0);
        BalloonsPool[index].GetComponent<Rigidbody2D>().drag = 8.0f + UnityEngine.Random.Range(-3.5f, 2.0f);
    }
}
