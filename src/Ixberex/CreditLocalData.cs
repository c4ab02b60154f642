using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// The credit account kept on this device, saved through DataClassHandler&lt;CreditLocalData&gt;.
    /// </summary>
    public class CreditLocalData
    {
        /// <summary>
        /// Balance in hundredths, as a numeric string.
        /// </summary>
        public string strPt = "0";
        public string userId;
        public string wechatId;
        public string nickname;
        public string wxnickname;
        public string headImgurl;
        public string inviteCode;
        public CreditSignData signData = new CreditSignData();
        public CreditDrawData drawData = new CreditDrawData();
        /// <summary>
        /// Server ids of the claimed tasks; the daily ones are dropped on a new day.
        /// </summary>
        public List<string> lstTaskGot = new List<string>();

        public static CreditLocalData data
        {
            get { return DataClassHandler<CreditLocalData>.data; }
        }

        public void ResetDailyParams()
        {
            drawData.dailyCount = 0;
            drawData.dailyDrawTimes = 0;
            drawData.lstRecords.Clear();
            lstTaskGot.RemoveAll(p => p.Contains(CreditDefine.MISSION_TYPE_DAILY));
        }

        public void DoShareBonus()
        {
            TSingleton<CreditServerMgr>.S.MissionSubmit(CreditDefine.MISSION_DAILY_SHARE, 0, 0, 1);
        }

        public void AddPtCount(BigInteger count)
        {
            strPt = (BigInteger.Parse(strPt) + count).ToString();
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditPtUpdate);
        }
    }
}
