// Part of the Unity engine stand-in: builds a scene from the build list without a scene file: root
// objects, blank placeholders for serialized references, values from Data/<TypeName>.json, then
// Awake/OnEnable and sceneLoaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    internal static class SceneLoader
    {
        static Dictionary<Type, MonoBehaviour> sceneObjects;
        static List<MonoBehaviour> toFill;
        static Transform holder;

        static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new StringEnumConverter() },
        };

        /// <summary>Folder of the Data/*.json files, beside the program.</summary>
        internal static string DataFolder { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

        internal static void Load(Player.SceneEntry entry)
        {
            foreach (GameObject go in Player.objects.ToArray())
                if (!go.destroyed && (object)go.transform.m_parent == null && !go.dontDestroy) Lifecycle.DestroyNow(go);
            Player.activeScene = new Scene { name = entry.name, buildIndex = entry.index };
            int firstNew = Player.objects.Count;
            Player.loading = true;
            try
            {
                sceneObjects = new Dictionary<Type, MonoBehaviour>();
                toFill = new List<MonoBehaviour>();
                holder = null;
                foreach (Type t in entry.roots) SceneObject(t);
                if (entry.held.Length > 0) holder = sceneObjects[entry.roots[0]].transform;
                foreach (Type t in entry.held) SceneObject(t);
                for (int i = 0; i < toFill.Count; i++)
                    Fill(toFill[i], toFill[i].gameObject, new Dictionary<Type, object>(), new HashSet<object>(ReferenceEqualityComparer.Instance));
                for (int i = 0; i < toFill.Count; i++) ApplyData(toFill[i]);
            }
            finally
            {
                Player.loading = false;
                sceneObjects = null;
                toFill = null;
                holder = null;
            }
            Player.RaiseSceneBuilt();
            List<GameObject> created = Player.objects.GetRange(firstNew, Player.objects.Count - firstNew);
            foreach (GameObject go in created)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && !go.destroyed && go.activeInHierarchy) Lifecycle.AwakeAndEnable((MonoBehaviour)c);
            SceneManager.RaiseSceneLoaded(Player.activeScene);
        }

        static bool IsGameBehaviour(Type t)
        {
            return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(MonoBehaviour).Assembly;
        }

        /// <summary>The scene's one object of a game behaviour type: found, or made as a root named after it.</summary>
        static MonoBehaviour SceneObject(Type t)
        {
            MonoBehaviour mb;
            if (sceneObjects.TryGetValue(t, out mb)) return mb;
            if (t.IsAbstract || t.ContainsGenericParameters)
            {
                foreach (MonoBehaviour other in sceneObjects.Values)
                    if (t.IsInstanceOfType(other)) return other;
                return null;
            }
            // Each type gets at most one scene object: a new root named after the type, with only
            // that behaviour and its Transform. A Unity scene holds whatever objects and names its
            // file gives.
            mb = (MonoBehaviour)new GameObject(t.Name).AddComponent(t);
            if (holder != null) mb.transform.SetParent(holder, false);
            sceneObjects[t] = mb;
            toFill.Add(mb);
            return mb;
        }

        /// <summary>Data/<TypeName>.json overwrites the object's serialized fields; what it leaves null is filled.</summary>
        static void ApplyData(MonoBehaviour mb)
        {
            string file = Path.Combine(DataFolder, mb.GetType().Name + ".json");
            if (!File.Exists(file)) return;
            try
            {
                JsonConvert.PopulateObject(File.ReadAllText(file), mb, jsonSettings);
            }
            catch (Exception e)
            {
                Debug.LogError("Data/" + mb.GetType().Name + ".json: " + e.Message);
            }
            Fill(mb, mb.gameObject, new Dictionary<Type, object>(), new HashSet<object>(ReferenceEqualityComparer.Instance));
        }

        /// <summary>Fills the serialized fields left null. A placeholder (an engine component) gets no
        /// objects or components, only art, strings, arrays, lists and inline classes.</summary>
        static void Fill(object target, GameObject owner, Dictionary<Type, object> path, HashSet<object> visited)
        {
            if (!visited.Add(target)) return;
            bool placeholder = target is Component && !IsGameBehaviour(target.GetType());
            foreach (FieldInfo f in Serialized.Fields(target.GetType()))
            {
                object value = f.GetValue(target);
                if (value == null)
                {
                    try { value = Make(f.FieldType, f.Name, owner, path, placeholder); }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        continue;
                    }
                    if (value == null) continue;
                    f.SetValue(target, value);
                }
                Descend(value, owner, path, visited);
            }
        }

        static void Descend(object value, GameObject owner, Dictionary<Type, object> path, HashSet<object> visited)
        {
            if (value is Component || value is GameObject) return;
            Type t = value.GetType();
            if (value is Object || Serialized.IsPlain(t))
            {
                bool pushed = !path.ContainsKey(t);
                if (pushed) path[t] = value;
                Fill(value, owner, path, visited);
                if (pushed) path.Remove(t);
                return;
            }
            IList list = value as IList;
            if (list == null || !(t.IsArray || Serialized.IsList(t))) return;
            Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            for (int i = 0; i < list.Count; i++)
            {
                object item = list[i];
                if (item == null && Serialized.IsPlain(element))
                {
                    item = Make(element, "", owner, path, true);
                    list[i] = item;
                }
                if (item != null) Descend(item, owner, path, visited);
            }
        }

        static object Make(Type t, string fieldName, GameObject owner, Dictionary<Type, object> path, bool placeholder)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (Serialized.IsList(t)) return Activator.CreateInstance(t);
            object onPath;
            if (path.TryGetValue(t, out onPath)) return onPath;
            // A null field of a game behaviour type gets the scene's one object of that type, made
            // if need be. In Unity, a reference left unassigned in the scene stays null.
            if (IsGameBehaviour(t)) return placeholder ? null : SceneObject(t);
            if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
            {
                if (placeholder || (t != typeof(GameObject) && (t.IsAbstract || t == typeof(Component)))) return null;
                // A null GameObject field, or a null field of a concrete component type, gets a
                // new child object named after the field and placed under the owner. Unity leaves
                // such a field null.
                GameObject child = new GameObject(fieldName);
                if ((object)owner != null) child.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return child;
                Component c = child.AddComponent(t);
                Fill(c, child, new Dictionary<Type, object>(), new HashSet<object>(ReferenceEqualityComparer.Instance));
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) return null;
                // A null field of any other engine object type that has a public parameterless
                // constructor gets a blank instance named after the field, where Unity would leave
                // it null.
                Object blank = (Object)Activator.CreateInstance(t);
                blank.name = fieldName;
                return blank;
            }
            if (Serialized.IsPlain(t)) return Activator.CreateInstance(t, true);
            return null;
        }

        /// <summary>Exactly Unity's serialized fields, no properties.</summary>
        sealed class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return new List<MemberInfo>(Serialized.Fields(objectType));
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }
    }
}
