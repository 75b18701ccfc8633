using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// Keeps the screen from sleeping in the scenes of its list; other scenes follow the
    /// system's setting.
    /// </summary>
    public abstract class SleeplessSceneBaseOffer : SceneOffer
    {
        public abstract HashSet<string> ScenesList();

        internal override void Apply(string scene)
        {
            Screen.sleepTimeout = ScenesList().Contains(scene) ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
        }
    }
}
