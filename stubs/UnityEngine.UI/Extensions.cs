// Stand-in for the UnityEngine.UI.Extensions package: src only names the namespace in a `using`.
// A namespace with no type does not reach another assembly, so it holds one internal marker class.
namespace UnityEngine.UI.Extensions
{
    internal static class NamespaceMarker
    {
    }
}
