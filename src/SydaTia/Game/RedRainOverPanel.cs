/*
 * End-of-round panel for the red rain mode. The score passed on open maps to zero to three stars,
 * which fly to their slots one by one while a slider fills, and the red pack appears after the
 * last star. Opening the pack plays the Flip animation; when it completes, the panel submits a
 * cash amount scaled by the same score thresholds and then hides, closing itself once hiding ends.
 * InitUI first kills the previous star tweens and timer, so repeated opens do not overlap.
 */
using Ixberex;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RedRainOverPanel : AbstractAnimPanel
    {
        [SerializeField] private List<Transform> m_LstStars;

        [SerializeField] private Image m_ImgSlider;

        [SerializeField] private Button m_OpenBtn;

        [SerializeField] private SkeletonGraphic m_Spine;

        [SerializeField] private Transform m_RedPac;



        /// <summary>
        /// Target local positions for the three stars, filled at init in the same order as
        /// m_LstStars; StarSequence uses the same zero-based index for both lists.
        /// </summary>
        private List<Vector3> m_TarPos = new List<Vector3>();


        private float m_Bonus;

        private GamePlayMode m_GamePlayMode;

        private RedpackType m_RedpackType;

        private bool m_Max;

        /// <summary>
        /// Score from the first open argument; it sets both the star count and the payout
        /// multiplier.
        /// </summary>
        private int m_Score;

        private int m_StarCount;

        /// <summary>
        /// Kept so InitUI can kill star tweens still running from a previous open.
        /// </summary>
        private Sequence m_SeqStar1;
        private Sequence m_SeqStar2;
        private Sequence m_SeqStar3;

        /// <summary>
        /// Handle of the pending star timer; zero means none is pending.
        /// </summary>
        private int starTimer;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_TarPos.Clear();

            m_TarPos.Add(new Vector3(-141.5f, 9.5f, 0));
            m_TarPos.Add(new Vector3(-5.6f, 25, 0));
            m_TarPos.Add(new Vector3(133.2f, 8.4f, 0));

            m_OpenBtn.onClick.AddListener(() =>
            {
                TMonoSingleton<AudioMgr>.S.PlaySound("default_Btn");
                m_OpenBtn.interactable = false;
                SpineHelper.PlayUIAnim(m_Spine, "Flip", false, () =>
                {
                    m_OpenBtn.interactable = true;
                    // The multiplier follows the star thresholds: a score of 5 or less gives 0.5,
                    // above 5 gives 1, above 15 gives 1.5, and above 25 gives 2; each later check
                    // overwrites the earlier one, so the highest threshold passed wins.
                    float multiplier = 0;
                    if (m_Score > 5)
                    {
                        multiplier = 1;

                        if (m_Score > 15)
                        {
                            multiplier = 1.5f;
                        }

                        if (m_Score > 25)
                        {
                            multiplier = 2.0f;
                        }
                    }
                    else
                    {
                        multiplier = 0.5f;
                    }

                    // Example: a random bonus of 0.37 with score 20 gives 0.37 × 100 × 1.5 = 55.5,
                    // truncated to 55; any result under 1 is raised to 1.
                    int cents = (int)(TSingleton<BonusMgr>.S.GetRandomBonusValue() * 100 * multiplier);
                    if (cents < 1)
                    {
                        cents = 1;
                    }
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Red_Rain", multiplier.ToString());
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Red_Rain_Get", cents.ToString());

                    // Submitted under the same per-day mission id format as ordinary red packs.
                    string strMissionId = string.Format("day{0}_single", TSingleton<BonusMgr>.S.GetDayId());
                    TSingleton<CreditServerMgr>.S.MissionSubmit(strMissionId, cents, 0, 1, true);

                    HideSelfWithAnim();
                });
            });
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_Score = (int)args[0];
            // Example: score 20 passes the 5 and 15 thresholds but not 25, giving two stars; a
            // score of exactly 5 gives none.
            if(m_Score > 5)
            {
                m_StarCount = 1;

                if (m_Score > 15)
                {
                    m_StarCount = 2;
                }

                if (m_Score > 25)
                {
                    m_StarCount = 3;
                }
            }
            else
            {
                m_StarCount = 0;
            }
            // InitUI runs before the button and Idle animation are reset, so the star animation
            // starts from a reset state on every open.
            InitUI(m_StarCount);
            m_OpenBtn.interactable = true;
            SpineHelper.PlayUIAnim(m_Spine, "Idle", true, () =>
            {
            });

        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }

        void InitUI(int starCout)
        {
            // Stops tweens from an earlier open before the stars are moved back, so an old
            // sequence cannot keep moving them.
            if (m_SeqStar1 != null) m_SeqStar1.Kill();
            if (m_SeqStar2 != null) m_SeqStar2.Kill();
            if (m_SeqStar3 != null) m_SeqStar3.Kill();
            m_ImgSlider.fillAmount = 0;
            m_RedPac.gameObject.SetActive(false);
            // All stars are parked at one shared start position, and the red pack stays hidden
            // until the star animation ends.
            m_LstStars.ForEach(item =>
            {
                item.localPosition = new Vector3(-810, 464, 0);
            });
            // With no stars there is nothing to animate: the slider stays empty and the red pack
            // is not shown.
            if (starCout < 1)
            {
                m_RedPac.gameObject.SetActive(false);
                return;
            }

            // Cancels a pending star timer from a previous open so its ticks cannot fire against
            // the new star count.
            if(starTimer>0)
            {
                Timer.S.Cancel(starTimer);
                starTimer = 0;
            }
            starTimer = TMonoSingleton<Timer>.S.Post2Scale(i =>
            {
                // Each tick index up to the star count flies one star and moves the slider to that
                // star's share; ticks beyond the star count are ignored.
                if (i <= starCout)
                {
                    switch(i)
                    {
                        case 1:
                            m_SeqStar1 = StarSequence(0).OnComplete(() =>
                            {
                                TMonoSingleton<AudioMgr>.S.PlaySound("addstar");
                            });
                            // Each fill kills the previous slider tween first, so the new tween
                            // starts from the current fill without competing with the old one.
                            m_ImgSlider.DOKill();
                            m_ImgSlider.DOFillAmount(0.34f, 0.3f);
                            break;

                        case 2:
                            m_SeqStar2 = StarSequence(1).OnComplete(() =>
                            {
                                TMonoSingleton<AudioMgr>.S.PlaySound("addstar");
                            });
                            m_ImgSlider.DOKill();
                            m_ImgSlider.DOFillAmount(0.67f, 0.3f);
                            break;

                        case 3:
                            m_SeqStar3 = StarSequence(2).OnComplete(() =>
                            {
                                TMonoSingleton<AudioMgr>.S.PlaySound("addstar");
                            });
                            m_ImgSlider.DOKill();
                            m_ImgSlider.DOFillAmount(1f, 0.3f);
                            break;
                    }
                }

                // On the tick for the last star, a second timer shows the red pack after a further
                // 0.5 delay.
                if(i==starCout)
                {
                    Timer.S.Post2Scale(j =>
                    {
                        m_RedPac.gameObject.SetActive(true);
                    },0.5f);
                }
            }, 0.2f, 3);
        }

        /// <summary>
        /// Builds a 0.2 second tween that moves star i to its target while adding a full 360 degree
        /// turn around z; Join makes both run together.
        /// </summary>
        Sequence StarSequence(int i)
        {
            return DOTween.Sequence()
            .Append(m_LstStars[i].transform.DOLocalMove(m_TarPos[i], 0.2f))
                .Join(m_LstStars[i].transform.DOLocalRotate(new Vector3(0, 0, 360), 0.2f, RotateMode.LocalAxisAdd));
        }
    }
}
