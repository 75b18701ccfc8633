// The GameRefillWires scene (the Ice boss): the pipes game's grid and panel of shapes, here the
// wires to lay (MiniGameRefillWires on a WireGrid, the same grid), the hero, and the result panel.
using UnityEngine;
using ValnoVik;

public static class GameRefillWiresScene
{
    public static void Build()
    {
        Travel.Camera(5);
        GameObject canvas = RefillParts.Canvas("Canvas");
        ResultPanelController result = RefillParts.ResultPanel();
        WireGrid grid = GameRefillPipesScene.Grid<WireGrid>(canvas.transform, result);

        MiniGameRefillWires game = new GameObject("MiniGame") { tag = "MiniGame" }.AddComponent<MiniGameRefillWires>();
        Travel.Set(game, "m_PipesGrid", grid);
        Travel.Set(game, "m_Heroes", GameRefillPipesScene.Heroes("Heroes", false));
    }
}
