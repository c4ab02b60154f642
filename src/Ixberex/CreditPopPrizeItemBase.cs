using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// One coin of the pop prize: a click pays its amount and shows it in the GetPropertyPanel.
    /// </summary>
    public class CreditPopPrizeItemBase : MonoBehaviour
    {
        [SerializeField] private Button m_BtnCoin;
        [SerializeField] private Text m_TxtAmount;
        private int m_Amount;

        private void Awake()
        {
            m_BtnCoin.onClick.AddListener(OnClickCoin);
        }

        public void Show(int amount)
        {
            m_Amount = amount;
            m_TxtAmount.text = string.Format("+{0:N2}", amount / 100f);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            m_Amount = 0;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// A coin pays once: it is hidden, and a coin not shown yet pays nothing.
        /// </summary>
        public void OnClickCoin()
        {
            int amount = m_Amount;
            if (amount <= 0)
            {
                return;
            }
            Hide();
            TSingleton<CreditServerMgr>.S.MissionSubmit(CreditUtils.GetStagedMissionId(CreditDefine.MISSION_DAILY_POPCOIN), amount, 0, 1);
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.GetPropertyPanel, null, amount);
        }
    }
}
