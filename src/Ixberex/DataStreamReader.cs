using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    /// <summary>
    /// Reads a table file: UTF-8 text, tab-separated, the column names on the first line, then one
    /// row per line (empty lines skipped). A row is read cell by cell: MoreFieldOnRow gives the
    /// next column position, or -1 at the row's end and moves to the next row; the Read calls read
    /// the current cell, an empty cell giving 0 or "".
    /// </summary>
    public class DataStreamReader
    {
        private string[] m_Header;
        private List<string[]> m_Rows = new List<string[]>();
        private int m_Row;
        private int m_Column = -1;

        public DataStreamReader(byte[] fileData)
        {
            string[] lines = Encoding.UTF8.GetString(fileData).TrimStart('\uFEFF').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                if (m_Header == null)
                {
                    m_Header = line.Split('\t');
                }
                else
                {
                    m_Rows.Add(line.Split('\t'));
                }
            }
            if (m_Header == null)
            {
                m_Header = new string[0];
            }
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// For each column position, the field number its name has in fieldHeadIndex, or -1.
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> fieldHeadIndex)
        {
            int[] result = new int[m_Header.Length];
            for (int i = 0; i < m_Header.Length; i++)
            {
                int index;
                result[i] = fieldHeadIndex.TryGetValue(m_Header[i].Trim(), out index) ? index : -1;
            }
            return result;
        }

        public int MoreFieldOnRow()
        {
            m_Column++;
            if (m_Column >= m_Header.Length)
            {
                m_Row++;
                m_Column = -1;
                return -1;
            }
            return m_Column;
        }

        public string ReadString()
        {
            string[] row = m_Row < m_Rows.Count ? m_Rows[m_Row] : null;
            return row != null && m_Column >= 0 && m_Column < row.Length ? row[m_Column].Trim() : "";
        }

        public int ReadInt()
        {
            string cell = ReadString();
            return cell.Length == 0 ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
        }

        public float ReadFloat()
        {
            string cell = ReadString();
            return cell.Length == 0 ? 0f : float.Parse(cell, CultureInfo.InvariantCulture);
        }
    }
}
