/*
 * Static victory pop-up: Show plays a sound, freezes game time and scales the content in. Its next
 * button then runs the caller's callback and resumes time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using OBTAVEL;

public class NextLevel : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Container;
    [SerializeField]
    private Transform m_Content;
    [SerializeField]
    private Button m_NextButton;

    private static NextLevel instance;

    void Awake()
    {
        // Show reads this static, so a NextLevel must have woken first.
        instance = this;
       
    }

   
    public static void Show(UnityEngine.Events.UnityAction callback)
    {
        AudioController.PlaySound("victory");

        // The button stays disabled until the unscaled 0.8-to-1 scale-in completes.
        instance.m_NextButton.interactable = false;

        Time.timeScale = 0;

        instance.m_Container.SetActive(true);

        instance.m_Content.localScale = Vector3.one * 0.8f;

        instance.m_Content.DOScale(1, 0.5f).SetEase(Ease.OutBack).SetUpdate(true)
            .OnComplete
            (
                () =>{instance.m_NextButton.interactable = true;}
            );

        // Clearing first stops callbacks from earlier Show calls firing again.
        instance.m_NextButton.onClick.RemoveAllListeners();
        instance.m_NextButton.onClick.AddListener
            (
                	
				()=>
                	{ 
						callback();
              
                		Time.timeScale = 1;
               
						instance.m_Container.SetActive(false);}
            );

    }
}
