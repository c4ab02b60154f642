using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// The wheel's reward message: pops in, stays 1.5 s, then shrinks away.
    /// </summary>
    public class CreditWheelPopMsg : MonoBehaviour
    {
        [SerializeField] private Text m_TxtMsg;

        /// <summary>
        /// color is a hex colour without '#', e.g. "266fe8".
        /// </summary>
        public void ShowMsg(string color, string msg)
        {
            m_TxtMsg.text = string.Format("<color=#{0}>{1}</color>", color, msg);
            DOTween.Kill(transform);
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, 0.2f).OnComplete(() => transform.DOScale(Vector3.zero, 0.2f).SetDelay(1.5f));
        }
    }
}
