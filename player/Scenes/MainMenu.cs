// The MainMenu scene as its scene file would make it: the title cartoon (MainMenuController,
// MenuMainCamera, ThunderController and their Animators' clips), the start-up notice, music and
// preload of Intro, Umeng's session callbacks, and the menu: Play (lets the preloaded Intro in), the
// settings panel behind its blocker, the sound and info panels (a tap on the info panel's fade closes
// it), the slide-out menu and the language list, masked until it slides up from under its button.
// The menu shows in UIElements after the title's first run and in Canvas on later visits; both hold
// the same menu. Over all, the privacy dialog.
using OBTAVEL;
using OBTAVEL.Localization;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    public static void Build()
    {
        // The teaser melody starts first; the menu's music takes its place.
        GameObject start = new GameObject("Startup");
        start.AddComponent<MusicController>();
        start.AddComponent<StartVideoDataZZL>();
        LoadOnActivation preload = start.AddComponent<LoadOnActivation>();
        preload.target = Scenes.Intro;
        // The start-up's clip preloads the hub at once; Play shows "Loading..." and activates it.
        Host.AddClip(start.AddComponent<Animator>(), "Startup", 1f, false, (0f, "StartLoading"));
        // Umeng's session callbacks, kept from here to the end.
        new GameObject("UmengAndroidLifeCycleCallBack").AddComponent<UmengAndroidLifeCycleCallBack>();

        // MenuMainCamera brings the rig down to y 0; the camera in it is the one part two places.
        GameObject rig = new GameObject("Camera Rig");
        rig.transform.position = new Vector3(0, 8, 0);
        rig.AddComponent<MenuMainCamera>();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        Camera view = camera.AddComponent<Camera>();
        camera.transform.SetParent(rig.transform, false);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        CameraAspectBehaviour aspect = rig.AddComponent<CameraAspectBehaviour>();
        aspect.camToResize = view;
        aspect.cameraZoom16_9 = 5;
        aspect.cameraZoom4_3 = 6.6f;
        aspect.toResize = new Resize[0];

        GameObject canvas = Menu("Canvas", preload);
        canvas.SetActive(false);
        GameObject ui = Menu("UIElements", preload);
        ui.SetActive(false);

        string[] part_two = { "Sky", "City", "Logo" };
        SpriteRenderer[] sprites = new SpriteRenderer[part_two.Length];
        for (int i = 0; i < part_two.Length; i++)
        {
            sprites[i] = new GameObject(part_two[i]).AddComponent<SpriteRenderer>();
            sprites[i].enabled = false;
        }

        GameObject title = new GameObject("Title");
        MainMenuController menu = title.AddComponent<MainMenuController>();
        menu.camera = camera;
        menu.canvas = canvas;
        menu.allObjectPartTwo = sprites;
        menu.UIElements = ui;
        menu.anim = title.AddComponent<Animator>();
        Host.AddClip(menu.anim, "Title", 4.5f, false,
            (1.0f, "SetThunder"), (1.1f, "SetFlash"), (2.0f, "SetWhooh"), (2.6f, "SetLogoFallSound"),
            (3.2f, "SetTitleSound"), (3.2f, "StopPlayRain"));

        GameObject thunder = new GameObject("Thunder");
        Host.AddClip(thunder.AddComponent<Animator>(), "Thunder", 3f, false,
            (0.8f, "SpawnThunder"), (1.6f, "SpawnThunder"), (2.4f, "SpawnThunder"));
        ThunderController bolts = thunder.AddComponent<ThunderController>();
        bolts.GeneralLight = new GameObject("General Light").AddComponent<Light>();
        bolts.Thunderbolts = new ParticleSystem[2];
        for (int i = 0; i < 2; i++)
        {
            bolts.Thunderbolts[i] = new GameObject("Thunderbolt " + (i + 1)).AddComponent<ParticleSystem>();
            bolts.Thunderbolts[i].transform.SetParent(thunder.transform, false);
        }

        GameObject notice = Ui("Warning", null, 0, 0, 17.8f, 10f);
        notice.AddComponent<Canvas>();
        Warning warning = notice.AddComponent<Warning>();
        warning.warningLand = Ui("WarningLand", notice.transform, 0, 0, 17.8f, 10f);
        warning.warningPort = Ui("WarningPort", notice.transform, 0, 0, 10f, 17.8f);
        warning.ruanzhu_text = Label("Registration", warning.warningLand.transform, "Software copyright registration");
        warning.gongsi_text = Label("Company", warning.warningLand.transform, "Publisher");

        Protocol();
    }

    /// <summary>
    /// The privacy dialog on its own canvas over everything: the dialog (the link to the text,
    /// Refuse, Accept) on a dimmed background, and the text's page with Return. ProtocolController
    /// shows the dialog at start until it is accepted.
    /// </summary>
    static void Protocol()
    {
        GameObject root = Ui("Protocol", null, 0, 0, 17.8f, 10f);
        root.AddComponent<Canvas>();
        root.GetComponent<Image>().raycastTarget = false;
        ProtocolController protocol = root.AddComponent<ProtocolController>();
        protocol.bg = Ui("ProtocolBg", root.transform, 0, 0, 17.8f, 10f);
        protocol.bg.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        protocol.bg.SetActive(false);

        protocol.Dialog = Ui("Dialog", root.transform, 0, 0, 9, 5);
        Label("Message", protocol.Dialog.transform, "Please read and accept the User Agreement and Privacy Policy.");
        protocol.TextButton = Ui("Text", protocol.Dialog.transform, 0, 0.5f, 6, 0.8f).AddComponent<Button>();
        Label("TextLink", protocol.TextButton.transform, "User Agreement and Privacy Policy");
        protocol.RefuseButton = Ui("Refuse", protocol.Dialog.transform, -2, -1.5f, 3, 1).AddComponent<Button>();
        Label("RefuseLabel", protocol.RefuseButton.transform, "Refuse");
        protocol.AcceptButton = Ui("Accept", protocol.Dialog.transform, 2, -1.5f, 3, 1).AddComponent<Button>();
        Label("AcceptLabel", protocol.AcceptButton.transform, "Accept");
        protocol.Dialog.SetActive(false);

        protocol.Content = Ui("Content", root.transform, 0, 0, 14, 9);
        Label("ContentText", protocol.Content.transform, "User Agreement and Privacy Policy");
        protocol.ReturnButton = Ui("Return", protocol.Content.transform, 6, 3.8f, 1.2f, 1).AddComponent<Button>();
        protocol.Content.SetActive(false);
    }

    /// <summary>
    /// A canvas with the menu: Play, the settings, the sound and info panels, the slide-out menu
    /// and the language list.
    /// </summary>
    static GameObject Menu(string name, LoadOnActivation preload)
    {
        GameObject root = Ui(name, null, 0, 0, 17.8f, 10f);
        root.AddComponent<Canvas>();
        root.GetComponent<Image>().raycastTarget = false;

        Loading loading = root.AddComponent<Loading>();
        loading.Gr = root.AddComponent<GraphicRaycaster>();
        loading.Gr.enabled = false;
        loading.Panel = Ui("LoadingPanel", root.transform, 0, 0, 17.8f, 10f).GetComponent<Image>();
        loading.Panel.raycastTarget = false;
        loading.Panel.color = new Color(0, 0, 0, 0);
        loading.LoadingTxt = Label("LoadingText", loading.Panel.transform, "Loading...");
        loading.LoadingTxt.color = new Color(1, 1, 1, 0);

        Button play = Ui("Play", root.transform, 0, -2, 3, 1.5f).AddComponent<Button>();
        play.onClick.AddListener(loading.ShowLoading);
        play.onClick.AddListener(preload.ActivateScene);

        MySettingPanel settings = root.AddComponent<MySettingPanel>();
        settings.blocker = Ui("Blocker", root.transform, 0, 0, 17.8f, 10f);
        settings.blocker.AddComponent<CanvasBlocker>();
        settings.pannel = (RectTransform)Ui("SettingsPanel", root.transform, 0, 0, 8, 6).transform;
        Label("SettingsTitle", settings.pannel, "Settings");
        Ui("Settings", root.transform, 8, 4.2f, 1, 1).AddComponent<Button>().onClick.AddListener(settings.OpenSettingsPannel);

        SettingsSlider sound = root.AddComponent<SettingsSlider>();
        sound.Rotator = (RectTransform)Ui("SoundGear", root.transform, -8, 4.2f, 1, 1).transform;
        sound.Rotator.gameObject.AddComponent<Button>().onClick.AddListener(sound.ShowMenu);
        sound.Slider = (RectTransform)Ui("SoundStrip", sound.Rotator, 0, 0, 1, 3).transform;

        SettingButton info = root.AddComponent<SettingButton>();
        Ui("Info", root.transform, -6.5f, 4.2f, 1, 1).AddComponent<Button>().onClick.AddListener(info.ShowSettings);
        info.Fade = Ui("InfoFade", root.transform, 0, 0, 17.8f, 10f);
        info.Fade.AddComponent<Button>().onClick.AddListener(info.ShowSettings);
        info.Fade.SetActive(false);
        info.Panel = Ui("InfoPanel", root.transform, 0, 0, 6, 4);
        Label("InfoText", info.Panel.transform, "For parents");
        info.Panel.SetActive(false);

        GoToGameScript more = root.AddComponent<GoToGameScript>();
        more.Rotator = (RectTransform)Ui("MoreButton", root.transform, 8, -4.2f, 1, 1).transform;
        more.Rotator.gameObject.AddComponent<Button>().onClick.AddListener(more.ShowMenu);
        more.Slider = (RectTransform)Ui("MorePanel", more.Rotator, 0, 0, 8.5f, 1).transform;

        // The list hangs from the foot of its masked place, under its button, and slides up by its
        // height into the place.
        GameObject place = Ui("LanguagePlace", root.transform, -8, -3.7f, 1, 3);
        place.GetComponent<Image>().raycastTarget = false;
        ((RectTransform)place.transform).pivot = new Vector2(0.5f, 0);
        place.AddComponent<RectMask2D>();
        GameObject languages = Ui("LanguageList", place.transform, 0, 0, 1, 3);
        ((RectTransform)languages.transform).pivot = new Vector2(0.5f, 1);
        SlidingPannel list = languages.AddComponent<SlidingPannel>();
        list.slide_direction = new Vector2(0, 1);
        list.Rotator = (RectTransform)Ui("LanguageButton", root.transform, -8, -4.2f, 1, 1).transform;
        list.Rotator.gameObject.AddComponent<Button>().onClick.AddListener(list.ShowMenu);
        list.scroller = languages.AddComponent<ScrollRect>();
        list.scroller.content = (RectTransform)Ui("Languages", languages.transform, 0, -1.5f, 1, 3).transform;
        foreach (Languages.Language lang in System.Enum.GetValues(typeof(Languages.Language)))
        {
            Ui(lang.ToString(), list.scroller.content, 0, 1 - (int)lang, 1, 1).AddComponent<LangToggle>().lang = lang;
        }
        return root;
    }

    /// <summary>
    /// A UI object with a blank picture: its rect is w by h world units around (x, y) in its parent.
    /// </summary>
    public static GameObject Ui(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject go = new GameObject(name);
        RectTransform rect = go.AddComponent<RectTransform>();
        rect.SetParent(parent, false);
        rect.sizeDelta = new Vector2(w, h);
        rect.localPosition = new Vector3(x, y, 0);
        go.AddComponent<Image>();
        return go;
    }

    public static Text Label(string name, Transform parent, string text)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>().SetParent(parent, false);
        Text label = go.AddComponent<Text>();
        label.text = text;
        label.raycastTarget = false;
        return label;
    }
}
