namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// Hears a provider's start-up result and its log lines.
    /// </summary>
    public interface IAdProviderListener
    {
        void OnInitialized(bool success, IAdProvider provider, string message);

        void Log(string message);
    }
}
