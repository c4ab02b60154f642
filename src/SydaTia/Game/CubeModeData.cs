/*
 * Holds cube-mode state: level, best and last score, two tool counts and the filled grid cells
 * from the last game. SetDefaultData builds the starting values, including a new empty cell list,
 * and does not call SetDataDirty; the other mutators call it after changing state. Cells are
 * matched by column and row, so two items on the same cell count as one.
 */
using Ixberex;
using System.Collections.Generic;
using UnityEngine;

namespace SydaTia.Game
{
    public class CubeModeData : DataDirtyHandler
    {

        public int level;
        public int historyScore;
        public int hammerCount;
        public int changeCount;
        public int lastScore;
        /// <summary>
        /// Filled cells of the last game; AddFilledItem keeps at most one entry per colIndex and
        /// rowIndex.
        /// </summary>
        public List<GridItemData> lastPlayItems;

        public void SetDefaultData()
        {
            level = 1;
            historyScore = 0;
            lastScore = 0;
            hammerCount = 3;
            changeCount = 3;
            lastPlayItems = new List<GridItemData>();
        }

        public void SetHitoryScore(int score)
        {
            historyScore = score;
            SetDataDirty();
        }

        public void SetLastScore(int score)
        {
            lastScore = score;
            SetDataDirty();
        }

        /// <summary>
        /// Clamps the hammer count to 0..3: 2 plus 5 gives 3, and 1 minus 4 gives 0.
        /// </summary>
        public void OnHammerCountRefresh(int delta)
        {
            hammerCount += delta;
            hammerCount = Mathf.Min(3,hammerCount);
            hammerCount = Mathf.Max(0, hammerCount);
            TSingleton<EventSystem>.S.Send(EventID.OnHammerToolCountChange);
            SetDataDirty();
        }

        /// <summary>
        /// Floored at 0 only, with no upper cap like the hammer count has.
        /// </summary>
        public void OnChangeCountRefresh(int delta)
        {
            changeCount += delta;
            changeCount = Mathf.Max(0, changeCount);
            TSingleton<EventSystem>.S.Send(EventID.OnChangeToolCountChange);
            SetDataDirty();
        }

        /// <summary>
        /// An item on a cell that is already listed is ignored, and the dirty flag is left as it
        /// was.
        /// </summary>
        public void AddFilledItem(GridItemData item)
        {
            for(int i = 0;i < lastPlayItems.Count; ++i)
            {
                if(lastPlayItems[i].colIndex == item.colIndex && lastPlayItems[i].rowIndex == item.rowIndex)
                {
                    return;
                }
            }

            lastPlayItems.Add(item);
            SetDataDirty();
        }

        /// <summary>
        /// Matches by cell, not by reference, and removes the listed entry that sits on the same
        /// cell.
        /// </summary>
        public void RemoveFilledItem(GridItemData item)
        {
            for (int i = 0; i < lastPlayItems.Count; ++i)
            {
                if (lastPlayItems[i].colIndex == item.colIndex && lastPlayItems[i].rowIndex == item.rowIndex)
                {
                    lastPlayItems.Remove(lastPlayItems[i]);
                    SetDataDirty();
                }
            }
        }

        /// <summary>
        /// Clears the saved board and last score but keeps level, historyScore and both tool
        /// counts.
        /// </summary>
        public void ClearLastPlayData()
        {
            lastPlayItems.Clear();
            lastScore = 0;
            SetDataDirty();
        }
        
        public void AddLevel(int delta)
        {
            level += delta;
            SetDataDirty();
        }
    }
}
