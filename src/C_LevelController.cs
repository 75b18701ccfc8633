using OBTAVEL;
using UnityEngine;

/// <summary>
/// The DressUp scene's controller. The wardrobe shows only the chosen hero's costume and mask; a
/// tap or a drag dresses the hippo while the flags allow it, and once both pieces are worn the
/// hippo sets off: by road as Bat or Hulk, by sky as the others.
/// </summary>
public class C_LevelController : MonoBehaviour
{
    public static C_LevelController Instance;

    /// <summary>
    /// A tap may send a piece flying; the hippo may still be dressed; a piece may be dragged.
    /// </summary>
    public bool canTap = true, canDress = true, canDrug = true;

    /// <summary>
    /// The shine shown while a costume flies onto the body.
    /// </summary>
    public GameObject shinyObj;

    /// <summary>
    /// The wardrobe's costumes and masks, named as the pieces compare them: "bat", "Maskbat", ...
    /// </summary>
    public GameObject[] wardrobe;

    int dressed;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        TapablePers.RacconOneItemDressed += On_ItemDressed;
        DropPesonResiver.RacconOneItemDressed += On_ItemDressed;
    }

    void OnDisable()
    {
        TapablePers.RacconOneItemDressed -= On_ItemDressed;
        DropPesonResiver.RacconOneItemDressed -= On_ItemDressed;
    }

    /// <summary>
    /// The pieces are named after GD.Powers, which counts the heroes in the order of Heroes.
    /// </summary>
    void Start()
    {
        string hero = ((GD.Powers)C_Game_Controller.Instance.currentHero).ToString();
        foreach (GameObject item in wardrobe)
        {
            item.SetActive(item.name == hero || item.name == "Mask" + hero);
        }
    }

    /// <summary>
    /// The second piece worn completes the costume and ends the dressing.
    /// </summary>
    void On_ItemDressed(string item)
    {
        dressed++;
        if (dressed == 2)
        {
            canDress = false;
            Heroes hero = C_Game_Controller.Instance.currentHero;
            SceneLoader.SwitchToScene(hero == Heroes.HippaBetman || hero == Heroes.HippaHulk ? Scenes.PlaygroundRoad : Scenes.PlaygroundSky);
        }
    }
}
