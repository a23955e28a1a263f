using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dev90Lib.Observer
{
    /// <summary>
    /// Posts game events to the listeners registered for them. A listener whose script was
    /// destroyed, with its scene, is dropped at the next post.
    /// </summary>
    public static class EventDispatcher
    {
        private static Dictionary<EventID, List<KeyValuePair<MonoBehaviour, Action<Component, object>>>> listeners =
            new Dictionary<EventID, List<KeyValuePair<MonoBehaviour, Action<Component, object>>>>();

        public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<Component, object> callback)
        {
            if (!listeners.ContainsKey(eventID))
            {
                listeners[eventID] = new List<KeyValuePair<MonoBehaviour, Action<Component, object>>>();
            }
            listeners[eventID].Add(new KeyValuePair<MonoBehaviour, Action<Component, object>>(listener, callback));
        }

        public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param)
        {
            if (!listeners.ContainsKey(eventID))
            {
                return;
            }
            listeners[eventID].RemoveAll(l => l.Key == null);
            foreach (var listener in listeners[eventID].ToArray())
            {
                listener.Value(sender, param);
            }
        }
    }
}
