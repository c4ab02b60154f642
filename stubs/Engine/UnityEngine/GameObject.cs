// Stand-in for Unity's UnityEngine.GameObject: a named, activatable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        /// <summary>Set on the root of a Resources template: it and its children are not in the scene.</summary>
        internal bool m_IsAsset;
        readonly RectTransform m_Transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            // Every object here gets a RectTransform as its transform, whereas a new Unity
            // GameObject gets a plain Transform and only UI objects carry a RectTransform.
            m_Transform = new RectTransform();
            m_Transform.Attach(this);
            m_Components.Add(m_Transform);
            EngineLoop.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_ActiveSelf;

        /// <summary>Active along the parent chain, ignoring whether the hierarchy is in the scene.</summary>
        internal bool ActiveChain => m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.ActiveChain);
        internal bool InScene => !m_Transform.root.gameObject.m_IsAsset;
        public bool activeInHierarchy => !m_Destroyed && ActiveChain && InScene;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            EngineLoop.OnActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                return m_Transform;
            }
            Component c = EngineLoop.Create(type);
            c.Attach(this);
            m_Components.Add(c);
            EngineLoop.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => m_Components.Find(type.IsInstanceOfType);

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, typeof(T), list, includeInactive, true);
            return list.Count > 0 ? list[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, typeof(T), list, includeInactive);
            return list.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                if ((includeInactive || t.gameObject.ActiveChain) && t.gameObject.GetComponent(typeof(T)) is Component c)
                {
                    return (T)(object)c;
                }
            }
            return default;
        }

        /// <summary>Depth-first, self first; inactive objects are skipped unless includeInactive.</summary>
        static bool Collect<T>(GameObject go, Type type, List<T> list, bool includeInactive, bool firstOnly = false)
        {
            if (!includeInactive && !go.ActiveChain)
            {
                return false;
            }
            foreach (Component c in go.m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    list.Add((T)(object)c);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                if (Collect(child.gameObject, type, list, includeInactive, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
