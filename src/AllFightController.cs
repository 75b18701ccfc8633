/*
 * Runs the all-fight round. After timed opening steps, it moves the main boss between positions,
 * spawns bosses on request and tracks one shared health bar until the fight is won or lost. Boss
 * deaths fill the bar and hero falls drain it; whichever end is reached first runs OnFinish once,
 * and then the win or loss sequence raises clean-up events and moves the camera back. The bosses
 * and colours arrays share one index, randBos, while poses and heroPoses share another, randPos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.SceneManagement;

public class AllFightController : MonoBehaviour 
{
    public delegate void CallBack();
    public delegate void CallBack2(Vector3 pos);

    public static event CallBack TappedOn;
    public static event CallBack HeroesWin;
    public static event CallBack BossesWin;
    public static event CallBack ScoreDownHero;
    public static event CallBack ScoreDownBoss;
    public static event CallBack MoveCam;
    public static event CallBack2 MoveCamBack;
    public static event CallBack DestroyAllBoss;
    public static event CallBack ReturnHero;


    public UIController UI;
    public C_MainBoss BOSS;
    public Text HeroesLife, BossesLife;
    public Text heroesX, bossesX;
    public Image Health;


    public List<Transform> poses;
    public List<Transform> heroPoses;
    public Hand Hand;
    public List<GameObject> heroes;

    [HideInInspector]
    public bool trainFinished;      
    bool isFinish;

    /// <summary>
    /// Used as a set of position indices the boss must skip. Each key is stored with itself as the
    /// value.
    /// </summary>
    Dictionary<int, int> pausePoses;

    GameObject boss;
    int countCilledBosses;

    public GameObject[] bosses;
    public GameObject[] colours;

    Transform pos1, pos2;
    GameObject obj1, obj2;

    /// <summary>
    /// The last picks are kept so the next round differs from them. Both start at 0, so the first
    /// boss pick is never index 0.
    /// </summary>
    int RandPosMem, RandBosMem;
    int randPos, randBos;
    string tagHero;
    string tagBoss;

    int BossHealth = 10;
    int HeroHealth = 5;

    bool canMoveBoss = true;
    bool hand = true;


    private static AllFightController instance;

    public static AllFightController Instance
    {
        get { return instance; }
        // The setter ignores its value, so only Awake assigns the instance.
        set { }
    }

    void Awake()
    {
        // This flag is set before the instance check, so a duplicate controller still sets it.
        C_Game_Controller.Instance.isAllFight = true;

        // A second controller removes only its own component, not its GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else 
        {
            DestroyImmediate(this);
        }
    }

    void Start()
    {
        pausePoses = new Dictionary<int, int>();

        AudioController.ReleaseLeaveMusic();
        // Integer Random.Range excludes its maximum, so the track number is 1, 2 or 3.
        string song = "Loop " + Random.Range(1, 4).ToString() + " song";
        AudioController.PlayMusic(song, 1, true);
        AudioController.SetMusicVolume(0.5f);
        StartGame();
    }

    void StartGame()
    {
        // The delays count from Start. CancelInvoke in OnFinish drops any of these that have not
        // run yet.
        Invoke("MoveCameraInStart", 14f);
        Invoke("SetMainBossGame", 16f);
        Invoke("HideHeroes", 19f);
    }

    void OnEnable()
    {
        AAllFightBossController.BossDeath += PlusHealth;
        AHeroFight.HeroFall += MinusHealthn;
        C_MainBoss.CreateM += GenerateBoses;
        AAllFightBossController.ShootInBoss += CheckScalledColoursOff;
        GoToSceneButtonExtended.GoToIntroPressed += StopDotweenAction;
    }

    void OnDisable()
    {
        AAllFightBossController.BossDeath -= PlusHealth;
        AHeroFight.HeroFall -= MinusHealthn;
        C_MainBoss.CreateM -= GenerateBoses;
        AAllFightBossController.ShootInBoss -= CheckScalledColoursOff;
        GoToSceneButtonExtended.GoToIntroPressed -= StopDotweenAction;
    }

    void OnDestroy()
    {
        // The tutorial's hint waits for the first hero placed; leaving the scene before that
        // lets it go.
        DropPesonResiverAllFight.StandInPosition -= HandOff;
    }

    void CheckScalledColours()
    {
        if(colours[randBos].gameObject.GetComponent<ColourController>())
            colours[randBos].gameObject.GetComponent<ColourController>().startTimerScale = true;
    }

    /// <summary>
    /// Receives the index that ShootInBoss passes, and uses it to address the colours array.
    /// </summary>
    void CheckScalledColoursOff(int index)
    {
        if (colours[index].gameObject.GetComponent<ColourController>())
            colours[index].gameObject.GetComponent<ColourController>().StopScale();
    }

    void AllColoursOff()
    {
        for(int i = 0; i < colours.Length; i++)
        {
            CheckScalledColoursOff(i);
        }
    }

    void SwitchObj(GameObject obj1, GameObject obj2)
    {
        Vector3 posObj1 = obj1.transform.position;
        obj1.transform.position = obj2.transform.position;
        obj2.transform.position = posObj1;
    }

    GameObject CheckPoint()
    {
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D[] cols = Physics2D.OverlapPointAll(pos, 1 << 17);
        GameObject obj = null;
        if (cols.Length > 0)
            obj = cols[0].gameObject;
        return obj;
    }

    /// <summary>
    /// Runs when the main boss raises CreateM. It spawns the boss prefab picked in SetMainBossGame
    /// at the current position and tells the hero slot in front of it which boss tag it faces. On
    /// the first spawn, while the tutorial is not done, it subscribes HandOff and shows the hint
    /// hand 2 s later; the hand flag limits this to once per controller.
    /// </summary>
    void GenerateBoses()
    {
        if (poses.Count > 0)
        {
            boss = Instantiate(bosses[randBos]);
            boss.transform.position = poses[randPos].position;
            heroPoses[randPos].gameObject.GetComponent<DropPesonResiverAllFight>().bossAhead = boss.tag;

            if (hand && !C_Game_Controller.Instance.trainAllFightDone)
            {
                DropPesonResiverAllFight.StandInPosition += HandOff;
                hand = false;
                Invoke("StartHand", 2f);
                tagBoss = boss.tag;
            }
        }
    }

    void StartHand()
    {
        AudioController.PlaySound("hp - 57", StreamGroup.FX);


        // The hint runs between the colour that matches the boss and the hero slot in front of it.
        Vector3 colourPosition = colours[randBos].gameObject.GetComponent<Transform>().position;
        Hand.Show(colourPosition);
        Hand.Move(heroPoses[randPos].position, colourPosition);
    }

    /// <summary>
    /// Runs when a hero lands in a slot. It marks the tutorial done and unsubscribes itself so it
    /// fires only once. It plays a second clip only when the name received differs from the boss
    /// tag recorded at spawn.
    /// </summary>
    void HandOff(string name)
    {
        C_Game_Controller.Instance.trainAllFightDone = true;

        trainFinished = true;
        tagHero = name;
        DropPesonResiverAllFight.StandInPosition -= HandOff;
        Hand.StopMove();
        Hand.Hide();
        if (tagBoss != tagHero)
        {
            AudioController.PlaySound("hp - 58", StreamGroup.FX);
        }
    }
    
    /// <summary>
    /// Each hero fall takes 0.3 off the bar, and Unity clamps fillAmount to 0..1. From full, the
    /// bar reads 0.7, 0.4, 0.1 and then 0, and that fourth fall ends the fight as a loss. Once
    /// isFinish is set, later falls do nothing.
    /// </summary>
    void MinusHealthn()
    {
        if (!isFinish)
        {
            if(Health.fillAmount <= 0)
            {
                isFinish = true;
                Health.fillAmount = 0;
                // OnFinish calls CancelInvoke, so the scene change has to be scheduled after it,
                // as here, or it would be cancelled as well.
                OnFinish();
                Invoke("GoFallScene", 1);
            }
            else
            {
                Health.fillAmount -= 0.3f;

                if (Health.fillAmount <= 0)
                {
                    isFinish = true;
                    Health.fillAmount = 0;
                    OnFinish();
                    Invoke("GoFallScene", 1);
                }
            }
        }
    }

    /// <summary>
    /// Each boss death adds 0.02. The win fires only on a death that finds the bar already full, so
    /// the death that fills the bar does not end the fight by itself.
    /// </summary>
    void PlusHealth()
    {
        if (!isFinish)
        {
            if (Health.fillAmount >= 1)
            {
                isFinish = true;
                Health.fillAmount = 1;
                OnFinish();
                Invoke("GoWinScene", 1);
            }
            else
            {
                Health.fillAmount += 0.02f;
            }
        }
    }

    /// <summary>
    /// Runs one round of the boss cycle. It picks a boss index from 0 to 4 that differs from the
    /// last one, picks a position, then moves the boss there now and again every 1.5 s.
    /// </summary>
    void SetMainBossGame()
    {
        if (poses.Count > 0)
        {
            do
            {
                randBos = Random.Range(0, 5);
            } while (randBos == RandBosMem);
            RandBosMem = randBos;

            // With exactly two paused positions, the new position may repeat the last one, and
            // with fewer it must differ. With more than two, the cycle ends here, because nothing
            // schedules another round.
            if (pausePoses != null && pausePoses.Count == 2)
            {
                do
                {
                    randPos = Random.Range(0, poses.Count);
                } while (pausePoses.ContainsKey(randPos));
            }
            if (pausePoses != null && pausePoses.Count > 2)
            {
                return;
            }
            if (pausePoses != null && pausePoses.Count < 2)
            {
                do
                {
                    randPos = Random.Range(0, poses.Count);
                } while (randPos == RandPosMem || pausePoses.ContainsKey(randPos));
                RandPosMem = randPos;
            }
        }
        // With no positions left, the moves reuse the previous randPos and randBos. rand is 4 or
        // 5, the delayed call loops rand - 1 times, and its callback runs on every loop. With rand
        // = 5, the boss moves five times, once now and four more times 1.5 s apart, and the next
        // round starts 1 s after the last loop.
        int rand = Random.Range(4, 6);
        SetBOSSInPos(randPos);
        CheckScalledColours();        

        DOVirtual.DelayedCall(1.5f, () => 
        {
           SetBOSSInPos(randPos);
           CheckScalledColours();
        }).SetLoops(rand - 1).OnComplete(() => { Invoke("SetMainBossGame", 1f); });               
       
    }

    /// <summary>
    /// The boss moves only while canMoveBoss holds, and OnFinish clears it. Positions 0 and 2 share
    /// one animation and position 1 uses another; any higher index moves without changing the
    /// animation.
    /// </summary>
    void SetBOSSInPos(int indexPos)
    {
        if (canMoveBoss)
        {
            BOSS.MoveTo(indexPos);
            if (indexPos == 0)
            {
                BOSS.SetAnim("At");
            }
            else if (indexPos == 1)
            {
                BOSS.SetAnim("At3");
            }
            else if (indexPos == 2)
            {
                BOSS.SetAnim("At");
            }
        }
    }

    public void RemovePos(int index)
    {
        // Later positions shift down one index.
        poses.RemoveAt(index);
    }
    
    public void AddPossInPause(int index)
    {
        // An index already paused is ignored, since Dictionary.Add throws on a duplicate key.
        if (!pausePoses.ContainsKey(index))
        {
            pausePoses.Add(index, index);
        }
    }

    public void DeletePossInPause(int index)
    {
        // Removing an index that is not paused does nothing.
        pausePoses.Remove(index);
    }


    void MoveCameraInStart()
    {
        ManagerGoogle.ShowSmallBanner(false);
        UI.ShowUIObjects();
        if (MoveCam != null)
            MoveCam();
    }

    void MoveCameraBack()
    {
        ManagerGoogle.HideSmallBanner(true);
        UI.HideUIObjects();
        // Passes the main boss position so listeners know where to move the camera back to.
        if (MoveCamBack != null)
            MoveCamBack(BOSS.transform.position);        
    }

    void GoWinScene()
    {
        AllColoursOff();
        // Clean-up events fire at once and again after the voice clip, with the value PlaySound
        // returns used as the delay. This tween is created after the DOTween.KillAll in OnFinish,
        // so that call does not kill it.
        if (DestroyAllBoss != null)
            DestroyAllBoss();
        if (ReturnHero != null)
            ReturnHero();
        C_Game_Controller.Instance.AllFightLevelPlayed();
        C_Game_Controller.Instance.allFightWin = true;
        string voice = "hp - 59";
        UI.ShowFinalScore(3);
        float voiceLength = AudioController.PlaySound(voice, StreamGroup.FX);
        DOVirtual.DelayedCall(voiceLength, () => {
            if (HeroesWin != null)
                HeroesWin();
            MoveCameraBack();
            if (DestroyAllBoss != null)
                DestroyAllBoss();
            if (ReturnHero != null)
                ReturnHero();
        });
    }

    void GoFallScene()
    {
        AllColoursOff();
        if (DestroyAllBoss != null)
            DestroyAllBoss();
        if (ReturnHero != null)
            ReturnHero();
        C_Game_Controller.Instance.AllFightLevelPlayed();
        C_Game_Controller.Instance.allFightWin = false;
        // Unlike the win path, BossesWin fires at once, while the score and camera move wait for
        // the clip.
        if (BossesWin != null)
            BossesWin();
        string voice = "hp - 60";
        float voiceLength = AudioController.PlaySound(voice, StreamGroup.FX);
        DOVirtual.DelayedCall(voiceLength, () => {
            MoveCameraBack();
            UI.ShowFinalScore(1);
            if (DestroyAllBoss != null)
                DestroyAllBoss();
            if (ReturnHero != null)
                ReturnHero();
        });
    }

    void DelayedLoadIntro(float delay)
    {
        DOVirtual.DelayedCall(delay, () =>
        {
            SceneLoader.SwitchToScene(Scenes.Intro);
        });
    }


    void OnFinish()
    {
        // Stops the fight: it blocks boss moves, cancels every pending Invoke including the next
        // SetMainBossGame round, and kills all running tweens, including the boss cycle loop.
        canMoveBoss = false;
        CancelInvoke();
        StopAllCoroutines();
        DOTween.KillAll();
    }

    void StopDotweenAction()
    {
        // Clears all tweens and DOTween's state when the intro button is pressed, so none of this
        // scene's delayed calls fire afterwards.
        DOTween.Clear();
    }


    void HideHeroes()
    {
        foreach (GameObject obj in heroes)
        {
            // Each hero shrinks to nothing over 1 s. At 1.1 s, once the shrink is over, the colour
            // colliders are enabled and the heroes destroyed.
            obj.transform.DOScale(0, 1).SetEase(Ease.InBack);
        }
        DOVirtual.DelayedCall(1.1f, () =>
        {
            ActivateColours();
            foreach (GameObject obj in heroes)
            {
                Destroy(obj);
            }
        });
    }

    void ActivateColours()
    {
        foreach (GameObject obj in colours)
        {
            obj.gameObject.GetComponent<Collider2D>().enabled = true;
        }
    }

    void HideHeroesAtOnce()
    {
        ActivateColours();
        foreach (GameObject obj in heroes)
        {
            Destroy(obj);
        }
    }

}
