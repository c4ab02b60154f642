using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class WheelMgr : TSingleton<WheelMgr>
    {
        /// <summary>
        /// Picks a slice index into TDWheelTable.dataList, each row as likely as its weight.
        /// E.g. weights 20, 30, 50: a roll in 0..19 gives 0, 20..49 gives 1, 50..99 gives 2.
        /// </summary>
        public int GetTarRewards()
        {
            var lst = TDWheelTable.dataList;
            int total = 0;
            lst.ForEach((p) => total += p.weight);

            int roll = Random.Range(0, total);
            for (int i = 0; i < lst.Count; i++)
            {
                roll -= lst[i].weight;
                if (roll < 0)
                {
                    return i;
                }
            }
            return 0;
        }
    }
}
