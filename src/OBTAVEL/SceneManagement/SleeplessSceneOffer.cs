/*
 * Collects the names of six Scenes members into a set once, in the constructor. ScenesList hands
 * back that set unchanged on every call.
 */
using System.Collections.Generic;

namespace OBTAVEL.SceneManagement
{
    [InitializeSceneOffer]
    public class SleeplessSceneOffer : SleeplessSceneBaseOffer
    {
        readonly HashSet<string> slepless_scenes;
        public SleeplessSceneOffer()
        {
            var new_list = new HashSet<string>();
            // Each entry is the enum member's name as given by ToString.
            new_list.Add(Scenes.RoadMylt.ToString());
            new_list.Add(Scenes.CatScene1.ToString());
            new_list.Add(Scenes.CatScene2.ToString());
            new_list.Add(Scenes.CatScene3.ToString());
            new_list.Add(Scenes.CatScene3_1.ToString());
            new_list.Add(Scenes.CatScene4.ToString());
            slepless_scenes = new_list;
        }

        public override HashSet<string> ScenesList() { return slepless_scenes; }
    }
}
