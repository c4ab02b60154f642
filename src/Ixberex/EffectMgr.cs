using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Effects are missing art: each is a blank GameObject named as the effect, placed where asked
    /// and taken away after its time. The blanks are pooled.
    /// </summary>
    public class EffectMgr : TSingleton<EffectMgr>
    {
        private const float DEFAULT_TIME = 1f;
        private Stack<GameObject> m_FreeEffects = new Stack<GameObject>();

        public GameObject ShowEffect(string effectName, Vector3 position)
        {
            return Show(effectName, position, DEFAULT_TIME, null);
        }

        /// <summary>
        /// An effect under a panel's transform; sortingOrder is kept for the callers (nothing is drawn).
        /// </summary>
        public GameObject ShowUIEffectInPanel(string effectName, Vector3 position, float time, Transform parent, int sortingOrder)
        {
            return Show(effectName, position, time, parent);
        }

        private GameObject Show(string effectName, Vector3 position, float time, Transform parent)
        {
            GameObject go = null;
            while (go == null && m_FreeEffects.Count > 0)
            {
                go = m_FreeEffects.Pop();
            }
            if (go == null)
            {
                go = new GameObject();
            }
            go.name = effectName;
            go.transform.SetParent(parent);
            go.transform.position = position;
            go.SetActive(true);
            TMonoSingleton<Timer>.S.Post2Scale(i =>
            {
                // The parent may have been destroyed with the effect meanwhile.
                if (go != null)
                {
                    go.SetActive(false);
                    go.transform.SetParent(null);
                    m_FreeEffects.Push(go);
                }
            }, time);
            return go;
        }
    }
}
