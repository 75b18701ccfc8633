using System;
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// Runs the scene switches on an object kept across scenes and reports each switch's load
    /// progress, from 0 to 1.
    /// </summary>
    public class SceneLoaderBase : MonoBehaviour
    {
        public static event Action<float> OnLoadProgressChange;

        protected static void ReportProgress(float progress)
        {
            if (OnLoadProgressChange != null) OnLoadProgressChange(progress);
        }
    }
}
