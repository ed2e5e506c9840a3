// Stand-in for UnityEngine.MonoBehaviour: coroutines and Invoke; the engine calls its lifecycle methods
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplication*) by name.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Runs to the first yield now; refused, as in Unity, while the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Lifecycle.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, null);
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            Coroutines.Stop(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            foreach (Coroutine c in Player.coroutines.ToArray())
                if (c.owner == (object)this && c.routine == routine) Coroutines.Stop(c);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Player.coroutines.ToArray())
                if (c.owner == (object)this && c.methodName == methodName) Coroutines.Stop(c);
        }

        public void StopAllCoroutines() { Coroutines.StopAll(this); }

        /// <summary>Calls the method by name after time (scaled) seconds.</summary>
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.invokes.Add(new Player.InvokeEntry { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke() { Player.invokes.RemoveAll(e => e.owner == (object)this); }

        public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(e => e.owner == (object)this && e.method == methodName); }

        public bool IsInvoking(string methodName) { return Player.invokes.Exists(e => e.owner == (object)this && e.method == methodName); }
    }
}
