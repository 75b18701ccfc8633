namespace OBTAVEL.ADS.Core.Mediation.Agents
{
    /// <summary>
    /// A full-screen ad agent, told by its network when the ad is shown and closed.
    /// </summary>
    public interface IInterstitialAgent : IAdAgent
    {
        void AdClosed();

        void AdShown();
    }
}
