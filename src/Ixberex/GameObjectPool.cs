using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Copies of one prefab. Allocate reuses a recycled copy or makes a new one, so it never
    /// returns null; Recycle keeps up to maxCount inactive copies under the pool's root and
    /// destroys the rest.
    /// </summary>
    public class GameObjectPool
    {
        private GameObject m_Prefab;
        private Transform m_Root;
        private int m_MaxCount;
        private Stack<GameObject> m_Cache = new Stack<GameObject>();

        public GameObjectPool(GameObject prefab, Transform root, int maxCount)
        {
            m_Prefab = prefab;
            m_Root = root;
            m_MaxCount = maxCount;
        }

        public GameObject Allocate()
        {
            while (m_Cache.Count > 0)
            {
                GameObject cached = m_Cache.Pop();
                if (cached != null)
                {
                    cached.SetActive(true);
                    return cached;
                }
            }
            GameObject go = Object.Instantiate(m_Prefab);
            go.name = m_Prefab.name;
            go.SetActive(true);
            return go;
        }

        public void Recycle(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            if (m_Cache.Contains(go))
            {
                return;
            }
            if (m_Cache.Count >= m_MaxCount)
            {
                Object.Destroy(go);
                return;
            }
            go.SetActive(false);
            go.transform.SetParent(m_Root);
            m_Cache.Push(go);
        }

        /// <summary>
        /// Destroys the cached copies.
        /// </summary>
        public void Clear()
        {
            while (m_Cache.Count > 0)
            {
                GameObject go = m_Cache.Pop();
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
        }
    }
}
