namespace OBTAVEL.ADS.Core.Mediation
{
    /// <summary>
    /// The highest content rating of ads asked for; None leaves it to the network.
    /// </summary>
    public enum ContentRating
    {
        None
    }
}
