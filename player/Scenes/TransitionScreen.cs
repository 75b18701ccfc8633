// The transition screen prefab that the scene loader shows during a natural switch, as its asset
// file would make it: the logo that FadeScreenController picks among its variants, and the load
// progress as a fill (LoadingIndicator), a percentage (LoadingPercent) and a bar
// (LoadingProgressRect).
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public static class TransitionScreenPrefab
{
    public static GameObject Build()
    {
        GameObject screen = MainMenuScene.Ui("TransitionScreen", null, 0, 0, 17.8f, 10f);
        screen.AddComponent<Canvas>();
        FadeScreenController fade = screen.AddComponent<FadeScreenController>();
        fade.logo = MainMenuScene.Ui("Logo", screen.transform, 0, 1, 4, 4).GetComponent<Image>();
        fade.logoVariants = new Sprite[3];
        for (int i = 0; i < fade.logoVariants.Length; i++) fade.logoVariants[i] = new Sprite { name = "Logo" + (i + 1) };
        MainMenuScene.Ui("Indicator", screen.transform, 0, -2.5f, 1, 1).AddComponent<LoadingIndicator>();
        MainMenuScene.Label("Percent", screen.transform, "").gameObject.AddComponent<LoadingPercent>();
        GameObject bar = MainMenuScene.Ui("ProgressBar", screen.transform, 0, -4, 10, 0.3f);
        RectTransform progress = (RectTransform)MainMenuScene.Ui("Progress", bar.transform, 0, 0, 0, 0).transform;
        progress.anchorMin = new Vector2(0, 0);
        progress.pivot = new Vector2(0, 0.5f);
        progress.gameObject.AddComponent<LoadingProgressRect>();
        return screen;
    }
}
