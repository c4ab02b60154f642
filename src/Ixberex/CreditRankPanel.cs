/*
 * Builds a coin ranking. On open, the panel requests the user ranking from the server, merges in
 * any entries from the remote config ranking handler, sorts the combined list by value in
 * descending order, and hands it to a list view through a cell renderer. It also finds the local
 * user's 1-based position by id and shows it in the self text.
 */
using System.Collections.Generic;
using Proyecto26;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditRankPanel : AbstractPanel
    {
        /// <summary>
        /// Cleared on each open and filled in the server callback, so the cell renderer only sees
        /// data after the reply arrives.
        /// </summary>
        private List<RankData> m_LstRankDatas;

        /// <summary>
        /// A single ranking row; value is a string so server coin counts and config entries can
        /// share one list.
        /// </summary>
        public class RankData
        {
            public string id;
            public string name;
            public string value;

            public RankData(string name, string value, string id = "")
            {
                this.id = id;
                this.name = name;
                this.value = value;
            }
        }
        [SerializeField] Text m_TxtTitle;
        [SerializeField] Text m_TxtSelf;
        [SerializeField] Button m_BtnClose;
        [SerializeField] ScrollRect m_Scroll;
        [SerializeField] USimpleListView m_LstView;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_LstRankDatas = new List<RankData>();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel((int) EngineUI.MaskPanel);
            m_LstView.SetCellRenderer(OnCellRenderer);
            // Clearing here keeps rows from a previous open from being counted twice.
            m_LstRankDatas.Clear();
            TSingleton<CreditServerMgr>.S.RequestUserRanking(CreditDefine.RANKING_DEFAULT_COUNT, (reply) =>
            {
                // A null or empty reply leaves only the config entries, if any.
                if (reply.data != null && reply.data.Count > 0)
                {
                    for (int i = 0; i < reply.data.Count; i++)
                    {
                        m_LstRankDatas.Add(new RankData(reply.data[i].name, reply.data[i].coin.ToString(), reply.data[i].id));
                    }
                }

                // Config entries are appended after the server rows and mixed in by the sort that
                // follows.
                if (TSingleton<CreditRemoteConfMgr>.S.rankingParamHandler != null &&
                    TSingleton<CreditRemoteConfMgr>.S.rankingParamHandler.GetRankDatas() != null)
                {
                    m_LstRankDatas.AddRange(TSingleton<CreditRemoteConfMgr>.S.rankingParamHandler.GetRankDatas());
                }

                // Sorts in descending order. When both values parse as double they compare
                // numerically; for example, "900" goes above "1200" as text but below it as
                // numbers.
                m_LstRankDatas.Sort((a, b) =>
                {
                    double valueA, valueB;
                    if (double.TryParse(a.value, out valueA) && double.TryParse(b.value, out valueB))
                    {
                        return valueB.CompareTo(valueA);
                    }
                    // Falls back to a descending culture-based string comparison when either value
                    // is not numeric.
                    return b.value.CompareTo(a.value);
                });
                // The row count is always RANKING_DEFAULT_COUNT, whatever the list holds; rows
                // past the list's end are rendered with null data.
                m_LstView.SetDataCount(CreditDefine.RANKING_DEFAULT_COUNT);
                int selfRank = FindSelfRank();
                m_TxtSelf.text = string.Format("我的排名:{0}", selfRank < 0 ? "未上榜" : selfRank.ToString());
            }, false, "coin");
        }

        /// <summary>
        /// Returns the 1-based position of the first entry whose id matches the local user id, or
        /// -1 when the id is empty or not found. Example: a match at index 2 gives rank 3.
        /// </summary>
        private int FindSelfRank()
        {
            for (int i = 0; i < m_LstRankDatas.Count; i++)
            {
                if (!string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId) &&
                    m_LstRankDatas[i].id == DataClassHandler<CreditLocalData>.data.userId)
                {
                    return i + 1;
                }
            }

            return -1;
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }

        private void OnCellRenderer(Transform trsRoot, int index)
        {
            var itemChild = trsRoot.GetComponent<CreditRankItemBase>();
            if (itemChild == null)
            {
                return;
            }

            // Passes null for indexes beyond the list so the item can draw an empty row.
            itemChild.SetItem(this, index, index < m_LstRankDatas.Count ? m_LstRankDatas[index] : null);
        }
    }
}
