namespace OBTAVEL.ADS.Core.Mediation.Agents
{
    /// <summary>
    /// A rewarded video agent, told when the video was watched to its end.
    /// </summary>
    public interface IRewardedAgent : IInterstitialAgent
    {
        void AdCompleted();
    }
}
