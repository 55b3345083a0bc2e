// Stand-in for the Unity engine (not Unity's code): the UI components the scripts fill in, and the
// click event with its runtime listeners and a prefab's persistent calls. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<(Object target, string method)> persistentCalls = new List<(Object, string)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        internal void AddPersistentListener(Object target, string method) => persistentCalls.Add((target, method));

        /// <summary>Calls the persistent calls, then the runtime listeners, in the order they were added.</summary>
        public void Invoke()
        {
            foreach (var (target, method) in persistentCalls)
                target.GetType().GetMethod(method).Invoke(target, null);
            foreach (UnityAction listener in listeners.ToList())
                listener();
        }

        /// <summary>A clone's own event: the persistent calls, pointed at the clone; no runtime listeners.</summary>
        internal UnityEvent Clone(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (var (target, method) in persistentCalls)
                copy.AddPersistentListener(map.TryGetValue(target, out Object mapped) ? mapped : target, method);
            return copy;
        }

        public override string ToString() =>
            string.Join(" ", persistentCalls.Select(call => $"{call.target.GetType().Name}.{call.method}").Append($"+{listeners.Count} listeners"));
    }
}
