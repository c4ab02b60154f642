using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Proyecto26;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Client of the game's server (CreditHttpConfig.baseUrl): the guest account and its points,
    /// missions, withdrawals, the ranking and invite codes. Answers update CreditLocalData and are announced
    /// with CreditEventIDs. Every request names the user by its id.
    /// </summary>
    public class CreditServerMgr : TSingleton<CreditServerMgr>
    {
        /// <summary>
        /// Every answer: code 0 and the user's points (coin, hundredths) on success, else msg.
        /// </summary>
        [Serializable]
        public class Reply
        {
            public int code;
            public string msg;
            public long coin;
            /// <summary>
            /// Points a mission added or a withdrawal took.
            /// </summary>
            public long amount;
        }

        [Serializable]
        public class UserReply : Reply
        {
            public string userId;
            public string nickname;
            public string wxNickname;
            public string headImgUrl;
            public string wechatId;
            public string inviteCode;
        }

        [Serializable]
        public class WithdrawReply : Reply
        {
            public List<CreditWithdrawInfo> options;
        }

        [Serializable]
        public class RankRow
        {
            public string id;
            public string name;
            public long coin;
        }

        [Serializable]
        public class RankReply : Reply
        {
            public List<RankRow> data;
            /// <summary>
            /// 1-based, when asked for; 0 when not.
            /// </summary>
            public int selfRank;
        }

        private string m_BaseUrl;
        private List<CreditWithdrawInfo> m_WithdrawInfos = new List<CreditWithdrawInfo>();

        /// <summary>
        /// The server's withdraw options in its order; empty until GetWithdrawInfos is answered.
        /// </summary>
        public List<CreditWithdrawInfo> withdrawInfos
        {
            get { return m_WithdrawInfos; }
        }

        private static CreditLocalData data
        {
            get { return DataClassHandler<CreditLocalData>.data; }
        }

        public void Init()
        {
            m_BaseUrl = CreditHttpConfig.baseUrl;
        }

        /// <summary>
        /// Registers a guest when this device has no user id yet, then fetches the user's info.
        /// </summary>
        public void InitUserInfo(string wechatId)
        {
            if (!string.IsNullOrEmpty(data.userId))
            {
                FetchUserInfo();
                return;
            }
            Post<UserReply>(CreditHttpApiPath.REGISTER_GUEST, new JsonObject { ["wechatId"] = wechatId }, 2, reply =>
            {
                data.userId = reply.userId;
                DataClassHandler<CreditLocalData>.Save(false);
                FetchUserInfo();
            }, null);
        }

        private void FetchUserInfo()
        {
            Post<UserReply>(CreditHttpApiPath.GET_USER_INFO, new JsonObject(), 2, ApplyUser, null);
        }

        private void ApplyUser(UserReply reply)
        {
            data.nickname = reply.nickname;
            data.wxnickname = reply.wxNickname;
            data.headImgurl = reply.headImgUrl;
            data.wechatId = reply.wechatId;
            data.inviteCode = reply.inviteCode;
            UpdatePt(reply.coin);
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditUserInfoFetched);
        }

        private void UpdatePt(long coin)
        {
            data.strPt = coin.ToString();
            DataClassHandler<CreditLocalData>.Save(false);
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditPtUpdate);
        }

        /// <summary>
        /// The user's mission records; the answer refreshes the points.
        /// </summary>
        public void GetMissionInfo()
        {
            Post<Reply>(CreditHttpApiPath.GET_MISSION_INFO, new JsonObject(), 2, reply => UpdatePt(reply.coin), null);
        }

        public void GetWithdrawInfos()
        {
            Post<WithdrawReply>(CreditHttpApiPath.GET_WITHDRAW_INFO, new JsonObject(), 2, reply =>
            {
                m_WithdrawInfos.Clear();
                if (reply.options != null)
                {
                    m_WithdrawInfos.AddRange(reply.options);
                }
            }, null);
        }

        /// <summary>
        /// Adds (amount + extraAmount) * multiple hundredths to the user's points; 0 lets the server
        /// pay the mission's own reward. showMsg shows what was added.
        /// </summary>
        public void MissionSubmit(string missionId, int amount, int extraAmount, int multiple, bool showMsg = false)
        {
            var body = new JsonObject { ["missionId"] = missionId, ["amount"] = (amount + extraAmount) * multiple };
            Post<Reply>(CreditHttpApiPath.MISSION_SUBMIT, body, 0, reply =>
            {
                UpdatePt(reply.coin);
                if (missionId.StartsWith(CreditDefine.MISSION_SIGN))
                {
                    data.signData.DoSign();
                    TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditDoSign);
                }
                if (showMsg)
                {
                    TSingleton<FloatMessage>.S.ShowMsg(string.Format("获得{0:0.00}元", reply.amount / 100f));
                }
            }, ShowError);
        }

        public void BindUserWechat(string appid, string code)
        {
            Post<UserReply>(CreditHttpApiPath.BIND_SNS, new JsonObject { ["appid"] = appid, ["code"] = code }, 0, ApplyUser, ShowError);
        }

        /// <summary>
        /// Binds a friend's invite code to the user: the answer's message is shown, and on success the points it paid.
        /// </summary>
        public void BindInviteCode(string inviteCode)
        {
            Post<Reply>(CreditHttpApiPath.BIND_INVITE, new JsonObject { ["inviteCode"] = inviteCode }, 0, reply =>
            {
                UpdatePt(reply.coin);
                TSingleton<FloatMessage>.S.ShowMsg(reply.msg);
            }, ShowError);
        }

        /// <summary>
        /// The callback gets the top count users by rankBy ("coin"), also on failure (then with no rows).
        /// </summary>
        public void RequestUserRanking(int count, Action<RankReply> callback, bool withSelf, string rankBy)
        {
            var body = new JsonObject { ["count"] = count, ["withSelf"] = withSelf, ["rankBy"] = rankBy };
            Post<RankReply>(CreditHttpApiPath.USER_RANKING, body, 2, callback, reply =>
            {
                ShowError(reply);
                callback(reply);
            });
        }

        /// <summary>
        /// Withdraws the option missionId to the bound WeChat account: OnCreditWithdrawProgressed on
        /// success, else OnCreditWithdrawError with the reason.
        /// </summary>
        public void WithdrawRequest_WXPay(string missionId, string appName, string desc)
        {
            var body = new JsonObject { ["missionId"] = missionId, ["appName"] = appName, ["desc"] = desc };
            Post<Reply>(CreditHttpApiPath.REQUEST_WX_WITHDRAW, body, 0, reply =>
            {
                UpdatePt(reply.coin);
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWithdrawProgressed);
            }, reply => TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditWithdrawError, reply.msg));
        }

        /// <summary>
        /// Posts body (with the user id) as JSON. A failure is logged and handed to onFail (if any):
        /// the server's refusal, or code -1 with a message when there is no answer.
        /// </summary>
        private void Post<T>(string path, JsonObject body, int retries, Action<T> onDone, Action<T> onFail) where T : Reply, new()
        {
            body["userId"] = data.userId;
            var request = new RequestHelper
            {
                Uri = m_BaseUrl + path,
                BodyString = body.ToJsonString(),
                ContentType = "application/json",
                Timeout = 8,
                Retries = retries,
                RetrySecondsDelay = 1,
            };
            RestClient.Post(request, (error, response) =>
            {
                T reply = error == null ? JsonUtility.FromJson<T>(response.Text) : new T
                {
                    code = -1,
                    msg = error.IsHttpError ? CreditDefine.CODE_ERR_SERVER : CreditDefine.CODE_MISSION_REQUEST_TIMEOUT,
                };
                if (reply.code == 0)
                {
                    onDone(reply);
                    return;
                }
                Log.w(string.Format("{0} failed: {1} {2}", path, reply.msg, error != null ? error.Message : ""));
                if (onFail != null)
                {
                    onFail(reply);
                }
            });
        }

        private void ShowError(Reply reply)
        {
            TSingleton<FloatMessage>.S.ShowMsg(reply.msg);
        }
    }
}
