// Stand-in for the Unity engine (not Unity's code): objects, game objects and components, written from
// the scripts' calls. Scene objects live in Engine.objects; prefabs loaded by Resources are assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string ownName = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => ownName; set => ownName = value; }

        public override string ToString() => name == "" ? GetType().Name : name;

        public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();

        public static void Destroy(Object obj)
        {
            if (obj != null && !Engine.destroying.Contains(obj))
                Engine.destroying.Add(obj);
        }

        /// <summary>Clones the whole hierarchy under parent, keeping local positions, as Unity does.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    foreach (FieldInfo field in Fields(from.GetType(), typeof(Component)))
                        field.SetValue(pair.Value, Remap(field.GetValue(from), map));
            return copy;
        }

        static GameObject Clone(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(from.name, false) { layer = from.layer };
            copy.SetActive(from.activeSelf);
            map[from] = copy;
            foreach (Component component in from.components)
                map[component] = component.GetType() == typeof(Transform) ? copy.transform : copy.AddComponent(component.GetType());
            copy.transform.Attach(parent);
            copy.transform.localPosition = from.transform.localPosition;
            copy.transform.localRotation = from.transform.localRotation;
            foreach (Transform child in from.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map) =>
            value is UnityEvent unityEvent ? unityEvent.Clone(map)
            : value is Object obj && map.TryGetValue(obj, out Object mapped) ? mapped : value;

        /// <summary>
        /// The serialized fields of a type and of its bases below upTo, the type's own first: all but
        /// the engine's own [NonSerialized] state.
        /// </summary>
        internal static IEnumerable<FieldInfo> Fields(Type type, Type upTo) => type == upTo ? Enumerable.Empty<FieldInfo>() :
            type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(field => !field.IsDefined(typeof(NonSerializedAttribute))).Concat(Fields(type.BaseType, upTo));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false) { }

        /// <summary>An asset (a loaded prefab) is kept out of the scene.</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            if (!asset)
                Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>A RectTransform replaces the Transform; it is added before the object has a parent.</summary>
        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            if (component is Transform newTransform)
            {
                components.Remove(transform);
                components.Insert(0, newTransform);
                transform = newTransform;
            }
            else
                components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.Where(child => child.gameObject.activeSelf)
                .SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        /// <summary>Runs the routine to its first yield now, then resumes it once a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (Engine.Step(routine))
                Engine.coroutines.Add((this, routine, Engine.frame));
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>As Unity's serializer does, no string field is left null.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = Activator.CreateInstance<T>();
            foreach (FieldInfo field in Fields(typeof(T), typeof(ScriptableObject)).Where(f => f.FieldType == typeof(string) && f.GetValue(instance) == null))
                field.SetValue(instance, "");
            return instance;
        }
    }

    public class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
