namespace Solrevan
{
    /// <summary>
    /// The difficulty of a level, chosen before it starts.
    /// </summary>
    public enum GameDifficulty
    {
        Easy,
        Normal,
        Hard,
    }
}
