using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// One row of the ranking list; a row past the data shows dashes.
    /// </summary>
    public class CreditRankItemBase : MonoBehaviour
    {
        [SerializeField] private Text m_TxtRank;
        [SerializeField] private Text m_TxtName;
        [SerializeField] private Text m_TxtValue;

        public void SetItem(CreditRankPanel panel, int index, CreditRankPanel.RankData data)
        {
            m_TxtRank.text = (index + 1).ToString();
            m_TxtName.text = data == null ? "-" : data.name;
            m_TxtValue.text = data == null ? "-" : data.value;
        }
    }
}
