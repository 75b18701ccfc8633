namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// The state of a provider, or of one provider's slot for one ad type. The banner manager
    /// calls the same states by other names: NotInitialized is NotCreated and Idle is Ready.
    /// </summary>
    public enum AdStatus
    {
        NotCreated,
        Ready,
        Loading,
        Loaded,
        Error,
        Timeout,
        Disabled,
        Skipped,
        Ignored,
        Wait,
        NotInitialized = NotCreated,
        Idle = Ready
    }
}
