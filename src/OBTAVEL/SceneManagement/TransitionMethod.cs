namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// Natural covers the screen for the transition time before the scene loads; Instant loads at
    /// once.
    /// </summary>
    public enum TransitionMethod
    {
        Natural,
        Instant
    }
}
