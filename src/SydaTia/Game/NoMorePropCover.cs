/*
 * Grants one refresh, clear or recolour prop after a successful rewarded ad. The kind is stored
 * when the panel opens; a press on the ad button plays the click sound, starts the ad and closes
 * the panel at once, and the prop count grows only inside the ad's callback.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Offers one more prop for a rewarded ad; args[0] is the prop: 0 refresh, 1 clear, 2 recolour.
    /// </summary>
    public class NoMorePropCover : AbstractPanel
    {
        [SerializeField] private Button m_AdBtn;
        [SerializeField] private Button m_CloseBtn;

        private int m_PropKind;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_CloseBtn.onClick.AddListener(() => CloseSelfPanel());
            m_AdBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("default_Btn");
                // Copied to a local so the callback adds the kind chosen at the press, even if the
                // panel reopens with another kind before the ad ends.
                int kind = m_PropKind;
                CustomExtensions.PlayAd("NoMoreProp", (success) =>
                {
                    if (!success)
                    {
                        return;
                    }
                    var data = TSingleton<GameDataMgr>.S.GetClassicModeData();
                    if (kind == 0)
                    {
                        data.AddRefreshPropCount(1);
                    }
                    else if (kind == 1)
                    {
                        data.AddClickClearPropCount(1);
                    }
                    else
                    {
                        // Any kind other than 0 or 1 adds a change prop.
                        data.AddClickToChangePropCount(1);
                    }
                }, "Reward0", "NoMoreProp");
                CloseSelfPanel();
            });
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_PropKind = (int)args[0];
        }
    }
}
