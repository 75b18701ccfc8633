// The MainMenu scene as its scene file and its title clip would make it: the objects that
// MainMenuController, MenuMainCamera and ThunderController need, with their fields wired, and the
// clip's animation events at the times the clip sends them.
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    /// <summary>
    /// The title clip's events, in order: when, on which object, which function.
    /// </summary>
    static readonly (float time, string target, string function)[] title_clip =
    {
        (0.8f, "Thunder", "SpawnThunder"),
        (1.0f, "Title", "SetThunder"),
        (1.1f, "Title", "SetFlash"),
        (1.6f, "Thunder", "SpawnThunder"),
        (2.0f, "Title", "SetWhooh"),
        (2.4f, "Thunder", "SpawnThunder"),
        (2.6f, "Title", "SetLogoFallSound"),
        (3.2f, "Title", "SetTitleSound"),
        (3.2f, "Title", "StopPlayRain"),
    };

    public static void Build()
    {
        // MenuMainCamera brings the rig down to y 0; the camera in it is the one part two places.
        GameObject rig = new GameObject("Camera Rig");
        rig.transform.position = new Vector3(0, 8, 0);
        rig.AddComponent<MenuMainCamera>();
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.SetParent(rig.transform, false);
        camera.transform.localPosition = new Vector3(0, 0, -10);

        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        GameObject ui = new GameObject("UIElements");
        new GameObject("Play").AddComponent<Image>().transform.SetParent(ui.transform, false);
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

        GameObject thunder = new GameObject("Thunder");
        thunder.AddComponent<Animator>();
        ThunderController bolts = thunder.AddComponent<ThunderController>();
        bolts.GeneralLight = new GameObject("General Light").AddComponent<Light>();
        bolts.Thunderbolts = new ParticleSystem[2];
        for (int i = 0; i < 2; i++)
        {
            bolts.Thunderbolts[i] = new GameObject("Thunderbolt " + (i + 1)).AddComponent<ParticleSystem>();
            bolts.Thunderbolts[i].transform.SetParent(thunder.transform, false);
        }
    }

    /// <summary>
    /// Runs the frames of the title clip, delivering its events, then at most ten seconds more
    /// until the menu's UI elements show.
    /// </summary>
    public static void PlayTitle()
    {
        foreach ((float time, string target, string function) in title_clip)
        {
            while (Time.unscaledTime < time - 1e-4f) Host.RunFrames(1);
            Host.SendAnimationEvent(GameObject.Find(target), function);
        }
        GameObject ui = Object.FindObjectOfType<MainMenuController>().UIElements;
        for (int i = 0; i < 600 && !ui.activeSelf; i++) Host.RunFrames(1);
    }
}
