/*
 * Shop record with no fields; SetDefaultValue only calls SetDataDirty and Init does nothing.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class ShopData : DataDirtyHandler
    {

        public void SetDefaultValue()
        {
            SetDataDirty();
        }

        public void Init()
        {
            
        }
    }
}
