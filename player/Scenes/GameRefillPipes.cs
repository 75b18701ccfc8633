// The GameRefillPipes scene (the Water and Fire bosses): the pipe grid of 6 by 4 cells on the
// left, whose highlighted cell is filled by tapping its shape among the nine buttons of the pipes
// panel on the right; the hero by the fire engine, the hose, the engine and its waypoint off to
// the right where the camera follows it; the result panel.
using System;
using UnityEngine;
using UnityEngine.UI;
using ValnoVik;

public static class GameRefillPipesScene
{
    public static void Build()
    {
        Camera camera = Travel.Camera(5);
        GameObject canvas = RefillParts.Canvas("Canvas");
        ResultPanelController result = RefillParts.ResultPanel();
        PipeGrid grid = Grid<PipeGrid>(canvas.transform, result);

        MiniGameRefillPipes game = new GameObject("MiniGame").AddComponent<MiniGameRefillPipes>();
        Travel.Set(game, "resultPanel", result);
        Travel.Set(game, "m_PipesGrid", grid);
        Travel.Set(game, "m_Camera", camera);
        Transform car = new GameObject("CarCenter").transform;
        car.position = new Vector3(10, 0, 0);
        Travel.Set(game, "m_CarCenterTransform", car);
        Transform waypoint = new GameObject("Waypoint").transform;
        waypoint.position = new Vector3(20, 0, 0);
        Travel.Set(game, "m_Waypoint", waypoint);
        Travel.Set(game, "m_HoseAnimation", RefillParts.Spine("Hose", null, 7, -3));
        Travel.Set(game, "m_CarAnimation", RefillParts.Spine("FireEngine", null, 10, -3));
        Travel.Set(game, "m_Heroes", Heroes("Heroes", false));
        Travel.Set(game, "m_MoovableHeroes", Heroes("MovingHeroes", true));
    }

    /// <summary>
    /// The five heroes, named as the Heroes values, off until the game shows the player's one; the
    /// moving ones are Spine figures.
    /// </summary>
    public static GameObject[] Heroes(string name, bool spine)
    {
        Transform parent = new GameObject(name).transform;
        string[] heroes = Enum.GetNames(typeof(Heroes));
        GameObject[] list = new GameObject[heroes.Length];
        for (int i = 0; i < heroes.Length; i++)
        {
            list[i] = spine ? RefillParts.Spine(heroes[i], parent, -7, -3).gameObject : new GameObject(heroes[i]);
            list[i].transform.SetParent(parent, false);
            list[i].SetActive(false);
        }
        return list;
    }

    /// <summary>
    /// The grid of 6 by 4 one-unit cells around (-3, 0.5), the route from its bottom left to its
    /// bottom right cell with one branch of up to two cells, and the pipes panel of nine shape
    /// buttons in three rows around (5, 0.5). Every shape has its picture named after it.
    /// </summary>
    internal static T Grid<T>(Transform canvas, ResultPanelController result) where T : PipeGrid
    {
        GameObject area = MainMenuScene.Ui("Grid", canvas, -3, 0.5f, 6, 4);
        area.GetComponent<Image>().raycastTarget = false;
        GameObject map = MainMenuScene.Ui("Map", area.transform, 0, 0, 6, 4);
        map.GetComponent<Image>().raycastTarget = false;
        GameObject panel = MainMenuScene.Ui("PipesPanel", canvas, 5, 0.5f, 3.3f, 3.3f);
        panel.GetComponent<Image>().raycastTarget = false;
        panel.AddComponent<GridLayoutGroup>().cellSize = new Vector2(1.1f, 1.1f);
        panel.SetActive(false);

        T grid = area.AddComponent<T>();
        grid.resultPanel = result;
        Travel.Set(grid, "m_MapContainer", map.transform);
        Travel.Set(grid, "m_MapPrefab", Resources.Load<GameObject>("PipeCell"));
        Travel.Set(grid, "m_MapCapPrefab", Resources.Load<GameObject>("PipeCell"));
        Travel.Set(grid, "m_PipeButtonsPanel", panel.transform);
        Travel.Set(grid, "m_PipeButtonPrefab", Resources.Load<GameObject>("PipeButton"));
        Travel.Set(grid, "m_Canvas", canvas.GetComponent<Canvas>());
        PipeGrid.Settings settings = new PipeGrid.Settings();
        Travel.Set(settings, "m_Width", 6);
        Travel.Set(settings, "m_Height", 4);
        Travel.Set(settings, "m_RootsCount", 1);
        Travel.Set(settings, "m_RootsLength", 3);
        Travel.Set(grid, "m_Settings", settings);
        Pipe.Type[] types = (Pipe.Type[])Enum.GetValues(typeof(Pipe.Type));
        Pipe[] pipes = new Pipe[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            pipes[i] = new Pipe();
            Travel.Set(pipes[i], "m_Type", types[i]);
            Travel.Set(pipes[i], "m_Sprite", RefillParts.Sprite(types[i].ToString()));
            Travel.Set(pipes[i], "m_SpriteOutline", RefillParts.Sprite(types[i] + "_outline"));
        }
        grid.pipesDatabase = pipes;
        return grid;
    }
}
