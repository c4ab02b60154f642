/*
 * Loads the Wheel table into a dictionary by id and a list, skipping any row whose id repeats, and
 * serves the count, the list and lookups by id. WheelMgr sums the weights over dataList and
 * returns a list position. So the row order in the file sets the slice order, and each skipped
 * duplicate shifts every later slice down by one.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    /// <summary>
    /// The wheel slices keyed by id, plus a list in file order: list index i is slice i.
    /// </summary>
    public static class TDWheelTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "Wheel" );
        static Dictionary<int, TDWheel> m_DataCache = new Dictionary<int, TDWheel>();
        static List<TDWheel> m_DataList = new List<TDWheel>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse( byte[] fileData )
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int nNum = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex( TDWheel.GetFieldHeadIndex() );

            for( int i = 0; i < nNum; ++i )
            {
                TDWheel memberInstance = new TDWheel();
                memberInstance.ReadRow( dataR, fieldIndex );
                OnAddRow( memberInstance );
                memberInstance.Reset();
            }

            Log.i( "Parse Success TDWheel" );
        }

        static void OnAddRow( TDWheel memberInstance )
        {
            int key = memberInstance.id;

            if( m_DataCache.ContainsKey( key ) )
            {
                Log.e( string.Format("Invaild,  TDWheelTable Id already exists {0}", key) );
                return;
            }

            m_DataCache.Add( key, memberInstance );
            m_DataList.Add( memberInstance );
        }

        public static int count
        {
            get { return m_DataCache.Count; }
        }

        /// <summary>
        /// The live list is returned, not a copy; a Parse run while a caller holds it empties that
        /// same list.
        /// </summary>
        public static List<TDWheel> dataList
        {
            get { return m_DataList; }
        }

        /// <summary>
        /// The key is a row id, not the list position WheelMgr returns; the two agree only if ids
        /// are numbered from 0 in file order.
        /// </summary>
        public static TDWheel GetData( int key )
        {
            if( m_DataCache.ContainsKey( key ) )
                return m_DataCache[key];

            Log.w( string.Format("Can't find key {0} in TDWheel", key) );
            return null;
        }
    }
}
