using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL.SceneManagement
{
    [AddComponentMenu("OBTAVEL Utile/Go To Scene Button Extended")]
    public class GoToSceneButtonExtended : MonoBehaviour
        , IPointerClickHandler
    {
        public Scenes target;
        public delegate void CallBack();
        public static event CallBack GoToIntroPressed;

        /// <summary>
        /// Time scale is reset first because a paused scene may have set it to zero, and the next
        /// scene would otherwise start frozen; the sound paused alongside goes on too.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData = null)
        {
            Time.timeScale = 1f;
            OBTAVEL.Audio.AudioControllerBase.Pause(false);
            if (gameObject.tag.Equals("Restart"))
			{
                C_Game_Controller.Instance.levelIsDone = false;
                if (GoToIntroPressed != null)
				{
                    GoToIntroPressed();
                }
			}

            if (gameObject.tag.Equals("RestartAllFight"))
            {
                target = Scenes.AllFight;
                if (GoToIntroPressed != null)
                {
                    GoToIntroPressed();
                }
            }

            // Any button whose target is Intro or DressOff saves player prefs before the
            // controller is reloaded, so progress written by the save is not lost.
            if (target == Scenes.Intro || target == Scenes.DressOff)
            {
                C_Game_Controller.Instance.SavePlayerPrefs();
                if (GoToIntroPressed != null)
                {
                    GoToIntroPressed();
                }
            }

            // Runs for every button, after the tag checks, so a Restart button still reloads the
            // controller before switching.
            C_Game_Controller.Instance.ReloadGameController();
            
            SceneLoader.SwitchToScene(target);
        }
    }
}
