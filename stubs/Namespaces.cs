// Stand-in for the namespaces SA, Roommate and MPLib.MPNet.Http, which the game's scripts name in using lines only
// (outside code, not in the repository).
// A namespace with no type in it is not seen from another assembly, so each holds one internal marker type.
namespace SA
{
    internal static class NamespaceMarker
    {
    }
}

namespace Roommate
{
    internal static class NamespaceMarker
    {
    }
}

namespace MPLib.MPNet.Http
{
    internal static class NamespaceMarker
    {
    }
}
