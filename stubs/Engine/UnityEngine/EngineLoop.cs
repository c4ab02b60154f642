// Stand-in for Unity's player loop: the host steps frames; life-cycle messages by reflection, destroy queue, scene registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const BindingFlags k_Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> s_DestroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Raised once a frame after Update and coroutines (tweens and animations advance here).</summary>
        public static event Action onFrame;

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                {
                    // Only Start and Update are sent each frame; unlike Unity, there is no
                    // FixedUpdate or LateUpdate pass.
                    Call(mb, "Update");
                }
            }
            Coroutine.Tick(false);
            onFrame?.Invoke();
            Coroutine.Tick(true);
            ProcessDestroyQueue();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
        }

        /// <summary>Destroys every object and clears the engine's static state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_DestroyQueue.Clear();
            Coroutine.Clear();
            Time.Clear();
            PlayerPrefs.ClearCache();
            Resources.ClearCache();
            Camera.s_Main = null;
            DG.Tweening.DOTween.ResetAll();
            HedgehogTeam.EasyTouch.EasyTouch.ResetAll();
            Proyecto26.RestClient.ResetAll();
        }

        /// <summary>Calls the named method on every live MonoBehaviour that has it (e.g. OnApplicationQuit).</summary>
        public static void SendMessageToAll(string methodName, params object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, methodName, args);
                }
            }
        }

        internal static void Register(GameObject go) => s_GameObjects.Add(go);

        /// <summary>Live objects in the scene of the given type (GameObjects or components on active objects).</summary>
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in s_GameObjects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>Creates a component; a class without a parameterless constructor is created uninitialised
        /// and its nearest base constructor without parameters is run on it.</summary>
        internal static Component Create(Type type)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot add a component of type " + type);
            }
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            object o = RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type.BaseType; t != null; t = t.BaseType)
            {
                ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                if (ctor != null)
                {
                    ctor.Invoke(o, null);
                    break;
                }
            }
            return (Component)o;
        }

        internal static void Track(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            c.OnAttached();
            Track(c);
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                SetLive(mb, mb.enabled);
            }
        }

        /// <summary>OnEnable or OnDisable when the behaviour's live state (enabled and active) changes.</summary>
        static void SetLive(MonoBehaviour mb, bool live)
        {
            if (mb.m_Live != live)
            {
                mb.m_Live = live;
                Call(mb, live ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>Sends Awake/OnEnable or OnDisable through a subtree whose activeInHierarchy changed.</summary>
        internal static void OnActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now != was)
            {
                Propagate(go, now);
            }
        }

        static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && (!active || go.activeInHierarchy))
                {
                    if (active)
                    {
                        Wake(mb);
                    }
                    else
                    {
                        SetLive(mb, false);
                    }
                }
            }
            if (!active)
            {
                Coroutine.StopOn(go);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf && (!active || go.activeInHierarchy))
                {
                    Propagate(child.gameObject, active);
                }
            }
        }

        /// <summary>Awake once, then OnEnable when enabled; used when the object is active in the scene.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                SetLive(mb, true);
            }
        }

        internal static void QueueDestroy(Object obj, float delay) =>
            s_DestroyQueue.Add((obj, delay > 0 ? Time.time + delay : float.NegativeInfinity));

        static void ProcessDestroyQueue()
        {
            while (true)
            {
                int i = s_DestroyQueue.FindIndex(e => e.at <= Time.time);
                if (i < 0)
                {
                    return;
                }
                Object obj = s_DestroyQueue[i].obj;
                s_DestroyQueue.RemoveAt(i);
                if (!obj.m_Destroyed)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform falls through every branch and nothing happens, where Unity refuses with
            // an error that the transform component cannot be destroyed.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Propagate(go, false);
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                Dismantle(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    SetLive(mb, false);
                    Dismantle(mb);
                }
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else if (!(obj is Component))
            {
                obj.m_Destroyed = true;
            }
        }

        /// <summary>OnDestroy for awoken behaviours and their coroutines stopped, through the hierarchy; then marked destroyed.</summary>
        static void Dismantle(Object obj)
        {
            if (obj is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
            {
                Call(mb, "OnDestroy");
                Coroutine.Stop(mb, null, null);
            }
            if (obj is GameObject go)
            {
                Array.ForEach(go.m_Components.ToArray(), Dismantle);
                Array.ForEach(go.transform.m_Children.ToArray(), t => Dismantle(t.gameObject));
                go.m_Components.ForEach(c => c.m_Destroyed = true);
                go.m_Destroyed = true;
            }
        }

        /// <summary>Invokes a message method (any visibility, declared on the class or a base) and logs its exceptions.</summary>
        static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                object r = m.Invoke(mb, args);
                // Any message returning an IEnumerator starts a coroutine here; Unity runs Start
                // as one, but not Awake or Update.
                if (r is IEnumerator routine)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(k_Flags), m => m.Name == name && m.GetParameters().Length == argc);
            }
            s_Methods[(type, name)] = found;
            return found;
        }
    }
}
