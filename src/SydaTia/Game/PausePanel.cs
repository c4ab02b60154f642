/*
 * Pause menu for either game mode, with restart, resume, return home and a sound toggle; each
 * button plays a click sound first. Which game restarts depends on a serialized mode field, so
 * each panel instance is set up in the inspector for one mode.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class PausePanel : AdMixViewPanel
	{
		/// <summary>
		/// Chooses which manager restarts the game; any other mode only hides the panel.
		/// </summary>
		[SerializeField]
		private GamePlayMode m_GamePlayMode;
		[SerializeField] private Button m_RestartBtn;
		[SerializeField] private Button m_ResumeBtn;
		[SerializeField] private Button m_HomeBtn;
		
		[SerializeField] private Button m_SoundOnBtn;
		[SerializeField] private Button m_SoundOffBtn;

		protected override void OnUIInit()
		{
			base.OnUIInit();

			// Only one of the two sound buttons is visible at a time, matching isSoundEnable; this
			// state is set once at init, and each toggle refreshes it.
			m_SoundOnBtn.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isSoundEnable);
			m_SoundOffBtn.gameObject.SetActive(!TMonoSingleton<AudioMgr>.S.isSoundEnable);

			m_RestartBtn.onClick.AddListener(() =>
			{
				TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");

				if (m_GamePlayMode == GamePlayMode.ClassicMode)
				{
					TMonoSingleton<ClassicModeMgr>.S.Restart();
				}
				else if (m_GamePlayMode == GamePlayMode.CubeMode)
				{
					TMonoSingleton<CubeGameProgressMgr>.S.ReStartPlay();
				}
				HideSelfWithAnim();

			});
			
			m_SoundOnBtn.onClick.AddListener(() =>
			{
				TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
				// Muting turns off sound and music together, and the visible button is then
				// recomputed from isSoundEnable.
				TMonoSingleton<AudioMgr>.S.isSoundEnable = false;
				TMonoSingleton<AudioMgr>.S.isMusicEnable = false;
				m_SoundOnBtn.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isSoundEnable);
				m_SoundOffBtn.gameObject.SetActive(!TMonoSingleton<AudioMgr>.S.isSoundEnable);

			});
			
			m_SoundOffBtn.onClick.AddListener(() =>
			{
				TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
				TMonoSingleton<AudioMgr>.S.isSoundEnable = true;
				TMonoSingleton<AudioMgr>.S.isMusicEnable = true;
				m_SoundOnBtn.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isSoundEnable);
				m_SoundOffBtn.gameObject.SetActive(!TMonoSingleton<AudioMgr>.S.isSoundEnable);

			});
			
			m_ResumeBtn.onClick.AddListener(() =>
			{
				TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
				HideSelfWithAnim();
			});
			
			m_HomeBtn.onClick.AddListener(() =>
			{
				TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
				HideSelfWithAnim();
				// The panel starts its hide animation before the game switches to the home state.
				TSingleton<GameWorldMgr>.S.OnEnterHome();
			});
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
        }
        
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }
    }
}
