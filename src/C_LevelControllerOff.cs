using OBTAVEL;
using UnityEngine;

/// <summary>
/// The DressOff scene's controller. The hippo comes in wearing the chosen hero's costume and mask;
/// a piece taken off (tapped or dragged) takes the worn one off, a piece that flies back puts it
/// on again, and once the body and the mask both lie in their slots the game saves and returns to
/// the hub.
/// </summary>
public class C_LevelControllerOff : MonoBehaviour
{
    public delegate void Callback();

    public static event Callback ActivateIron, ActivateHulk, ActivateBat, ActivateSpider, ActivateSuper;
    public static event Callback ActivateIronMask, ActivateHulkMask, ActivateBatMask, ActivateSpiderMask, ActivateSuperMask;
    public static event Callback DeactivateCostume, DeactivateMask;

    public static C_LevelControllerOff Instance;

    /// <summary>
    /// A tap may send a piece flying; a piece may be dragged.
    /// </summary>
    public bool canTap = true, canDrug = true;

    bool bodyInPos, maskInPos;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        TapablePersOff.BodyTookOff += On_BodyTookOff;
        TapablePersOff.MaskTookOff += On_MaskTookOff;
        DragablePersOff.BodyTookOff += On_BodyTookOff;
        DragablePersOff.MaskTookOff += On_MaskTookOff;
        DragablePersOff.BodyBackOff += DressCostume;
        DragablePersOff.MaskBackOff += DressMask;
        TapablePersOff.ItemInPos += On_ItemInPos;
        DropPesonResiverOff.ItemInPos += On_ItemInPos;
    }

    void OnDisable()
    {
        TapablePersOff.BodyTookOff -= On_BodyTookOff;
        TapablePersOff.MaskTookOff -= On_MaskTookOff;
        DragablePersOff.BodyTookOff -= On_BodyTookOff;
        DragablePersOff.MaskTookOff -= On_MaskTookOff;
        DragablePersOff.BodyBackOff -= DressCostume;
        DragablePersOff.MaskBackOff -= DressMask;
        TapablePersOff.ItemInPos -= On_ItemInPos;
        DropPesonResiverOff.ItemInPos -= On_ItemInPos;
    }

    void Start()
    {
        DressCostume();
        DressMask();
    }

    /// <summary>
    /// Puts on the costume of the chosen hero.
    /// </summary>
    void DressCostume()
    {
        switch (C_Game_Controller.Instance.currentHero)
        {
            case Heroes.SuperHippa: Raise(ActivateSuper); break;
            case Heroes.HippaBetman: Raise(ActivateBat); break;
            case Heroes.SpiderHippa: Raise(ActivateSpider); break;
            case Heroes.IronHippa: Raise(ActivateIron); break;
            case Heroes.HippaHulk: Raise(ActivateHulk); break;
        }
    }

    /// <summary>
    /// Puts on the mask of the chosen hero.
    /// </summary>
    void DressMask()
    {
        switch (C_Game_Controller.Instance.currentHero)
        {
            case Heroes.SuperHippa: Raise(ActivateSuperMask); break;
            case Heroes.HippaBetman: Raise(ActivateBatMask); break;
            case Heroes.SpiderHippa: Raise(ActivateSpiderMask); break;
            case Heroes.IronHippa: Raise(ActivateIronMask); break;
            case Heroes.HippaHulk: Raise(ActivateHulkMask); break;
        }
    }

    void On_BodyTookOff()
    {
        Raise(DeactivateCostume);
    }

    void On_MaskTookOff()
    {
        Raise(DeactivateMask);
    }

    /// <summary>
    /// A piece in its slot opens taps again (a drop leaves them shut); with both pieces there the
    /// progress is saved and the hub comes back.
    /// </summary>
    void On_ItemInPos(string item)
    {
        canTap = true;
        bodyInPos |= item == "body";
        maskInPos |= item == "mask";
        if (bodyInPos && maskInPos)
        {
            C_Game_Controller.Instance.SavePlayerPrefs();
            SceneLoader.SwitchToScene(Scenes.Intro);
        }
    }

    static void Raise(Callback callback)
    {
        if (callback != null)
        {
            callback();
        }
    }
}
