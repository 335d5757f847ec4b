// Stand-in for Unity's prefabs: builds a GameObject from a layout file, Resources/Prefabs/UI/NAME.prefab.
// One object a line, two spaces a level: Name [Component Component] key=value key="a value".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Layout
    {
        static readonly Regex line = new Regex(@"^( *)(\S+)(?: \[([^\]]*)\])?(.*)$");
        static readonly Regex pair = new Regex(@"(\w+)=(?:""([^""]*)""|(\S+))");
        static Dictionary<string, Type> types;

        internal static Type FindType(string name)
        {
            types ??= AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
                .Where(t => typeof(Component).IsAssignableFrom(t))
                .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            return types.TryGetValue(name, out Type type) ? type : throw new Exception("layout: no component type " + name);
        }

        internal static GameObject Load(string file)
        {
            List<GameObject> levels = new List<GameObject>();
            List<(GameObject go, string key, string value)> settings = new List<(GameObject, string, string)>();
            foreach (string text in File.ReadAllLines(file))
            {
                if (text.Trim().Length == 0 || text.TrimStart().StartsWith("#")) continue;
                Match m = line.Match(text);
                int depth = m.Groups[1].Length / 2;
                GameObject go = new GameObject(m.Groups[2].Value, false);
                if (depth > 0) Engine.Adopt(levels[depth - 1].transform, go.transform);
                levels.RemoveRange(depth, levels.Count - depth);
                levels.Add(go);
                foreach (string type in m.Groups[3].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    go.Add(Engine.NewComponent(FindType(type)));
                foreach (Match p in pair.Matches(m.Groups[4].Value))
                {
                    string value = p.Groups[2].Success ? p.Groups[2].Value : p.Groups[3].Value;
                    if (p.Groups[1].Value == "active") go.activeSelf = bool.Parse(value);
                    else settings.Add((go, p.Groups[1].Value, value));
                }
            }
            foreach (var setting in settings) Set(levels[0], setting.go, setting.key, setting.value);
            return levels[0];
        }

        // Sets the field or property of that name on the object's component that has it.
        static void Set(GameObject root, GameObject go, string key, string value)
        {
            foreach (Component c in go.components)
            {
                FieldInfo field = c.GetType().GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                PropertyInfo property = c.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public);
                if (field != null) field.SetValue(c, Read(root, go, field.FieldType, value));
                else if (property != null) property.SetValue(c, Read(root, go, property.PropertyType, value));
                else continue;
                return;
            }
            throw new Exception("layout: " + go.name + " has no " + key);
        }

        static object Read(GameObject root, GameObject go, Type type, string value)
        {
            if (type == typeof(GameObject)) return Path(root, value);
            if (typeof(Component).IsAssignableFrom(type)) return Path(root, value).components.First(type.IsInstanceOfType);
            if (type == typeof(List<GameObject>)) return value.Split(',').Select(p => Path(root, p)).ToList();
            if (type == typeof(Vector2))
            {
                float[] xy = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                return new Vector2(xy[0], xy[1]);
            }
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(value);
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                UnityEventBase e = (UnityEventBase)Activator.CreateInstance(type);
                int dot = value.LastIndexOf('.');
                // Unity stores a persistent listener's exact target object; here the layout names
                // only a type, and Target picks the nearest component of it.
                e.persistent.Add((Target(root, go, FindType(value[..dot])), value[(dot + 1)..]));
                return e;
            }
            if (type.IsEnum) return Enum.Parse(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        static GameObject Path(GameObject root, string path) =>
            path == "." ? root : root.transform.Find(path)?.gameObject ?? throw new Exception("layout: no object " + path);

        // The nearest component of that type, on the object or its nearest ancestor, else the first in the layout.
        static Component Target(GameObject root, GameObject go, Type type)
        {
            for (Transform t = go.transform; t is not null; t = t.parent)
            {
                Component c = t.gameObject.components.FirstOrDefault(type.IsInstanceOfType);
                if (c is not null) return c;
            }
            return Tree(root, false).SelectMany(g => g.components).First(type.IsInstanceOfType);
        }

        // The object and those under it in tree order; with activeOnly, those that are active.
        internal static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly) => activeOnly && !go.activeSelf
            ? new GameObject[0]
            : new[] { go }.Concat(go.transform.children.SelectMany(child => Tree(child.gameObject, activeOnly)));
    }
}
