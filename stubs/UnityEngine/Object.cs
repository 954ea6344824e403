// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour, Transform and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; } = "";

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => a is null || b is null ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);
        /// <summary>
        /// worldPositionStays is ignored here, so the clone keeps its local values under the new
        /// parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Engine.Clone(original, parent);
        /// <summary>
        /// Destruction happens at once, with OnDisable and OnDestroy sent during the call, whereas
        /// Unity defers Destroy to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Kill(obj);
        /// <summary>
        /// Does nothing in this stub, which has no scene loading; Unity marks the object to survive
        /// a scene change.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var (g, _) in Engine.Live())
                foreach (var c in g.comps)
                    if (c is T t) return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, scene;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            this.scene = scene;
            transform = new RectTransform { gameObject = this };
            comps.Add(transform);
            if (scene) Engine.roots.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.p is null || transform.p.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.Refresh(this);
        }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
        internal Component Get(Type t) => comps.Find(t.IsInstanceOfType);
        internal Component Add(Type t)
        {
            // As in Unity, an object holds one MeshFilter at most; a second AddComponent gives null.
            if (t == typeof(MeshFilter) && Get(t) != null) return null;
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            comps.Add(c);
            if (scene)
            {
                Engine.Enlist(c);
                Engine.Refresh(this);
            }
            return c;
        }
    }

    public class Component : Object
    {
        internal bool awoken, on, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>()
        {
            var l = new List<T>();
            Collect(gameObject, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> l)
        {
            l.AddRange(g.comps.OfType<T>());
            foreach (var t in g.transform.ch)
                if (t.gameObject.self) Collect(t.gameObject, l);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool en = true;
        public bool enabled
        {
            get => en;
            set
            {
                if (en == value) return;
                en = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invs.Add(new Engine.Inv { o = this, n = methodName, due = Time.time + time, rep = repeatRate });
        public void CancelInvoke(string methodName) => Engine.invs.RemoveAll(i => i.o == this && i.n == methodName);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour o;
        internal readonly Stack<IEnumerator> st = new Stack<IEnumerator>();
        internal Func<bool> until;
        internal int frame;
        internal bool done;
    }

    public class Transform : Component
    {
        internal Transform p;
        internal readonly List<Transform> ch = new List<Transform>();
        [SerializeField] internal Vector3 lp, ls = Vector3.one;

        public Vector3 localPosition { get => lp; set => lp = value; }
        /// <summary>
        /// Unlike Unity, position reads and writes the local position, ignoring all parents.
        /// </summary>
        public Vector3 position { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = new Matrix4x4 { m00 = ls.x, m11 = ls.y, m22 = ls.z, m03 = lp.x, m13 = lp.y, m23 = lp.z, m33 = 1 };
                return p is null ? local : p.localToWorldMatrix * local;
            }
        }
        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                var m = localToWorldMatrix;
                return new Matrix4x4 { m00 = 1 / m.m00, m11 = 1 / m.m11, m22 = 1 / m.m22, m03 = -m.m03 / m.m00, m13 = -m.m13 / m.m11, m23 = -m.m23 / m.m22, m33 = 1 };
            }
        }
        public Transform parent { get => p; set => SetParent(value); }
        public int childCount => ch.Count;
        public Transform GetChild(int index) => ch[index];

        /// <summary>
        /// worldPositionStays is ignored, so the local position and scale are kept as they are; by
        /// default Unity adjusts them to keep the object where it was in the world.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var g = gameObject;
            if (p is null) Engine.roots.Remove(g); else p.ch.Remove(this);
            p = parent;
            if (p is not null) p.ch.Add(this); else if (g.scene) Engine.roots.Add(g);
            Engine.Refresh(g);
        }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var s in n.Split('/'))
                if ((t = t.ch.Find(c => c.name == s)) is null) return null;
            return t;
        }
        public void SetAsLastSibling()
        {
            if (p is not null) { p.ch.Remove(this); p.ch.Add(this); }
            else if (gameObject.scene) { Engine.roots.Remove(gameObject); Engine.roots.Add(gameObject); }
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
