// The pipe grid's cell prefab (also its end caps): a dim pipe picture, and on its first child the
// outline that marks the cell to fill next, off at first.
using UnityEngine;
using UnityEngine.UI;
using ValnoVik;

public static class PipeCellPrefab
{
    public static GameObject Build()
    {
        GameObject cell = MainMenuScene.Ui("PipeCell", null, 0, 0, 1, 1);
        Image image = cell.GetComponent<Image>();
        image.color = new Color(1, 1, 1, 0.4f);
        image.raycastTarget = false;
        GameObject outline = MainMenuScene.Ui("Outline", cell.transform, 0, 0, 1, 1);
        outline.GetComponent<Image>().raycastTarget = false;
        outline.SetActive(false);
        cell.AddComponent<PipeBase>();
        return cell;
    }
}
