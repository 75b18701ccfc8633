using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL.Audio;
using OBTAVEL;
using static GD;
using System;

public class IntroController : MonoBehaviour
{

    public GameObject MaskObject;

    float timer;
    float message_duration = 3f;

    public List<GameObject> stars;

    public Light light;

    public BoxCollider2D AllCostumesStuff;

    public Collider2D ButtonBuy;

    public BossesScrollPanelController BossesScrollPanel;
    string[] Snds = new string[2];
    string[] SndsAfter = new string[6];
	string[] SndsUpdate = new string[] { "hp - 54", "hp - 15" };

    public GameObject HippaMenuPersonage;

    float timerForChose;
    
    public GameObject AllHeroVSBoss;

    GD.Threat MessageType;

    
    Spine.Unity.SkeletonAnimation animatorSkeleton;
    
    #region Const
    float timeForChose = 25f;
    #endregion

    bool MessageActive;
    #region CallBack

    public delegate void CallBack();

    public static event CallBack StartMessage;
    public static event CallBack EndMessage;
    public static event CallBack EndMessageAll;
	public static event CallBack EnableButtonBuy;

    public StarsController Stars_control;
    #endregion
    #region Assamble

    public BoxCollider[] Costumes;
    public Transform[] CostumesTr;
    bool EnableChose;

    public Animator Background;

	bool AllCostumesCollidersON;

	float delayAfterActiveteStsrs;

	float AllMessDuration;
    #endregion
    #region Hero
    public Hero[] Heroes;

    public ParticleSystem Shine;
    bool itemChoosen;

    #endregion

    bool allCostumesActivated;

    List<Tween> tw = new List<Tween>();
    List<Tween> twStuff = new List<Tween>();

    bool goUpdate = true;

    // Use this for initialization
    void Start()
    {
        if (!C_Game_Controller.Instance.levelBought && !C_Game_Controller.Instance.levelActivated)
        {
            if (!C_Game_Controller.Instance.firstIntroPlayed)
            {
                C_Game_Controller.Instance.AddStarStatuses(4);
#if UNITY_ANDROID
                Stars_control.CheckFilledStars();
#endif
            }
            else if (C_Game_Controller.Instance.firstIntroPlayed && C_Game_Controller.Instance.activeStars && C_Game_Controller.Instance.boolCheck)
            {
                DisableButtonStuff();
                SetAllCostumesStuffVisualization();
                Stars_control.CheckFilledStars();
                C_Game_Controller.Instance.boolCheck = false;
            }
        }

        MessageType = Instance.GetNewMessage();
        BufferManager.SetVar("ThreatType", (int)MessageType);
        C_Game_Controller.Instance.ReloadGameController();

        OBTAVEL.Audio.AudioControllerBase.ReleaseLeaveMusic();
        OBTAVEL.Audio.AudioControllerBase.PlayMusic("Loop 4 song");

        StartGameMessage();
    }

    void OnEnable()
    {
        CostumeScr.TappedObject += ItemChosen;
        StarsMove.StarInPosition += StartGame;
        StarsMove.StarInPosition += Stars_control.CheckFilledStars;
        StarsController.AllStarsInPosition += ActivateStuffAnimation;
        AllHeroStuffChoise.TappedOn += ChoseAllFight;
        C_ButtonBuyLocation.LocationBuySuccesfull += EnabledStuff;
        C_ButtonBuyLocation.LocationCancelledSuccesfull += DisabledStuff;
        PanelBuy.panelShow += On_panelShow;
		BossesScrollPanelController.panelShow += OnBossesPanelShow;

    }

    void OnDisable()
    {
        ReleaseTweens();
        CostumeScr.TappedObject -= ItemChosen;
        StarsMove.StarInPosition -= StartGame;
        StarsMove.StarInPosition -= Stars_control.CheckFilledStars;
        StarsController.AllStarsInPosition -= ActivateStuffAnimation;
        AllHeroStuffChoise.TappedOn -= ChoseAllFight;
        C_ButtonBuyLocation.LocationBuySuccesfull -= EnabledStuff;
        C_ButtonBuyLocation.LocationCancelledSuccesfull -= DisabledStuff;
        PanelBuy.panelShow -= On_panelShow;
		BossesScrollPanelController.panelShow -= OnBossesPanelShow;

    }

	void OnBossesPanelShow(bool show)
	{
		if (!show)
		{
			BossesScrollPanel.ShowPannel(show, true); 
		}
	}

    void On_panelShow(bool show)
    {
        CollidersOn(!show);
        if (EnableChose && !show)
        {
            CollidersOn(!show);
        }
    }

    void ReleaseTweens()
    {
        if (tw != null)
        {
            for (int i = 0; i < tw.Count; i++)
            {
                tw[i].Kill();
            }
        }
        tw.Clear();
    }

    void PauseAllTweens()
    {
        DOTween.PauseAll();
    }

    void PlayAllTweens()
    {
        DOTween.PlayAll();
    }
    
    public void StartGameMessage()
    {

		if (!C_Game_Controller.Instance.levelBought && !C_Game_Controller.Instance.levelActivated)
		{
			if (C_Game_Controller.Instance.firstIntroPlayed && C_Game_Controller.Instance.levelIsDone && !C_Game_Controller.Instance.levelActivated)
			{
				C_Game_Controller.Instance.levelIsDone = false;
				StarsBlock();
			}
			else if (C_Game_Controller.Instance.firstIntroPlayed && !C_Game_Controller.Instance.levelIsDone)
			{
#if UNITY_ANDROID
				Stars_control.CheckFilledStars();
#endif
				StartGame();
			}
			else
			{
				C_Game_Controller.Instance.firstIntroPlayed = true;
				StartGame();
			}
		}
        else 
        {
            EnabledStuff();
            StartGame();
        }
    }

    void GameMessage()
    {
        ReleaseTweens();

        #region Delays
        float start_delay = 2f;
        #endregion
        


        switch (MessageType)
        {
            case Threat.fire:
                Snds[0] = "hp - 4";
                break;
            case Threat.water:
                Snds[0] = "hp - 2";
                break;
            case Threat.spider:
                Snds[0] = "hp - 3";
                break;
            case Threat.tornado:
                Snds[0] = "hp - 35";
                break;
            case Threat.cloud:
                Snds[0] = "hp - 36";
                break;
            case Threat.slime:
                Snds[0] = "hp - 37";
                break;
            case Threat.flower:
                Snds[0] = "hp - 38";
                break;
        };

        Snds[1] = "hp - 7";
        

        AudioClip sound = LocalizationManager.GetSound(Snds[0]);

        if (sound != null)
        {
            message_duration = sound.length + 0.7f;
            
        }

        sound = LocalizationManager.GetSound(Snds[1]);
        if (sound != null)
        {
            message_duration += sound.length + 0.7f;
        }

        tw.Add(DOVirtual.DelayedCall(1f, () =>
        {
            AudioController.PlaySound("message", StreamGroup.FX);
        }));

        tw.Add(DOVirtual.DelayedCall(2.8f, () =>
        {
            AudioController.Play(Snds).SetGroup(StreamGroup.VOICE).SetIntervals(0.7f, 0.7f).Start();
            tw.Add(DOVirtual.DelayedCall(message_duration, () =>
            {
                LoadNextSceene(0);
            }));
        }));



        tw.Add(DOVirtual.DelayedCall(start_delay, () =>
        {

            if (StartMessage != null) StartMessage();

        }));
    }

    void CollidersOn(bool param)
    {
        foreach (var item in Costumes)
        {
            item.enabled = param;
        }
        
        if (param)
        {
            if (C_Game_Controller.Instance.levelBought || C_Game_Controller.Instance.levelActivated)
            {
                AllCostumesStuff.enabled = param;
                AllCostumesCollidersON = true;
            }
            
        }
        else AllCostumesStuff.enabled = param;
    }

    void StartGame()
    {
        ReleaseTweens();

        SndsAfter[0] = "hp - 8";
        SndsAfter[1] = "hp - 9";
        SndsAfter[2] = "hp - 11";
        SndsAfter[3] = "hp - 13";
        SndsAfter[4] = "hp - 10";
        SndsAfter[5] = "hp - 14";

		if (C_Game_Controller.Instance.levelBought || C_Game_Controller.Instance.levelActivated)
		{
			if (C_Game_Controller.Instance.levelBought) PeppaStartChoiseCostume(2f);
            if (C_Game_Controller.Instance.levelActivated) PeppaStartChoiseCostume(delayAfterActiveteStsrs);
		}
		else PeppaStartChoiseCostume(2f);
        
    }

    void AllHeroOpenedPhrase()
    {
		if (!itemChoosen)
		{
            DOVirtual.DelayedCall(1f, UpdateCompleate);
		}
    }

    void PeppaStartChoiseCostume(float delay)
    {
        DOVirtual.DelayedCall(delay, () =>
            {

                MessageCompleate();

				DOVirtual.DelayedCall(0, () =>
				{

					AllMessDuration = 0f;
					for (int i = 0; i < SndsAfter.Length; i++)
					{
						AudioClip sound = LocalizationManager.GetSound(SndsAfter[i]);

						if (sound != null)
						{
							AllMessDuration += sound.length + 0.7f;
						}
					}
					AudioController.Play(SndsAfter).SetGroup(StreamGroup.VOICE).SetIntervals(0.7f, 0.7f, 0.7f, 0.7f, 0.7f, 0.7f, 0.7f).OnComplete(() =>
					{

						AudioControllerBase.Play(new string[] { "hp - 12" }).OnComplete(() =>
						{
							AllHeroOpenedPhrase();
						}).Start();

					}).Start();
				});
            });
    }

    void MessageCompleate()
    {
        if (EndMessage != null) EndMessage();

        #region Delays
        float start_delay = 1f;
        float del = 0.7f;
        #endregion

        AudioClip sound = LocalizationManager.GetSound("hp - 8");
        if (sound != null)
        {
            start_delay = sound.length + del;
        }

        if (!allCostumesActivated)
        {
            Background.SetTrigger("Shift");
        }
        else 
        {
            allCostumesActivated = false;
        }
        
        tw.Add(DOVirtual.DelayedCall(start_delay, () =>
        {
            EnableChose = true;
            CollidersOn(true);
        }));

        sound = LocalizationManager.GetSound("hp - 9");
        if (sound != null)
        {
            start_delay += sound.length + del;
        }

        sound = LocalizationManager.GetSound("hp - 11");
        if (sound != null)
        {
            start_delay += sound.length + del; ;
        }
        tw.Add(DOVirtual.DelayedCall(start_delay, () =>
        {
            CostumesTr[0].DOPunchScale(Vector3.one * 0.1f, 2, 1, 1f);
        }));

        sound = LocalizationManager.GetSound("hp - 13");
        if (sound != null)
        {
            start_delay += sound.length + del; ;
        }
        tw.Add(DOVirtual.DelayedCall(start_delay, () =>
        {
            CostumesTr[1].DOPunchScale(Vector3.one * 0.1f, 2, 1, 1f);
        }));

        sound = LocalizationManager.GetSound("hp - 10");
        if (sound != null)
        {
            start_delay += sound.length + del; ;
        }
        tw.Add(DOVirtual.DelayedCall(start_delay, () =>
        {
            CostumesTr[2].DOPunchScale(Vector3.one * 0.1f, 2, 1, 1f);
        }));

        sound = LocalizationManager.GetSound("hp - 14");
        if (sound != null)
        {
            start_delay += sound.length + del; ;
        }

        tw.Add(DOVirtual.DelayedCall(start_delay, () =>
        {
            CostumesTr[3].DOPunchScale(Vector3.one * 0.1f, 2, 1, 1f);
        }));

        sound = LocalizationManager.GetSound("hp - 12");
        if (sound != null)
        {
            start_delay += sound.length + del; ;
        }

        tw.Add(DOVirtual.DelayedCall(start_delay, () =>
        {
            CostumesTr[4].DOPunchScale(Vector3.one * 0.1f, 2, 1, 1f);
        }));

        if (C_Game_Controller.Instance.levelBought || C_Game_Controller.Instance.levelActivated)
        {
			sound = LocalizationManager.GetSound("hp - 54");
			if (sound != null)
			{
                start_delay += sound.length + del; ;
			}

        tw.Add(DOVirtual.DelayedCall(start_delay, () =>
        {
            CostumesTr[5].DOPunchScale(Vector3.one * 0.1f, 2, 1, 1f);
        }));

        
        }

        sound = LocalizationManager.GetSound("hp - 15");
        if (sound != null)
        {
            start_delay += sound.length + del; 
        }
    }

    void UpdateCompleate()
    {
        if (C_Game_Controller.Instance.levelBought || C_Game_Controller.Instance.levelActivated)
        {
            AudioClip sound = LocalizationManager.GetSound("hp - 54");
            if (sound != null)
            {
                AudioController.Play(SndsUpdate).SetGroup(StreamGroup.VOICE).SetIntervals(0.7f, 0.7f).Start();
                float start_delay = sound.length + 0.7f;


                DOVirtual.DelayedCall(start_delay, () =>
                {
                    CostumesTr[5].DOPunchScale(Vector3.one * 0.1f, 2, 1, 1f);
                });

                float delayForAnimation = start_delay + 1f;

                DOVirtual.DelayedCall(delayForAnimation, () => 
                {
                    if (EndMessageAll != null) EndMessageAll();
                });
            }
        }
        else
        {
            AudioController.PlaySound("hp - 15", StreamGroup.FX).OnComplete(() =>
            {
                if (EndMessageAll != null) EndMessageAll();
            });
        }
    }

    void LoadNextSceene(float delay = 2f)
	{
		tw.Add(DOVirtual.DelayedCall(delay, () =>
		{
			AudioControllerBase.ReleaseLeaveMusic();
			SceneLoader.SwitchToScene(Scenes.DressUp);
		}));
    }

    void ItemChosen(Powers type)
    {
        DOTween.KillAll();
        itemChoosen = true;
        EnableChose = false;
        
        AudioControllerBase.ReleaseLeaveMusic();
        string voice = string.Empty;
        float voice_delay = 5f;

        GameObject hero = null;

        foreach (var item in Heroes)
        {
            if (item.type == type)
            {
                hero = item.Object;
                break;
            }
        }

        if (hero != null)
        {
            switch (type)
            {
                case Powers.super:
                    C_Game_Controller.Instance.currentHero = global::Heroes.SuperHippa;
                    voice = "hp - 16";
                    break;
                case Powers.bat:
                    C_Game_Controller.Instance.currentHero = global::Heroes.HippaBetman;
                    voice = "hp - 18";
                    break;
                case Powers.spider:
                    C_Game_Controller.Instance.currentHero = global::Heroes.SpiderHippa;
                    voice = "hp - 17";
                    break;

                case Powers.iron:
                    C_Game_Controller.Instance.currentHero = global::Heroes.IronHippa;
                    voice = "hp - 19";
                    break; 
                    
                case Powers.hulk:
					C_Game_Controller.Instance.currentHero = global::Heroes.HippaHulk;
					voice = "hp - 20";
                    break;
            }

            AudioController.PlaySound("show_hero", StreamGroup.FX);

            AudioClip sound = LocalizationManager.GetSound(voice);

            if (sound != null)
            {
                voice_delay = sound.length + 0.5f;
            }
            else if (delayAfterActiveteStsrs != 0)
            {
                voice_delay = delayAfterActiveteStsrs;
                delayAfterActiveteStsrs = 0;
            }

            CollidersOn(false);

            BufferManager.SetVar("PersonageType", (int)type);

            hero.transform.localScale = Vector3.zero;
            hero.SetActive(true);
            hero.transform.DOScale(Vector3.one, 0.9f);
            animatorSkeleton = hero.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();

            animatorSkeleton.state.SetAnimation(0, "heroic_idle", true);

            Shine.GetComponent<Renderer>().sortingOrder = 150;
            Shine.gameObject.SetActive(true);

            AudioController.PlayVoice(voice);


            LoadMessage(voice_delay, hero, HippaMenuPersonage);


        }
    }

    void LoadMessage(float delay, GameObject hero, GameObject hippa)
    {
			
        if (EndMessageAll != null) EndMessageAll();

        tw.Add(DOVirtual.DelayedCall(delay, () =>
{

    hero.transform.DOScale(Vector3.zero, 0.9f).OnComplete(() =>
    {
        hero.SetActive(false);
        hippa.SetActive(true);

    });
    Shine.gameObject.SetActive(false);

    CollidersOn(false);
    ButtonBuy.enabled = false;

    DOVirtual.DelayedCall(1f, () => 
    {
        if (EndMessage != null) EndMessage();

        float sound_length = AudioController.Play(new string[] { "hp - 31" }).SetGroup(StreamGroup.VOICE).Start();

        DOVirtual.DelayedCall(sound_length, () => 
        {
            BossesScrollPanel.ShowPannel(true, true);
            if (EndMessageAll != null) EndMessageAll();
        });
    });
}));
}


    public void ChoseAllFight()
    {
        MaskObject.SetActive(true);

        EnableChose = false;

        AudioControllerBase.ReleaseLeaveMusic();
        float voice_delay = 0f;

        AudioController.PlaySound("show_hero", StreamGroup.FX);

        AudioClip sound = LocalizationManager.GetSound("hp - 55");
        if (sound != null)
        {
            voice_delay = sound.length + 0.5f;
        }


        CollidersOn(false);

        AllHeroVSBoss.transform.localScale = Vector3.zero;
        AllHeroVSBoss.SetActive(true);
        AllHeroVSBoss.transform.DOScale(new Vector3(0.8f, 0.8f), 1f);

        Shine.startColor = new Color(0f, 170f / 255f, 1f, 0.5f);
        Shine.GetComponent<Renderer>().sortingOrder = 150;
        Shine.gameObject.SetActive(true);

        AudioController.PlayVoice("hp - 55");

        DOVirtual.DelayedCall(voice_delay, () =>
        {
            SceneLoader.SwitchToScene(Scenes.AllFight);
        });


    }

    void StarsBlock()
    {
#if UNITY_ANDROID
        Stars_control.CheckFilledStars();

#endif
        Stars_control.GetNextFreeStaticStar();
        Stars_control.DetermainationMovedStar();
    }
    
    
    void SetAllCostumesStuffVisualization()
    {
        light.intensity = C_Game_Controller.Instance.allCostumesStuffLight;
        foreach (var star in stars)
        {
            star.SetActive(C_Game_Controller.Instance.activeStars);
        }
    }

    void ActivateStuffAnimation()
    {
		allCostumesActivated = true;

		string voice = "hp - 53";
	
	
		AudioClip sound = LocalizationManager.GetSound(voice);

		if (sound != null)
		{
			delayAfterActiveteStsrs = sound.length - 0.5f;
		}

        DOTween.KillAll();

        StartGame();

		AudioController.PlayVoice(voice);

        if (EndMessage != null) EndMessage();

#if UNITY_ANDROID
        Stars_control.CheckFilledStars();
#endif
        

        Background.SetTrigger("Costumes");


        light.DOIntensity(0.7f, 3f);

        DOVirtual.DelayedCall(3f, () => C_Game_Controller.Instance.ChangeVisualizationOfAllCostumesStuff(0.7f));

        foreach (var star in stars)
        {
            star.transform.DOLocalMove(Vector3.zero, 3f).OnComplete(() => star.SetActive(false));
        }
    }

    void EnabledStuff()
    {
        light.intensity = 0.7f;
        
        foreach (var star in stars)
        {
            star.SetActive(false);
        }

        if (AllCostumesCollidersON)
        {
            AllCostumesStuff.enabled = true;
        }

        C_Game_Controller.Instance.activeStars = false;
    }
    void DisabledStuff()
    {
        light.intensity = 0f;

        foreach (var star in stars)
        {
            star.SetActive(true);
        }

        C_Game_Controller.Instance.activeStars = true;
    }

    void DisableButtonStuff()
    {
        if (EnableButtonBuy != null) EnableButtonBuy();
    }

}
