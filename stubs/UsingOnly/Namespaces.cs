// Stand-ins for plug-in namespaces that src only names in a `using` (DoozyUI, Simple Side-Menu, Stores,
// FortuneWheel): no member of them is used. A namespace with no type does not reach another assembly, so
// each holds one internal marker class and nothing else.
namespace DoozyUI
{
    internal static class NamespaceMarker
    {
    }
}

namespace DanielLochner.Assets.SimpleSideMenu
{
    internal static class NamespaceMarker
    {
    }
}

namespace Stores
{
    internal static class NamespaceMarker
    {
    }
}

namespace FortuneWheel
{
    internal static class NamespaceMarker
    {
    }
}
