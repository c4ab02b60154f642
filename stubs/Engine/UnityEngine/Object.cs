// Stand-in for Unity's UnityEngine.Object: identity, null-on-destroy, Instantiate, Destroy and scene queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        int m_InstanceId = ++s_NextId;
        string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get => this is Component c && !c.m_Destroyed ? c.gameObject.name : m_Name;
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value ?? ""; }
        }

        static bool IsNull(Object o) => o is null || o.m_Destroyed;

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && m_Destroyed;
        public override int GetHashCode() => m_InstanceId;
        public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        /// <summary>A GameObject or component copies its whole GameObject hierarchy; another object is copied shallowly.</summary>
        static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is Component c)
            {
                GameObject copy = Cloner.CloneHierarchy(c.gameObject, parent);
                return copy.m_Components[c.gameObject.m_Components.IndexOf(c)];
            }
            if (original is GameObject go)
            {
                return Cloner.CloneHierarchy(go, parent);
            }
            // MemberwiseClone copies fields shallowly, so a list or array field of the clone is
            // the same instance as the original's, whereas Unity's Instantiate copies serialized
            // data and gives the clone its own.
            Object clone = (Object)original.MemberwiseClone();
            clone.m_InstanceId = ++s_NextId;
            clone.m_Name = original.m_Name + "(Clone)";
            return clone;
        }

        /// <summary>Destroys at the end of the frame, or t seconds (scaled) later.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj))
            {
                EngineLoop.QueueDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                EngineLoop.DestroyNow(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in EngineLoop.FindAll(typeof(T)))
            {
                return (T)o;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in EngineLoop.FindAll(typeof(T)))
            {
                list.Add((T)o);
            }
            return list.ToArray();
        }
    }
}
