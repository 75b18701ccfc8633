/*
 * Exposes the SDK build string as a fixed read-only property.
 */
namespace AudienceNetwork
{
    public static class SdkVersion
    {
        public static string Build { get { return "5.2.0"; } }
    }
}
