// The DressUp scene as its scene file would make it: the hippo with its bare Body and Head and the
// worn sprites of the five costumes and masks (hidden until put on), the shine, and on the canvas
// the wardrobe of five costumes and five masks named as the code compares them ("super",
// "Masksuper", ...), which C_LevelController narrows to the chosen hero's, and the drop slots
// tagged "Body" and "Head" over the hippo. The scene's pieces were world sprites; here they are UI
// objects so that the finger's drag and drop reach them, and the slots lie over the wardrobe so a
// piece dragged onto a slot drops on it.
using UnityEngine;
using UnityEngine.UI;

public static class DressUpScene
{
    static readonly string[] heroes = { "super", "bat", "spider", "iron", "hulk" };

    public static void Build()
    {
        Travel.Camera(5);

        GameObject hippa = new GameObject("Hippa");
        hippa.transform.position = new Vector3(3, 0, 0);
        Sprite("Body", hippa.transform, 0, -1).gameObject.AddComponent<HideBody>();
        Sprite("Head", hippa.transform, 0, 2).gameObject.AddComponent<HideHead>();
        Worn<SuperCostume, SuperMask>(hippa.transform, "Super");
        Worn<BatCostume, BatMask>(hippa.transform, "Bat");
        Worn<SpiderCostume, SpiderMask>(hippa.transform, "Spider");
        Worn<IronCostume, IronMask>(hippa.transform, "Iron");
        Worn<HulkCostume, HulkMask>(hippa.transform, "Hulk");

        GameObject root = MainMenuScene.Ui("DressUp", null, 0, 0, 17.8f, 10f);
        root.AddComponent<Canvas>();
        root.GetComponent<Image>().raycastTarget = false;
        C_LevelController level = root.AddComponent<C_LevelController>();
        level.shinyObj = Sprite("Shine", hippa.transform, 0, -1).gameObject;
        level.shinyObj.SetActive(false);

        GameObject wardrobe = MainMenuScene.Ui("Wardrobe", root.transform, -5, 0, 5, 9);
        level.wardrobe = new GameObject[heroes.Length * 2];
        for (int i = 0; i < heroes.Length; i++)
        {
            level.wardrobe[i] = Piece(heroes[i], wardrobe.transform, -1.2f, 3.2f - 1.6f * i);
            level.wardrobe[heroes.Length + i] = Piece("Mask" + heroes[i], wardrobe.transform, 1.2f, 3.2f - 1.6f * i);
        }

        Slot("BodySlot", "Body", root.transform, 3, -1, 3, 3);
        Slot("HeadSlot", "Head", root.transform, 3, 2, 2.5f, 2);
    }

    /// <summary>
    /// A wardrobe piece that flies onto the hippo when tapped and can be dragged there.
    /// </summary>
    static GameObject Piece(string name, Transform parent, float x, float y)
    {
        GameObject piece = MainMenuScene.Ui(name, parent, x, y, 1.4f, 1.4f);
        piece.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        piece.AddComponent<TapablePers>();
        piece.AddComponent<DragablePers>();
        return piece;
    }

    static void Slot(string name, string tag, Transform parent, float x, float y, float w, float h)
    {
        GameObject slot = MainMenuScene.Ui(name, parent, x, y, w, h);
        slot.tag = tag;
        slot.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        slot.AddComponent<DropPesonResiver>();
    }

    /// <summary>
    /// The hero's costume on the body and mask on the head, hidden until put on.
    /// </summary>
    static void Worn<TCostume, TMask>(Transform hippa, string hero) where TCostume : ItemListener where TMask : ItemListener
    {
        SpriteRenderer costume = Sprite(hero + "Costume", hippa, 0, -1);
        costume.gameObject.AddComponent<TCostume>();
        costume.enabled = false;
        SpriteRenderer mask = Sprite(hero + "Mask", hippa, 0, 2);
        mask.gameObject.AddComponent<TMask>();
        mask.enabled = false;
    }

    /// <summary>
    /// A world sprite at (x, y) in its parent, with a placeholder picture of its name.
    /// </summary>
    public static SpriteRenderer Sprite(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        sprite.sprite = new Sprite { name = name };
        return sprite;
    }
}
