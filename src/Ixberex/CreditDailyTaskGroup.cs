/*
 * Builds the daily tab from TDCreditTaskTable: each row is a shown copy of the hidden template,
 * marked claimable when its server id is not in lstTaskGot and CreditTaskMgr reports the task
 * done. ClearItems destroys the copies; calling InitItems again without it adds a second set.
 */
using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The daily tab: one row per creditTask row, cloned from the template m_ItemBase.
    /// </summary>
    public class CreditDailyTaskGroup : MonoBehaviour
    {
        [SerializeField] private CreditTaskItemBase m_ItemBase;
        private List<CreditTaskItemBase> m_LstItems = new List<CreditTaskItemBase>();

        public void InitItems(AbstractPanel panel)
        {
            // The template stays hidden, so only the copies made from it are shown.
            m_ItemBase.gameObject.SetActive(false);
            var data = DataClassHandler<CreditLocalData>.data;
            for (int i = 0; i < TDCreditTaskTable.count; i++)
            {
                var conf = TDCreditTaskTable.dataList[i];
                var item = Instantiate(m_ItemBase.gameObject, m_ItemBase.transform.parent).GetComponent<CreditTaskItemBase>();
                item.gameObject.SetActive(true);
                item.SetItem(conf.serverId, conf.title, conf.des, conf.ptNum,
                    !data.lstTaskGot.Contains(conf.serverId) && TSingleton<CreditTaskMgr>.S.IsTaskDone(conf.handler, conf.questGoal, true));
                m_LstItems.Add(item);
            }
        }

        public void ClearItems()
        {
            m_LstItems.ForEach(p => Destroy(p.gameObject));
            m_LstItems.Clear();
        }
    }
}
