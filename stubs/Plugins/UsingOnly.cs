// Stand-ins for the plug-in namespaces Stores and FortuneWheel, which src only names in a `using`.
// No member is used; each holds one internal marker type because a namespace without any type
// is not seen from another assembly.
namespace Stores
{
    static class NamespaceMarker { }
}

namespace FortuneWheel
{
    static class NamespaceMarker { }
}
