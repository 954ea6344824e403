// Stand-in for the Unity engine: Resources.Load with blank placeholder art and prefabs built from JSON layouts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object
        {
            var t = typeof(T);
            // Non-object assets such as sprites or textures come back as a new blank instance
            // named after the path, and a prefab is built whether or not its layout file exists,
            // so a missing asset does not give null here as it does in Unity.
            if (!IsRef(t))
            {
                var a = (T)Activator.CreateInstance(t);
                a.name = path;
                return a;
            }
            if (!cache.TryGetValue(path, out var g))
            {
                cache[path] = g = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
                Pick(g, t);
                var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (File.Exists(f)) Apply(g, JObject.Parse(File.ReadAllText(f)));
                // Any reference field the layout left null is filled with a new child object, down
                // to six levels, so loaded prefabs carry placeholder parts that Unity would leave
                // empty.
                Fill(g, 0);
            }
            return (T)Pick(g, t);
        }

        internal static void Clear()
        {
            foreach (var g in cache.Values) Engine.Kill(g);
            cache.Clear();
        }

        static bool IsRef(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

        static Object Pick(GameObject g, Type t) => t == typeof(GameObject) ? g : g.Get(t) ?? g.Add(t);

        static GameObject Child(GameObject g, string n)
        {
            var c = new GameObject(n, false);
            c.transform.SetParent(g.transform);
            return c;
        }

        static (Component, FieldInfo) Field(GameObject g, string n) =>
            g.comps.SelectMany(c => Engine.Fields(c.GetType()).Where(f => f.Name == n).Select(f => (c, f))).FirstOrDefault();

        static void Apply(GameObject g, JObject n)
        {
            if (n["add"] is JArray add)
                foreach (var s in add)
                {
                    var t = FindType((string)s);
                    if (g.Get(t) == null) g.Add(t);
                }
            if (n["set"] is JObject set)
                foreach (var p in set.Properties()) Set(g, p.Name, p.Value);
            if (n["active"] is JToken act) g.self = (bool)act;
            if (n["children"] is JObject children)
                foreach (var p in children.Properties())
                {
                    var c = Child(g, p.Name);
                    Apply(c, (JObject)p.Value);
                    var (o, f) = Field(g, p.Name);
                    for (var a = g.transform.parent; f == null && a != null; a = a.parent) (o, f) = Field(a.gameObject, p.Name);
                    if (f != null && IsRef(f.FieldType)) f.SetValue(o, Pick(c, f.FieldType));
                }
            if (n["lists"] is JObject lists)
                foreach (var p in lists.Properties())
                {
                    var (o, f) = Field(g, p.Name);
                    var e = Engine.Elem(f?.FieldType ?? throw new Exception("layout: no list " + p.Name + " on " + g.name));
                    var arr = p.Value as JArray;
                    var items = Array.CreateInstance(e, arr?.Count ?? (int)p.Value);
                    for (int i = 0; i < items.Length; i++)
                    {
                        var c = Child(g, p.Name + i);
                        if (arr != null) Apply(c, (JObject)arr[i]);
                        items.SetValue(Pick(c, e), i);
                    }
                    f.SetValue(o, f.FieldType.IsArray ? items : Activator.CreateInstance(f.FieldType, items));
                }
        }

        static void Set(GameObject g, string n, JToken v)
        {
            const BindingFlags b = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var c in g.comps)
            {
                var f = c.GetType().GetField(n, b);
                var p = c.GetType().GetProperty(n, b);
                if (f != null) { f.SetValue(c, v.ToObject(f.FieldType)); return; }
                if (p != null && p.CanWrite) { p.SetValue(c, v.ToObject(p.PropertyType)); return; }
            }
            throw new Exception("layout: no member " + n + " on " + g.name);
        }

        static void Fill(GameObject g, int d)
        {
            foreach (var c in g.comps.ToArray())
                foreach (var f in Engine.Fields(c.GetType()))
                {
                    if (f.GetValue(c) != null) continue;
                    var t = f.FieldType;
                    var e = Engine.Elem(t);
                    if (IsRef(t)) { if (d < 6 && !t.IsAbstract) f.SetValue(c, Pick(Child(g, f.Name), t)); }
                    else if (e != null && IsRef(e)) f.SetValue(c, t.IsArray ? Array.CreateInstance(e, 0) : Activator.CreateInstance(t));
                }
            if (d < 6) foreach (var t in g.transform.ch.ToArray()) Fill(t.gameObject, d + 1);
        }

        static Type FindType(string n)
        {
            if (types.TryGetValue(n, out var r)) return r;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException x) { ts = x.Types; }
                foreach (var t in ts)
                    if (t != null && typeof(Component).IsAssignableFrom(t) && (t.Name == n || t.FullName == n)) return types[n] = t;
            }
            throw new Exception("layout: no component type " + n);
        }
    }
}
