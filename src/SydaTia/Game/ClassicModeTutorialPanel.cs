using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Shown to a returning player before the board: its start button closes it and deals the
    /// board through ClassicModeMgr.Resume.
    /// </summary>
    public class ClassicModeTutorialPanel : AbstractPanel
    {
        [SerializeField] private Button m_StartBtn;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_StartBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
                CloseSelfPanel();
                TMonoSingleton<ClassicModeMgr>.S.Resume();
            });
        }
    }
}
