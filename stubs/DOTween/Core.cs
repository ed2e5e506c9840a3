// Stand-in for DG.Tweening.Core: src only names the namespace in a `using`. A namespace with no type
// does not reach another assembly, so it holds one internal marker class.
namespace DG.Tweening.Core
{
    internal static class NamespaceMarker
    {
    }
}
