/*
 * Picks a jackpot prize id by a weighted random draw over the jackpot item table. It uses the
 * saved per-item draw state to skip items that are used up, and to return an item at once when its
 * scheduled draw count has come. When no valid id results, it falls back to the first coin item in
 * the table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// credit jackpot抽奖管理类
    /// </summary>
    public class CreditJackpotMgr : TSingleton<CreditJackpotMgr>
    {
        /// <summary>
        /// 当前数据
        /// </summary>
        private SydaTia.Game.CreditJackpotData m_saveData;

        /// <summary>
        /// 获取随机抽中的奖品id
        /// </summary>
        /// <returns></returns>
        public int GetRandomDrawId()
        {
            int id = -1;

            // The save data is fetched on the first call and then reused.
            if (m_saveData == null)
            {
                m_saveData = DataClassHandler<SydaTia.Game.CreditJackpotData>.data;
            }
            int totalWeigh = 0;
            List<int> weighList = new List<int>();
            List<int> poolIds = new List<int>();
            for (int i = 0; i < SydaTia.Game.TDCreditJackpotItemTable.count; i++)
            {
                SydaTia.Game.TDCreditJackpotItem config = SydaTia.Game.TDCreditJackpotItemTable.dataList[i];
                if (m_saveData.GetDrawItemData().ContainsKey(config.id))
                {
                    var eachDrawItemData = m_saveData.GetDrawItemData()[config.id];
                    if (eachDrawItemData.CheckIsMax())
                    {
                        continue;
                    }

                    // A scheduled hit takes priority over the weighted draw and returns at once,
                    // before later rows are checked.
                    if (eachDrawItemData.CheckIsShotTime(m_saveData.m_CurrentDrawnCount))
                    {
                        return eachDrawItemData.id;
                    }
                }

                // Weights are stored as running totals; for example, weights 10, 30 and 60 give
                // 10, 40 and 100.
                totalWeigh += config.weight;
                weighList.Add(totalWeigh);
                poolIds.Add(config.id);
            }

            var value = weighList.Count > 0 ? RandomHelper.Range(0, weighList[weighList.Count - 1]) : 0;
            for (int i = 0; i < weighList.Count; i++)
            {
                // The first running total above the rolled value wins: with totals 10, 40 and 100,
                // a roll of 25 picks the second item.
                if (value < weighList[i])
                {
                    id = poolIds[i];
                    break;
                }
            }

            // If every item is skipped, the pool is empty, the roll is 0, no id is chosen and this
            // fallback runs; it still leaves -1 when the table has no coin row.
            if (id < 0 || !SydaTia.Game.TDCreditJackpotItemTable.IsContainsKey(id))
            {
                // 对应的id在这个表中的奖品不可用，则回到默认的金币
                Log.e("error，没有找到奖励id，这边处理为返回某项金币奖励对应的id");
                for (int i = 0; i < SydaTia.Game.TDCreditJackpotItemTable.count; i++)
                {
                    if (SydaTia.Game.TDCreditJackpotItemTable.dataList[i].type == PropertyType.Coin.ToString())
                    {
                        id = SydaTia.Game.TDCreditJackpotItemTable.dataList[i].id;
                        break;
                    }
                }
            }

            return id;
        }
    }
}
