// Stand-in for UnityEngine.Events: events whose listeners, added at run time, are called in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction ();
    public delegate void UnityAction<T0> (T0 arg0);
    public delegate void UnityAction<T0, T1, T2> (T0 arg0, T1 arg1, T2 arg2);

    public abstract class UnityEventBase {
        [SerializeField]
        protected List<Delegate> listeners = new List<Delegate> ();
    }

    /// <summary>
    /// This stub has no RemoveListener or RemoveAllListeners, unlike Unity's UnityEvent, so a
    /// listener once added stays for the event's life.
    /// </summary>
    public class UnityEvent : UnityEventBase {
        public void AddListener (UnityAction call) {
            listeners.Add (call);
        }
        public void Invoke () {
            foreach (UnityAction call in listeners.ToArray ()) {
                call ();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase {
        public void AddListener (UnityAction<T0> call) {
            listeners.Add (call);
        }
        public void Invoke (T0 arg0) {
            foreach (UnityAction<T0> call in listeners.ToArray ()) {
                call (arg0);
            }
        }
    }

    public class UnityEvent<T0, T1, T2> : UnityEventBase {
        public void AddListener (UnityAction<T0, T1, T2> call) {
            listeners.Add (call);
        }
        public void Invoke (T0 arg0, T1 arg1, T2 arg2) {
            foreach (UnityAction<T0, T1, T2> call in listeners.ToArray ()) {
                call (arg0, arg1, arg2);
            }
        }
    }
}
