/*
 * Switches to the scene chosen in target_scene when KeyListener reports Escape or when Action is
 * called directly.
 */
using OBTAVEL.SceneManagement;
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Miscellaneous/Switch Back To Scene", 100)]
    public class SwitchBackToScene : MonoBehaviour
    {
        [Header("Call change scene on press Escape")]
        public Scenes target_scene;

        void OnEnable()
        {
            KeyListener.AddKey(KeyCode.Escape, ProcessKey);
        }

        void OnDisable()
        {
            KeyListener.OnKeyPressed -= ProcessKey;
        }

        public void ProcessKey(KeyCode key)
        {
            // Other keys passed to this handler are ignored, so only Escape triggers the switch.
            if (key == KeyCode.Escape) Action();
        }

        public void Action()
        {
            SceneLoader.SwitchToScene(target_scene);
        }
    }
}
