// Stand-in for the namespace UnityEngine.Serialization, which src only imports; FormerlySerializedAs is its
// attribute for a serialized field's old name.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public readonly string oldName;

        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
    }
}
