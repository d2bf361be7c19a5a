// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and behaviours,
// with the lifecycle calls and messages that the engine makes. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Each object keeps its own name here, so a component's name can differ from its game
        /// object's; in Unity a component's name is its game object's name.
        /// </summary>
        public string name;
        internal bool destroyed;

        static object Live(Object o) { return (object)o == null || o.destroyed ? null : o; }
        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) { return Live(a) == Live(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return this == o as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Game objects only: the game destroys no single component.
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroyAt[(GameObject)obj] = Engine.now + t;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        // Copies the component's game object; the game copies no bare game object.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Component component = (Component)(Object)original;
            GameObject source = component.gameObject;
            // The rotation argument is ignored, and only the source object's own components are
            // copied, not its child objects; Unity applies the rotation and clones the whole
            // hierarchy.
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.SetActive(false);
            foreach (Component c in source.components.Skip(1))
                copy.Attach(c.Copy());
            copy.transform.position = position;
            copy.transform.localScale = source.transform.localScale;
            copy.SetActive(source.activeSelf);
            return (T)(Object)copy.components[source.components.IndexOf(component)];
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        public void SetActive(bool value)
        {
            List<GameObject> tree = Tree().ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            active = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy == before[i]) continue;
                foreach (MonoBehaviour b in tree[i].components.OfType<MonoBehaviour>().ToList())
                {
                    if (value) b.Wake();
                    else if (b.enabled) Engine.Call(b, "OnDisable");
                }
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy) ((MonoBehaviour)c).Wake();
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component, new() { T c = new T(); Attach(c); return c; }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                {
                    MethodInfo m = Engine.Find(b.GetType(), methodName, true);
                    if (m == null) continue;
                    received = true;
                    ParameterInfo[] ps = m.GetParameters();
                    Engine.Call(b, m, ps.Length == 0 ? null : new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only exact name equality is checked; Unity also treats a name containing a slash as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is a plain field, so moving a parent does not move its children here, unlike
        /// Unity, where a child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.awoken && gameObject.activeInHierarchy) Engine.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (enabled && gameObject.activeInHierarchy && !destroyed) Engine.Call(this, "OnEnable");
        }

        internal override Component Copy()
        {
            MonoBehaviour b = (MonoBehaviour)base.Copy();
            b.awoken = b.started = false;
            return b;
        }

        public static void print(object message) { Debug.Log(message); }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
            if (r.Step()) Engine.routines.Add(r);
        }

        public void StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.Find(GetType(), methodName, true);
            StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
