/*
 * Gates two boss levels behind lock overlays whose state lives in PlayerPrefs. A lock shows only
 * while both its one-time key and its permanent key read 0. Watching a rewarded video sets the
 * one-time key, entering that boss level clears it again, and the next-day bonus sets both
 * permanent keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class ADVideoManager : MonoBehaviour
{
    public GameObject waterLock;
    public GameObject stoneLock;
    public const string bossWaterLockOnece = "bossWaterLockOnece";
    public const string bossStoneLockOnece = "bossStoneLockOnece";

    public const string bossWaterLockForever = "bossWaterLockForever";
    public const string bossStoneLockForever = "bossStoneLockForever";
    public const int UnLock = 1;
    public const int Lock = 0;
    public const int defaultValue = 0;
    /// <summary>
    /// Assigned in Awake without a check, so the last instance to wake wins.
    /// </summary>
    public static ADVideoManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CheckPerfsToUnlock();
    }


    void CheckPerfsToUnlock()
    {
        // Missing keys default to 0, so a fresh install shows both locks.
        waterLock.SetActive((PlayerPrefs.GetInt(bossWaterLockOnece, defaultValue) == Lock&& PlayerPrefs.GetInt(bossWaterLockForever, defaultValue) == Lock));
        stoneLock.SetActive(PlayerPrefs.GetInt(bossStoneLockOnece, defaultValue) == Lock&& PlayerPrefs.GetInt(bossStoneLockForever, defaultValue) == Lock);
    }


    public void OnClickGetVideoReward(GameObject lockObj)
    {
        CytarenSdk.PlayVideo(() =>
        {
            lockObj.SetActive(false);
            // The key is chosen by the lock's parent name, so a lock under any other parent hides
            // now but shows again on the next load.
            switch (lockObj.transform.parent.name)
            {
                case "BossWater":
                    PlayerPrefs.SetInt(bossWaterLockOnece, UnLock);
                    break;
                case "BossStone":
                    PlayerPrefs.SetInt(bossStoneLockOnece, UnLock);
                    break;
            }
        });
    }


    //进入水关卡boss
    public void OnEnterWaterBossGame()
    {
        PlayerPrefs.SetInt(bossWaterLockOnece, Lock);
    }

    //进入石头关卡boss
    public void OnEnterStoneBossGame()
    {
        PlayerPrefs.SetInt(bossStoneLockOnece, Lock);
    }

    //明日奖励
    public void GetNextDayBonus()
    {
        PlayerPrefs.SetInt(bossStoneLockForever, UnLock);
        PlayerPrefs.SetInt(bossWaterLockForever, UnLock);
        CheckPerfsToUnlock();
    }
}
