/*
 * Resets the time scale on start and, on the settings button, plays a timed full video for
 * ERSANSAN or shows an interstitial otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


public class ADButtonClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Time.timeScale = 1;

    }

    //设置按钮逻辑
    public void OnClickSettingButton()
    {
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN)
        {
            CytarenSdk.PlayFullVideoTime();
        }
        else
        {
            CytarenSdk.Instance.ShowInterstitial();
        }

    }
}
