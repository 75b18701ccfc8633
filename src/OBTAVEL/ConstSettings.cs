using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Values fixed for the application.
    /// </summary>
    public static class ConstSettings
    {
        /// <summary>
        /// The name the publisher's services know the application by: its bundle identifier.
        /// </summary>
        public static string GetApplicationAlias()
        {
            return Application.identifier;
        }
    }
}
