/*
 * Drives one row of the wheel task list, with a description, a claim button and an ad marker built
 * from a TDWheelTask config. A click grants one extra daily wheel chance, saves the task's
 * progress, redraws the row and raises the credit update event. Task 1 does this only after a
 * rewarded ad and then starts a cooldown, which a half-second timer counts down on the label.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{ 
	public class WheelTaskItem : MonoBehaviour
	{
		[SerializeField] Text m_TxtDesc;
		[SerializeField] Button m_Button;
		[SerializeField] Image m_ImgButton;
		[SerializeField] Text m_TxtButton;
		[SerializeField] GameObject m_GoAd;
		[SerializeField] CreditWheelPanel m_Panel;
		TDWheelTask m_Conf;
		public void Init(TDWheelTask conf)
		{
			m_Conf = conf;
			// Old listeners are removed so that calling Init again on a reused row does not stack
			// click handlers.
			m_Button.onClick.RemoveAllListeners();
			m_Button.onClick.AddListener(() =>
			{
				EventSystem.S.Send(EventID.OnWheelTaskUpdate);
				if (m_Conf.id == 1)
				{
					CustomExtensions.PlayAd("WheelAct",(b) => { 
						GameDataMgr.S.GetPlayerInfoData().AddDailyWheelChance(1);
						GameDataMgr.S.GetGameData().wheelData.SaveWheelTaskProgress(conf.id);
						// The cooldown ends 120 past the current timestamp, and the remaining time
						// shown later is that stamp minus the current time.
						GameDataMgr.S.GetPlayerInfoData().SetStampWheel(long.Parse(CustomExtensions.GetTimeStampUniSec())+120);
						m_Panel.DoRemainColdTime();
						InitTask();
						EventSystem.S.Send(CreditEventID.OnCreditPtUpdate);
					},"Reward0","MainReward");
				}
				else
				{
					GameDataMgr.S.GetPlayerInfoData().AddDailyWheelChance(1);
					GameDataMgr.S.GetGameData().wheelData.SaveWheelTaskProgress(conf.id);
					InitTask();
					EventSystem.S.Send(CreditEventID.OnCreditPtUpdate);
				}
				// Logs the task id with its saved progress, such as "2_3".
				DataAnalysisMgr.S.CustomEvent("Wheel_Act", string.Format("{0}_{1}", m_Conf.id, GameDataMgr.S.GetGameData().wheelData.GetWheelTaskProgress(m_Conf.id)));
			});
			InitTask();
		}

		public void InitTask()
		{
			// taskName is a format string: {0} gets the current progress, and {1} gets the goal
			// from GetGoal(times) once daily chances are used up, otherwise GetTarGoal.
			m_TxtDesc.text = string.Format(m_Conf.taskName, GetcurProgressValueByID(m_Conf.id), (m_Conf.DailyChanceUseOut() ? m_Conf.GetGoal(m_Conf.times) : m_Conf.GetTarGoal()));
			if (m_Conf.id > 1)
			{
				// Tasks above 1 are claimable only once progress reaches the target, so a clear
				// count of 3 against a target of 5 shows the incomplete label with the button
				// disabled.
				m_TxtButton.text = m_Conf.DailyChanceUseOut() ? "已领取" : (GetcurProgressValueByID(m_Conf.id) >= m_Conf.GetTarGoal()) ? "领取" : "未完成";
				m_TxtButton.color = m_Conf.DailyChanceUseOut() ? GameExtensions.HexToColor("afaaaa", false) : GameExtensions.HexToColor("ffffff", false);
				m_ImgButton.color = m_Conf.DailyChanceUseOut() ? GameExtensions.HexToColor("ffffff00", true) : (GetcurProgressValueByID(m_Conf.id) >= m_Conf.GetTarGoal() ? GameExtensions.HexToColor("ff865b", false) : GameExtensions.HexToColor("bdbdbd", false));
				m_Button.interactable = m_Conf.DailyChanceUseOut() ? false : (GetcurProgressValueByID(m_Conf.id) >= m_Conf.GetTarGoal() ? true : false);
			}
			else
			{
				switch (m_Conf.id)
				{
					// Task 0 has no progress requirement and stays claimable until its daily
					// chances are used up.
					case 0:
						m_TxtButton.text = m_Conf.DailyChanceUseOut() ? "已领取" :  "领取";
						m_TxtButton.color = m_Conf.DailyChanceUseOut() ? GameExtensions.HexToColor("afaaaa", false) : GameExtensions.HexToColor("ffffff", false);
						m_ImgButton.color = m_Conf.DailyChanceUseOut() ? GameExtensions.HexToColor("ffffff00", true) : GameExtensions.HexToColor("ff865b", false);
						m_Button.interactable = m_Conf.DailyChanceUseOut() ? false : true;
						break;
					// Task 1 follows the panel's canClickAD flag instead of progress, and shows
					// the formatted remaining cooldown while that flag is false.
					case 1:
						int remainTime = (int)(GameDataMgr.S.GetPlayerInfoData().GetStampWheel() - long.Parse(CustomExtensions.GetTimeStampUniSec()));
						m_TxtButton.text = m_Panel.canClickAD ? "领取" : DateFormatHelper.FormatTime(remainTime, false);
						m_ImgButton.color = m_Panel.canClickAD?GameExtensions.HexToColor("bd8afd", false) : GameExtensions.HexToColor("bdbdbd", false);
						m_Button.interactable = m_Panel.canClickAD ? true : false;
						UpdateBtnTxt();
						break;
					default:
						break;
				}
			}
			m_GoAd.SetActive(m_Conf.id == 1 && m_Panel.canClickAD);
		}

		public void UpdateBtnTxt()
		{
			// The refresh timer starts only while the ad is unavailable and no timer is running;
			// an id of 0 means none is running.
			if (!m_Panel.canClickAD&& refreshTimer == 0)
			{
				refreshTimer = Timer.S.Post2Scale((i) =>
				{
					int remainTime = (int)(GameDataMgr.S.GetPlayerInfoData().GetStampWheel() - long.Parse(CustomExtensions.GetTimeStampUniSec()));
						if (m_TxtButton != null)
						{
							m_TxtButton.text = m_Panel.canClickAD ? "领取" : DateFormatHelper.FormatTime(remainTime, false);
						}
						if (m_ImgButton != null)
						{
							m_ImgButton.color = m_Panel.canClickAD ? GameExtensions.HexToColor("bd8afd", false) : GameExtensions.HexToColor("bdbdbd", false);
						}
						if (m_Button != null)
						{
							m_Button.interactable = m_Panel.canClickAD ? true : false;
						}				
						// The timer stops itself once the ad becomes available, and resetting the
						// id to 0 lets a later call start a new one.
						if (m_Panel.canClickAD)
						{
							Timer.S.Cancel(refreshTimer);
							refreshTimer = 0;
						}
				}, 0.5f, -1);
			}
			if (m_Panel.canClickAD)
			{
				if (refreshTimer > 0)
				{
					Timer.S.Cancel(refreshTimer);				
				}
				refreshTimer = 0;
			}
		}


		/// <summary>
		/// Only tasks 2 and 3 track progress, and every other id reports 0.
		/// </summary>
		private int GetcurProgressValueByID(int id)
		{
			switch (id)
			{
				case 2:
					return GameDataMgr.S.GetClassicModeData().dailyClearCount;
				case 3:
					return GameDataMgr.S.GetPlayerInfoData().dailyPlayTimeRecord;
				default:
					return 0;
			}
		}

		private int refreshTimer = 0;

		private void OnDestroy()
		{
			if (refreshTimer > 0)
			{
				Timer.S.Cancel(refreshTimer);
			}
		}
	}
}
