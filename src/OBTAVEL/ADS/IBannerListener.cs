namespace OBTAVEL.ADS
{
    /// <summary>
    /// What a provider's banner reports back, and where and how big it should be. The calls may
    /// come from other threads.
    /// </summary>
    public interface IBannerListener
    {
        void OnClick();

        void OnLoaded();

        void OnFailedToLoad(string error);

        AdPosition GetPosition();

        AdSize GetSize();
    }
}
