/*
 * Drives the credit system's lifecycle. InitInfo creates the local-login and account-balance info
 * holders and subscribes to the static WeChat login events. Init then resets daily data on a new
 * day, starts the server, task, wheel and remote-config managers, registers event handlers and
 * requests user info. When the user-info-fetched event arrives, mission and withdraw configs are
 * requested and the invite share text is built from the stored invite code. The rest registers UI
 * panels, merges credit tables into the table metadata, runs post-load table setup, schedules
 * notifications and saves local data on focus changes and quit.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ixberex
{
    /// <summary>
    /// 积分管理器。主要用于管理积分系统。
    /// </summary>
    public class CreditMgr : TMonoSingleton<CreditMgr>
    {
        /// <summary>
        /// Share text and link stay empty until SetShareSlogan runs after user info is fetched;
        /// DoShare before that shares empty strings.
        /// </summary>
        private string m_ShareTitle = "";
        private string m_ShareDesc = "";
        private string m_ShareUrl = "";

        /// <summary>
        /// Created in InitInfo and null before it runs.
        /// </summary>
        private CreditLocalInfoMgr m_LocalInfo;

        private CreditJPInfoMgr m_JpInfo;

        /// <summary>
        /// Does nothing; setup is left to InitInfo and Init.
        /// </summary>
        public override void OnSingletonInit()
        {


        }

        /// <summary>
        /// 初始化玩家信息
        /// </summary>
        public void InitInfo()
        {
            // LocalInfoMgr用来管理本机登陆信息
            m_LocalInfo = new CreditLocalInfoMgr();
            // JpInfo用来管理账户余额信息
            m_JpInfo = new CreditJPInfoMgr();
            // WeShareMgr is initialised before its static login events get this object's handlers;
            // OnApplicationQuit removes the same three handlers.
            TSingleton<WeShareMgr>.S.Init();
            WeShareMgr.OnLoginSuccess += OnWechatLoginSuccess;
            WeShareMgr.OnLoginCancle += OnWechatLoginCancel;
            WeShareMgr.OnLoginFailed += OnWechatLoginFailed;
        }

        /// <summary>
        /// 第一次初始化，可以将任务和神秘奖励领取狀態初始化
        /// </summary>
        public void Init(string wechatId = null)
        {
            // Daily parameters reset only when CheckIsNewDay returns a positive value for the
            // sign-day key, and before the sub-managers are initialised.
            if (CustomExtensions.CheckIsNewDay(CreditDefine.SIGN_DAY_KEY) > 0)
            {
                DataClassHandler<CreditLocalData>.data.ResetDailyParams();
            }
            TSingleton<CreditServerMgr>.S.Init();
            TSingleton<CreditTaskMgr>.S.Init();
            TSingleton<CreditWheelMgr>.S.Init();

            TSingleton<CreditRemoteConfMgr>.S.Init();
            Log.i("CreditMgr inited");

            // Handlers are registered before InitUserInfo is called, so the user-info-fetched
            // event finds OnUserInfoFetched whenever it is sent.
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditTaskRewardGet, OnCreditTaskRewardGet);
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditUserInfoFetched, OnUserInfoFetched);

            // A null wechatId is passed through as is.
            TSingleton<CreditServerMgr>.S.InitUserInfo(wechatId);

            // Sent last, after every manager is initialised and both handlers are registered, to
            // trigger the sign-in check task.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckSign);
        }

        /// <summary>
        /// The event arguments are ignored; the event itself is the signal that the follow-up
        /// requests can start.
        /// </summary>
        private void OnUserInfoFetched(int key, params object[] args)
        {
            //UserInfo 获取好之后，可以拉取远程任务配置
            TSingleton<CreditServerMgr>.S.GetMissionInfo();
            //UserInfo 获取好之后，可以拉取提现选项配置
            TSingleton<CreditServerMgr>.S.GetWithdrawInfos();

            // The title and description are language-table format strings filled with the stored
            // invite code; the link comes from the HTTP config.
            TMonoSingleton<CreditMgr>.S.SetShareSlogan(
                SydaTia.Game.TDCreditLanguageTable.GetFormat("InviteTitle", DataClassHandler<CreditLocalData>.data.inviteCode),
                SydaTia.Game.TDCreditLanguageTable.GetFormat("InviteDesc", DataClassHandler<CreditLocalData>.data.inviteCode),
                CreditHttpConfig.shareLink);
        }

        /// <summary>
        /// 在现有的基础上增加注册（主要是用于分消耗型ab资源，优化UI资源加载）
        /// </summary>
        public void RegisterPanels()
        {
            // 登陆面板是不可ab加载的
            UIDataTable.SetABMode(false);
            // SetABMode is toggled around the login panel so that it alone is registered in non-AB
            // mode. The mode is turned back on before the common and extra groups are registered,
            // so reordering these lines would change how panels load.
            RegisterCreditsPanel_NoAB();
            UIDataTable.SetABMode(true);
            RegisterCreditsPanel_Common();
            RegisterCreditsPanel_Extra();
        }

        /// <summary>
        /// 获得组合后的MetaData
        /// </summary>
        /// <param name="origin"></param>
        /// <returns></returns>
        public TDTableMetaData[] CombineMetaData(TDTableMetaData[] origin)
        {
            // Twelve credit tables are appended; the language table supplies its metadata through
            // GetLanguageMetaData instead of a metaData field.
            TDTableMetaData[] newTypes = { SydaTia.Game.TDCreditAchievementTable.metaData, SydaTia.Game.TDCreditConstTable.metaData, SydaTia.Game.TDCreditWheelTable.metaData, SydaTia.Game.TDCreditWithdrawTable.metaData, SydaTia.Game.TDCreditTaskTable.metaData, SydaTia.Game.TDCreditSignTable.metaData, SydaTia.Game.TDCreditJackpotItemTable.metaData, SydaTia.Game.TDCreditDrawRuleTable.metaData, SydaTia.Game.TDCreditJPTaskTable.metaData, SydaTia.Game.TDCreditPrizeTable.metaData, SydaTia.Game.TDCreditLanguageTable.GetLanguageMetaData(), SydaTia.Game.TDCreditNotificatorTable.metaData};
            // The result keeps origin's entries first: an origin of 5 entries yields 17, with the
            // credit tables at indices 5 to 16. A null origin throws here.
            TDTableMetaData[] allNewData = new TDTableMetaData[origin.Length + newTypes.Length];
            origin.CopyTo(allNewData, 0);
            newTypes.CopyTo(allNewData, origin.Length);
            return allNewData;
        }

        /// <summary>
        /// 表格加载完成后，有信息需要自处理时使用。注意：必须首先调用CreditConst的Init，因为有关键信息
        /// </summary>
        public void OnTableLoaded()
        {
            SydaTia.Game.TDCreditConstTable.InitConst();

            //任务和成就初始化
            SydaTia.Game.TDCreditAchievementTable.InitAchievementServerDict();
            SydaTia.Game.TDCreditTaskTable.InitTaskServerDict();
            SydaTia.Game.TDCreditSignTable.InitServerDict();
            SydaTia.Game.TDCreditJPTaskTable.InitAchievementServerDict();
            SydaTia.Game.TDCreditJackpotItemTable.InitServerDict();
        }

        /// <summary>
        /// 设置credit入口UI为打开状态
        /// </summary>
        public void ShowEntryUI()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditTopEntryPanel, null);
        }

        #region sharemanager

        /// <summary>
        /// Called from OnUserInfoFetched; it overwrites any earlier values.
        /// </summary>
        public void SetShareSlogan(string title, string desc, string url)
        {
            m_ShareTitle = title;
            m_ShareDesc = desc;
            m_ShareUrl = url;
        }

        public void DoShare()
        {
            TSingleton<SocialMgr>.S.ShareTextWithURL(m_ShareTitle, m_ShareDesc, m_ShareUrl);
            // The share bonus is applied right after the share call returns, without any check of
            // the share's outcome.
            DataClassHandler<CreditLocalData>.data.DoShareBonus();
        }
        #endregion

        /// <summary>
        /// 增加金币，外部使用
        /// </summary>
        /// <param name="count"></param>
        public void AddCreditsToken(BigInteger count)
        {
            DataClassHandler<CreditLocalData>.data.AddPtCount(count);
        }

        /// <summary>
        /// Cs版领取登陆任务奖励了
        /// </summary>
        /// <param name="key"></param>
        /// <param name="args"></param>
        private void OnCreditTaskRewardGet(int key, params object[] args)
        {
            // Null or empty arguments are ignored; otherwise the first argument, through ToString,
            // is taken as the mission id.
            if (args == null || args.Length == 0)
                return;
            string rewardid = args[0].ToString();
            // Ids that hold the daily-mission marker but not the jackpot marker are mapped to
            // their staged id before submission; other ids are sent as given.
            if (rewardid.Contains(CreditDefine.MISSION_TYPE_DAILY) && !rewardid.Contains(CreditDefine.MISSION_JACKPOT))
                rewardid = CreditUtils.GetStagedMissionId(rewardid);
            TSingleton<CreditServerMgr>.S.MissionSubmit(rewardid, 0, 0, 1);

        }

        private void RegisterCreditsPanel_NoAB()
        {
            // The only panel registered while AB mode is off.
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditLoginPanel, null, "CreditLoginPanel/CreditLoginPanel", true);
        }

        private void RegisterCreditsPanel_Common()
        {
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditTopEntryPanel, null, "CreditPanels_Common/CreditTopEntryPanel/CreditTopEntryPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditMainPanel, null, "CreditPanels_Common/CreditMainPanel/CreditMainPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditDrawPanel, null, "CreditPanels_Common/CreditDrawPanel/CreditDrawPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditBreakEggPanel, null, "CreditPanels_Common/CreditBreakEggPanel/CreditBreakEggPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditServerConnectPanel, null, "CreditPanels_Common/CreditServerConnectPanel/CreditServerConnectPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditInvitationPanel, null, "CreditPanels_Common/CreditInvitationPanel/CreditInvitationPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditGetInvitationPanel, null, "CreditPanels_Common/CreditGetInvitationPanel/CreditGetInvitationPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditPopPrizePanel, null, "CreditPanels_Common/CreditPopPrizePanel/CreditPopPrizePanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditCommonPopPanel, null, "CreditPanels_Common/CreditCommonPopPanel/CreditCommonPopPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditMixAdDisplayPanel, null, "CreditPanels_Common/CreditMixAdDisplayPanel/CreditMixAdDisplayPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditJackpotPanel, null, "CreditPanels_Common/CreditJackpotPanel/CreditJackpotPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditJackpotPopPanel, null, "CreditPanels_Common/CreditJackpotPopPanel/CreditJackpotPopPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditPrizeAddressPanel, null, "CreditPanels_Common/CreditPrizeAddressPanel/CreditPrizeAddressPanel", true);

            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWithdrawPanel, null, "CreditPanels_Common/CreditWithdrawPanel/CreditWithdrawPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWithdrawConfirmPanel, null, "CreditPanels_Common/CreditWithdrawConfirmPanel/CreditWithdrawConfirmPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditPopRecordPanel, null, "CreditPanels_Common/CreditPopRecordPanel/CreditPopRecordPanel", true);
            // The commit panel's prefab sits in the withdraw-confirm folder, and the sign panel's
            // prefab below sits in the task panel folder.
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWithdrawCommitPanel, null, "CreditPanels_Common/CreditWithdrawConfirmPanel/CreditWithdrawCommitPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditTaskPanel, null, "CreditPanels_Common/CreditTaskPanel/CreditTaskPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditSignPanel, null, "CreditPanels_Common/CreditTaskPanel/CreditSignPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditPrivacyPanel, null, "CreditPanels_Common/CreditPrivacyPanel/CreditPrivacyPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditLogoutPanel, null, "CreditPanels_Common/CreditLogoutPanel/CreditLogoutPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditRankPanel, null, "CreditPanels_Common/CreditRankPanel/CreditRankPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.CreditWheelPanel, null, "CreditPanels_Common/CreditWheelPanel/CreditWheelPanel", true);
        }

        /// <summary>
        /// 从外部加载的资源，借用框架加载
        /// </summary>
        private void RegisterCreditsPanel_Extra()
        {
            // These three panels have prefabs under the CreditPanel_Extra path and are registered
            // last, with AB mode still on.
            UIDataTable.AddPanelData<CreditUI>(CreditUI.MyInfoPanel, null, "CreditPanel_Extra/CreditMyInfoPanel/MyInfoPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.GetPropertyPanel, null, "CreditPanel_Extra/CreditGetPropertyPanel/GetPropertyPanel", true);
            UIDataTable.AddPanelData<CreditUI>(CreditUI.GuidePropertyPanel, null, "CreditPanel_Extra/CreditGetPropertyPanel/GuidePropertyPanel", true);

        }
        /// <summary>
        /// Unity calls this on both focus gain and focus loss, so local data is saved at each
        /// switch.
        /// </summary>
        private void OnApplicationFocus(bool focusStatus)
        {
            DataClassHandler<CreditLocalData>.Save(false);
        }

        private void OnApplicationQuit()
        {
            DataClassHandler<CreditLocalData>.Save(false);
            // Removing the handlers matters because the WeShareMgr events are static and would
            // otherwise keep references to this object's handlers.
            WeShareMgr.OnLoginSuccess -= OnWechatLoginSuccess;
            WeShareMgr.OnLoginCancle -= OnWechatLoginCancel;
            WeShareMgr.OnLoginFailed -= OnWechatLoginFailed;
        }

        /// <summary>
        /// The temporary code is broadcast to listeners first; binding to the server account
        /// happens only if a user id is already stored locally.
        /// </summary>
        private void OnWechatLoginSuccess(string tmpCode)
        {
            Log.e(">>>>>> wechat login success");
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditUserWechatLogined, tmpCode);
            TSingleton<FloatMessage>.S.ShowMsg("微信登陆成功!");
            if (!string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                TSingleton<CreditServerMgr>.S.BindUserWechat(CreditHttpConfig.wxAppid, tmpCode);
            }
        }


        private void OnWechatLoginFailed(string info)
        {
            TSingleton<FloatMessage>.S.ShowMsg("微信登录失败，请重试");
        }

        private void OnWechatLoginCancel(string info)
        {
            TSingleton<FloatMessage>.S.ShowMsg("您已取消微信登录");
        }

        /// <summary>
        /// 注册本地通知
        /// </summary>
        /// <param name="hours"></param>
        public void RegisterNotificate(params int[] hours)
        {
            if (hours == null)
                return;
            // All scheduled notifications are cleared first, so each call replaces the previous
            // schedule; an empty array only clears them.
            TMonoSingleton<NotificationMgr>.S.CleanNotification();
            for (int i = 0; i < hours.Length; i++)
            {
                // One random notification is scheduled per entry; for example, hours 8 and 20
                // schedule two.
                SendRandomNotification(hours[i]);
            }
        }

        private void SendRandomNotification(int hour)
        {
            SydaTia.Game.TDCreditNotificator data;
            // Exceptions are logged and swallowed, so a failure for one hour does not stop the
            // remaining entries in RegisterNotificate.
            try
            {
                data = SydaTia.Game.TDCreditNotificatorTable.GetRandomData();
                // A null random entry schedules nothing for that hour.
                if (data != null)
                {
                    // The title and message are language keys resolved through the language table;
                    // the hour is passed on unchanged.
                    TMonoSingleton<NotificationMgr>.S.SendNotification(
                        SydaTia.Game.TDCreditLanguageTable.Get(data.title),
                        SydaTia.Game.TDCreditLanguageTable.Get(data.msg),
                        hour,
                        true, 1440);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

        }
    }
}
