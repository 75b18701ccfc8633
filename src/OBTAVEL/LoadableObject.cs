using System.Collections.Generic;

namespace OBTAVEL
{
    /// <summary>
    /// Something loaded in the background that some scenes need: a switch to one of them waits
    /// until it is done.
    /// </summary>
    public class LoadableObject
    {
        static readonly List<LoadableObject> waited = new List<LoadableObject>();

        HashSet<string> necessary_for = new HashSet<string>();

        public bool isDone { get; protected set; }

        public LoadableObject SetNecessaryFor(HashSet<string> scenes)
        {
            necessary_for = scenes;
            if (!waited.Contains(this)) waited.Add(this);
            return this;
        }

        /// <summary>
        /// Whether something that the scene needs is still loading.
        /// </summary>
        internal static bool Awaited(string scene)
        {
            waited.RemoveAll(loadable => loadable.isDone);
            return waited.Exists(loadable => loadable.necessary_for.Contains(scene));
        }
    }
}
