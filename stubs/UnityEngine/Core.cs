// Stand-in for Unity's scene objects: Object (with Unity's "destroyed == null" rule), GameObject,
// Component, Behaviour, MonoBehaviour, Transform, RectTransform and the attributes the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type[] types;
        public RequireComponent(Type t) { types = new[] { t }; }
        public RequireComponent(Type t, Type t2) { types = new[] { t, t2 }; }
        public RequireComponent(Type t, Type t2, Type t3) { types = new[] { t, t2, t3 }; }
    }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string m_name = "";
        public virtual string name { get => m_name; set => m_name = value ?? ""; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
        /// <summary>
        /// Runtime hash codes are not guaranteed unique, unlike Unity's instance IDs, which differ
        /// for every loaded object.
        /// </summary>
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public int GetInstanceID() => GetHashCode();
        internal Object ShallowCopy() => (Object)MemberwiseClone();
        /// <summary>Unity's rule for a destroyed object's engine members: they throw.</summary>
        internal void Alive()
        {
            if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays);
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false);

        /// <summary>Destroy takes effect at the end of the frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            if (t > 0) Loop.After(t, () => Destroy(obj)); else Loop.QueueDestroy(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // Unity only honours root objects and warns otherwise; here a child or its component
            // makes its whole root persistent.
            go.transform.root.gameObject.keep = true;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> comps = new List<Component>();
        [NonSerialized] internal bool selfActive = true, keep;
        /// <summary>True for objects inside a scene; false for assets (loaded prefabs), which get no messages.</summary>
        [NonSerialized] internal bool inScene;
        /// <summary>
        /// Any string is accepted, while Unity throws when a tag that is not defined is assigned.
        /// </summary>
        public string tag = "Untagged";
        public HideFlags hideFlags;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool scene, bool rect = false)
        {
            this.name = name;
            inScene = scene;
            Component tr = rect ? new RectTransform() : new Transform();
            tr.go = this; comps.Add(tr);
            if (scene) Loop.AddRoot(this);
        }

        internal Transform tf => (Transform)comps[0];
        public Transform transform { get { Alive(); return tf; } }
        public GameObject gameObject => this;
        public bool activeSelf { get { Alive(); return selfActive; } }
        public bool activeInHierarchy
        {
            get { for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.selfActive) return false; return true; }
        }
        internal bool Live => inScene && !destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            Alive();
            if (selfActive == value) return;
            bool was = Live;
            selfActive = value;
            bool now = Live;
            if (!was && now) Lifecycle.Activate(this);
            else if (was && !now) Lifecycle.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Alive();
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform) && transform is RectTransform) return transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in rc.types)
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            Component c = Lifecycle.Create(type);
            c.go = this;
            comps.Add(c);
            if (Live) Lifecycle.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { Alive(); return comps.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { Alive(); return comps.FirstOrDefault(c => t.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { Alive(); return comps.OfType<T>().ToArray(); }

        /// <summary>Calls methodName on every MonoBehaviour of this object (private too), with value as argument if the method takes one.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            Alive();
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour mb in comps.OfType<MonoBehaviour>().ToArray())
                found |= Lifecycle.Call(mb, methodName, value, true);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The active scene object with that name (a path "a/b" walks down from a root).</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains('/'))
            {
                string p = name.TrimStart('/'); int i = p.IndexOf('/');
                foreach (GameObject r in Loop.Roots())
                    if (r.name == p.Substring(0, i) && r.activeInHierarchy)
                    {
                        Transform t = r.transform.Find(p.Substring(i + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Loop.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { Alive(); return go; } }
        public Transform transform { get { Alive(); return go?.tf; } }
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (go != null && go.Live && !destroyed) Lifecycle.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled => m_enabled && go != null && go.Live;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine, null);
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, null, routine);
        public void Invoke(string methodName, float time) => Loop.Invoke(this, methodName, time);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [SerializeField] internal Vector3 m_localPosition, m_localScale = Vector3.one;
        [SerializeField] internal Quaternion m_localRotation = Quaternion.identity;

        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// A root object keeps its place here; Unity reorders roots within the scene as well.
        /// </summary>
        public void SetAsLastSibling()
        {
            if (m_parent == null) return;
            m_parent.children.Remove(this);
            m_parent.children.Add(this);
        }

        /// <summary>Walks child names along "a/b/c"; null where a node is missing.</summary>
        public Transform Find(string path)
        {
            Alive();
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Alive();
            if ((object)p == m_parent) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool was = go.Live;
            if (m_parent != null) m_parent.children.Remove(this); else Loop.RemoveRoot(go);
            m_parent = p;
            if (p != null) { p.children.Add(this); if (p.go.inScene && !go.inScene) Lifecycle.MarkScene(go); }
            else if (go.inScene) Loop.AddRoot(go);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool now = go.Live;
            if (!was && now) Lifecycle.Activate(go);
            else if (was && !now) Lifecycle.Deactivate(go);
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;

        public Vector3 localPosition { get { Alive(); return m_localPosition; } set { Alive(); m_localPosition = value; } }
        public Vector3 localScale { get { Alive(); return m_localScale; } set { Alive(); m_localScale = value; } }
        /// <summary>
        /// Unlike localPosition and localScale, and unlike Unity, this does not throw on a
        /// destroyed transform.
        /// </summary>
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }
        public void Rotate(Vector3 axis, float angle) => m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);

        /// <summary>Hierarchy path "Root/a/b".</summary>
        internal string Path => m_parent == null ? go.name : m_parent.Path + "/" + go.name;
    }

    /// <summary>A UI transform: the anchors are taken as centred, so anchoredPosition is localPosition's x/y.</summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_sizeDelta = new Vector2(100, 100), m_pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }
        public Vector2 pivot { get => m_pivot; set => m_pivot = value; }
        public Vector2 anchoredPosition
        {
            get => new Vector2(m_localPosition.x, m_localPosition.y);
            set => m_localPosition = new Vector3(value.x, value.y, m_localPosition.z);
        }
        public Rect rect => new Rect(-m_pivot.x * m_sizeDelta.x, -m_pivot.y * m_sizeDelta.y, m_sizeDelta.x, m_sizeDelta.y);
    }
}
