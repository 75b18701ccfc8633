// Stand-in for Facebook Audience Network's utility bridge as src's AudienceNetwork/Utility uses
// it: the bridge's interface and its Android form, which src creates on a phone. No Java runs
// here; src calls none of their members.
namespace AudienceNetwork.Utility
{
    public interface IAdUtilityBridge
    {
    }

    public class AdUtilityBridgeAndroid : IAdUtilityBridge
    {
    }
}
