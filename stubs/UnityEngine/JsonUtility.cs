// Stand-in for Unity's JsonUtility, over System.Text.Json: as in Unity, it reads fields only (the
// public ones and those marked SerializeField, not NonSerialized), nested [Serializable] classes,
// arrays and lists, and leaves a field that the JSON does not name as it was.
using System;
using System.Collections;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Parses with System.Text.Json, then fills fields found by reflection, recursing into arrays,
    /// generic lists and nested objects.
    /// </summary>
    public class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        /// <summary>
        /// A top-level primitive, string or array is read here, unlike Unity, which throws unless
        /// the JSON is an object.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Read(document.RootElement, type);
            }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                Overwrite(document.RootElement, objectToOverwrite);
            }
        }

        static void Overwrite(JsonElement json, object target)
        {
            if (json.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must be an object");
            foreach (JsonProperty property in json.EnumerateObject())
            {
                FieldInfo field = Field(target.GetType(), property.Name);
                if (field != null) field.SetValue(target, Read(property.Value, field.FieldType));
            }
        }

        static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute))) continue;
                if (field.IsPublic || field.IsDefined(typeof(SerializeField))) return field;
            }
            return null;
        }

        static object Read(JsonElement json, Type type)
        {
            if (json.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal)) return json.Deserialize(type);
            if (type.IsArray)
            {
                Type item = type.GetElementType();
                Array array = Array.CreateInstance(item, json.GetArrayLength());
                int i = 0;
                foreach (JsonElement element in json.EnumerateArray()) array.SetValue(Read(element, item), i++);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement element in json.EnumerateArray()) list.Add(Read(element, type.GetGenericArguments()[0]));
                return list;
            }
            object value = Activator.CreateInstance(type, true);
            Overwrite(json, value);
            return value;
        }

        /// <summary>
        /// The public fields as JSON.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            // Public properties are written as well, and private [SerializeField] fields are left
            // out, unlike Unity, which writes only serialized fields.
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
        }
    }
}
