// The mirror grid's cell prefab: a collider tagged "Mirror" that the neighbours' rays find, and
// on its child the picture that turns, which a finger taps.
using UnityEngine;
using ValnoVik;

public static class MirrorPrefab
{
    public static GameObject Build()
    {
        GameObject mirror = MainMenuScene.Ui("Mirror", null, 0, 0, 1, 1);
        mirror.tag = "Mirror";
        mirror.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
        GameObject image = MainMenuScene.Ui("Image", mirror.transform, 0, 0, 1, 1);
        mirror.AddComponent<BoxCollider2D>();
        Travel.Set(mirror.AddComponent<MirrorBase>(), "m_Image", image.GetComponent<UnityEngine.UI.Image>());
        return mirror;
    }
}
