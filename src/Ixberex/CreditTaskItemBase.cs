using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// One task or achievement row; its claim sends OnCreditTaskRewardGet with the task's server id.
    /// </summary>
    public class CreditTaskItemBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtTitle;
        [SerializeField] private Text m_TxtDes;
        [SerializeField] private Text m_TxtPt;
        [SerializeField] private Button m_BtnGet;
        private string m_ServerId;

        public void SetItem(string serverId, string title, string des, int ptNum, bool canGet)
        {
            m_ServerId = serverId;
            m_TxtTitle.text = title;
            m_TxtDes.text = des;
            m_TxtPt.text = string.Format("￥{0:N2}", ptNum / 100f);
            m_BtnGet.interactable = canGet;
            // Rows are clones of one template, so the listener is set here rather than once in Awake.
            m_BtnGet.onClick.RemoveAllListeners();
            m_BtnGet.onClick.AddListener(OnClickGet);
        }

        private void OnClickGet()
        {
            m_BtnGet.interactable = false;
            DataClassHandler<CreditLocalData>.data.lstTaskGot.Add(m_ServerId);
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskRewardGet, m_ServerId);
        }
    }
}
