// Stand-in for Unity's Resources. There is no art or sound here: Load gives a blank placeholder of
// the asked type, named after the last part of the path, the same object for the same path. A
// prefab (a GameObject) is made by the host's builder for its path, as the asset file would. A
// data asset (a ScriptableObject) gets its fields from the text file Resources/<path>.json that the
// game ships beside it, if there is one, as Unity reads a serialized asset's fields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Resources
    {
        internal static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue((typeof(T), path), out Object asset))
            {
                asset = typeof(T) == typeof(GameObject) ? StandIn.Engine.BuildAsset(path) : (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                string data = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (asset is ScriptableObject && System.IO.File.Exists(data)) JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(data), asset);
                loaded[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }

        /// <summary>
        /// An asset of no named type: here a prefab, the only kind the game loads so.
        /// </summary>
        public static Object Load(string path)
        {
            return Load<GameObject>(path);
        }
    }
}
