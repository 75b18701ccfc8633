/*
 * Shows a short loading or failure overlay for video ads. The singleton is created on first access
 * from CytarenSdk's loadingAdPref prefab and kept across scene loads. ProcessLoadingResult shows
 * the overlay for one second and writes failure text when asked. That text stays until
 * ResetLoadingHint restores the waiting message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingVideoAdsProcess : MonoBehaviour
{


    static LoadingVideoAdsProcess _instance;
    public static LoadingVideoAdsProcess Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Instantiate(CytarenSdk.Instance.loadingAdPref);
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    public GameObject loading_result;
    public GameObject loading_ads;

    void OnEnable()
    {
       
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void ResetLoadingHint() {
        loading_result.GetComponent<Text>().text = "The Video is Loading... \n Please Wait !";
    }

    public void DisableLoadingResult() {
        loading_ads.SetActive(false);

    }

    public void ProcessLoadingResult(bool _isFail, bool isCn = false)
    {
        if (_isFail)
        {
            // isCn selects the alternative-language failure message.
            string result = isCn?"视频加载失败!!" : "Video Loading Fail !!";
            loading_result.GetComponent<Text>().text = result;
        }
        loading_ads.SetActive(true);
        StartCoroutine(DisableLoadingAdsUI());
    }

    IEnumerator DisableLoadingAdsUI()
    {
        yield return new WaitForSeconds(1f);
        loading_ads.SetActive(false);
    }
}
