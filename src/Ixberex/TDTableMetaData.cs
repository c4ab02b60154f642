using System;

namespace Ixberex
{
    /// <summary>
    /// A table's name (its file Resources/Table/&lt;name&gt;.txt) and the parser of its bytes.
    /// </summary>
    public class TDTableMetaData
    {
        private Action<byte[]> m_Parse;
        private string m_TableName;

        public TDTableMetaData(Action<byte[]> parse, string tableName)
        {
            m_Parse = parse;
            m_TableName = tableName;
        }

        public string tableName
        {
            get { return m_TableName; }
        }

        public void Parse(byte[] fileData)
        {
            m_Parse(fileData);
        }
    }
}
