/*
 * Shows a red-pack reward popup whose amount comes from BonusMgr according to the RedpackType
 * passed on open, and pays it out after a rewarded ad, or with no ad when the amount equals the
 * first-bonus value. OnPanelOpen picks the amount and the UI state. The open button then does one
 * of three things: calls OnAdSuccess directly, shows a rewarded ad that calls back OnAdSuccess or
 * OnAdFailed, or just closes when no ad is ready. OnAdSuccess plays the Flip animation and submits
 * the mission and updates the player counters only in that animation's completion callback. Each
 * exit path hides the panel and, in classic mode with the level complete, starts the next level.
 */
using DG.Tweening;
using Ixberex;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GetRedPackPanel : AbstractAnimPanel
    {
        [SerializeField] private Text m_TitleText;
        [SerializeField] private Text m_OpenBtnText;
        [SerializeField] private Text m_DescText;
        [SerializeField] private Text m_ADTipText;

        [SerializeField] private Button m_OpenBtn;
        [SerializeField] private Button m_CloseBtn;
        [SerializeField] private Button m_OKBtn;

        [SerializeField] private GameObject m_HaveGo;
        [SerializeField] private GameObject m_NoGo;

        [SerializeField] private SkeletonGraphic m_Spine;

        /// <summary>
        /// Bonus amount for the current open, set in OnPanelOpen; OnAdSuccess multiplies it by 100
        /// and truncates it to the integer submitted to the server.
        /// </summary>
        private float m_Bonus;

        private GamePlayMode m_GamePlayMode;

        /// <summary>
        /// Kind of red pack from the first open argument; it picks the bonus source, the counter
        /// incremented on success, and whether closing shows an interstitial ad.
        /// </summary>
        private RedpackType m_RedpackType;

        private bool m_Max;
        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_CloseBtn.onClick.AddListener(() =>
            {
                HideSelfWithAnim();
                // Closing without claiming shows an interstitial for every pack type except
                // random-bonus packs, then advances a finished classic level so play continues.
                if (m_RedpackType != RedpackType.randomBonusRedPack)
                    TSingleton<AdHelper>.S.ShowInterAD("InterFace", "Inter0");
                if (TSingleton<GameWorldMgr>.S.CurrentMode == GamePlayMode.ClassicMode && TMonoSingleton<ClassicModeMgr>.S.IsLevelComplete)
                {
                    TMonoSingleton<ClassicModeMgr>.S.StartNextLevel();
                }
            });

            m_OKBtn.onClick.AddListener(() =>
            {
                HideSelfWithAnim();
                if (TSingleton<GameWorldMgr>.S.CurrentMode == GamePlayMode.ClassicMode && TMonoSingleton<ClassicModeMgr>.S.IsLevelComplete)
                {
                    TMonoSingleton<ClassicModeMgr>.S.StartNextLevel();
                }
            });

            m_OpenBtn.onClick.AddListener(() =>
            {
                if (TSingleton<AdHelper>.S.IsADRewardReady())
                {
                    // The first-bonus amount is granted without watching an ad; any other amount
                    // needs a rewarded ad, whose success and failure callbacks are OnAdSuccess and
                    // OnAdFailed.
                    if (m_Bonus == BonusMgr.FIRST_BONUS_VALUE)
                    {
                        OnAdSuccess();
                    }
                    else
                    {
                        TSingleton<AdHelper>.S.ShowRewardAD(OnAdSuccess, "GetBonusPanel", OnAdFailed, "Reward0");
                    }
                }
                else
                {
                    // With no reward ad ready the pack cannot be claimed, so the panel just closes
                    // and a finished classic level moves on.
                    HideSelfWithAnim();
                    if (TSingleton<GameWorldMgr>.S.CurrentMode == GamePlayMode.ClassicMode && TMonoSingleton<ClassicModeMgr>.S.IsLevelComplete)
                    {
                        TMonoSingleton<ClassicModeMgr>.S.StartNextLevel();
                    }
                }

                // The click sound and the OpenRedPack analytics event fire on every click,
                // whichever branch ran above.
                TMonoSingleton<AudioMgr>.S.PlaySound("default_Btn");
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("OpenRedPack", m_RedpackType.ToString());
            });
        }


        void OnAdSuccess()
        {
            // Example: a bonus of 0.005 gives 0.5, which truncates to 0 and is raised to the
            // minimum of 1; a bonus of 0.37 gives 37.
            int bonus = (int)(m_Bonus * 100);
            if (bonus < 1)
            {
                bonus = 1;
            }
            // Ordinary claims go to the per-day mission id built from the current day id; the
            // first-bonus amount uses its own mission id instead.
            string strMissionId = string.Format("day{0}_single", TSingleton<BonusMgr>.S.GetDayId());
            if (m_Bonus == BonusMgr.FIRST_BONUS_VALUE)
            {
                strMissionId = "first_bonus";
            }

            // The button stays disabled while the Flip animation plays, so a second click cannot
            // submit the mission twice; the payout happens only when the animation completes.
            m_OpenBtn.interactable = false;
            SpineHelper.PlayUIAnim(m_Spine, "Flip", false, () =>
            {
                m_OpenBtn.interactable = true;
                TSingleton<CreditServerMgr>.S.MissionSubmit(strMissionId, bonus, 0, 1);
                if (TSingleton<GameWorldMgr>.S.CurrentMode == GamePlayMode.ClassicMode)
                {
                    // Records, in classic mode, that the level-complete bonus has been sent to the
                    // server.
                    TMonoSingleton<ClassicModeMgr>.S.IsCommitLevelCompleteBonusMissionToServer = true;
                }
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddAllRedByRewardCount();
                // Besides the all-rewards counter, at most one per-type counter is incremented;
                // any other type only counts toward the total.
                switch (m_RedpackType)
                {
                    case RedpackType.levelRedPack:
                        TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddLevelBonusCount();
                        break;

                    case RedpackType.powerRedPack:
                        TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddPowerRedpackCount();
                        break;

                    case RedpackType.randomBonusRedPack:
                        TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddGameBonusCount();
                        break;
                    default:
                        break;
                }

                HideSelfWithAnim();
                if (TSingleton<GameWorldMgr>.S.CurrentMode == GamePlayMode.ClassicMode && TMonoSingleton<ClassicModeMgr>.S.IsLevelComplete)
                {
                    TMonoSingleton<ClassicModeMgr>.S.StartNextLevel();
                }
            });
        }

        void OnAdFailed()
        {
            // A failed ad still ends the flow with no payout: the next level starts first and the
            // panel hides afterwards.
            if (TSingleton<GameWorldMgr>.S.CurrentMode == GamePlayMode.ClassicMode && TMonoSingleton<ClassicModeMgr>.S.IsLevelComplete)
            {
                TMonoSingleton<ClassicModeMgr>.S.StartNextLevel();
            }
            HideSelfWithAnim();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            // Each open starts in the interactive state with the Idle animation looping, and with
            // the no-reward view and OK button hidden.
            m_OpenBtn.interactable = true;
            SpineHelper.PlayUIAnim(m_Spine, "Idle", true, () =>
            {
            });
            m_DescText.text = "你获得了一个现金红包！";
            m_NoGo.SetActive(false);
            m_OKBtn.gameObject.SetActive(false);

            // With no arguments the type from the previous open is kept; a type that matches none
            // of the branches below also keeps the previous m_Bonus.
            if (args.Length > 0)
            {
                m_RedpackType = (RedpackType)args[0];
            }

            if (m_RedpackType == RedpackType.levelRedPack)
            {
                m_Bonus = TSingleton<BonusMgr>.S.GetLevelCompleteBonusValue();
                m_HaveGo.SetActive(true);
                m_NoGo.SetActive(false);
                m_OKBtn.gameObject.SetActive(false);
                m_OpenBtn.gameObject.SetActive(true);
            }
            else if (m_RedpackType == RedpackType.powerRedPack)
            {
                m_Bonus = TSingleton<BonusMgr>.S.GetPowerBonusValue();
                m_HaveGo.SetActive(true);
                m_NoGo.SetActive(false);
                m_OKBtn.gameObject.SetActive(false);
                m_OpenBtn.gameObject.SetActive(true);
            }
            else if (m_RedpackType == RedpackType.randomBonusRedPack)
            {
                m_Bonus = TSingleton<BonusMgr>.S.GetRandomBonusValue();
                m_HaveGo.SetActive(true);
                m_NoGo.SetActive(false);
                m_OKBtn.gameObject.SetActive(false);
                m_OpenBtn.gameObject.SetActive(true);
            }
            // The ad tip shows by default and is cleared below only when the amount equals the
            // first-bonus value, which matches the no-ad path of the open button.
            m_ADTipText.text = "看视频领取";

            if (m_Bonus == BonusMgr.FIRST_BONUS_VALUE)
            {
                m_HaveGo.SetActive(true);
                m_NoGo.SetActive(false);
                m_OKBtn.gameObject.SetActive(false);
                m_OpenBtn.gameObject.SetActive(true);
                m_ADTipText.text = "";
            }

            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GetRedPack", m_RedpackType.ToString());
        }

        protected override void OnPanelHideComplete()
        {
            // The panel closes itself only after its hide animation finishes, so each
            // HideSelfWithAnim call above ends here.
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }

    }
}
