// Stand-ins for namespaces that src only names in a `using` (DoozyUI, Simple Side-Menu, Stores, FortuneWheel,
// UnityEngine.UI.Extensions, DG.Tweening.Core, UnityEngine.Serialization): no member of them is used. A
// namespace with no type does not reach another assembly, so each holds one internal marker class.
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

namespace UnityEngine.UI.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace DG.Tweening.Core
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Serialization
{
    internal static class NamespaceMarker
    {
    }
}
