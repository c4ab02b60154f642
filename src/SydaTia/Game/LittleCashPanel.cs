/*
 * Shows a small cash amount received along with a mission id. On claim it opens
 * LittleCashCommitPanel with that id, then hides itself with a button sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class LittleCashPanel : AdMixViewPanel
    {
        [SerializeField] private Text m_TxtTitle;
        [SerializeField] private Text m_TxtBonusValue;
        [SerializeField] private Button m_ClaimBtn;

        private float m_Bonus;

        private string m_MissionId;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_ClaimBtn.onClick.AddListener(() =>
            {
                // The mission id from the last open is passed on as the commit panel's only
                // argument.
                TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.LittleCashCommitPanel, null,
                    new object[] {m_MissionId});
                OnClickCloseBtn();
                });
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            // The first argument is required and is the mission id; the second, when present, is
            // an integer amount in hundredths.
            m_MissionId = (string) args[0];
            if (args.Length>1)
            {
                // Example: 250 becomes 2.5 and shows as 2.5元; zero or a negative value shows as
                // 0.01.
                m_Bonus = (int)args[1] / 100f;
                if (m_Bonus <= 0)
                {
                    m_Bonus = 0.01f;
                }
                m_TxtBonusValue.text = m_Bonus.ToString() + "元";
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
        }

        private void OnClickCloseBtn()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("default_Btn");
            HideSelfWithAnim();
        }
    }
}
