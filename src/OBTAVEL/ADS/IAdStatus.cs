namespace OBTAVEL.ADS
{
    /// <summary>
    /// What a status view reads of one provider's slot for one ad type.
    /// </summary>
    public interface IAdStatus
    {
        string GetMediationName();

        string GetError();

        string GetStatusName();

        string GetIdentifier();

        bool IsReady();

        void ToggleIgnoreMode();
    }
}
