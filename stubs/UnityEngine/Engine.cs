// Stand-in for the Unity engine: the player loop (frames, life cycle, invokes, coroutines, cloning), text screen, time, log, random, prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Inv { internal MonoBehaviour o; internal string n; internal float due, rep; }
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Inv> invs = new List<Inv>();
        static readonly List<MonoBehaviour> beh = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> msgs = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static int frame;

        public static void Tick(float seconds)
        {
            // Each pass is one 0.05 s frame, and Time.time is set from the frame count, so time
            // moves only through Tick, unlike Unity, where frames follow the real clock; after a
            // Reset, Tick(0.12) runs ceil(2.4) = 3 frames and leaves Time.time at 0.15.
            for (int n = (int)Math.Ceiling(seconds / 0.05 - 1e-4); n > 0; n--)
            {
                Time.time = (float)(++frame * 0.05);
                beh.RemoveAll(b => b.destroyed);
                var bs = beh.ToArray();
                foreach (var b in bs)
                    if (b.on && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
                foreach (var b in bs)
                    if (b.on && b.started && !b.destroyed) Send(b, "Update");
                foreach (var i in invs.ToArray())
                {
                    if (i.due > Time.time + 1e-3f || !invs.Contains(i)) continue;
                    if (i.rep <= 0 || i.o.destroyed) invs.Remove(i); else i.due += i.rep;
                    if (!i.o.destroyed) Send(i.o, i.n);
                }
                foreach (var r in routines.ToArray())
                {
                    if (r.done || r.frame == frame) continue;
                    if (r.o.destroyed || !r.o.gameObject.activeInHierarchy) r.done = true;
                    else if (r.until == null || r.until()) { r.until = null; Step(r); }
                }
                routines.RemoveAll(r => r.done);
            }
        }

        public static void Reset()
        {
            foreach (var g in roots.ToArray()) Kill(g);
            Resources.Clear();
            roots.Clear(); beh.Clear(); routines.Clear(); invs.Clear();
            frame = 0;
            Time.time = 0;
        }

        public static string Screen()
        {
            var s = new StringBuilder();
            foreach (var (g, p) in Live())
                foreach (var c in g.comps)
                    if (c is Text t && t.en) s.Append(p).Append(": \"").Append((t.text ?? "").Replace("\n", "\\n")).Append("\"\n");
                    else if (c is Button b && b.en && b.interactable) s.Append(p).Append(" [tap]\n");
                    else if (c is Image i && i.en && i.fillSet) s.Append(p).Append(" fill=").Append(i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
            return s.ToString();
        }

        public static bool Tap(string path)
        {
            foreach (var (g, p) in Live())
                if ((p == path || p.EndsWith("/" + path)) && g.GetComponent<Button>() is Button b && b.en && b.interactable)
                {
                    try { b.onClick.Invoke(); } catch (Exception x) { Debug.LogError(x); }
                    return true;
                }
            return false;
        }

        internal static IEnumerable<(GameObject, string)> Live(IEnumerable<Transform> ts = null, string pre = "")
        {
            foreach (var t in (ts ?? roots.Select(r => r.transform)).ToArray())
            {
                var g = t.gameObject;
                if (!g.self || g.destroyed) continue;
                yield return (g, pre + g.name);
                foreach (var x in Live(t.ch, pre + g.name + "/")) yield return x;
            }
        }

        internal static void Enlist(Component c)
        {
            if (c is MonoBehaviour m && (Msg(c.GetType(), "Start") != null || Msg(c.GetType(), "Update") != null)) beh.Add(m);
        }

        internal static void Refresh(GameObject g)
        {
            if (!g.scene || g.destroyed) return;
            foreach (var c in g.comps.ToArray())
            {
                if (c.destroyed) continue;
                if (g.activeInHierarchy && !c.awoken) { c.awoken = true; Send(c, "Awake"); }
                bool on = g.activeInHierarchy && !c.destroyed && !(c is Behaviour b && !b.en);
                if (on == c.on) continue;
                c.on = on;
                if (!g.activeInHierarchy) foreach (var r in routines) if (ReferenceEquals(r.o, c)) r.done = true;
                Send(c, on ? "OnEnable" : "OnDisable");
            }
            foreach (var t in g.transform.ch.ToArray()) Refresh(t.gameObject);
        }

        internal static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.ch.ToArray()) Kill(t.gameObject);
                foreach (var c in g.comps.ToArray()) if (c != g.transform) Kill(c);
                g.destroyed = g.transform.destroyed = true;
                if (g.transform.p is null) roots.Remove(g); else g.transform.p.ch.Remove(g.transform);
            }
            else if (o is Component c)
            {
                if (c.on) { c.on = false; Send(c, "OnDisable"); }
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        static MethodInfo Msg(Type t, string n)
        {
            if (msgs.TryGetValue((t, n), out var m)) return m;
            for (var x = t; m == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                m = x.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return msgs[(t, n)] = m;
        }

        internal static void Send(Component o, string n)
        {
            var m = Msg(o.GetType(), n);
            if (m == null) return;
            try
            {
                if (m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator e && o is MonoBehaviour b) Run(b, e);
            }
            catch (Exception x) { Debug.LogError(x); }
        }

        internal static Coroutine Run(MonoBehaviour o, IEnumerator e)
        {
            var r = new Coroutine { o = o, frame = frame };
            r.st.Push(e);
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            try
            {
                while (r.st.Count > 0)
                {
                    var e = r.st.Peek();
                    if (!e.MoveNext()) { r.st.Pop(); continue; }
                    switch (e.Current)
                    {
                        case IEnumerator n: r.st.Push(n); continue;
                        case WaitForSeconds w: float t = Time.time + w.s; r.until = () => Time.time >= t - 1e-3f; break;
                        case AsyncOperation a: r.until = () => a.isDone; break;
                        case Coroutine c: r.until = () => c.done; break;
                    }
                    return;
                }
            }
            catch (Exception x) { Debug.LogError(x); }
            r.done = true;
        }

        internal static T Clone<T>(T o, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var g = Copy(o as GameObject ?? (o as Component).gameObject, map);
            foreach (var (a, b) in map)
                if (a is Component c)
                    foreach (var f in Fields(c.GetType())) f.SetValue(b, Remap(f.GetValue(a), map));
            Place(g, parent is null || parent.gameObject.scene);
            g.transform.SetParent(parent);
            return (T)map[o];
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name unchanged, whereas Unity's Instantiate appends
            // "(Clone)" to it.
            var g = new GameObject(s.name, false) { self = s.self };
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (var c in s.comps.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (var t in s.transform.ch)
            {
                var x = Copy(t.gameObject, map).transform;
                x.p = g.transform;
                g.transform.ch.Add(x);
            }
            return g;
        }

        static void Place(GameObject g, bool scene)
        {
            g.scene = scene;
            if (scene) foreach (var c in g.comps) Enlist(c);
            foreach (var t in g.transform.ch) Place(t.gameObject, scene);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Remap(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l && Elem(v.GetType()) != null)
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) r.Add(Remap(x, map));
                return r;
            }
            return v;
        }

        internal static FieldInfo[] Fields(Type t)
        {
            if (fields.TryGetValue(t, out var r)) return r;
            var l = new List<FieldInfo>();
            for (var x = t; x != typeof(Object); x = x.BaseType)
                l.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Ser(f.FieldType)));
            return fields[t] = l.ToArray();
        }

        static bool Ser(Type t) => t.IsValueType || t == typeof(string) || t.IsArray || Elem(t) != null || !(t.Namespace ?? "").StartsWith("System");

        internal static Type Elem(Type t) => t.IsArray ? t.GetElementType()
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed at one 0.05 s frame in this stub, matching Tick's step, while Unity measures the
        /// real duration of each frame.
        /// </summary>
        public static float deltaTime => 0.05f;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float s;
        public WaitForSeconds(float seconds) => s = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogWarning(object message) => Console.Out.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.Out.WriteLine("[Error] " + message);
    }

    public static class Random
    {
        static System.Random r = new System.Random();
        public static void InitState(int seed) => r = new System.Random(seed);
        public static int Range(int min, int max) => min < max ? r.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)(r.Next(16777217) / 16777216.0) * (max - min);
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                // Unity gives a fixed folder for each platform; this stub takes the GAME_DATA_DIR
                // environment variable, or ./save when it is unset or empty, and creates the
                // folder on every read.
                var d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(d)) d = "./save";
                Directory.CreateDirectory(d);
                return d;
            }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live in a JSON file under persistentDataPath, and only floats are kept; every
        /// SetFloat rewrites the file at once, whereas Unity holds prefs in platform storage and
        /// writes them on Save or on quit.
        /// </summary>
        static string F => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, float> Read() => File.Exists(F)
            ? JsonConvert.DeserializeObject<Dictionary<string, float>>(File.ReadAllText(F)) : new Dictionary<string, float>();
        public static float GetFloat(string key, float defaultValue = 0) => Read().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value)
        {
            var d = Read();
            d[key] = value;
            File.WriteAllText(F, JsonConvert.SerializeObject(d));
        }
    }
}
