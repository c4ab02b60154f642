using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// One slice of the lucky wheel, showing its reward.
    /// </summary>
    public class CreditWheelItemBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtName;

        public void UpdateItem(CreditWheelPanel panel, TDWheel conf, int index)
        {
            m_TxtName.text = conf.count > 0 ? string.Format("{0}×{1}", conf.rewardName, conf.count) : conf.rewardName;
        }
    }
}
