/*
 * Drives a tappable bonus object on the grid. When it starts, it shrinks to 0.8 scale, registers
 * for touch input, logs an analytics event and plays its appear animation, and after 0.2 seconds
 * it may trigger a guide. A touch that lands on its own collider draws a bonus value and counts it
 * in the player's data. The tap then either opens a reward panel or submits a mission to the
 * credit server, and finally announces the click and destroys the object. The touch registration
 * taken in Start is released in OnDestroy, so destroying the object also stops its input
 * callbacks.
 */
using HedgehogTeam.EasyTouch;
using Ixberex;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class BonusItem : MonoBehaviour, IInputObserver
    {
        /// <summary>
        /// 动画
        /// </summary>
        [SerializeField] SkeletonAnimation m_Anim;

        /// <summary>
        /// Row and column start at -1, which marks an item not yet placed; OnRecycle restores that
        /// value.
        /// </summary>
        int m_Col = -1;
        public int Col
        {
            get
            {
                return m_Col;
            }
            set
            {
                m_Col = value;
            }
        }

        /// <summary>
        /// 当前所在的行
        /// </summary>
        int m_Row = -1;
        public int Row
        {
            get
            {
                return m_Row;
            }
            set
            {
                m_Row = value;
            }
        }

        private void Start()
        {
            transform.localScale = Vector3.one * 0.8f;
            //播放“出现”动画，播放完成之后循环播放“停留”动画
            TSingleton<InputMgr>.S.AddTouchObserver(this);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GameRedpackGet", null);
            // Animation "1" plays once, and its completion callback switches to looping animation
            // "2".
            SpineHelper.PlayAnim(m_Anim, "1", false,()=> {
                SpineHelper.PlayAnim(m_Anim, "2", true);
            });
            StartCoroutine(ShowGuide());
        }

        /// <summary>
        /// The guide state is read only after the 0.2-second wait; the event carries this object's
        /// world position so the guide can point at it.
        /// </summary>
        private IEnumerator ShowGuide()
        {
            yield return new WaitForSeconds(0.2f);
            if (!TMonoSingleton<GuideMgr>.S.IsGuideFinish((int)GuideID.ClassicModeRedpack))
            {
                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnStartClassicModeGameRedpackGuide, transform.position);
            }
        }

        void OnDestroy()
        {
            TSingleton<InputMgr>.S.RemoveTouchObserver(this);
        }

        private void Update()
        {
        }

        public void SetScale(float s)
        {
            transform.localScale = Vector3.one * s;
        }

        public void SetRowCol(int row, int col)
        {
            m_Row = row;
            m_Col = col;
        }

        public void OnRecycle()
        {
            m_Row = -1;
            m_Col = -1;
        }

        /// <summary>
        /// Touches over GUI or UI elements are ignored, so a tap on an overlay never opens the
        /// bonus.
        /// </summary>
        public void On_TouchStart(Gesture gesture)
        {
            if (gesture.isOverGui || gesture.IsOverUIElement())
                return;
            // A zero-direction 2D raycast returns the collider under the touch point; only a hit
            // on this object's own transform goes further.
            var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(gesture.position), Vector2.zero);
            if (hit.collider != null && hit.collider.transform == transform)
            {
                float bonusValue = TSingleton<BonusMgr>.S.GetRandomBonusValue();


                // The value is scaled by 100 and truncated, with a floor of 1: 0.057 gives 5, and
                // 0.004 gives 0, which is raised to 1.
                int amount = (int)(bonusValue * 100f);
                if (amount < 1)
                {
                    amount = 1;
                }
                string missionName = $"day{TSingleton<BonusMgr>.S.GetDayId()}_single";
                // Only an exact match with the first-bonus constant replaces the daily mission
                // name.
                if (bonusValue == BonusMgr.FIRST_BONUS_VALUE)
                {
                    missionName = "first_bonus";
                }
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GameRedpackOpen", null);
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddGameBonusCount();//记录今天玩游戏获得的红包数量
                // This comparison runs after AddGameBonusCount. When the random-bonus count has
                // moved more than RcPopTimes past the saved value, the current count is saved and
                // the red-pack panel opens; otherwise the mission is submitted. Only one of the
                // two branches runs per tap.
                if (TSingleton<GameDataMgr>.S.GetPlayerInfoData().dailyRandomBonusCount - TSingleton<GameDataMgr>.S.GetPlayerInfoData().dailyBonusSaveValue > TMonoSingleton<ClassicModeMgr>.S.RcPopTimes)
                {
                    TSingleton<GameDataMgr>.S.GetPlayerInfoData().SaveCurBonusCount(TSingleton<GameDataMgr>.S.GetPlayerInfoData().dailyRandomBonusCount);
                    TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.GetRedPackPanel, null, RedpackType.randomBonusRedPack);                    
                }
                else
                {
                    TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddAllRedByMixCount();
                    TSingleton<CreditServerMgr>.S.MissionSubmit(missionName, amount, 0, 1);
                }                
                // The parent transform is sent because this object is destroyed on the next line.
                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnBonusItemClicked, transform.parent);
                Destroy(gameObject);
            }
        }

        public void On_TouchDown(Gesture gesture)
        {
        }

        public void On_TouchUp(Gesture gesture)
        {
        }

        public void On_Swipe(Gesture gesture)
        {
        }

        public void On_Drag(Gesture gesture, bool isTouchStartFromUI)
        {
        }

        public void On_LongTap(Gesture gesture)
        {
        }
    }
}
