using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// A tile on a board: its column, row and colour (set on the tile prefab).
    /// </summary>
    public class GridItem : MonoBehaviour
    {
        public int posX;
        public int posY;
        public GridItemType itemType;

        public GridItem(int x, int y, GridItemType type)
        {
            posX = x;
            posY = y;
            itemType = type;
        }
    }
}
