using System.Collections;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL
{
    /// <summary>
    /// Switches to a scene by the name of its Scenes member and remembers it as the target. A
    /// natural switch first gives the screen the transition time (half a second unless another is
    /// given) to cover; both kinds then load the scene asynchronously and report the progress.
    /// </summary>
    public class SceneLoader : SceneLoaderBase
    {
        const float transition_time = 0.5f;

        static SceneLoader instance;
        static Scenes target_scene = Scenes.None;

        public static void SwitchToScene(Scenes target, TransitionMethod method = TransitionMethod.Natural, float time = -1f)
        {
            if (instance == null)
            {
                GameObject holder = new GameObject("SceneLoader");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<SceneLoader>();
            }
            target_scene = target;
            // A new switch takes the place of one still under way.
            instance.StopAllCoroutines();
            float cover = method == TransitionMethod.Instant ? 0 : time < 0 ? transition_time : time;
            instance.StartCoroutine(Switch(target.ToString(), cover));
        }

        public static Scenes GetTargetScene()
        {
            return target_scene;
        }

        static IEnumerator Switch(string scene, float cover)
        {
            ReportProgress(0);
            // Real time, so that a paused game still switches.
            float covered = Time.unscaledTime + cover;
            while (Time.unscaledTime < covered) yield return null;
            AsyncOperation load = SceneManager.LoadSceneAsync(scene);
            while (!load.isDone)
            {
                ReportProgress(load.progress);
                yield return null;
            }
            ReportProgress(1);
        }
    }
}
