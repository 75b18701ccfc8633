// The pause of the scenes whose controllers stop their tweens when GoToSceneButtonExtended reports
// GoToIntroPressed (the trips, RoadMylt, the city runs, the duels, AllFight), as their scene files
// would make it: the pause button with PauseSlider's menu (Home and Restart) and the fade behind
// it, the PauseManager that the button's press pauses and resumes, and Home and Restart on the
// scene's result panel too.
using OBTAVEL;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public static class PauseMenu
{
    /// <summary>
    /// Builds the pause over the main camera's view; Restart goes to the scene given with the tag
    /// given.
    /// </summary>
    public static void Build(Scenes scene, string restartTag = "Restart")
    {
        // Laid out as MainMenu's canvas, 17.8 by 10 units, grown to the view, and a little in front
        // of the scene, so that the fade's collider covers what lies behind it.
        Camera view = Camera.main;
        GameObject canvas = MainMenuScene.Ui("PauseCanvas", null, 0, 0, 17.8f, 10);
        canvas.AddComponent<Canvas>();
        canvas.GetComponent<Image>().raycastTarget = false;
        canvas.transform.position = new Vector3(view.transform.position.x, view.transform.position.y, -1);
        canvas.transform.localScale = Vector3.one * view.orthographicSize / 5;

        PauseSlider slider = canvas.AddComponent<PauseSlider>();
        slider.Fade = MainMenuScene.Ui("PauseFade", canvas.transform, 0, 0, 17.8f, 10).GetComponent<Image>();
        slider.Fade.color = new Color(0, 0, 0, 0);
        slider.Fade.raycastTarget = false;
        BoxCollider block = slider.Fade.gameObject.AddComponent<BoxCollider>();
        block.size = new Vector3(17.8f, 10, 1);
        block.enabled = false;
        slider.FadeColl = block;
        // The menu waits past the right edge and slides in by the slider's offset.
        GameObject place = MainMenuScene.Ui("PauseMenuPlace", canvas.transform, 13, 0, 8, 6);
        place.GetComponent<Image>().raycastTarget = false;
        slider.Slider = (RectTransform)MainMenuScene.Ui("PauseMenu", place.transform, 0, 0, 8, 6).transform;
        HomeAndRestart(slider.Slider, 2, 0, 2, scene, restartTag);
        MainMenuScene.Ui("PauseButton", canvas.transform, 8.2f, 4.3f, 1, 1).AddComponent<Button>().onClick.AddListener(slider.ShowMenu);

        new GameObject("PauseManager").AddComponent<PauseManager>();

        ResultPanelController result = Object.FindObjectOfType<ResultPanelController>();
        if (result != null) HomeAndRestart(result.transform.Find("ResultPanel"), 300, -180, 150, scene, restartTag);
    }

    /// <summary>
    /// Home (to Intro) x left of (0, y) and Restart x right of it, each size wide.
    /// </summary>
    static void HomeAndRestart(Transform panel, float x, float y, float size, Scenes scene, string restartTag)
    {
        MainMenuScene.Ui("Home", panel, -x, y, size, size).AddComponent<GoToSceneButtonExtended>().target = Scenes.Intro;
        GameObject restart = MainMenuScene.Ui("Restart", panel, x, y, size, size);
        restart.tag = restartTag;
        restart.AddComponent<GoToSceneButtonExtended>().target = scene;
    }
}
