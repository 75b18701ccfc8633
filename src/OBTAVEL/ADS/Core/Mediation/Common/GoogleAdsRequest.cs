/*
 * Empty request type that holds no data and has only a parameterless constructor.
 */
namespace OBTAVEL.ADS.Core.Mediation.Common
{
    public class GoogleAdsRequest
    {
        public GoogleAdsRequest()
        {
        }
    }
}
