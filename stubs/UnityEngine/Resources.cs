// Stand-in for the Unity engine (not Unity's code): loads Resources/<path>.png as a Sprite named after
// the file, or Resources/<path>.prefab in the stand-in's plain prefab form (not Unity's): one
// GameObject a line, nested by indentation, then its components by type name, then field=value for a
// component's field (a string; the name of an object in the prefab, for a component reference; or
// Object.Method, for a button's persistent click). Lines starting with # are comments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        public static Object Load(string path)
        {
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png"))
                return new Sprite { name = System.IO.Path.GetFileName(path) };
            return File.Exists(file + ".prefab") ? ReadPrefab(File.ReadAllLines(file + ".prefab")) : null;
        }

        static GameObject ReadPrefab(string[] lines)
        {
            var open = new Stack<(int depth, Object item)>();
            var objects = new List<GameObject>();
            var fields = new List<(Component component, string field, string value)>();
            foreach (string line in lines.Where(l => l.Trim() != "" && !l.TrimStart().StartsWith('#')))
            {
                int depth = line.Length - line.TrimStart().Length;
                string text = line.Trim();
                while (open.Count > 0 && open.Peek().depth >= depth)
                    open.Pop();
                if (text.Contains('='))
                    fields.Add(((Component)open.Peek().item, text.Split('=')[0], text.Substring(text.IndexOf('=') + 1)));
                else if (open.Count > 0 && ComponentType(text) is Type type)
                    open.Push((depth, ((GameObject)open.Peek().item).AddComponent(type)));
                else
                {
                    var obj = new GameObject(text, true);
                    obj.transform.Attach(open.Count > 0 ? ((GameObject)open.Peek().item).transform : null);
                    objects.Add(obj);
                    open.Push((depth, obj));
                }
            }
            foreach (var (component, name, value) in fields)
            {
                FieldInfo field = component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field.FieldType == typeof(UnityEvent))
                {
                    GameObject target = objects.First(o => o.name == value.Substring(0, value.LastIndexOf('.')));
                    string method = value.Substring(value.LastIndexOf('.') + 1);
                    ((UnityEvent)field.GetValue(component)).AddPersistentListener(target.components.First(c => c.GetType().GetMethod(method) != null), method);
                }
                else
                    field.SetValue(component, field.FieldType == typeof(string) ? value : objects.First(o => o.name == value).GetComponent(field.FieldType));
            }
            return objects[0];
        }

        /// <summary>The component class of that name in any loaded assembly, or null.</summary>
        static Type ComponentType(string name)
        {
            if (!componentTypes.TryGetValue(name, out Type type))
                componentTypes[name] = type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return type;
        }
    }
}
