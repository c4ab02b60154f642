/*
 * Credit task panel with two tabs, daily tasks and achievements. Both groups are initialized on
 * open and cleared on close. Each toggle shows its own group and hides the other, and only when it
 * turns on, so turning a toggle off never hides anything by itself.
 */
using DG.Tweening;
using TableConfig;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditTaskPanel : AbstractAnimPanel
    {
        [SerializeField] private Text m_TxtTitle;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Toggle m_ToggleDaily;
        [SerializeField] private Toggle m_ToggleAchieve;
        [SerializeField] private CreditDailyTaskGroup m_GroupDaily;
        [SerializeField] private CreditAchievementGroup m_GroupAchievement;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_ToggleDaily.onValueChanged.AddListener(OnToggleDaily);
            m_ToggleAchieve.onValueChanged.AddListener(OnToggleAchievement);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel((int) EngineUI.MaskPanel);
            // Sends false to turn off the credit task red point when the panel opens.
            TSingleton<EventSystem>.S.Send((int) CreditEventID.OnCreditTaskRedPoint,false);
            m_GroupDaily.InitItems(this);
            m_GroupAchievement.InitItems(this);
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Clearing both groups on close pairs with InitItems on the next open.
            m_GroupDaily.ClearItems();
            m_GroupAchievement.ClearItems();
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }

        private void OnToggleDaily(bool isOn)
        {
            // Acting only when a toggle turns on avoids a second change when the other toggle in
            // the pair turns off.
            if (isOn)
            {
                m_GroupDaily.gameObject.SetActive(isOn);
                m_GroupAchievement.gameObject.SetActive(!isOn);
            }
        }

        private void OnToggleAchievement(bool isOn)
        {
            if (isOn)
            {
                m_GroupAchievement.gameObject.SetActive(isOn);
                m_GroupDaily.gameObject.SetActive(!isOn);
            }
        }
    }
}
