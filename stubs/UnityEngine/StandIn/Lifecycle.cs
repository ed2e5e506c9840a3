// Part of the Unity engine stand-in: calls the MonoBehaviour messages by name, activation and destruction
// of objects, coroutine stepping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A method of the type or its bases (any visibility) with that name and parameter count.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls the message if the behaviour has it; an exception is logged and the frame goes on.</summary>
        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                // Any message that returns an IEnumerator is started as a coroutine, Update and
                // LateUpdate included. Unity runs only some messages, such as Start, that way, and
                // logs an error for an Update that is a coroutine.
                IEnumerator routine = m.Invoke(mb, args.Length == 0 ? null : args) as IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
            }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            Send(mb, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) AwakeAndEnable(mb);
            else Disable(mb);
        }

        /// <summary>The object has become active in the hierarchy: Awake (first time) and OnEnable, children after.</summary>
        internal static void Activate(GameObject go)
        {
            if (Player.loading) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null && go.activeInHierarchy) AwakeAndEnable(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.m_activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        /// <summary>The object has left the active hierarchy: OnDisable, and its coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            if (Player.loading) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null) continue;
                Disable(mb);
                Coroutines.StopAll(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.m_activeSelf) Deactivate(child.gameObject);
        }

        /// <summary>OnDisable and OnDestroy, then the object (with its children) is gone and equals null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                Transform t = go.transform;
                if ((object)t.m_parent != null) t.m_parent.children.Remove(t);
                RemoveReference(Player.objects, go);
                t.destroyed = true;
                go.destroyed = true;
                return;
            }
            Component component = obj as Component;
            if ((object)component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + component.name + "'.");
                    return;
                }
                DestroyComponent(component);
                return;
            }
            obj.destroyed = true;
        }

        /// <summary>Removes by reference: destroyed objects all equal null, so List.Remove could take another.</summary>
        static void RemoveReference<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Transform || c.destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                Disable(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
                Coroutines.StopAll(mb);
                RemoveReference(Player.behaviours, mb);
            }
            RemoveReference(c.m_gameObject.components, c);
            c.destroyed = true;
        }
    }

    internal static class Coroutines
    {
        internal static bool inEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Player.coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            Player.coroutines.Remove(c);
            if (c.nested != null) Stop(c.nested);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in Player.coroutines.ToArray())
                if (c.owner == (object)owner) Stop(c);
        }

        /// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                Player.coroutines.Remove(c);
                return;
            }
            object y = c.routine.Current;
            c.wait = y;
            c.nested = null;
            c.endOfFrame = y is WaitForEndOfFrame;
            c.resumeFrame = c.endOfFrame && !inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            if (y is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
            if (y is IEnumerator && !(y is CustomYieldInstruction))
            {
                c.nested = Start(c.owner, (IEnumerator)y);
                c.wait = c.nested;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount < c.resumeFrame) return false;
            object w = c.wait;
            if (w is WaitForSeconds) return Time.time >= c.resumeTime;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
            return true;
        }

        /// <summary>Steps the coroutines whose wait is over: the end-of-frame ones, or all the others.</summary>
        internal static void Step(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            try
            {
                foreach (Coroutine c in Player.coroutines.ToArray())
                {
                    if (c.done || c.endOfFrame != endOfFrame) continue;
                    if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    {
                        Stop(c);
                        continue;
                    }
                    if (Ready(c)) Advance(c);
                }
                // a coroutine whose nested coroutine ended in this pass goes on in the same frame
                bool again = true;
                while (again)
                {
                    again = false;
                    foreach (Coroutine c in Player.coroutines.ToArray())
                        if (!c.done && c.endOfFrame == endOfFrame && c.wait is Coroutine && ((Coroutine)c.wait).done
                            && Time.frameCount >= c.resumeFrame && !c.owner.destroyed && c.owner.gameObject.activeInHierarchy)
                        {
                            Advance(c);
                            again = true;
                        }
                }
            }
            finally { inEndOfFrame = false; }
        }
    }
}
