using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Settings assets as the editor would make them. In a player nothing is saved: an asset is
    /// a new instance, and the target platform is the one running.
    /// </summary>
    public static class EditorOBTAVELSettings
    {
        public static T CreateAsset<T>(string asset_path) where T : ScriptableObject
        {
            return ScriptableObject.CreateInstance<T>();
        }

        public static RuntimePlatform GetTargetPlatform()
        {
            return Application.platform;
        }
    }
}
