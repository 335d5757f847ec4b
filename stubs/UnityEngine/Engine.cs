// Stand-in for the Unity engine's player loop: life cycle messages, frames, coroutines, Invoke,
// deferred Destroy, Instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal object wait;
            internal int until, lastFrame;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<Component> starting = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, int frame)> invokes = new List<(MonoBehaviour, string, int)>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static int frame;
        internal static string sceneToLoad;
        internal static AsyncOperation sceneLoading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Seconds become frames at a fixed 30 a second, so WaitForSeconds and Invoke count frames
        /// and not game time as in Unity; for example, 0.5 s is 15 frames.
        /// </summary>
        internal static int Frames(float seconds) => (int)Math.Round(seconds * 30);

        internal static Component NewComponent(Type type)
        {
            // As Unity's serializer does, a script's events and lists are never null.
            Component component = (Component)Activator.CreateInstance(type, true);
            foreach (FieldInfo field in Fields(type))
                if (field.GetValue(component) == null && (typeof(UnityEventBase).IsAssignableFrom(field.FieldType) || field.FieldType.IsGenericType && typeof(IList).IsAssignableFrom(field.FieldType)))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            return component;
        }

        // The fields Unity serializes: public ones and [SerializeField] ones.
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Unlike Unity, a public field marked [NonSerialized] is still included, and field
            // types are not checked for being serializable, so Instantiate copies such fields too.
            for (Type t = type; t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField))) yield return field;
        }

        internal static void Send(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                methods[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
            }
        }

        internal static void Error(Exception e) => Player.Print("error: " + string.Join("\n", e.ToString().Split('\n').Take(4)));

        internal static void Adopt(Transform parent, Transform child)
        {
            child.parentTransform = parent;
            parent.children.Add(child);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Component component in go.components.ToArray()) Refresh(component);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        // Brings a component's Awake, OnEnable and OnDisable in line with its object's state.
        internal static void Refresh(Component c)
        {
            if (c.destroyed) return;
            if (c.gameObject.activeInHierarchy && !c.awake)
            {
                c.awake = true;
                all.Add(c);
                Send(c, "Awake");
            }
            bool on = c.gameObject.activeInHierarchy && !c.destroyed && (c is not Behaviour b || b.enabled);
            if (on == c.on) return;
            c.on = on;
            if (on && !c.started && !starting.Contains(c)) starting.Add(c);
            Send(c, on ? "OnEnable" : "OnDisable");
        }

        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component source)
                    foreach (FieldInfo field in Fields(source.GetType()))
                        field.SetValue(pair.Value, Map(field.GetValue(source), map));
            copy.inScene = true;
            roots.Add(copy);
            Refresh(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false) { activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
                map[component] = copy.Add((Component)Activator.CreateInstance(component.GetType(), true));
            if (parent is not null) Adopt(parent, copy.transform);
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        // References into the copied tree point at the copies; lists and events are copied.
        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is UnityEventBase e) return e.Copy(target => (Object)Map(target, map));
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copies = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copies.Add(Map(item, map));
                return copies;
            }
            return value;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
            // The returned Coroutine is not linked to the routine, unlike Unity, where it
            // identifies the coroutine for StopCoroutine.
            return new Coroutine();
        }

        static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Error(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.steps.Current;
            routine.lastFrame = frame;
            if (routine.wait is WaitForSeconds seconds) routine.until = frame + Frames(seconds.seconds);
        }

        /// <summary>
        /// A routine resumes at the earliest on the frame after it yielded, and any value other
        /// than WaitForSeconds or AsyncOperation waits just one frame, so a yielded Coroutine or
        /// nested IEnumerator is not waited on to the end as Unity does.
        /// </summary>
        static bool Ready(Routine routine) => routine.lastFrame < frame && routine.wait switch
        {
            WaitForSeconds => frame >= routine.until,
            AsyncOperation operation => operation.isDone,
            _ => true
        };

        internal static void Frame()
        {
            if (sceneToLoad != null) LoadScene(sceneToLoad);
            frame++;
            Starts();
            foreach (Component c in all.ToArray())
                if (c.on && c.started && !c.destroyed) Send(c, "Update");
            foreach (var call in invokes.Where(i => i.frame <= frame).ToArray())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed) Send(call.owner, call.method);
            }
            foreach (Routine routine in routines.ToArray())
            {
                // Only destruction of the owner ends a routine here; Unity also stops a
                // MonoBehaviour's coroutines when its GameObject is deactivated.
                if (routine.owner.destroyed) routines.Remove(routine);
                else if (Ready(routine)) Step(routine);
            }
            while (destroying.Count > 0)
            {
                Object o = destroying[0];
                destroying.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is Component component)
                {
                    Kill(component);
                    component.gameObject.components.Remove(component);
                }
                else
                {
                    GameObject go = (GameObject)o;
                    Kill(go);
                    if (go.transform.parent is null) roots.Remove(go);
                    else go.transform.parent.children.Remove(go.transform);
                }
            }
            Input.escape = false;
        }

        internal static void Starts()
        {
            foreach (Component c in starting.ToArray())
            {
                if (!c.destroyed && !c.on) continue;
                starting.Remove(c);
                if (c.destroyed) continue;
                c.started = true;
                Send(c, "Start");
            }
        }

        static void Kill(GameObject go)
        {
            foreach (Component component in go.components.ToArray()) Kill(component);
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            go.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c.on)
            {
                c.on = false;
                Send(c, "OnDisable");
            }
            if (c.awake) Send(c, "OnDestroy");
            c.destroyed = true;
            all.Remove(c);
            starting.Remove(c);
        }

        internal static void LoadScene(string name)
        {
            sceneToLoad = null;
            foreach (GameObject root in roots.ToArray())
            {
                if (root.keep) continue;
                Kill(root);
                roots.Remove(root);
            }
            scenes[name]();
            if (sceneLoading != null) sceneLoading.done = true;
        }

        internal static void Reset()
        {
            foreach (GameObject root in roots) MarkDestroyed(root);
            foreach (var list in new IList[] { roots, all, starting, routines, invokes, destroying }) list.Clear();
            scenes.Clear();
            frame = 0;
            sceneToLoad = null;
            sceneLoading = null;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }
}
