// The Intro scene (the hub) as its scene file would make it: IntroController with its fields
// wired, GD, the hippo (HippaMenu) and the background with their Animators' clips, the five
// costumes (CostumeScr, a BoxCollider each, named after GD.Powers) and the heroes they show (named
// after Heroes, a Spine skeleton each), the star meter around the all-costumes object
// (AllHeroStuffChoise) with a flying star per hero, and on the canvas: the boss carousel
// (BossesScrollPanelController, ScrollingPanel, BossesChoseController, a BossCardController card
// per boss with its Spine skeleton, the Water and Stone locks of ADVideoManager), the AllFight
// panel (PanelBuy), the TEST button and the purchase dialogue with its buy button
// (C_ButtonBuyLocation).
using System.Collections.Generic;
using OBTAVEL.PurchaseDialogue;
using Spine.Unity;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class IntroScene
{
    static readonly Bosses[] bosses = { Bosses.LavaMonster, Bosses.WaterMonster, Bosses.StoneMonster, Bosses.FireMonster, Bosses.IceMonster };
    static readonly string[] slots = { "BossLava", "BossWater", "BossStone", "BossFire", "BossIce" };

    /// <summary>
    /// Room between two cards of the carousel, in world units.
    /// </summary>
    const int card_spacing = 4;

    public static void Build()
    {
        // The hub's controller wakes first, so it hears a landed star before the star meter does:
        // the fifth star's ActivateStuffAnimation then ends the voice that the landing began and
        // begins it once more.
        GameObject hub = new GameObject("IntroController");
        IntroController intro = hub.AddComponent<IntroController>();
        new GameObject("GD").AddComponent<GD>();

        Travel.Camera(5);

        GameObject background = new GameObject("Background");
        intro.Background = background.AddComponent<Animator>();
        Host.AddClip(intro.Background, "Idle", 1f, true);
        Host.AddClip(intro.Background, "Shift", 1f, false);
        Host.AddClip(intro.Background, "Costumes", 3f, false);

        GameObject hippa = new GameObject("Hippa");
        hippa.transform.position = new Vector3(-2, -2.5f, 0);
        hippa.AddComponent<HippaMenu>();
        Animator hippa_anim = hippa.AddComponent<Animator>();
        Host.AddClip(hippa_anim, "Idle", 2f, true);
        Host.AddClip(hippa_anim, "StartI", 1f, false);
        Host.AddClip(hippa_anim, "Think", 2f, true);
        Host.AddClip(hippa_anim, "ThinkI", 1f, false);
        intro.HippaMenuPersonage = hippa;

        Costumes(intro);
        StarMeter(intro);

        intro.Shine = new GameObject("Shine").AddComponent<ParticleSystem>();
        intro.Shine.gameObject.AddComponent<Renderer>();
        intro.Shine.transform.position = hippa.transform.position;
        intro.Shine.gameObject.SetActive(false);
        intro.AllHeroVSBoss = new GameObject("AllHeroVSBoss");
        intro.AllHeroVSBoss.SetActive(false);

        GameObject canvas = MainMenuScene.Ui("IntroCanvas", null, 0, 0, 17.8f, 10f);
        canvas.AddComponent<Canvas>();
        canvas.GetComponent<Image>().raycastTarget = false;
        Carousel(intro, canvas.transform);
        PanelBuy buy = AllFightPanel(intro, canvas.transform);
        GameObject unlock = MainMenuScene.Ui("Unlock", canvas.transform, 6, -4.5f, 2, 0.8f);
        unlock.AddComponent<Button>().onClick.AddListener(() => buy.ShowPannel(true));
        MainMenuScene.Label("UnlockLabel", unlock.transform, "All heroes");
        PurchaseDialogue(intro, canvas.transform);
        intro.MaskObject = MainMenuScene.Ui("Mask", canvas.transform, 0, 0, 17.8f, 10f);
        intro.MaskObject.SetActive(false);
    }

    /// <summary>
    /// The five costumes on their rack, off until the hippo has asked to choose, and the hero that
    /// each one shows; the all-costumes object is the sixth that the hub points at.
    /// </summary>
    static void Costumes(IntroController intro)
    {
        GameObject rack = new GameObject("Costumes");
        GameObject heroes = new GameObject("Heroes");
        GD.Powers[] powers = (GD.Powers[])System.Enum.GetValues(typeof(GD.Powers));
        intro.Costumes = new BoxCollider[powers.Length];
        intro.CostumesTr = new Transform[powers.Length + 1];
        intro.Heroes = new GD.Hero[powers.Length];
        for (int i = 0; i < powers.Length; i++)
        {
            GameObject costume = new GameObject(powers[i].ToString());
            costume.transform.SetParent(rack.transform, false);
            costume.transform.localPosition = new Vector3(-6 + 3 * i, 2.8f, 0);
            costume.AddComponent<CostumeScr>().type = powers[i];
            intro.Costumes[i] = costume.AddComponent<BoxCollider>();
            intro.Costumes[i].size = new Vector3(2.4f, 2.4f, 1);
            intro.Costumes[i].enabled = false;
            intro.CostumesTr[i] = costume.transform;

            GameObject hero = new GameObject(((Heroes)i).ToString());
            hero.transform.SetParent(heroes.transform, false);
            hero.transform.localPosition = new Vector3(0, -1.5f, 0);
            new GameObject("Skeleton").AddComponent<SkeletonAnimation>().transform.SetParent(hero.transform, false);
            hero.SetActive(false);
            intro.Heroes[i] = new GD.Hero { type = powers[i], Object = hero };
        }
    }

    /// <summary>
    /// The all-costumes object, tappable only once AllFight is open, under its light; around it
    /// the five star slots, which fly into it when all are full; the buy button's collider lies in
    /// the purchase dialogue. A won level's star flies from the hippo, one per hero.
    /// </summary>
    static void StarMeter(IntroController intro)
    {
        GameObject stuff = new GameObject("AllCostumesStuff");
        stuff.transform.position = new Vector3(6, -2.5f, 0);
        stuff.AddComponent<AllHeroStuffChoise>();
        intro.AllCostumesStuff = stuff.AddComponent<BoxCollider2D>();
        intro.AllCostumesStuff.size = new Vector2(3, 3);
        intro.AllCostumesStuff.enabled = false;
        intro.CostumesTr[intro.CostumesTr.Length - 1] = stuff.transform;
        GameObject light = new GameObject("AllCostumesLight");
        light.transform.SetParent(stuff.transform, false);
        intro.light = light.AddComponent<Light>();
        intro.light.intensity = 0;

        GameObject meter = new GameObject("Stars");
        meter.transform.position = stuff.transform.position;
        StarsController stars = meter.AddComponent<StarsController>();
        intro.Stars_control = stars;
        stars.parentToStar = meter;
        stars.staticStars = new List<GameObject>();
        stars.movedStars = new List<GameObject>();
        Vector2[] places = { new Vector2(-2, 1.5f), new Vector2(-1, 2.3f), new Vector2(0, 2.6f), new Vector2(1, 2.3f), new Vector2(2, 1.5f) };
        for (int i = 0; i < places.Length; i++)
        {
            GameObject slot = new GameObject("StarSlot" + (i + 1));
            slot.transform.SetParent(meter.transform, false);
            slot.transform.localPosition = places[i];
            slot.AddComponent<StarsTaker>();
            GameObject star = new GameObject("Star");
            star.transform.SetParent(slot.transform, false);
            star.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "star" };
            star.GetComponent<SpriteRenderer>().enabled = false;
            stars.staticStars.Add(slot);
        }
        intro.stars = stars.staticStars;

        GameObject flying = new GameObject("FlyingStars");
        flying.transform.position = intro.HippaMenuPersonage.transform.position;
        foreach (Heroes hero in System.Enum.GetValues(typeof(Heroes)))
        {
            GameObject star = new GameObject(hero.ToString());
            star.transform.SetParent(flying.transform, false);
            star.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "star_" + hero };
            star.AddComponent<StarsMove>();
            GameObject shine = new GameObject("Shine");
            shine.transform.SetParent(star.transform, false);
            shine.SetActive(false);
            star.SetActive(false);
            stars.movedStars.Add(star);
        }
    }

    /// <summary>
    /// The boss panel: its show clip calls SetBossesInPos; the cards rise from below into the
    /// carousel's slots, flip, and their choose buttons grow. The Water and Stone slots hold
    /// ADVideoManager's locks over their buttons; the Ice card asks for a rewarded video.
    /// </summary>
    static void Carousel(IntroController intro, Transform canvas)
    {
        BossesScrollPanelController panel_control = canvas.gameObject.AddComponent<BossesScrollPanelController>();
        intro.BossesScrollPanel = panel_control;
        panel_control.fade = MainMenuScene.Ui("BossesFade", canvas, 0, 0, 17.8f, 10f);
        panel_control.fade.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        panel_control.fade.SetActive(false);

        GameObject pannel = MainMenuScene.Ui("BossesPanel", canvas, 0, 0, 17.8f, 10f);
        pannel.GetComponent<Image>().raycastTarget = false;
        panel_control.pannel = (RectTransform)pannel.transform;
        Host.AddClip(pannel.AddComponent<Animator>(), "Show", 0.5f, false, (0.1f, "SetBossesInPos"));
        BossesChoseController chose = pannel.AddComponent<BossesChoseController>();
        chose.bossHolder = MainMenuScene.Ui("BossDeck", pannel.transform, 0, -8, 3, 4);
        chose.bosses = new List<GameObject>();
        chose.buttons = new List<GameObject>();
        chose.posses = new List<Transform>();

        GameObject viewport = MainMenuScene.Ui("Carousel", pannel.transform, 0, 0, 17.8f, 6);
        ScrollingPanel scrolling = viewport.AddComponent<ScrollingPanel>();
        scrolling.center = (RectTransform)MainMenuScene.Ui("Center", viewport.transform, 0, 0, 0.1f, 0.1f).transform;
        scrolling.center.GetComponent<Image>().raycastTarget = false;
        scrolling.panel = (RectTransform)MainMenuScene.Ui("Cards", viewport.transform, 0, 0, 0, 0).transform;
        scrolling.panel.anchoredPosition = new Vector2(-card_spacing, 0);
        scrolling.startPosPanel = -card_spacing;
        ScrollRect scroll = viewport.AddComponent<ScrollRect>();
        scroll.content = scrolling.panel;
        scroll.vertical = false;
        Travel.Trigger(viewport, EventTriggerType.BeginDrag, scrolling.StartDrag);
        Travel.Trigger(viewport, EventTriggerType.EndDrag, scrolling.EndDrag);

        ADVideoManager locks = new GameObject("ADVideoManager").AddComponent<ADVideoManager>();
        scrolling.items = new GameObject[bosses.Length];
        for (int i = 0; i < bosses.Length; i++)
        {
            GameObject slot = MainMenuScene.Ui(slots[i], scrolling.panel, card_spacing * i, 0, 3, 4.5f);
            scrolling.items[i] = slot;
            chose.posses.Add(slot.transform);

            GameObject card = MainMenuScene.Ui(bosses[i].ToString(), slot.transform, 0, -8, 3, 4.5f);
            card.GetComponent<Image>().raycastTarget = false;
            card.AddComponent<SkeletonAnimation>();
            chose.bosses.Add(card);

            GameObject choose = MainMenuScene.Ui("Choose", slot.transform, 0, 0, 3, 4.5f);
            choose.transform.localScale = Vector3.zero;
            BossCardController action = choose.AddComponent<BossCardController>();
            action.target = bosses[i];
            action.rewarded = bosses[i] == Bosses.IceMonster;
            choose.AddComponent<Button>().onClick.AddListener(action.Action);
            chose.buttons.Add(choose);

            if (bosses[i] == Bosses.WaterMonster || bosses[i] == Bosses.StoneMonster)
            {
                GameObject lock_obj = MainMenuScene.Ui("Lock", slot.transform, 0, 0, 3, 4.5f);
                lock_obj.AddComponent<Button>().onClick.AddListener(() => locks.OnClickGetVideoReward(lock_obj));
                if (bosses[i] == Bosses.WaterMonster) locks.waterLock = lock_obj;
                else locks.stoneLock = lock_obj;
            }
        }

        scrolling.btnLeft = MainMenuScene.Ui("ArrowLeft", pannel.transform, -8, -3.5f, 1.2f, 1.2f);
        scrolling.btnLeft.AddComponent<Button>().onClick.AddListener(scrolling.ToLeftScrollTap);
        scrolling.btnRight = MainMenuScene.Ui("ArrowRight", pannel.transform, 8, -3.5f, 1.2f, 1.2f);
        scrolling.btnRight.AddComponent<Button>().onClick.AddListener(scrolling.ToRightScrollTap);
        pannel.SetActive(false);
    }

    /// <summary>
    /// The AllFight panel, shown from nothing by the Unlock button: a rewarded video (Watch) or
    /// CloseBuy.
    /// </summary>
    static PanelBuy AllFightPanel(IntroController intro, Transform canvas)
    {
        GameObject pannel = MainMenuScene.Ui("BuyPanel", canvas, 0, -1.5f, 9, 6);
        pannel.transform.localScale = Vector3.zero;
        PanelBuy buy = pannel.AddComponent<PanelBuy>();
        buy.introController = intro;
        buy.pannel = (RectTransform)pannel.transform;
        buy.source = pannel.AddComponent<AudioSource>();
        buy.audio = new List<AudioClips> { new AudioClips { language = Languages.Language.English, clip = Resources.Load<AudioClip>("all_heroes_offer") } };
        MainMenuScene.Label("BuyText", pannel.transform, "All heroes against all bosses");
        GameObject watch = MainMenuScene.Ui("Watch", pannel.transform, 0, -1.5f, 3, 1);
        watch.AddComponent<Button>().onClick.AddListener(buy.On_Buy);
        MainMenuScene.Label("WatchLabel", watch.transform, "Watch a video");
        MainMenuScene.Ui("CloseBuy", pannel.transform, 4, 2.4f, 1, 1).AddComponent<Button>().onClick.AddListener(buy.On_Close);
        return buy;
    }

    /// <summary>
    /// The TEST button and the purchase dialogue it opens: the buy button (C_ButtonBuyLocation,
    /// the hub's ButtonBuy) asks the store; CloseDialogue hides the dialogue.
    /// </summary>
    static void PurchaseDialogue(IntroController intro, Transform canvas)
    {
        GameObject dialogue = MainMenuScene.Ui("PurchaseDialogue", canvas, 0, -1.5f, 9, 6);
        PurchaseDialogueUI ui = dialogue.AddComponent<PurchaseDialogueUI>();
        MainMenuScene.Label("PurchaseText", dialogue.transform, "Unlock the full game");
        GameObject buy = MainMenuScene.Ui("Buy", dialogue.transform, 0, -1.5f, 3, 1);
        buy.AddComponent<C_ButtonBuyLocation>();
        MainMenuScene.Label("BuyLabel", buy.transform, "Buy");
        BoxCollider2D button = buy.AddComponent<BoxCollider2D>();
        button.size = new Vector2(3, 1);
        intro.ButtonBuy = button;
        MainMenuScene.Ui("CloseDialogue", dialogue.transform, 4, 2.4f, 1, 1).AddComponent<Button>().onClick.AddListener(() => dialogue.SetActive(false));
        dialogue.SetActive(false);

        GameObject test = MainMenuScene.Ui("TEST", canvas, -8, 4.2f, 1.5f, 1);
        test.AddComponent<TEST>().panel = ui;
        MainMenuScene.Label("TESTLabel", test.transform, "TEST");
        test.AddComponent<Button>().onClick.AddListener(test.GetComponent<TEST>().Open);
    }
}
