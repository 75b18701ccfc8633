using System;
using System.Collections;
using System.Collections.Generic;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL
{
    /// <summary>
    /// Switches to a scene by the name of its Scenes member and remembers it as the target. A
    /// natural switch first shows the transition screen (the prefab "TransitionScreen" from
    /// Resources) and gives it the transition time (half a second unless another is given) to
    /// cover; both kinds then load the scene asynchronously, report the progress, wait for what
    /// the scene needs that is still loading, and ask the scene offers about the new scene.
    /// </summary>
    public class SceneLoader : SceneLoaderBase
    {
        const float transition_time = 0.5f;

        static SceneLoader instance;
        static Scenes target_scene = Scenes.None;

        GameObject screen;
        readonly List<SceneOffer> offers = new List<SceneOffer>();

        static SceneLoader Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject holder = new GameObject("SceneLoader");
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<SceneLoader>();
                    instance.screen = Instantiate(Resources.Load<GameObject>("TransitionScreen"), holder.transform);
                    instance.screen.SetActive(false);
                    foreach (Type type in typeof(SceneLoader).Assembly.GetTypes())
                    {
                        if (type.IsDefined(typeof(InitializeSceneOfferAttribute), false)) instance.offers.Add((SceneOffer)Activator.CreateInstance(type));
                    }
                }
                return instance;
            }
        }

        public static void SwitchToScene(Scenes target, TransitionMethod method = TransitionMethod.Natural, float time = -1f)
        {
            SceneLoader loader = Instance;
            target_scene = target;
            // A new switch takes the place of one still under way.
            loader.StopAllCoroutines();
            loader.StartCoroutine(loader.Switch(target.ToString(), method == TransitionMethod.Natural, time));
        }

        public static Scenes GetTargetScene()
        {
            return target_scene;
        }

        /// <summary>
        /// Plays a transition without a scene load: the screen covers, the callback runs, and the
        /// screen goes again when asked to uncover.
        /// </summary>
        public static void SimulateTransition(Action onScreenObscured, bool uncover, float time)
        {
            SceneLoader loader = Instance;
            loader.StartCoroutine(loader.Simulate(onScreenObscured, uncover, time));
        }

        IEnumerator Simulate(Action onScreenObscured, bool uncover, float time)
        {
            yield return Cover(time);
            onScreenObscured();
            if (uncover) screen.SetActive(false);
        }

        /// <summary>
        /// Shows the transition screen and waits, in real time so that a paused game still
        /// switches, until it has covered.
        /// </summary>
        IEnumerator Cover(float time)
        {
            screen.SetActive(true);
            float covered = Time.unscaledTime + (time < 0 ? transition_time : time);
            while (Time.unscaledTime < covered) yield return null;
        }

        IEnumerator Switch(string scene, bool natural, float time)
        {
            if (natural) yield return Cover(time);
            ReportProgress(0);
            AsyncOperation load = SceneManager.LoadSceneAsync(scene);
            while (!load.isDone)
            {
                ReportProgress(load.progress);
                yield return null;
            }
            while (LoadableObject.Awaited(scene)) yield return null;
            ReportProgress(1);
            foreach (SceneOffer offer in offers) offer.Apply(scene);
            screen.SetActive(false);
        }
    }
}
