/*
 * Keeps the const table as a string-to-string map. metaData pairs Parse with the table name
 * "const", so a loader given it feeds the file's bytes to Parse. Parse maps header columns to
 * field numbers, then walks each row cell by cell. QueryString looks a value up by a ConstType's
 * name.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// The framework's constants: the "const" table's Key/Value rows.
    /// </summary>
    public static class TDConstTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "const");
        private static Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // A new parse replaces every earlier value.
            m_Values.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            Dictionary<string, int> head = new Dictionary<string, int>();
            // These field numbers match the switch cases below. Any other column gets -1 and falls
            // through the switch untouched.
            head.Add("Key", 0);
            head.Add("Value", 1);
            int[] fieldIndex = dataR.GetFieldIndex(head);
            int iNumRows = dataR.GetRowCount();
            for (int i = 0; i < iNumRows; ++i)
            {
                string key = "";
                string value = "";
                // After returning -1, MoreFieldOnRow moves to the next row, so each pass of the
                // for loop consumes exactly one row.
                int index = dataR.MoreFieldOnRow();
                while (index != -1)
                {
                    switch (fieldIndex[index])
                    {
                        case 0: key = dataR.ReadString(); break;
                        case 1: value = dataR.ReadString(); break;
                    }
                    index = dataR.MoreFieldOnRow();
                }
                // For duplicate keys, the last row wins, and a row without a Key cell is stored
                // under "".
                m_Values[key] = value;
            }
        }

        /// <summary>
        /// The value of that key, or "" when the table lacks it.
        /// </summary>
        public static string QueryString(ConstType type)
        {
            string value;
            // The lookup uses the enum member's name, case-sensitively; a member Foo reads the row
            // whose Key is "Foo".
            return m_Values.TryGetValue(type.ToString(), out value) ? value : "";
        }
    }
}
