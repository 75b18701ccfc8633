// The prefab of a pipe-shape button of the pipes panel: the shape's picture on its first child;
// a finger down on it picks that shape (PipePanelButton.OnPointerDown, wired by its EventTrigger).
using UnityEngine;
using UnityEngine.EventSystems;
using ValnoVik;

public static class PipeButtonPrefab
{
    public static GameObject Build()
    {
        GameObject button = MainMenuScene.Ui("PipeButton", null, 0, 0, 1, 1);
        MainMenuScene.Ui("Icon", button.transform, 0, 0, 0.8f, 0.8f).GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
        Travel.Trigger(button, EventTriggerType.PointerDown, button.AddComponent<PipePanelButton>().OnPointerDown);
        return button;
    }
}
