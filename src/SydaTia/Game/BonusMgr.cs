using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Red packet values and spawn rules. The Reward row in force is the "day" that the player's
    /// balance has reached (TDRewardTable.GetIdByBonusValue); its DailyRewardMax caps what the
    /// packets pay in a day. The very first packet pays 8.8 once.
    /// </summary>
    public class BonusMgr : TSingleton<BonusMgr>
    {
        public const float FIRST_BONUS_VALUE = 8.8f;
        private const int REDPACK_POWER_COUNT = 10;
        private const string BONUS_ITEM_PATH = "Game/BonusItem";

        /// <summary>
        /// Clears of two or more tiles between two chances of a bonus tile.
        /// </summary>
        public int classicModeBonusInterval = 3;

        public int GetDayId()
        {
            return TDRewardTable.GetIdByBonusValue(float.Parse(DataClassHandler<CreditLocalData>.data.strPt) / 100f);
        }

        /// <summary>
        /// Clears needed to fill the power meter.
        /// </summary>
        public int GetRedpackPowerCount()
        {
            return REDPACK_POWER_COUNT;
        }

        public bool ShouldSpawnRandomRedpack()
        {
            var row = GetRewardRow();
            return !IsDailyLimitReached(row) && Random.value < row.randomRedpackProbability;
        }

        /// <summary>
        /// A level packet comes every LevelRedpackInterval passed levels while today's limit lasts.
        /// </summary>
        public bool ShouldSpawnLevelRedpack()
        {
            var row = GetRewardRow();
            int interval = Mathf.Max(1, row.levelRedpackInterval);
            return !IsDailyLimitReached(row) && TSingleton<GameDataMgr>.S.GetPlayerInfoData().allLevelPassCount % interval == 0;
        }

        public float GetLevelCompleteBonusValue()
        {
            return GetBonusValue();
        }

        public float GetPowerBonusValue()
        {
            return GetBonusValue();
        }

        public float GetRandomBonusValue()
        {
            return GetBonusValue();
        }

        /// <summary>
        /// Puts a bonus on the tile, in front of it so that a tap hits the bonus first.
        /// </summary>
        public void SpawnBonusItem(Transform tile, Vector3 pos)
        {
            var go = Object.Instantiate(Resources.Load<GameObject>(BONUS_ITEM_PATH));
            go.transform.SetParent(tile);
            go.transform.position = pos + Vector3.back;
        }

        /// <summary>
        /// A value between the row's single min and max, cut to what is left of today's limit
        /// (at least 0.01) and counted into today's total.
        /// </summary>
        private float GetBonusValue()
        {
            var playerInfo = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
            if (playerInfo.isFirstBonus)
            {
                playerInfo.SetFirstBonus(false);
                return FIRST_BONUS_VALUE;
            }
            var row = GetRewardRow();
            float value = Random.Range(row.singleRewardMin, row.singleRewardMax);
            value = Mathf.Min(value, Mathf.Max(0.01f, row.dailyRewardMax - playerInfo.GetDailyBonusValue()));
            playerInfo.AddDailyBonusValue(value);
            return value;
        }

        private bool IsDailyLimitReached(TDReward row)
        {
            return TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetDailyBonusValue() >= row.dailyRewardMax;
        }

        /// <summary>
        /// GetDayId is a list position, so the row is taken from the list.
        /// </summary>
        private TDReward GetRewardRow()
        {
            var rows = TDRewardTable.dataList;
            return rows[Mathf.Clamp(GetDayId(), 1, rows.Count) - 1];
        }
    }
}
