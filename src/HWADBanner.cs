/*
 * Holds per-scene banner settings set in the Inspector: a choice from the nested BannerType, a
 * load flag and a big banner transform, plus a static big-banner flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class HWADBanner : MonoBehaviour {

    

    [Header("设置当前场景的banner属性")]

    public BannerType bannerType;
    public bool isNeedLoadBanner;
    /// <summary>
    /// Static, so every scene's instance shares this one flag; outside code can only read it,
    /// through IsBigBannerActive.
    /// </summary>
    private static bool isBigBannerActive=false;
    public static bool IsBigBannerActive
    {
        get
        {
            return isBigBannerActive;
        }
    }
    public Transform BigBanner;
    /// <summary>
    /// Inside this class, this nested enum hides the global BannerType.
    /// </summary>
    public enum BannerType
    {
        None,
        Botom,
        Top,
        Close,
        BigBanner,
        CloseBigBanner
    }


    private void Awake()
    {
    }

    void Start () {
    }

    void SetBannerType()
    {
      
    }

    private void ReLoadBanner()
    {
   
    }

    public void OnClickCloseBigBanner()
    {
       
    }

    public void DisplayBigBanner()
    {
       
    }
}
