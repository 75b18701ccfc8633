// The DressOff scene as its scene file would make it: the hippo with its bare Body, everyday Dress
// and Head, the worn sprites of the five costumes and masks and DressHippa's costume parts (all
// hidden until C_LevelControllerOff puts the chosen hero's on), on the canvas the two pieces to
// take off, "body" and "mask", over the hippo, and the wardrobe's slots tagged "Body" and "Head"
// that take them. The pieces were world sprites with colliders; here they are UI objects (with the
// collider the code turns off) so that the finger's drag and drop reach them, and the slots lie
// over the pieces so a piece dragged onto a slot drops on it.
using UnityEngine;
using UnityEngine.UI;

public static class DressOffScene
{
    public static void Build()
    {
        Travel.Camera(5);

        GameObject hippa = new GameObject("Hippa");
        hippa.transform.position = new Vector3(3, 0, 0);
        DressUpScene.Sprite("Body", hippa.transform, 0, -1).gameObject.AddComponent<HideBodyOff>();
        DressUpScene.Sprite("Dress", hippa.transform, 0, -1).gameObject.AddComponent<HideDressOff>();
        DressUpScene.Sprite("Head", hippa.transform, 0, 2).gameObject.AddComponent<HideHeadOff>();
        Worn<SuperCostumeOff, SuperMaskOff>(hippa.transform, "Super");
        Worn<BatCostumeOff, BatMaskOff>(hippa.transform, "Bat");
        Worn<SpiderCostumeOff, SpiderMaskOff>(hippa.transform, "Spider");
        Worn<IronCostumeOff, IronMaskOff>(hippa.transform, "Iron");
        Worn<HulkCostumeOff, HulkMaskOff>(hippa.transform, "Hulk");
        DressHippa dress = hippa.AddComponent<DressHippa>();
        dress.superElements = Parts(hippa.transform, "Super");
        dress.batElements = Parts(hippa.transform, "Bat");
        dress.spiderElements = Parts(hippa.transform, "Spider");
        dress.ironElements = Parts(hippa.transform, "Iron");
        dress.hulkElements = Parts(hippa.transform, "Hulk");

        GameObject root = MainMenuScene.Ui("DressOff", null, 0, 0, 17.8f, 10f);
        root.AddComponent<Canvas>();
        root.GetComponent<Image>().raycastTarget = false;
        root.AddComponent<C_LevelControllerOff>();

        Piece("body", root.transform, 3, -1, 3, 3);
        Piece("mask", root.transform, 3, 2, 2.5f, 2);
        GameObject wardrobe = MainMenuScene.Ui("Wardrobe", root.transform, -5, 0, 5, 9);
        Slot("BodySlot", "Body", wardrobe.transform, 0, -1.5f, 3, 3);
        Slot("HeadSlot", "Head", wardrobe.transform, 0, 2.5f, 2.5f, 2);
    }

    /// <summary>
    /// A piece to take off, shown only while it is moved.
    /// </summary>
    static void Piece(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject piece = MainMenuScene.Ui(name, parent, x, y, w, h);
        piece.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        piece.GetComponent<SpriteRenderer>().enabled = false;
        piece.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        piece.AddComponent<DragablePersOff>();
        piece.AddComponent<TapablePersOff>();
    }

    /// <summary>
    /// A wardrobe slot, empty until its piece lies in it.
    /// </summary>
    static void Slot(string name, string tag, Transform parent, float x, float y, float w, float h)
    {
        GameObject slot = MainMenuScene.Ui(name, parent, x, y, w, h);
        slot.tag = tag;
        slot.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        slot.GetComponent<SpriteRenderer>().enabled = false;
        slot.AddComponent<DropPesonResiverOff>();
    }

    static void Worn<TCostume, TMask>(Transform hippa, string hero) where TCostume : AItem where TMask : AItem
    {
        SpriteRenderer costume = DressUpScene.Sprite(hero + "Costume", hippa, 0, -1);
        costume.gameObject.AddComponent<TCostume>();
        costume.enabled = false;
        SpriteRenderer mask = DressUpScene.Sprite(hero + "Mask", hippa, 0, 2);
        mask.gameObject.AddComponent<TMask>();
        mask.enabled = false;
    }

    /// <summary>
    /// The costume's gloves, which DressHippa shows with it.
    /// </summary>
    static SpriteRenderer[] Parts(Transform hippa, string hero)
    {
        SpriteRenderer gloves = DressUpScene.Sprite(hero + "Gloves", hippa, 0, -0.5f);
        gloves.enabled = false;
        return new[] { gloves };
    }
}
