/*
 * Drives this object's Animator from IntroController's message events: StartMessage sets StartI,
 * EndMessage sets Think, and EndMessageAll sets ThinkI. Each handler first resets a competing
 * trigger so a stale one cannot fire later. Without an Animator the handlers only log.
 * EvenMessageShown raises the static Message event when it has subscribers.
 */
using UnityEngine;

public class HippaMenu : MonoBehaviour {
    public delegate void CallBack();
    public static event CallBack Message;

    void OnEnable()
    {
        IntroController.EndMessage += EndMessageAct;
        IntroController.EndMessageAll += EndMessageActAll;
        IntroController.StartMessage += StartMessageAct;
    }

    void OnDisable()
    {
        IntroController.EndMessage -= EndMessageAct;
        IntroController.EndMessageAll -= EndMessageActAll;
        IntroController.StartMessage -= StartMessageAct;
    }

    void StartMessageAct()
    {
        if (GetComponent<Animator>() != null)
        {
            // This clears a pending ThinkI left by EndMessageAll so it cannot fire after the start
            // animation.
            GetComponent<Animator>().ResetTrigger("ThinkI");
            GetComponent<Animator>().SetTrigger("StartI");
        }
        else
            print("Animator = 0");
    }

    void EndMessageAct()
    {

        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().ResetTrigger("ThinkI");
            GetComponent<Animator>().SetTrigger("Think");
        }
        else
            print("Animator = 0");
    }
    void EndMessageActAll()
    {

        if (GetComponent<Animator>() != null)
        {
            // This clears a pending Think from EndMessage so only ThinkI takes effect.
            GetComponent<Animator>().ResetTrigger("Think");
            GetComponent<Animator>().SetTrigger("ThinkI");
        }
        else
            print("Animator = 0");
    }
    void EvenMessageShown()
    {
        if (Message != null)
            Message();
    }
}
