// Stand-in for UnityEngine.JsonUtility with Unity's rules: public and [SerializeField] fields,
// nested [Serializable] classes and structs, arrays and lists, enums by number; object
// references and dictionaries are not serialized; ISerializationCallbackReceiver is called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static partial class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object target = Engine.CreateInstance(type);
            using (JsonDocument doc = JsonDocument.Parse(json, Options))
                target = ReadObject(doc.RootElement, target, type);
            return target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            using (JsonDocument doc = JsonDocument.Parse(json, Options))
                ReadObject(doc.RootElement, objectToOverwrite, objectToOverwrite.GetType());
        }

        static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        static object ReadObject(JsonElement element, object target, Type type)
        {
            if (element.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON parse error: an object was expected.");
            foreach (FieldInfo f in Engine.SerializedFields(type))
            {
                if (!Engine.IsSerializableType(f.FieldType) || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                if (!element.TryGetProperty(f.Name, out JsonElement value)) continue;
                f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target)));
            }
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return target;
        }

        static object ReadValue(JsonElement e, Type type, object current)
        {
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? string.Empty : e.GetRawText();
            if (type == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            if (type.IsEnum) return Enum.ToObject(type, e.ValueKind == JsonValueKind.Number ? e.GetInt64() : 0);
            if (type.IsPrimitive)
            {
                double d = e.ValueKind == JsonValueKind.Number ? e.GetDouble() : e.ValueKind == JsonValueKind.True ? 1 : 0;
                return Convert.ChangeType(type == typeof(float) || type == typeof(double) ? d : Math.Truncate(d), type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                if (e.ValueKind != JsonValueKind.Array) return Array.CreateInstance(elementType, 0);
                var array = Array.CreateInstance(elementType, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray()) array.SetValue(ReadValue(item, elementType, null), i++);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elementType = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                if (e.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(ReadValue(item, elementType, null));
                return list;
            }
            if (e.ValueKind != JsonValueKind.Object) return current ?? Engine.CreateInstance(type);
            object target = current ?? Engine.CreateInstance(type);
            return ReadObject(e, target, type);
        }

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            var sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0);
            return sb.ToString();
        }

        static void WriteObject(StringBuilder sb, object obj, bool pretty, int depth)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in Engine.SerializedFields(obj.GetType()))
            {
                if (!Engine.IsSerializableType(f.FieldType)) continue;
                if (!first) sb.Append(',');
                first = false;
                if (pretty) sb.Append('\n').Append(' ', (depth + 1) * 4);
                sb.Append(JsonSerializer.Serialize(f.Name)).Append(pretty ? ": " : ":");
                WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
            }
            if (pretty && !first) sb.Append('\n').Append(' ', depth * 4);
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object value, Type type, bool pretty, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                sb.Append("{\"instanceID\":").Append(value is Object o && o != null ? o.GetInstanceID() : 0).Append('}');
                return;
            }
            if (type == typeof(string)) { sb.Append(JsonSerializer.Serialize((string)value ?? string.Empty)); return; }
            if (type == typeof(bool)) { sb.Append((bool)value ? "true" : "false"); return; }
            if (type.IsEnum) { sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture)); return; }
            if (type == typeof(float)) { sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (type == typeof(double)) { sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (type.IsPrimitive) { sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture)); return; }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                sb.Append('[');
                bool first = true;
                if (value != null)
                    foreach (object item in (IEnumerable)value)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        WriteValue(sb, item, elementType, pretty, depth);
                    }
                sb.Append(']');
                return;
            }
            // Unity's serializer stops nesting class-type fields at a depth limit of 10 and warns.
            // This stub sets no depth limit, so a class holding a field of its own type keeps
            // creating a fresh instance for each null value as it writes.
            WriteObject(sb, value ?? Engine.CreateInstance(type), pretty, depth);
        }
    }
}
