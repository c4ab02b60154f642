using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Singleton component: S finds the one in the scene or creates a GameObject named as the
    /// type holding it, and calls OnSingletonInit once per instance.
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    T instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    // Awake of a new instance may already have asked for S and set it up.
                    if (s_Instance == null)
                    {
                        s_Instance = instance;
                        s_Instance.OnSingletonInit();
                    }
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
