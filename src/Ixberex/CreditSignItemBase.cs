using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// One day of the sign-in week: its title, reward and whether it is signed.
    /// </summary>
    public class CreditSignItemBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtDay;
        [SerializeField] private Text m_TxtReward;
        [SerializeField] private GameObject m_GoSigned;

        public void SetView(int index)
        {
            var conf = TDCreditSignTable.GetConfByServerId(CreditDefine.MISSION_SIGN + (index + 1));
            if (conf != null)
            {
                m_TxtDay.text = conf.title;
                m_TxtReward.text = string.Format("￥{0:N2}", conf.ptNum / 100f);
            }
            m_GoSigned.SetActive(index < DataClassHandler<CreditLocalData>.data.signData.signId);
        }
    }
}
