// Stand-in for Unity's UnityEngine.MonoBehaviour: life-cycle state and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        /// <summary>True between an OnEnable call and its matching OnDisable.</summary>
        internal bool m_Live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine) => Coroutine.Stop(this, routine, null);
        public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(this, null, routine);
    }
}
