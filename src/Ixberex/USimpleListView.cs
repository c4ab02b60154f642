/*
 * Cells come from a pool that only grows and is never destroyed. Lowering the count hides the
 * extra cells, and a larger count later shows them again. The renderer set beforehand fills the
 * visible cells in index order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A list of cells copied from m_CellTemplate; SetDataCount shows that many cells and has the
    /// renderer fill each with its index.
    /// </summary>
    public class USimpleListView : MonoBehaviour
    {
        [SerializeField] private GameObject m_CellTemplate;
        private List<GameObject> m_Cells = new List<GameObject>();
        private Action<Transform, int> m_CellRenderer;

        public void SetCellRenderer(Action<Transform, int> renderer)
        {
            m_CellRenderer = renderer;
        }

        public void SetDataCount(int count)
        {
            // Keeps the template hidden so it never appears as a cell.
            m_CellTemplate.SetActive(false);
            while (m_Cells.Count < count)
            {
                GameObject cell = Instantiate(m_CellTemplate, m_CellTemplate.transform.parent);
                // Named by pool position: Cell_0, Cell_1 and so on.
                cell.name = "Cell_" + m_Cells.Count;
                m_Cells.Add(cell);
            }
            for (int i = 0; i < m_Cells.Count; i++)
            {
                m_Cells[i].SetActive(i < count);
                if (i < count && m_CellRenderer != null)
                {
                    m_CellRenderer(m_Cells[i].transform, i);
                }
            }
        }
    }
}
