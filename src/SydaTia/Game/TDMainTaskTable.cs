/*
 * Loads the MainTask table into a dictionary by id and looks rows up by id. Parse clears the
 * dictionary, builds the slot map from TDMainTask's header names and reads each row into a new
 * TDMainTask. Only the first row for an id is kept. GetData returns that row, or null for an id
 * not in the table.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    /// <summary>
    /// The main task rows keyed by id. MainTaskMgr names this class to TaskItem, which calls GetData.
    /// </summary>
    public static class TDMainTaskTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "MainTask" );
        static Dictionary<int, TDMainTask> m_DataCache = new Dictionary<int, TDMainTask>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse( byte[] fileData )
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int nNum = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex( TDMainTask.GetFieldHeadIndex() );

            for( int i = 0; i < nNum; ++i )
            {
                TDMainTask memberInstance = new TDMainTask();
                memberInstance.ReadRow( dataR, fieldIndex );
                if( m_DataCache.ContainsKey( memberInstance.id ) )
                {
                    Log.e( string.Format("Invaild,  TDMainTaskTable Id already exists {0}", memberInstance.id) );
                    continue;
                }
                m_DataCache.Add( memberInstance.id, memberInstance );
            }

            Log.i( "Parse Success TDMainTask" );
        }

        /// <summary>
        /// Must stay public, static and named GetData with one int parameter: TaskItem finds it by
        /// name through reflection and invokes it with a null target.
        /// </summary>
        public static TDMainTask GetData( int key )
        {
            if( m_DataCache.ContainsKey( key ) )
                return m_DataCache[key];

            Log.w( string.Format("Can't find key {0} in TDMainTask", key) );
            return null;
        }
    }
}
