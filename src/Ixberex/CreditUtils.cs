using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Mission ids and reward amounts staged by the coin damping level.
    /// </summary>
    public static class CreditUtils
    {
        /// <summary>
        /// The damping level, clamped to the stages CreditDefine defines (0..3).
        /// </summary>
        private static int GetStage()
        {
            return Mathf.Clamp(TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler.coinDampingLvl, 0,
                CreditDefine.CREDIT_COINRANDOM_DAMPINGS.Length - 1);
        }

        /// <summary>
        /// "daily_share" stays as it is at stage 0 and becomes "daily_share_2" at stage 2.
        /// </summary>
        public static string GetStagedMissionId(string missionId)
        {
            int stage = GetStage();
            return stage == 0 ? missionId : missionId + "_" + stage;
        }

        /// <summary>
        /// The amount scaled by the stage's ratio, at least 1: 30 gives 30, 15, 7 or 3.
        /// </summary>
        public static int GetStagedRewardAmount(int amount)
        {
            return Mathf.Max(1, (int) (amount * CreditDefine.CREDIT_COINRANDOM_DAMPINGS[GetStage()]));
        }
    }
}
