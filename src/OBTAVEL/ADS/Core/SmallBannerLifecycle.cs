namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// Where the small banner starts out and how big it is: a standard banner at the bottom.
    /// </summary>
    public class SmallBannerLifecycle
    {
        public AdPosition GetPosition()
        {
            return AdPosition.Bottom;
        }

        public AdSize GetSize()
        {
            return AdSize.Standard_banner_320x50;
        }
    }
}
