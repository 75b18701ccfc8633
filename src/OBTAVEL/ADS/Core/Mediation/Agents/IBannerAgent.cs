namespace OBTAVEL.ADS.Core.Mediation.Agents
{
    /// <summary>
    /// A banner agent, which can also be hidden.
    /// </summary>
    public interface IBannerAgent : IAdAgent
    {
        void HideAd();
    }
}
