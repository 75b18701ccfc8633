// Stand-in for the Doozy UI Manager (Doozy.Engine): a file of the game imports its namespace and
// uses none of its types.
namespace Doozy.Engine
{
    internal static class Namespace
    {
    }
}
