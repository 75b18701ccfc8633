/*
 * Runs one timed round. On Start it plays a random music loop, activates the hero chosen in
 * C_Game_Controller, and tweens the progress slider to 1 over gameTime. GameOver ends the round
 * either when that tween completes or when another component calls it. It stops meteors, freezes
 * the slider and turns the slider's final value into a one-to-three star result for the result
 * panel and the C_Game_Controller flags. IsGameEnded, ShowedTimes and HealSpawned are state shared
 * with other components and are reset on Start.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine.UI;

public class ShuttleGameManager : Singleton<ShuttleGameManager>
{
    [SerializeField]
    private float gameTime;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Image sliderImg;
    [SerializeField]
    private MeteorSpawner meteorSpawner;
    [SerializeField]
    private ResultPanelController resultPanel;
    [SerializeField]
    private AudioManagerLight audioManager;
    [SerializeField]
    private Sprite[] heroesImage;
    [Header("Stars' Particles")]
    [SerializeField]
    private ParticleSystem[] first;
    [SerializeField]
    private ParticleSystem[] second;
    [SerializeField]
    private ParticleSystem[] third;

    public GameObject[] Heroes;  

    private GameObject Hero;
    private Heroes currentHero;
    private bool isGameEnded;
    private Tween progressBar;
    private int showedTimes;
    private bool healSpawned;

    public bool IsGameEnded
    {
        get
        {
            return isGameEnded;
        }

        set
        {
            isGameEnded = value;
        }
    }

    public int ShowedTimes
    {
        get
        {
            return showedTimes;
        }

        set
        {
            showedTimes = value;
        }
    }

    public bool HealSpawned {
        get
        {
            return healSpawned;
        }
        set
        {
            healSpawned = value;
        }
    }

    void Start()
    {
        AnalyticsManager.LogEvent("Playground_Space", "Start");

        // Random.Range with int bounds excludes the upper one, so the name uses 1, 2 or 3.
        string soundName = ("Loop " + Random.Range(1, 4) + " song");

        AudioControllerBase.PlayMusic(soundName);
        AudioControllerBase.SetMusicVolume(0.5f, false);

        currentHero = C_Game_Controller.Instance.currentHero;
        SpawnHero();
        SetHeroesImage();
        HealSpawned = false;
        ShowedTimes = 0;
        IsGameEnded = false;

        // The tween is kept so GameOver can kill it and leave the slider at the value it reached.
        progressBar = slider.DOValue(1, gameTime).SetEase(Ease.Linear).OnComplete(GameOver);       
    }

    private void SpawnHero()
    {
        foreach (var hero in Heroes)
        {
            // Matches by object name against the enum's text; if several names match, the last one
            // becomes Hero.
            if (hero.name.Equals(currentHero.ToString()))
            {
                Hero = hero;
                Hero.SetActive(true);
            }
        }
    }

    private void SetHeroesImage()
    {
        foreach (var h in heroesImage)
        {
            // Uses the same name matching for the slider icon; if no name matches, the sprite is
            // left unchanged.
            if (h.name.Equals(currentHero.ToString()))
            {
                sliderImg.sprite = h;
            }
        }
    }

    public void GameOver()
    {
        AnalyticsManager.LogEvent("Playground_Space", "Finish");

        AudioControllerBase.StopSound("landing");

        IsGameEnded = true;
        meteorSpawner.StopSpawn();
        // Killing the tween before the stars are counted keeps the slider value fixed while they
        // are counted.
        progressBar.Kill();

        Debug.Log("<color=black>PointOnMap.SetLevelDone(СalcStars());</color>");

        resultPanel.ShowPanel(СalcStars());

        // Objects tagged Sputnik and Box that are still in the scene are removed after the result
        // is shown.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Sputnik");
        for (int i = 0; i < gameObjects.Length; i++)
        {
            Destroy(gameObjects[i]);
        }
        gameObjects = GameObject.FindGameObjectsWithTag("Box");
        for (int i = 0; i < gameObjects.Length; i++)
        {
            Destroy(gameObjects[i]);
        }
    }

    private void FetchStars(ParticleSystem[] particle)
    {
        for (int i = 0; i < particle.Length; i++)
        {
            particle[i].Play();
        }
    }

    public void Action()
    {
        // The second star effect only plays while the slider sits in the narrow window from 0.5 to
        // 0.52; the third plays only at exactly 1.
        if (slider.value >= 0.5f && slider.value <= 0.52f)
        {
            FetchStars(second);
        }

        if (slider.value == 1)
        {
            FetchStars(third);
        }
    }

    public void TestTransition()
    {
        C_Game_Controller.Instance.timelEnd = true;
    }

    private int СalcStars()
    {
        // Stars by final slider value: exactly 1 gives 3 and the win sound, 0.7 gives 2 and the
        // lose sound, and 0.3 gives 1 with no sound. Only the three-star case sets timelEnd; the
        // others set fuelEnd.
        if (slider.value == 1f)
        {
            audioManager.Win();
            C_Game_Controller.Instance.timelEnd = true;
            return 3;
        }
        else if (slider.value >= 0.5f)
        {
            audioManager.Lose();
            C_Game_Controller.Instance.fuelEnd = true;
            return 2;
        }
        else
        {
            C_Game_Controller.Instance.fuelEnd = true;
            return 1;
        }
    }
}
