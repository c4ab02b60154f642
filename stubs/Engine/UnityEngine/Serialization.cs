// Stand-in for Unity's serialization rules: which fields prefabs, Instantiate and JsonUtility see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<(Type, bool), List<FieldInfo>> s_Fields = new Dictionary<(Type, bool), List<FieldInfo>>();

        /// <summary>Instance fields, base classes first, down to the engine's base classes. Game classes: public or [SerializeField],
        /// not readonly or [NonSerialized]; Unity's rule (json false) also wants a serializable type, JSON takes any data type.
        /// Engine classes: their value, string and object fields that are not [NonSerialized].</summary>
        internal static List<FieldInfo> Fields(Type type, bool json)
        {
            if (s_Fields.TryGetValue((type, json), out List<FieldInfo> list))
            {
                return list;
            }
            list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                List<FieldInfo> own = new List<FieldInfo>(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                own.RemoveAll(f => !Include(t, f, json));
                list.InsertRange(0, own);
            }
            s_Fields[(type, json)] = list;
            return list;
        }

        static bool Include(Type t, FieldInfo f, bool json)
        {
            Type ft = f.FieldType;
            if (f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (IsEngineType(t))
            {
                return ft.IsValueType || ft == typeof(string) || IsObjectRef(ft);
            }
            if (f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            return json ? !typeof(Delegate).IsAssignableFrom(ft) && !ft.IsAbstract && !IsObjectRef(ElementType(ft) ?? ft) : IsSerializable(ft);
        }

        static bool IsEngineBase(Type t) => t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
            || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || IsObjectRef(t))
            {
                return true;
            }
            Type e = ElementType(t);
            if (e != null)
            {
                return ElementType(e) == null && IsSerializable(e);
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        /// <summary>The element type of an array or List, else null.</summary>
        internal static Type ElementType(Type t) =>
            t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        internal static bool IsObjectRef(Type t) => typeof(Object).IsAssignableFrom(t);

        internal static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        /// <summary>A new instance (field initializers run when there is a parameterless constructor).</summary>
        internal static object New(Type t) =>
            t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        /// <summary>An array or List of the field's type holding the items.</summary>
        internal static IList MakeList(Type ft, IList items)
        {
            IList list = ft.IsArray ? Array.CreateInstance(ElementType(ft), items.Count) : (IList)Activator.CreateInstance(ft);
            for (int i = 0; i < items.Count; i++)
            {
                if (ft.IsArray)
                {
                    list[i] = items[i];
                }
                else
                {
                    list.Add(items[i]);
                }
            }
            return list;
        }
    }
}
