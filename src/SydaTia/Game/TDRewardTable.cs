/*
 * Loads the Reward table into a cache keyed by day and a list in file order, through Parse or
 * Reload, and answers lookups by day with GetData. GetIdByBonusValue walks the rows in list order,
 * adding up dailyRewardMax to find which row a running bonus value falls into.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    public static class TDRewardTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "Reward" );
        static Dictionary<int, TDReward> m_DataCache = new Dictionary<int, TDReward>();
        static List<TDReward> m_DataList = new List<TDReward>();
		/// <summary>
		/// Empty per-row hook; Parse calls it for every row it reads, including rows dropped for a
		/// repeated day.
		/// </summary>
		private static void CompleteRowAdd(TDReward tdData)
		{
		}
		
		/// <summary>
		/// Returns the 1-based position of the first row whose running dailyRewardMax total reaches
		/// value. With limits 5, 3, 2: value 4 gives 1, value 7 gives 2 (5+3=8), and value 9 gives
		/// 3. Value 11 passes every row and gets the fixed 10, as does any value on an empty table.
		/// </summary>
		public static int GetIdByBonusValue(float value)
		{
			float totalBonus=0;
			for(int i=0;i<m_DataList.Count;i++)
			{
				totalBonus+=m_DataList[i].dailyRewardMax;
				if(value<=totalBonus)
					return i+1;
			}
			return 10;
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
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int nNum = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex( TDReward.GetFieldHeadIndex() );

            for( int i = 0; i < nNum; ++i )
            {
                TDReward memberInstance = new TDReward();
                memberInstance.ReadRow( dataR, fieldIndex );
                OnAddRow( memberInstance );
                memberInstance.Reset();
                CompleteRowAdd( memberInstance );
            }
            
            Log.i( string.Format("Parse Success TDReward") );
        }

        /// <summary>
        /// Keys on day, not on an id column. A repeated day is logged and the later row is left out
        /// of both collections, which also shifts the positions GetIdByBonusValue counts.
        /// </summary>
        static void OnAddRow( TDReward memberInstance )
        {
            int key = memberInstance.day;

            if( m_DataCache.ContainsKey( key ) )
            {
                Log.e( string.Format("Invaild,  TDRewardTable Id already exists {0}", key) ); 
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

        public static List<TDReward> dataList
        {
            get { return m_DataList; }
        }

        public static TDReward GetData( int key )
        {
            if(m_DataCache.ContainsKey( key ))
	            return m_DataCache[key];

            Log.w( string.Format("Can't find key {0} in TDReward", key) );
            return null;
        }
    }
}
