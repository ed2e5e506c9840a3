// Part of the Unity engine stand-in: which fields Unity serializes, and Instantiate's copy of an object
// (its hierarchy and serialized fields, references inside the copy pointing at the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Instance fields that are public or [SerializeField], not [NonSerialized], readonly or of a
        /// type Unity does not serialize; where a subclass hides a base field, the subclass's wins.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (cache.TryGetValue(type, out result)) return result;
            List<FieldInfo> fields = new List<FieldInfo>();
            HashSet<string> seen = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!seen.Add(f.Name)) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    fields.Add(f);
                }
            result = fields.ToArray();
            cache[type] = result;
            return result;
        }

        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            // Nested containers pass this check because it recurses on the element type, so an
            // int[][] or a List<List<int>> field counts as serialized here, unlike Unity, which
            // does not serialize jagged arrays or nested lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (IsList(t)) return IsSerializable(t.GetGenericArguments()[0]);
            return IsPlain(t) || (t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        /// <summary>A [Serializable] class that Unity keeps inline (not an engine object, not a system type).</summary>
        internal static bool IsPlain(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component) source = ((Component)original).gameObject;
            if ((object)source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            bool wasLoading = Player.loading;
            Player.loading = true;
            GameObject clone;
            try
            {
                clone = CloneObject(source, map);
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
                if ((object)parent != null) clone.transform.SetParent(parent, false);
                if (placed)
                {
                    clone.transform.position = position;
                    clone.transform.rotation = rotation;
                }
            }
            finally { Player.loading = wasLoading; }
            if (clone.activeInHierarchy) Lifecycle.Activate(clone);
            return (Object)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name);
            g.m_activeSelf = source.m_activeSelf;
            g.tag = source.tag;
            g.layer = source.layer;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = g.AddComponent(c.GetType());
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = CloneObject(child.gameObject, map).transform;
                t.m_parent = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serialized.Fields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map));
            Behaviour b = from as Behaviour;
            if ((object)b != null) ((Behaviour)to).enabled = b.enabled;
        }

        /// <summary>References into the copied hierarchy go to the copies; arrays, lists and inline classes are
        /// copied deep; anything else is kept.</summary>
        static object Copy(object value, Dictionary<object, object> map)
        {
            // A null field whose type is an inline [Serializable] class stays null in the copy,
            // unlike Unity, which does not keep null for such fields and gives the clone a new
            // default instance.
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(Copy(source.GetValue(i), map), i);
                return copy;
            }
            if (Serialized.IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(Copy(item, map));
                return copy;
            }
            if (Serialized.IsPlain(t))
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
