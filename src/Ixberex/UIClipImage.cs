using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A dark cover with a round hole: ShowClip puts the hole of the given radius over the target,
    /// coming from fromPos (nothing is drawn here).
    /// </summary>
    public class UIClipImage : MonoBehaviour
    {
        private RectTransform m_Target;
        private float m_Radius;

        public void ShowClip(RectTransform target, float radius, Vector3 fromPos)
        {
            m_Target = target;
            m_Radius = radius;
            gameObject.SetActive(true);
        }
    }
}
