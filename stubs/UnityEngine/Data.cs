// Stand-in for Unity's saved data (UnityEngine.PlayerPrefs, kept in a file under
// Application.persistentDataPath) and UnityEngine.JsonUtility (public and [SerializeField] fields,
// lists, arrays and nested [Serializable] classes), through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> _values = new Dictionary<string, JsonElement>();

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            _values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(_values));
        }

        private static void Set(string key, object value)
        {
            _values[key] = JsonSerializer.SerializeToElement(value);
            // Writes the whole file on every SetInt and SetString; Unity keeps changes in memory
            // and writes them on Save or when the application quits.
            Save();
        }

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) =>
            _values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static string GetString(string key) => GetString(key, "");

        public static string GetString(string key, string defaultValue) =>
            _values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;

        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T));

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                var own = new List<FieldInfo>();
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Engine.IsSerialized(f)) own.Add(f);
                }
                list.InsertRange(0, own);
            }
            return list;
        }

        private static JsonNode Write(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string s:
                    return JsonValue.Create(s);
                case bool b:
                    return JsonValue.Create(b);
                case Enum e:
                    return JsonValue.Create(Convert.ToInt32(e));
                case int _:
                case long _:
                case float _:
                case double _:
                    return JsonValue.Create(Convert.ToDouble(value));
                case Object _:
                    // Unity writes the referenced object's real instance ID; here it is always 0,
                    // and Read below gives every UnityEngine.Object field null.
                    return new JsonObject { ["instanceID"] = 0 };
                case IList list:
                    var array = new JsonArray();
                    foreach (var item in list) array.Add(Write(item));
                    return array;
            }
            // Unity writes what its loader would give an unset field: "", [] or the class's defaults.
            Engine.FillDefaults(value);
            var obj = new JsonObject();
            foreach (var f in Fields(value.GetType())) obj[f.Name] = Write(f.GetValue(value));
            return obj;
        }

        private static object Read(JsonNode node, Type type)
        {
            if (node == null) return type == typeof(string) ? "" : type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.GetValue<string>();
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type.IsEnum) return Enum.ToObject(type, (int)node.GetValue<double>());
            if (type == typeof(int)) return (int)node.GetValue<double>();
            if (type == typeof(long)) return (long)node.GetValue<double>();
            if (type == typeof(float)) return (float)node.GetValue<double>();
            if (type == typeof(double)) return node.GetValue<double>();
            if (typeof(Object).IsAssignableFrom(type)) return null;
            if (type.IsArray || Engine.IsList(type))
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (var item in node.AsArray()) items.Add(Read(item, element));
                if (!type.IsArray)
                {
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var item in items) list.Add(item);
                    return list;
                }
                var array = Array.CreateInstance(element, items.Count);
                for (var i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            var result = Activator.CreateInstance(type, true);
            var jsonObject = node.AsObject();
            foreach (var f in Fields(type))
            {
                if (jsonObject.TryGetPropertyValue(f.Name, out var value)) f.SetValue(result, Read(value, f.FieldType));
            }
            Engine.FillDefaults(result);
            return result;
        }
    }
}
