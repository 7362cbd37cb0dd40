// Stand-in for the MoreMountains tools asset (MoreMountains.Tools): typed events sent to every listener of
// their type, and a state machine over an enum.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
    public interface MMEventListener<T>
    {
        void OnMMEvent(T eventType);
    }

    public static class MMEventManager
    {
        private static readonly Dictionary<Type, List<object>> listeners = new Dictionary<Type, List<object>>();

        public static void AddListener<T>(MMEventListener<T> listener) where T : struct
        {
            if (!listeners.TryGetValue(typeof(T), out var list))
            {
                list = new List<object>();
                listeners[typeof(T)] = list;
            }
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }

        public static void RemoveListener<T>(MMEventListener<T> listener) where T : struct
        {
            if (listeners.TryGetValue(typeof(T), out var list))
            {
                list.Remove(listener);
            }
        }

        public static void TriggerEvent<T>(T newEvent) where T : struct
        {
            if (!listeners.TryGetValue(typeof(T), out var list))
            {
                return;
            }
            foreach (var listener in list.ToArray())
            {
                ((MMEventListener<T>)listener).OnMMEvent(newEvent);
            }
        }
    }

    public static class EventRegister
    {
        public static void MMEventStartListening<T>(this MMEventListener<T> caller) where T : struct
        {
            MMEventManager.AddListener(caller);
        }

        public static void MMEventStopListening<T>(this MMEventListener<T> caller) where T : struct
        {
            MMEventManager.RemoveListener(caller);
        }
    }

    public class MMStateMachine<T> where T : struct, IComparable, IConvertible, IFormattable
    {
        /// <summary>
        /// Both arguments are ignored here. In MoreMountains the machine keeps its target, and with
        /// triggerEvents ChangeState sends a state-change event through MMEventManager.
        /// </summary>
        public MMStateMachine(GameObject target, bool triggerEvents)
        {
        }

        public T CurrentState { get; protected set; }

        /// <summary>
        /// Only CurrentState is set here; the library also keeps PreviousState.
        /// </summary>
        public virtual void ChangeState(T newState)
        {
            CurrentState = newState;
        }
    }
}
