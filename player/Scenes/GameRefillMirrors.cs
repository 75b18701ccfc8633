// The GameRefillMirrors scene (the Stone boss): the grid of 5 by 5 cells of 1.6 units around the
// middle of the screen, where the light goes down from its start on the top row and is to reach
// the end on the bottom row by way of the mirrors, which turn when tapped; the beam's line, the
// wire and the battery at the end; the result panel.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using ValnoVik;

public static class GameRefillMirrorsScene
{
    public static void Build()
    {
        Travel.Camera(5);
        GameObject canvas = RefillParts.Canvas("Canvas");
        ResultPanelController result = RefillParts.ResultPanel();

        GameObject area = MainMenuScene.Ui("Grid", canvas.transform, 0, 0, 8, 8);
        area.GetComponent<Image>().raycastTarget = false;
        GameObject container = MainMenuScene.Ui("Mirrors", area.transform, 0, 0, 8, 8);
        container.GetComponent<Image>().raycastTarget = false;
        GameObject beam = new GameObject("Beam");
        beam.AddComponent<RectTransform>().SetParent(container.transform, false);
        UILineRenderer line = beam.AddComponent<UILineRenderer>();
        line.raycastTarget = false;
        GameObject wire = MainMenuScene.Ui("Wire", canvas.transform, 0, -4.5f, 1, 1);
        wire.GetComponent<Image>().raycastTarget = false;

        ReflectionGrid grid = area.AddComponent<ReflectionGrid>();
        Travel.Set(grid, "resultPanel", result);
        Travel.Set(grid, "m_MirrorBasePrefab", Resources.Load<GameObject>("Mirror"));
        Travel.Set(grid, "m_Container", container.transform);
        Travel.Set(grid, "m_WireImage", (RectTransform)wire.transform);
        Travel.Set(grid, "m_BattaryAnimaiton", RefillParts.Spine("Battery", null, 6, -4));
        Travel.Set(grid, "m_LineRenderer", line);
        Travel.Set(grid, "m_Canvas", (RectTransform)canvas.transform);
        ReflectionGrid.Settings settings = new ReflectionGrid.Settings();
        Travel.Set(settings, "m_Width", 5);
        Travel.Set(settings, "m_Height", 5);
        Travel.Set(settings, "m_MapElements", 3);
        Travel.Set(settings, "m_RotationSpeed", 0.5f);
        Travel.Set(grid, "m_Settings", settings);
        string[] sprites = { "Mirror", "LightStart", "LightEnd" };
        Mirror[] mirrors = new Mirror[sprites.Length];
        for (int i = 0; i < mirrors.Length; i++)
        {
            mirrors[i] = new Mirror();
            Travel.Set(mirrors[i], "m_MirrorType", (Mirror.Type)i);
            Travel.Set(mirrors[i], "m_Sprite", RefillParts.Sprite(sprites[i]));
        }
        Travel.Set(grid, "m_MirrorDatabase", mirrors);

        Travel.Set(new GameObject("MiniGame") { tag = "MiniGame" }.AddComponent<MiniGameRefillMirrors>(), "m_MirrorsGrid", grid);
    }
}
