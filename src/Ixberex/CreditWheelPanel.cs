/*
 * Runs a prize wheel. On UI init, the number of slices is read from the wheel table. On open, one
 * item is laid out per slice, the remaining-draw text is refreshed, a cooldown poll for the ad
 * button starts and the wheel task items are initialized. A click checks the spin flag and the
 * daily draw count, spins the wheel to a reward index chosen by the wheel manager, and spends one
 * draw. When the tween finishes, OnWheelComplete grants the table row's reward and refreshes the
 * count. Closing destroys the spawned items and cancels the cooldown timer.
 */
using System.Collections.Generic;
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace Ixberex
{
    public class CreditWheelPanel : AbstractPanel
    {
        [SerializeField] private Button m_BtnWheel;
        [SerializeField] private Button m_BtnBack;
        [SerializeField] private GameObject m_ObjItemBase;
        [SerializeField] private Transform m_TrsItemParent;
        [SerializeField] private Text m_TxtWheelCount;
        [SerializeField] private CreditWheelPopMsg m_PopMsg;
        [SerializeField] private GameObject m_GoGuideHand;
        [SerializeField] private List<WheelTaskItem> m_LstTaskItems;
        /// <summary>
        /// Replaced by TDWheelTable.count in OnUIInit, which decides the slice width and the number
        /// of items.
        /// </summary>
        private int m_WheelPiece = 6;

        private bool m_IsWheeling = false;
        private int m_RewardId = 0;
        /// <summary>
        /// Handle of the cooldown poll timer, or -1 when none is running.
        /// </summary>
        private int m_CancleID = -1;
        private List<GameObject> m_ObjItems = new List<GameObject>();
        private float m_Offset = 0;
        /// <summary>
        /// Becomes true once the stored wheel stamp is at or before the current time.
        /// </summary>
        public bool canClickAD = false;
        
        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);
            m_BtnWheel.onClick.AddListener(OnClickWheel);
            m_WheelPiece = TDWheelTable.count;
            TMonoSingleton<WheelLampMgr>.S.Init();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            this.RegisterEvent((int) CreditEventID.OnCreditPtUpdate, UpdateWheelCount);
            this.RegisterEvent((int)EventID.OnWheelTaskTimeChange, UpdateTask);
            InitWheelContent();
            UpdateWheelCount(0);
            DoRemainColdTime();
            InitWheelTask();
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_ObjItems.ForEach((p) => Destroy(p));
            m_ObjItems.Clear();
            if (m_CancleID >= 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_CancleID);
                m_CancleID = -1;
            }
        }

        /// <summary>
        /// Spawns one item per slice. Item i is rotated width*i + m_Offset; for example, 6 slices
        /// are 60 degrees apart, at 0, 60, 120 and so on.
        /// </summary>
        private void InitWheelContent()
        {
            var width = 360f / m_WheelPiece;
            for (int i = 0; i < m_WheelPiece; i++)
            {
                var tar = TDWheelTable.dataList[i];
                var item = GameObject.Instantiate(m_ObjItemBase,m_TrsItemParent);
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,width * i + m_Offset));
                item.GetComponent<CreditWheelItemBase>().UpdateItem(this,tar,i);
                m_ObjItems.Add(item);
            }
        }

        private void InitWheelTask()
        {
            // Skips task setup when the serialized item list and the task table differ in size, so
            // the index-based pairing cannot misalign.
            if (m_LstTaskItems.Count != TDWheelTaskTable.count)
            {
                return;
            }
            for (int i = 0; i < TDWheelTaskTable.count; i++)
            {
                m_LstTaskItems[i].Init(TDWheelTaskTable.GetData(i));
            }
            // The guide hand is shown while the first task still has daily chances left.
            m_GoGuideHand.SetActive(!TDWheelTaskTable.GetData(0).DailyChanceUseOut());
        }

        private void UpdateWheelCount(int key, params object[] args)
        {
            // Shows the player's remaining daily draw count.
            m_TxtWheelCount.text = string.Format("剩余抽奖次数:<color=#eeb46d>{0}次</color>", TSingleton<GameDataMgr>.S.GetPlayerInfoData().wheelDailyChance);
            m_GoGuideHand.SetActive(!TDWheelTaskTable.GetData(0).DailyChanceUseOut());
        }

        private void UpdateTask(int key, params object[] args)
        {
            if (m_LstTaskItems.Count != TDWheelTaskTable.count)
            {
                return;
            }

            for (int i = 0; i < TDWheelTaskTable.count; i++)
            {
                m_LstTaskItems[i].InitTask();
            }
        }

        private void OnClickBack()
        {
            // The panel cannot be closed while the wheel is still spinning.
            if (!m_IsWheeling)
            {
                CloseSelfPanel();
            }
        }

        private void OnClickWheel()
        {
            if (m_IsWheeling)
            {
                TSingleton<FloatMessage>.S.ShowMsg("正在抽奖中");
                return;
            }

            // Refuses to spin with fewer than one daily draw left.
            if (TSingleton<GameDataMgr>.S.GetPlayerInfoData().wheelDailyChance < 1)
            {
                TSingleton<FloatMessage>.S.ShowMsg("抽奖机会用完啦！");
                return;
            }
            // The text is refreshed before the decrement below, so the lower count shows after
            // OnWheelComplete refreshes it again.
            UpdateWheelCount(0);
            TMonoSingleton<WheelLampMgr>.S.Shine(true);
            GoWheeling();
            // The draw is spent after the spin starts, and a task trigger for draw count follows.
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDailyWheelChance(-1);
            TSingleton<EventSystem>.S.Send((int)CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckDrawCount);
        }

        public void DoRemainColdTime()
        {
            // Any running poll is cancelled first so calling this again never leaves two timers.
            if (m_CancleID >= 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_CancleID);
                m_CancleID = -1;
            }

            canClickAD = false;
            // The remaining seconds are the stored stamp minus the current Unix time; zero or less
            // means ready right away, with no timer.
            if ((int) (TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetStampWheel() -
                       long.Parse(CustomExtensions.GetTimeStampUniSec())) <= 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_CancleID);
                m_CancleID = -1;
                canClickAD = true;
                return;
            }
            // Each callback re-checks the stamp and cancels its own timer once the time is
            // reached, setting canClickAD.
            m_CancleID = TMonoSingleton<Timer>.S.Post2Scale((v) =>
            {
                if ((int) (TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetStampWheel() -
                           long.Parse(CustomExtensions.GetTimeStampUniSec())) <= 0)
                {
                    TMonoSingleton<Timer>.S.Cancel(m_CancleID);
                    m_CancleID = -1;
                    canClickAD = true;
                }
            }, 0.5f, -1);
        }
        /// <summary>
        /// Spins the item parent so the chosen reward slice ends at the rest angle. The target is
        /// -360*k - rewardId*width - m_Offset, where k comes from Random.Range(4, 7). Example: 6
        /// slices, reward 2 and k 5 give -1920 degrees over 4.5 s with InOutCubic easing.
        /// </summary>
        private void GoWheeling(bool free = true)
        {
            m_IsWheeling = true;
            var width = 360f / m_WheelPiece;
            m_RewardId = TSingleton<WheelMgr>.S.GetTarRewards();
            Log.i(m_RewardId);
            // Start angle used by the update callback to measure how far the wheel has turned.
            float zVal = m_TrsItemParent.eulerAngles.z;
            m_TrsItemParent.DORotate(new Vector3(0f,0f, -360*Random.Range(4,7) - m_RewardId * width - m_Offset), 4.5f, RotateMode.FastBeyond360).OnUpdate(() =>
            {
                // Computes the angle swept since zVal, adding 360 when the angle wraps past 0;
                // zVal moves forward each time 35 degrees have been swept.
                float curZ = m_TrsItemParent.eulerAngles.z;
                float diffe = 0f;
                if (curZ >= zVal)
                {
                    diffe = curZ - zVal;
                }
                else
                {
                    diffe = 360 - zVal + curZ;
                }

                if (diffe >= 35f)
                {
                    zVal = m_TrsItemParent.eulerAngles.z;
                    
                }
            }).OnComplete(() => {
                // Clears the spin flag before granting the reward, so back and spin clicks work
                // again once the tween ends.
                m_IsWheeling = false;
                OnWheelComplete();
                TMonoSingleton<WheelLampMgr>.S.Shine(false);
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDailyWheelDrawTimes();
            }).SetEase(Ease.InOutCubic);
        }

        private void OnWheelComplete()
        {
            // m_RewardId indexes dataList directly, so it must be below the table count.
            var tar = TDWheelTable.dataList[m_RewardId];
            // Rows with a positive count grant props through ids 1, 3 and 5; other rows use ids 2
            // and 4 for a cash bonus or the cash panel.
            if (tar.count > 0)
            {
                m_PopMsg.ShowMsg("266fe8", string.Format("{0}×{1}", tar.rewardName, tar.count));

                switch (tar.id)
                {
                    case 1:
                        TSingleton<GameDataMgr>.S.GetClassicModeData().AddClickClearPropCount(tar.count);
                        break;
                    case 3:
                        TSingleton<GameDataMgr>.S.GetClassicModeData().AddRefreshPropCount(tar.count);
                        break;
                    case 5:
                        TSingleton<GameDataMgr>.S.GetClassicModeData()
                            .AddClickToChangePropCount(tar.count);
                        break;
                }
            }
            else
            {
                switch (tar.id)
                {
                    case 2:
                        // The bonus value is scaled by 100 and truncated, with a floor of 1; for
                        // example, 0.005 becomes 0 and then 1.
                        var rewardAmount = (int)(TSingleton<BonusMgr>.S.GetRandomBonusValue() * 100f);
                        if (rewardAmount < 1)
                        {
                            rewardAmount = 1;
                        }
                        TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Wheel_Get", rewardAmount.ToString());
                        // The mission key is built from the current bonus day id, such as
                        // day3_single for day id 3.
                        var id = $"day{TSingleton<BonusMgr>.S.GetDayId() }_single";
                        TSingleton<CreditServerMgr>.S.MissionSubmit(id, rewardAmount, 0, 1, true);
                        break;
                    case 4:
                        var cash = TSingleton<CashMgr>.S.GetTarCashInfo();
                        // With no cash target, nothing is granted for this slice.
                        if (cash != null)
                        {
                            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("Wheel_Cash",
                                string.Format("{0}_{1}", cash.id, cash.missionId));
                            TSingleton<GameDataMgr>.S.GetGameData().cashData.SaveCashTimes(cash.id);
                            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.CashMgrPanel, null,cash.missionId,
                                cash.cashValue);
                        }

                        break;
                }
            }
            // Refreshes the remaining-draw text after the draw spent in OnClickWheel.
            UpdateWheelCount(0);
        }
    }
}
