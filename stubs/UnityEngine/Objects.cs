// Stand-in for the Unity engine's objects: GameObject, components, transforms and the life cycle
// messages that Engine sends them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => o is not null && !o.destroyed;

        // A destroyed Object is == null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        /// <summary>
        /// A component passed here throws an InvalidCastException, unlike Unity, which clones its
        /// GameObject and returns the clone's matching component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Copy((GameObject)original);
        public static void Destroy(Object obj) { if (obj is not null) Engine.destroying.Add(obj); }
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity only UI objects do.
            transform = (Transform)Add(new RectTransform());
            if (inScene)
            {
                this.inScene = true;
                Engine.roots.Add(this);
            }
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        internal bool activeInHierarchy => !destroyed && activeSelf &&
            (transform.parent is null ? inScene : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Add(Engine.NewComponent(typeof(T)));
            Engine.Refresh(component);
            return component;
        }

        internal Component Add(Component component)
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is skipped silently; Unity's default
            // RequireReceiver option logs an error.
            foreach (Component component in components.ToArray()) Engine.Send(component, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awake, on, started;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Engine.Refresh(this);
            }
        }
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => ReferenceEquals(r.owner, this));
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.frame + Engine.Frames(time)));
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Transform Find(string n)
        {
            Transform found = this;
            foreach (string part in n.Split('/'))
            {
                found = found.children.FirstOrDefault(child => child.name == part);
                if (found is null) return null;
            }
            return found;
        }

        public void SetParent(Transform p)
        {
            if (parentTransform is null) Engine.roots.Remove(gameObject);
            else parentTransform.children.Remove(this);
            if (p is null)
            {
                parentTransform = null;
                gameObject.inScene = true;
                Engine.roots.Add(gameObject);
            }
            else Engine.Adopt(p, this);
            // localPosition is kept, as Unity does only with worldPositionStays false.
            Engine.Refresh(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Independent fields: setting one leaves the others unchanged, while Unity links them.
        /// </summary>
        public Vector2 anchoredPosition, anchorMin, anchorMax, offsetMin, offsetMax;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }
}
