/*
 * Home screen panel: the two mode buttons start classic or cube mode and close the panel, and the
 * claim button opens the withdraw panel. While open, the panel listens for credit point updates
 * and shows the stored point string divided by 100 with a 元 suffix. The listener is registered in
 * OnPanelOpen and removed in OnClose, so these two must stay paired.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class MainGamePanel : AbstractPanel
	{
		[SerializeField] private Button m_ClassicModeBtn;
		[SerializeField] private Button m_CubeModeBtn;
		[SerializeField] private Button m_ClaimBtn;

		[SerializeField] private Text m_BonusValueText;
		[SerializeField] private Text m_ClassicModeText;
		[SerializeField] private Text m_CubeModeText;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			m_ClassicModeBtn.onClick.AddListener(() =>
			{
				TMonoSingleton<AudioMgr>.S.PlaySound("logo_btn");
				TSingleton<GameWorldMgr>.S.PlayClassicMode();
				CloseSelfPanel();
			});
			
			m_CubeModeBtn.onClick.AddListener(() =>
			{
				TMonoSingleton<AudioMgr>.S.PlaySound("logo_btn");
				TSingleton<GameWorldMgr>.S.PlayCubeMode();
				CloseSelfPanel();
			});
			
			m_ClaimBtn.onClick.AddListener(() =>
			{
				TMonoSingleton<AudioMgr>.S.PlaySound("logo_btn");
				// Opens the withdraw panel without closing this one.
				TMonoSingleton<UIMgr>.S.OpenPanel(UIID.WithdrawPanel);
			});
		}

        private void RegisterEvent()
        {
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditPtUpdate, UpdatePt);
        }

        private void UnregisterEvent()
        {
            TSingleton<EventSystem>.S.UnRegister(CreditEventID.OnCreditPtUpdate, UpdatePt);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            RegisterEvent();
            TSingleton<MusicMgr>.S.PlayBgMusic("logo_bgm");

            var ptValue = DataClassHandler<CreditLocalData>.data.strPt;
            // Example: a stored 1234 shows as 12.34元; float.Parse throws if the stored string is
            // not a number.
            m_BonusValueText.text = (float.Parse(ptValue) / 100).ToString() + "元";
        }

        protected override void OnClose()
        {
            base.OnClose();
            UnregisterEvent();
        }

        private void HandleEvent(int id, params object[] param)
        {
        }

        /// <summary>
        /// Handler for the credit point update event; it ignores its arguments and re-reads the
        /// same local data used on open.
        /// </summary>
        private void UpdatePt(int key, params object[] args)
        {
            var ptValue = DataClassHandler<CreditLocalData>.data.strPt;
            m_BonusValueText.text = (float.Parse(ptValue) / 100).ToString() + "元";
        }
    }
}
