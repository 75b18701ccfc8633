namespace OBTAVEL
{
    /// <summary>
    /// Names of the game's sounds, as the audio system plays them.
    /// </summary>
    public static class Sounds
    {
        public const string victory = "victory";
    }
}
