/*
 * Names the ad SDK backends that are compared against CytarenSdk's CurrentSdkType.
 */
using OBTAVEL.ADS;
using UnityEngine;

/// <summary>
/// 聚合广告
/// </summary>
public enum AdSdkType
{
    NONE,
    OPPO,
    VIVO,
    MI,
    HUAWEI,
    PANGOLIN,
    MOMOYU,
    ERSANSAN,
    MGC
}
