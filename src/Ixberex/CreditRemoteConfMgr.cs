/*
 * Keeps the remote-config handlers and the request settings they share. Init sets the gzip header,
 * clears the handler list and creates each handler, binding it to the channel it reads from:
 * "all", "ios", or the channel reported by CustomExtensions.GetSDKChannel. Each handler is stored
 * both in a public field for direct access and in the handler list. GetRequestHelper_Get builds a
 * GET request for one key under one channel on the remote-config service, using the shared header
 * dictionary.
 */
using System;
using System.Collections.Generic;
using Proyecto26;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ixberex
{
    /// <summary>
    /// 远程配置管理
    /// </summary>
    public class CreditRemoteConfMgr : TSingleton<CreditRemoteConfMgr>
    {
        #region key  天 headers;

        /// <summary>
        /// The public handler fields are null until Init runs and are replaced by new instances on
        /// each Init.
        /// </summary>
        public CreditRCCommonParamHandler commonHandler;
        public CreditRCWithdrawHandler withdrawHandler;
        public CreditRCCtrUpHandler coinCtrHandler;
        public CreditRCCtrUpHandler fullCtrHandler;
        public CreditRCAdCDHandler fullAdHandler;
        public CreditRCInvitationHandler invitationHandler;
        public CreditRCCoinDampHandler coinDampingHandler;
        public CreditRCActivityHandler actHandler;
        public CreditRCRankingParamHandler rankingParamHandler;
        public CreditRCBonusHandler bonusHandler;
        public CreditRCBonusSpeedHandler bonusSpeedHandler;
        public CreditRCRewardConfigHandler rewardConfigHandler;
        public SydaTia.Game.CreditRCLevelScoreHandler cubeModeLevelScoreHandler;
        public SydaTia.Game.CreditRCWZOpenHandler wzOpenHandler;
        public SydaTia.Game.CreditInterAdCountHandler intercountHandler;
        public SydaTia.Game.CreditRedPackageCountHandler redpackageHandler;
        public SydaTia.Game.CreditDoubleAdCountHandler doubleadHandler;
        public SydaTia.Game.CreditRCPopRedHandler popRedHandler;
        public SydaTia.Game.CreditRCRainHandler rainHandler;
        public SydaTia.Game.CreditRCRainIntervalHandler rainIntervalHandler;
        public SydaTia.Game.CreditRCRowRateHandler rowCountHandler;
        public SydaTia.Game.CreditRCImgRateHandler imgHandler;
        #endregion

        #region remoteconfig
        /// <summary>
        /// 需求两个head
        /// Content-Encoding:gzip
        /// Content-Type:application/json（post需要）
        /// </summary>
        Dictionary<string,string> m_Headers = new Dictionary<string,string>();


        /// <summary>
        /// Filled only through RegisterHandler, in registration order.
        /// </summary>
        List<CreditRCHandler> m_LstHandlers = new List<CreditRCHandler>();
        /// <summary>
        /// Declared outside the region but assigned in Init like the other handler fields.
        /// </summary>
        public SydaTia.Game.CreditRCWheelHandler wheelHandler;

        public void Init()
        {
            // Adds the header on the first Init and overwrites it on later calls, so a repeated
            // Init never throws on a duplicate key.
            if (m_Headers.ContainsKey("Content-Encoding") == false)
            {
                m_Headers.Add("Content-Encoding", "gzip");
            }
            else
            {
                m_Headers["Content-Encoding"] = "gzip";
            }

            // A repeated Init registers a fresh set of handlers in place of the old ones.
            m_LstHandlers.Clear();
            // Handlers bound to this SDK channel id read settings under it, so their values can
            // differ between channels, while the "all" handlers share one set.
            var sdkChannelId = CustomExtensions.GetSDKChannel();
            const string allChannelId = "all";

            //广告的cd
            fullAdHandler = RegisterHandler(allChannelId, new CreditRCAdCDHandler("fullad_cd"));
            //分享的配置
            invitationHandler = RegisterHandler(allChannelId, new CreditRCInvitationHandler());
            //对抗函数处理
            coinDampingHandler = RegisterHandler(allChannelId, new CreditRCCoinDampHandler());
            //通用参数
            commonHandler = RegisterHandler(allChannelId, new CreditRCCommonParamHandler());
            // The row, image, rain and rain-interval handlers are shared across channels.
            rowCountHandler = RegisterHandler(allChannelId, new SydaTia.Game.CreditRCRowRateHandler());
            imgHandler = RegisterHandler(allChannelId, new SydaTia.Game.CreditRCImgRateHandler());
            rainHandler = RegisterHandler(allChannelId, new SydaTia.Game.CreditRCRainHandler());
            rainIntervalHandler = RegisterHandler(allChannelId, new SydaTia.Game.CreditRCRainIntervalHandler());
            //奖励机制
            bonusHandler = RegisterHandler(allChannelId, new CreditRCBonusHandler());

            rewardConfigHandler = RegisterHandler(allChannelId, new CreditRCRewardConfigHandler());
            //转盘
            wheelHandler = RegisterHandler(allChannelId, new SydaTia.Game.CreditRCWheelHandler());

            //关卡积分
            cubeModeLevelScoreHandler = RegisterHandler(allChannelId, new SydaTia.Game.CreditRCLevelScoreHandler());

            // This is the last handler read under "all"; the next four read under "ios".
            bonusSpeedHandler = RegisterHandler(allChannelId, new CreditRCBonusSpeedHandler());
            //这个函数暂时无效，ios的
            wzOpenHandler = RegisterHandler("ios", new SydaTia.Game.CreditRCWZOpenHandler());
            //ios，暂时无效，插屏计数
            intercountHandler = RegisterHandler("ios", new SydaTia.Game.CreditInterAdCountHandler());
            //ios，暂时无效，领取红包计数
            redpackageHandler = RegisterHandler("ios", new SydaTia.Game.CreditRedPackageCountHandler());
            //ios，暂时无效，领取红包后，看广告红包翻倍计数
            doubleadHandler = RegisterHandler("ios", new SydaTia.Game.CreditDoubleAdCountHandler());

            //以下平台生效
            rankingParamHandler = RegisterHandler(sdkChannelId, new CreditRCRankingParamHandler());
            // The withdraw settings, like the ranking, ctr, activity and red-packet handlers
            // around them, are bound to the SDK channel id.
            withdrawHandler = RegisterHandler(sdkChannelId, new CreditRCWithdrawHandler());
            //金币的ctr
            coinCtrHandler = RegisterHandler(sdkChannelId, new CreditRCCtrUpHandler("ctrup_frequency"));
            //全屏广告的ctr
            fullCtrHandler = RegisterHandler(sdkChannelId, new CreditRCCtrUpHandler("ctrup_frequency_full"));

            actHandler = RegisterHandler(sdkChannelId, new CreditRCActivityHandler());

            //红包大雨
            popRedHandler = RegisterHandler(sdkChannelId, new SydaTia.Game.CreditRCPopRedHandler());

        }

        /// <summary>
        /// 注册处理对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="channelId"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        T RegisterHandler<T>(string channelId,T handler) where T:CreditRCHandler
        {
            // The handler is listed before its Init runs, and the same instance is returned so
            // that the caller's field and the list share it.
            m_LstHandlers.Add(handler);
            handler.Init(channelId);
            return handler;
        }

        public RequestHelper GetRequestHelper_Get(string key,string channelId)
        {
            // For the key fullad_cd on channel all, the path becomes /v1/kv/<app
            // name>/all/fullad_cd and is appended to the remote-config base URL.
            var urlLink = string.Format("/v1/kv/{0}/{1}/{2}", CreditHttpConfig.remoteConfAppName, channelId,key);
            // Each call builds a new request with a 15-second timeout and up to 3 retries 5
            // seconds apart. The headers come from the dictionary set in Init, so the gzip header
            // is present only once Init has run.
            return (new RequestHelper
            {
                Uri = CreditHttpConfig.remoteConfUrl + urlLink,
                Method = "GET",
                Timeout = 15,
                Retries = 3,
                RetrySecondsDelay = 5,
                ContentType = "application/json",
                Headers = m_Headers
            });
        }
        #endregion


    }
}
