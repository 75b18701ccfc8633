/*
 * Shows a consent dialog until it is accepted once, and records acceptance as YinSi = 1 in
 * PlayerPrefs. Each Show variant installs one-shot handlers on the two buttons through
 * SetBottomButtonsLisener. A click on either button hides the dialog, runs the given or default
 * action and removes both buttons' listeners. The default refusal shows a toast and quits after
 * one second, and TextButton and ReturnButton open and close the content panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ProtocolController : MonoBehaviour
{
    public static ProtocolController Instance;

    [Header("Others")]
    public GameObject bg;

    [Header("Dialog")]
    public GameObject Dialog;
    public Button TextButton;
    public Button RefuseButton;
    public Button AcceptButton;
    [Header("Content")]
    public GameObject Content;
    public Button ReturnButton;

    private void Awake()
    {
        TextButton.onClick.AddListener(ShowContent);
        ReturnButton.onClick.AddListener(OnReturn);
        // Only the first instance becomes Instance; later instances still wire their buttons and
        // may show their own dialog.
        if (Instance == null) Instance = this;
        // GetInt returns 0 for a missing key, so the dialog appears on first launch.
        if (PlayerPrefs.GetInt("YinSi") != 1) ShowDialog();
    }

    void Show()
    {
        Dialog.SetActive(true);
        if (bg != null)
        {
            bg.SetActive(true);
            
        }
    }
    public void ShowDialog()
    {
        SetBottomButtonsLisener(null, null);
        Show();
    }

    /// <summary>
    /// Refusal here is set explicitly to OnCustomRefuse, so it quits the same way as the
    /// parameterless ShowDialog.
    /// </summary>
    public void ShowDialg(UnityEngine.Events.UnityAction OnAccept)
    {
        SetBottomButtonsLisener(OnCustomRefuse, OnAccept);
        Show();
    }

    public void ShowDialog(UnityEngine.Events.UnityAction OnRefuse, UnityEngine.Events.UnityAction OnAccept)
    {
        SetBottomButtonsLisener(OnRefuse, OnAccept);
        Show();
    }

    void OnCustomRefuse()
    {
        Debug.Log("游戏将在1秒后关闭...");
        CytarenSdk.showToast("游戏将在1秒后关闭...");
        StartCoroutine(DoLater(delegate ()
        {
            Debug.Log("Quit !!!!!!");
            Application.Quit();
        }, 1f));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the action never runs.
    /// </summary>
    IEnumerator DoLater(UnityEngine.Events.UnityAction action, float secends)
    {
        yield return new WaitForSeconds(secends);
        action();
    }

    void SetBottomButtonsLisener(UnityEngine.Events.UnityAction OnRefuse=null, UnityEngine.Events.UnityAction OnAccept=null)
    {
        if (OnRefuse == null)
        {
            RefuseButton.onClick.AddListener(delegate ()
            {
                HideDialog();
                OnCustomRefuse();
                // Clearing both buttons after any click means a later Show call starts from no
                // handlers instead of adding to these.
                RefuseButton.onClick.RemoveAllListeners();
                AcceptButton.onClick.RemoveAllListeners();
            });
        }
        else
        {
            RefuseButton.onClick.AddListener(delegate ()
            {
                HideDialog();
                OnRefuse();
                RefuseButton.onClick.RemoveAllListeners();
                AcceptButton.onClick.RemoveAllListeners();
            });
        }

        if (OnAccept == null)
        {
            AcceptButton.onClick.AddListener(delegate ()
            {
                PlayerPrefs.SetInt("YinSi", 1);
                HideDialog();
                RefuseButton.onClick.RemoveAllListeners();
                AcceptButton.onClick.RemoveAllListeners();
            });
        }
        else
        {
            // Unlike the default accept, this one hides the dialog first and runs OnAccept before
            // saving YinSi, so if OnAccept throws, the consent is not stored.
            AcceptButton.onClick.AddListener(delegate ()
            {
                HideDialog();
                OnAccept();
                PlayerPrefs.SetInt("YinSi", 1);
                RefuseButton.onClick.RemoveAllListeners();
                AcceptButton.onClick.RemoveAllListeners();
            });
        }
    }

    void HideDialog()
    {
        Dialog.SetActive(false);
        if (bg != null)
        {

            bg.SetActive(false);
            
        }
    }
    void ShowContent()
    {
        Content.SetActive(true);
    }

    void OnReturn()
    {
        Content.SetActive(false);
    }

    /// <summary>
    /// Opens the content page at once and skips the dialog; ReturnButton then only hides the
    /// content.
    /// </summary>
    public void ShowContentInGame()
    {
        if (bg != null)
        {
            bg.SetActive(false);
        }
        Dialog.SetActive(false);
        Content.SetActive(true);
    }

}
