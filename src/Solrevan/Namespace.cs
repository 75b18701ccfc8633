namespace Solrevan
{
    /// <summary>
    /// The namespace of the layer and swipe helpers, which some of the game's files import before
    /// the helpers are in the build.
    /// </summary>
    internal static class Namespace
    {
    }
}
