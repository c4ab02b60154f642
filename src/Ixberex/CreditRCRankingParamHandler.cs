using System.Collections.Generic;
using System.Text.Json;

namespace Ixberex
{
    /// <summary>
    /// Extra ranking rows (key "ranking_param", per SDK channel: [{"name":..,"value":..}, ...]),
    /// shown among the server's users; null until they arrive.
    /// </summary>
    public class CreditRCRankingParamHandler : CreditRCHandler
    {
        private List<CreditRankPanel.RankData> m_RankDatas;

        public CreditRCRankingParamHandler() : base("ranking_param")
        {
        }

        public List<CreditRankPanel.RankData> GetRankDatas()
        {
            return m_RankDatas;
        }

        protected override void OnValue(string text)
        {
            var rows = new List<CreditRankPanel.RankData>();
            using (var doc = JsonDocument.Parse(text))
            {
                foreach (var row in doc.RootElement.EnumerateArray())
                {
                    rows.Add(new CreditRankPanel.RankData(row.GetProperty("name").GetString(), row.GetProperty("value").ToString()));
                }
            }
            m_RankDatas = rows;
        }
    }
}
