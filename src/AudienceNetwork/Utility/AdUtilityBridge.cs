/*
 * Provides an IAdUtilityBridge singleton that reports fixed device and screen sizes and has an
 * empty Prepare. CreateInstance returns an AdUtilityBridgeAndroid on every platform except the
 * macOS editor, where this class itself is used.
 */
namespace AudienceNetwork.Utility
{
    using System;
    using UnityEngine;

    internal class AdUtilityBridge : IAdUtilityBridge
    {
        internal AdUtilityBridge() { }

        public static readonly IAdUtilityBridge Instance = CreateInstance();

        private static IAdUtilityBridge CreateInstance()
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                return new AdUtilityBridgeAndroid();
            }
            return new AdUtilityBridge();
        }

        public virtual double DeviceWidth() { return 2208; }

        public virtual double DeviceHeight() { return 1242; }

        public virtual double Width() { return 1104; }

        public virtual double Height() { return 621; }

        /// <summary>
        /// Ignores its argument and always returns 2.
        /// </summary>
        public virtual double Convert(double deviceSize) { return 2; }

        public virtual void Prepare() { }
    }
}
