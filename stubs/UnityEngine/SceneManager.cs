// Stand-in for Unity's scene loading. A load destroys every object not kept by DontDestroyOnLoad,
// then builds the named scene with the builder the host registered for that name
// (StandIn.Host.RegisterScene); LoadScene takes effect at the end of the frame, LoadSceneAsync one
// frame later, once allowSceneActivation is true.
using StandIn;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string scene;
        internal readonly int frame;

        internal AsyncOperation(string scene, int frame)
        {
            this.scene = scene;
            this.frame = frame;
        }

        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        internal bool additive;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// A loaded scene; only its name is kept.
    /// </summary>
    public struct Scene
    {
        readonly string scene_name;

        internal Scene(string name)
        {
            scene_name = name;
        }

        public string name
        {
            get { return scene_name; }
        }

        /// <summary>
        /// The live objects of the scene that have no parent.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            string name = scene_name;
            return Engine.objects.FindAll(go => !go.destroyed && go.transform.parent == null && go.scene_name == name).ToArray();
        }
    }

    public class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName, false);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.RequestLoad(sceneName, true);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Engine.RequestLoad(sceneName, true, mode == LoadSceneMode.Additive);
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(name);
        }
    }
}
