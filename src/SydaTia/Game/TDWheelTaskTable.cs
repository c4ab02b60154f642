/*
 * Loads the WheelTask table into a dictionary keyed by id and a list in file order, rebuilding
 * both on each Parse or Reload. GetData looks a task up by id, while count and dataList expose
 * what the last Parse kept in static state shared by every caller.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    public static class TDWheelTaskTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "WheelTask" );
        static Dictionary<int, TDWheelTask> m_DataCache = new Dictionary<int, TDWheelTask>();
        static List<TDWheelTask> m_DataList = new List<TDWheelTask>();
		/// <summary>
		/// Empty hook that Parse calls after every row, duplicates included.
		/// </summary>
		private static void CompleteRowAdd(TDWheelTask tdData)
		{
		}
        public static TDTableMetaData metaData
        {
            get 
            {
                return m_MetaData;
            }
        }

        public static void Parse( byte[] fileData )
        {
            // Both collections are cleared first so that a Reload replaces the rows instead of
            // adding to them.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int nNum = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex( TDWheelTask.GetFieldHeadIndex() );

            for( int i = 0; i < nNum; ++i )
            {
                TDWheelTask memberInstance = new TDWheelTask();
                memberInstance.ReadRow( dataR, fieldIndex );
                OnAddRow( memberInstance );
                memberInstance.Reset();
                CompleteRowAdd( memberInstance );
            }
            
            Log.i( string.Format("Parse Success TDWheelTask") );
        }

        /// <summary>
        /// A second row with an existing id is logged as an error and left out of both collections,
        /// so the first row is kept.
        /// </summary>
        static void OnAddRow( TDWheelTask memberInstance )
        {
            int key = memberInstance.id;

            if( m_DataCache.ContainsKey( key ) )
            {
                Log.e( string.Format("Invaild,  TDWheelTaskTable Id already exists {0}", key) ); 
                return;
            }

            m_DataCache.Add( key, memberInstance );
            m_DataList.Add( memberInstance );
        }

        public static void Reload( byte[] fileData )
        {
            Parse( fileData );
        }

        public static int count
        {
            get { return m_DataCache.Count; }
        }

        public static List<TDWheelTask> dataList
        {
            get { return m_DataList; }
        }

        /// <summary>
        /// Unknown ids log a warning and return null instead of throwing.
        /// </summary>
        public static TDWheelTask GetData( int key )
        {
            if(m_DataCache.ContainsKey( key ))
	            return m_DataCache[key];

            Log.w( string.Format("Can't find key {0} in TDWheelTask", key) );
            return null;
        }
    }
}
