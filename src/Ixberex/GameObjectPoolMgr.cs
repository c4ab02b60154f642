using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Named GameObjectPools. It remembers which pool made each object, so Recycle needs only the
    /// object; an object of no pool is destroyed.
    /// </summary>
    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        private Dictionary<string, GameObjectPool> m_Pools = new Dictionary<string, GameObjectPool>();
        private Dictionary<GameObject, GameObjectPool> m_Owners = new Dictionary<GameObject, GameObjectPool>();

        /// <summary>
        /// Makes the pool, or returns the existing one of that name. Copies are made on demand.
        /// </summary>
        public GameObjectPool CreatePool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            GameObjectPool pool;
            if (!m_Pools.TryGetValue(poolName, out pool))
            {
                pool = new GameObjectPool(prefab, transform, maxCount);
                m_Pools.Add(poolName, pool);
            }
            return pool;
        }

        public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            CreatePool(poolName, prefab, maxCount, initCount);
        }

        public void RemovePool(string poolName, bool destroyCached)
        {
            GameObjectPool pool;
            if (m_Pools.TryGetValue(poolName, out pool))
            {
                if (destroyCached)
                {
                    pool.Clear();
                }
                m_Pools.Remove(poolName);
            }
        }

        /// <summary>
        /// Returns null for an unknown pool name.
        /// </summary>
        public GameObject Allocate(string poolName)
        {
            GameObjectPool pool;
            if (!m_Pools.TryGetValue(poolName, out pool))
            {
                Log.w("GameObjectPool not found: {0}", poolName);
                return null;
            }
            GameObject go = pool.Allocate();
            m_Owners[go] = pool;
            return go;
        }

        public void Recycle(GameObject go)
        {
            GameObjectPool pool;
            if (go != null && m_Owners.TryGetValue(go, out pool) && m_Pools.ContainsValue(pool))
            {
                pool.Recycle(go);
            }
            else if (go != null)
            {
                Destroy(go);
            }
        }
    }
}
