namespace OBTAVEL.Extensions.RemoteConfig
{
    /// <summary>
    /// The framework's remote settings, which a boss of the city runs imports; none of them is used.
    /// </summary>
    internal static class Namespace
    {
    }
}
