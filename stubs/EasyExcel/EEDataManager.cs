// Stands in for EasyExcel (EERowData, EEDataManager): config tables read from Resources/Config/<RowClass>.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace EasyExcel
{
    public abstract class EERowData { }

    public class EEDataManager
    {
        readonly Dictionary<Type, List<EERowData>> tables = new Dictionary<Type, List<EERowData>>();
        readonly Dictionary<Type, Dictionary<object, EERowData>> keys = new Dictionary<Type, Dictionary<object, EERowData>>();

        public void Load()
        {
            foreach (var type in AppDomain.CurrentDomain.GetAssemblies().SelectMany(TypesOf)
                         .Where(t => t.IsSubclassOf(typeof(EERowData)) && !t.IsAbstract))
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Config", type.Name + ".json");
                var rows = File.Exists(path)
                    ? ((IList)JsonConvert.DeserializeObject(File.ReadAllText(path), typeof(List<>).MakeGenericType(type))).Cast<EERowData>().ToList()
                    : new List<EERowData>();
                var key = type.GetFields().OrderBy(f => f.MetadataToken).FirstOrDefault();
                var map = new Dictionary<object, EERowData>();
                foreach (var row in rows)
                    if (key?.GetValue(row) is object k) map.TryAdd(k, row);
                tables[type] = rows;
                keys[type] = map;
            }
        }

        static Type[] TypesOf(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        public T Get<T>(int key) where T : EERowData => Find<T>(key);

        public T Get<T>(string key) where T : EERowData => Find<T>(key);

        T Find<T>(object key) where T : EERowData =>
            key != null && keys.TryGetValue(typeof(T), out var map) && map.TryGetValue(key, out var row) ? (T)row : null;

        public List<T> GetList<T>() where T : EERowData =>
            tables.TryGetValue(typeof(T), out var rows) ? rows.Cast<T>().ToList() : new List<T>();
    }
}
