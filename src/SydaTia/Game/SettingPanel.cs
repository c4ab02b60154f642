/*
 * Settings panel: opens the privacy, FAQ and user agreement URLs from CreditHttpConfig, switches
 * sound and music together, and opens the credit logout panel on top. Each open refreshes the
 * sound buttons and the version text. After the hide animation finishes, the panel closes and
 * sends OnCreditSettingBack.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class SettingPanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_SoundOnBtn;
        [SerializeField] private Button m_SoundOffBtn;
        [SerializeField] private Button m_PrivacyBtn;
        [SerializeField] private Button m_QuestionBtn;
        [SerializeField] private Button m_ProtocalBtn;
        [SerializeField] private Button m_CloseBtn;
        [SerializeField] private Button m_LogOutBtn;

        [SerializeField] private Text m_VersionValue;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_PrivacyBtn.onClick.AddListener(() =>
            {
                Application.OpenURL(CreditHttpConfig.privacyAgreement);
            });

            m_CloseBtn.onClick.AddListener(() => { HideSelfWithAnim();});

            m_QuestionBtn.onClick.AddListener(() =>
            {
                Application.OpenURL(CreditHttpConfig.FAQ);
            });

            m_ProtocalBtn.onClick.AddListener(() =>
            {
                Application.OpenURL(CreditHttpConfig.userAgreement);
            });
            
            m_SoundOnBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
                // Sound and music switch together; the visible button is derived from
                // isSoundEnable, so only one of the pair shows.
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

            m_LogOutBtn.onClick.AddListener(() =>
            {
                // The logout panel opens on top while this panel stays open.
                TMonoSingleton<UIMgr>.S.OpenTopPanel(CreditUI.CreditLogoutPanel);
            });
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Refreshed on every open rather than once at init, because the sound setting can also
            // change elsewhere, such as in the pause panel.
            m_SoundOnBtn.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isSoundEnable);
            m_SoundOffBtn.gameObject.SetActive(!TMonoSingleton<AudioMgr>.S.isSoundEnable);
            m_VersionValue.text = Application.version;
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            // The back event is sent only after the hide animation has finished and CloseSelfPanel
            // has run.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditSettingBack);
        }
    }
}
