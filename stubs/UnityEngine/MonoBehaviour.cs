// Stand-in for UnityEngine.MonoBehaviour: coroutines; the engine calls its lifecycle methods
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
            return Coroutines.Start(this, routine);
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
            return StartCoroutine(routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            Coroutines.Stop(routine);
        }

        public void StopAllCoroutines() { Coroutines.StopAll(this); }
    }
}
