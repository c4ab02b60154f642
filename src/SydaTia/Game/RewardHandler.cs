/*
 * Defines reward handlers that first run the base class's claim handling and then credit the
 * player's data with the handler's m_Value. The int and double handlers add it as coins through
 * AddCoinNum, and GoldCatShitRewardHandler adds it as diamonds.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class CatShitRewardHandler : RewardHandlerBase<int>
    {
        public override void OnRewardClaimed()
        {
            base.OnRewardClaimed();
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_Value);
        }
    }

    public class ChipsNumberRewardHandler : RewardHandlerBase<string>
    {
        int m_CatId = -1;
        int m_ChipCount = -1;
        
        public override void Init(string targetValue)
        {
            base.Init(targetValue);
            // The value is expected as two integers joined by an underscore, such as "12_3" for
            // cat 12 and 3 chips. Any other number of parts logs an error and leaves both at -1,
            // and a non-numeric part makes int.Parse throw.
            string[] parsedArg = targetValue.Split('_');
            if (parsedArg.Length == 2)
            {
                m_CatId = int.Parse(parsedArg[0]);
                m_ChipCount = int.Parse(parsedArg[1]);
            }
            else
            {
                Log.e("ChipsNumberRewardHandler target value pattern wrong:" + targetValue);
            }
        }

        public override void OnRewardClaimed()
        {
            base.OnRewardClaimed();
        }
    }

    public class GoldCatShitRewardHandler : RewardHandlerBase<int>
    {
        public override void OnRewardClaimed()
        {
            base.OnRewardClaimed();
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddDiamondNum(m_Value);
        }
    }

    public class GoldRewardHandler : RewardHandlerBase<double>
    {
        public override void OnRewardClaimed()
        {
            base.OnRewardClaimed();
            TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(m_Value);
        }
    }
}
