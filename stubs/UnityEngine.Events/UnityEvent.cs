// Stand-in for Unity's UnityEngine.Events: UnityEvent, its generic bases and the UnityAction delegate.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Listeners added at run time, called in the order they were added.</summary>
    [System.Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
                listener();
        }
    }

    /// <summary>Base of events with one argument; src only derives from it.</summary>
    [System.Serializable]
    public abstract class UnityEvent<T0>
    {
    }

    /// <summary>Base of events with three arguments; src only derives from it.</summary>
    [System.Serializable]
    public abstract class UnityEvent<T0, T1, T2>
    {
    }
}
