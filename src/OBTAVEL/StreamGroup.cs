namespace OBTAVEL
{
    /// <summary>
    /// The stream a sound plays in; MUSIC plays one sound at a time.
    /// </summary>
    public enum StreamGroup
    {
        FX,
        VOICE,
        MUSIC
    }
}
