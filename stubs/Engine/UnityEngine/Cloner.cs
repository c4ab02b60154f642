// Stand-in for Unity's Object.Instantiate: deep copy of a hierarchy with references inside it remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>Copies the hierarchy under parent (or to the root at the original's world position),
        /// then wakes it if it is active in the scene.</summary>
        internal static GameObject CloneHierarchy(GameObject original, Transform parent)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyStructure(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component src)
                {
                    CopyComponent(src, (Component)pair.Value, map);
                }
            }
            Transform t = copy.transform;
            t.m_Parent = parent;
            parent?.m_Children.Add(t);
            if (parent == null)
            {
                t.position = original.transform.position;
                t.rotation = original.transform.rotation;
            }
            foreach (object o in map.Values)
            {
                EngineLoop.Track(o as Component);
            }
            EngineLoop.OnActiveChanged(copy, false);
            return copy;
        }

        static GameObject CopyStructure(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name, false) { tag = src.tag };
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.m_Components)
            {
                if (!(c is Transform))
                {
                    Component cc = EngineLoop.Create(c.GetType());
                    cc.Attach(dst);
                    dst.m_Components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in src.transform.m_Children)
            {
                Transform ct = CopyStructure(child.gameObject, map).transform;
                ct.m_Parent = dst.transform;
                dst.transform.m_Children.Add(ct);
            }
            return dst;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb)
            {
                ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            }
            CopyFields(src, dst, map);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serialization.Fields(src.GetType(), false))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        static object Remap(object v, Dictionary<object, object> map) => v != null && map.TryGetValue(v, out object c) ? c : v;

        /// <summary>Object references remapped, events fresh, lists and serializable classes deep-copied.</summary>
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            Type t = v?.GetType();
            if (v == null || v is string || t.IsValueType)
            {
                return v;
            }
            if (v is Object)
            {
                return Remap(v, map);
            }
            if (v is UnityEventBase)
            {
                // Events start empty here; Unity copies their persistent listeners.
                return Activator.CreateInstance(t, true);
            }
            if (v is IList list && Serialization.ElementType(t) != null)
            {
                List<object> items = new List<object>();
                foreach (object e in list)
                {
                    items.Add(CopyValue(e, map));
                }
                return Serialization.MakeList(t, items);
            }
            object o = Serialization.New(t);
            CopyFields(v, o, map);
            return o;
        }
    }
}
