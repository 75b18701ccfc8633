/*
 * Keeps a single instance that counts the level time, drains a fill image and raises BossTime once
 * when the time runs out. Start plays one of three looping songs at half music volume.
 */
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.UI;

public class SuperFightController : MonoBehaviour
{

    public delegate void CallBack();
    public static event CallBack BossTime;

    public int timeforlevel = 45;

    private static SuperFightController instance;

    public Image Timer;

    public static SuperFightController Instance { get { return instance; } }

    private float timercurrent = 0f;
    private bool initialized = false;
    private bool winned = false;
    private bool hero_idle = false;
    private bool stop_timer = false;
    private bool change_speed = false;
    private bool unsubscribed = false;

    private void Awake()
    {
        // The first instance becomes the singleton. A later one destroys only this component, not
        // its GameObject.
        if (instance == null)
        {
            instance = this;
            AudioControllerBase.ReleaseLeaveMusic();
        }
        else
        {
            DestroyImmediate(this);
        }
    }
    void Start()
    {
        // The integer Range(1, 4) yields 1, 2 or 3.
        var songName = "Loop " + Random.Range(1, 4) + " song";

        AudioControllerBase.PlayMusic(songName, 1f, true);
        AudioControllerBase.SetMusicVolume(0.5f, false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!stop_timer && !winned)
        {
            timercurrent += Time.deltaTime;
            if (Timer != null)
            {
                // Fill drops linearly from 1 to 0. With 45 seconds, after 15 it is 30/45, about
                // 0.67.
                Timer.fillAmount = (timeforlevel - timercurrent) / timeforlevel;
            }
            if (timercurrent > timeforlevel && !winned)
            {
                // Setting stop_timer first halts the count, so BossTime fires only once.
                stop_timer = true;
                if (BossTime != null) BossTime();
            }
        }
    }
}
