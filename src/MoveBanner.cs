/*
 * Two handlers re-request the 320x50 small banner through ManagerGoogle.RefreshSmallBanner,
 * placing it at the top or bottom.
 */
using OBTAVEL.ADS;
using UnityEngine;

public class MoveBanner : MonoBehaviour
{
    public void MoeToTop()
    {
        ManagerGoogle.RefreshSmallBanner(AdPosition.Top, AdSize.Standard_banner_320x50);
    }

    public void MoeToBottom()
    {
        ManagerGoogle.RefreshSmallBanner(AdPosition.Bottom, AdSize.Standard_banner_320x50);
    }
}
