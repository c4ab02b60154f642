// Stand-in for Unity's UnityEngine.JsonUtility on System.Text.Json: public and [SerializeField] fields, no properties.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        internal static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        /// <summary>Objects are read and written through their fields; object references are left out.</summary>
        static void FieldsOnly(JsonTypeInfo ti)
        {
            // Dictionaries and other non-object kinds keep System.Text.Json's default handling, so
            // a Dictionary is written and read here, while Unity's JsonUtility leaves dictionaries
            // out.
            if (ti.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            ti.Properties.Clear();
            foreach (FieldInfo f in Serialization.Fields(ti.Type, true))
            {
                JsonPropertyInfo p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                ti.Properties.Add(p);
            }
            if (!ti.Type.IsAbstract && !ti.Type.IsValueType)
            {
                Type t = ti.Type;
                ti.CreateObject = () => Serialization.New(t);
            }
        }

        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);

        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, s_Options);
    }
}
