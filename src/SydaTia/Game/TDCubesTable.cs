/*
 * Loads the Cubes table from bytes into an id-keyed cache and a row list, and sorts each row's
 * blocksInfo text into one of three CubeType lists by difficulty. Parse, also reached through
 * Reload, empties all five collections, reads every row, registers it through OnAddRow, then calls
 * CompleteRowAdd only for rows that kept their id slot. GetData, count, dataList and the three
 * public lists afterwards reflect only the last Parse.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    public static class TDCubesTable
    {
        /// <summary>
        /// Hands Parse to TDTableMetaData together with the table name.
        /// </summary>
        static TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "Cubes" );
        static Dictionary<int, TDCubes> m_DataCache = new Dictionary<int, TDCubes>();
        static List<TDCubes> m_DataList = new List<TDCubes>();
		/// <summary>
		/// Parse clears these three lists with the id cache and the row list.
		/// </summary>
		public static List<CubeType> dif_1_Cubes=new List<CubeType>();
		public static List<CubeType> dif_2_Cubes=new List<CubeType>();
		public static List<CubeType> dif_3_Cubes=new List<CubeType>();
		private static void CompleteRowAdd(TDCubes tdData)
		{
			// Any difficulty other than 1 or 2, such as 0 or 4, lands in dif_3_Cubes. blocksInfo
			// must spell a CubeType member exactly, since this Enum.Parse overload is
			// case-sensitive; any other text throws and ends the Parse.
			if(tdData.difficulty==1)
				dif_1_Cubes.Add((CubeType)System.Enum.Parse(typeof(CubeType),tdData.blocksInfo));
			else if(tdData.difficulty==2)
				dif_2_Cubes.Add((CubeType)System.Enum.Parse(typeof(CubeType),tdData.blocksInfo));
			else
				dif_3_Cubes.Add((CubeType)System.Enum.Parse(typeof(CubeType),tdData.blocksInfo));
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
            // CompleteRowAdd only appends, so without these clears a Reload would list every shape
            // twice.
            m_DataCache.Clear();
            m_DataList.Clear();
            dif_1_Cubes.Clear();
            dif_2_Cubes.Clear();
            dif_3_Cubes.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int nNum = dataR.GetRowCount();
            // fieldIndex turns each column position in the file into the field number that
            // TDCubes.ReadRow switches on.
            int[] fieldIndex = dataR.GetFieldIndex( TDCubes.GetFieldHeadIndex() );

            for( int i = 0; i < nNum; ++i )
            {
                TDCubes memberInstance = new TDCubes();
                memberInstance.ReadRow( dataR, fieldIndex );
                OnAddRow( memberInstance );
                memberInstance.Reset();
                // A row that OnAddRow dropped as a duplicate id adds no shape to a list.
                if( m_DataCache[memberInstance.iD] == memberInstance )
                    CompleteRowAdd( memberInstance );
            }
            
            Log.i( string.Format("Parse Success TDCubes") );
        }

        /// <summary>
        /// On a repeated id the error is logged and the later row is dropped, so the first row with
        /// an id stays and dataList keeps one entry per id in file order.
        /// </summary>
        static void OnAddRow( TDCubes memberInstance )
        {
            int key = memberInstance.iD;

            if( m_DataCache.ContainsKey( key ) )
            {
                Log.e( string.Format("Invaild,  TDCubesTable Id already exists {0}", key) ); 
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

        public static List<TDCubes> dataList
        {
            get { return m_DataList; }
        }

        /// <summary>
        /// An unknown key logs a warning and returns null, so callers must check the result.
        /// </summary>
        public static TDCubes GetData( int key )
        {
            if(m_DataCache.ContainsKey( key ))
	            return m_DataCache[key];

            Log.w( string.Format("Can't find key {0} in TDCubes", key) );
            return null;
        }
    }
}
