using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// Jackpot draw progress, saved through DataClassHandler&lt;CreditJackpotData&gt;.
    /// </summary>
    public class CreditJackpotData
    {
        public int m_CurrentDrawnCount;
        public List<CreditDrawItemRecorder> lstDrawItems = new List<CreditDrawItemRecorder>();
        private Dictionary<int, CreditDrawItemRecorder> m_DictDrawItems;

        /// <summary>
        /// Records of the prizes with a cap or a forced draw, by prize id; caps and draws come from the table.
        /// </summary>
        public Dictionary<int, CreditDrawItemRecorder> GetDrawItemData()
        {
            if (m_DictDrawItems == null)
            {
                m_DictDrawItems = new Dictionary<int, CreditDrawItemRecorder>();
                for (int i = 0; i < TDCreditJackpotItemTable.count; i++)
                {
                    var conf = TDCreditJackpotItemTable.dataList[i];
                    if (conf.maxCount <= 0 && conf.shotTime <= 0)
                    {
                        continue;
                    }
                    var rec = lstDrawItems.Find(p => p.id == conf.id);
                    if (rec == null)
                    {
                        rec = new CreditDrawItemRecorder();
                        rec.id = conf.id;
                        lstDrawItems.Add(rec);
                    }
                    rec.maxCount = conf.maxCount;
                    rec.shotTime = conf.shotTime;
                    m_DictDrawItems.Add(conf.id, rec);
                }
            }
            return m_DictDrawItems;
        }
    }
}
