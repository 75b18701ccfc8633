namespace OBTAVEL.Extensions
{
    /// <summary>
    /// The framework's extensions, which some of the game's files import; none of them is used.
    /// </summary>
    internal static class Namespace
    {
    }
}
