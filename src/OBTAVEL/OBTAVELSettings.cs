using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The project's settings, the asset "OBTAVELSettings" in Resources.
    /// </summary>
    public class OBTAVELSettings : ScriptableObject
    {
        static OBTAVELSettings loaded;

        /// <summary>
        /// Logs what the ads managers do.
        /// </summary>
        public bool ads_manager_debug;

        /// <summary>
        /// The sound of a button's click.
        /// </summary>
        public string click_btn_sound = "click";

        public static OBTAVELSettings settings
        {
            get
            {
                if (loaded == null) loaded = Resources.Load<OBTAVELSettings>("OBTAVELSettings");
                return loaded;
            }
        }
    }
}
