using System;

namespace SydaTia.Game
{
    /// <summary>
    /// One filled cell of a cube-mode board, saved in CubeModeData.lastPlayItems.
    /// </summary>
    [Serializable]
    public class GridItemData
    {
        public int colIndex;
        public int rowIndex;
    }
}
