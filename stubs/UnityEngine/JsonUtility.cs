// Stand-in for UnityEngine.JsonUtility over System.Text.Json (Unity is not on this machine; README,
// "Stand-ins"). Unity's field rules: public fields and [SerializeField] private ones, not static, readonly or
// [NonSerialized]; arrays and List<T> (empty when left out); nested [Serializable] classes and structs;
// enums as numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj is null) return "";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, obj.GetType());
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON parse error: the root must be an object.");
            return ReadValue(doc.RootElement, type, null);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using var doc = JsonDocument.Parse(json);
            Populate(doc.RootElement, objectToOverwrite, null);
        }

        /// <summary>The fields Unity serializes, base classes first.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t is not null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(ValueType); t = t.BaseType)
                chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized && IsSerializable(f.FieldType))
                        yield return f;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // An array or List<T> passes when its element type passes, so arrays and lists of
            // arrays or lists pass too; Unity's serializer does not serialize such nested
            // collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            return t.IsSerializable || (t.Namespace ?? "").StartsWith("UnityEngine");
        }

        static void WriteObject(Utf8JsonWriter w, object obj, Type type)
        {
            w.WriteStartObject();
            foreach (var f in SerializedFields(type))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
            else if (t == typeof(char)) w.WriteNumberValue((char)v);
            else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", v is Object o && o ? o.GetInstanceID() : 0);
                w.WriteEndObject();
            }
            else if (t.IsArray || typeof(IList).IsAssignableFrom(t))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v is IList list) foreach (var e in list) WriteValue(w, e, et);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? Create(t), t);
        }

        /// <summary>As Unity's serializer: a class without a parameterless constructor is made uninitialized.</summary>
        internal static object Create(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) is not null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        /// <summary>Reads a value of the given type; resolve turns a reference object into a UnityEngine.Object.</summary>
        internal static object ReadValue(JsonElement e, Type t, Func<JsonElement, Type, Object> resolve)
        {
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? null : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive)
                return e.ValueKind == JsonValueKind.Number
                    ? Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture)
                    : Convert.ChangeType(e.GetString(), t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t)) return resolve?.Invoke(e, t);
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = e.ValueKind == JsonValueKind.Array
                    ? e.EnumerateArray().Select(x => ReadValue(x, et, resolve)).ToList() : new List<object>();
                if (t.IsArray)
                {
                    var arr = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    return arr;
                }
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in items) l.Add(x);
                return l;
            }
            // FromJson reaches here with a ScriptableObject type and builds it with
            // ScriptableObject.CreateInstance before filling it; Unity's FromJson rejects types
            // derived from UnityEngine.Object, which it fills only through FromJsonOverwrite.
            object obj = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : Create(t);
            if (e.ValueKind == JsonValueKind.Object) obj = Populate(e, obj, resolve);
            return obj;
        }

        internal static object Populate(JsonElement e, object obj, Func<JsonElement, Type, Object> resolve)
        {
            var fields = SerializedFields(obj.GetType()).ToDictionary(f => f.Name);
            foreach (var p in e.EnumerateObject())
                if (fields.TryGetValue(p.Name, out var f))
                    f.SetValue(obj, ReadValue(p.Value, f.FieldType, resolve));
            // An array or list that the JSON leaves out comes out empty, not null.
            foreach (var f in fields.Values)
                if ((f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType)) && f.GetValue(obj) is null)
                    f.SetValue(obj, ReadValue(default, f.FieldType, resolve));
            return obj;
        }
    }
}
