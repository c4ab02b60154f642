/*
 * Defines goal checkers. Each one compares player data or a parsed value against the target held
 * in the base class's m_TargetValue, and reports the current and target values as display strings.
 * CollectCoinChecker formats both sides with StringHelper.MinifyFormat, while
 * CollectCatShitChecker prints plain integers.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class CollectCatShitChecker : ConditionCheckerBase<int>
    {
        public override bool IsFinished()
        {
            // The goal counts as met once the coin count reaches the target; equality already
            // finishes it.
            return TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum() >= m_TargetValue;
        }

        public override string GetCurrentValue()
        {
            return TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum().ToString();
        }

        public override string GetTargetValue()
        {
            return m_TargetValue.ToString();
        }
    }

    public class CollectCoinChecker : ConditionCheckerBase<double>
    {
        public override bool IsFinished()
        {
            return TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum() >= m_TargetValue;
        }

        public override string GetCurrentValue()
        {
            return StringHelper.MinifyFormat(TSingleton<GameDataMgr>.S.GetPlayerInfoData().GetCoinNum());
        }

        public override string GetTargetValue()
        {
            return StringHelper.MinifyFormat(m_TargetValue);
        }
    }

    public class FacilityLevelChecker : ConditionCheckerBase<string>
    {
        private int m_FacilityId = -1;
        private int m_Level = -1;
        public override void Init(string targetValue)
        {
            base.Init(targetValue);
            // The target is expected as two integers joined by an underscore: "3_5" gives facility
            // 3 and level 5. Any other number of parts logs an error and leaves both at -1, and a
            // non-numeric part makes int.Parse throw.
            string[] parsedArg = targetValue.Split('_');
            if (parsedArg.Length == 2)
            {
                m_FacilityId = int.Parse(parsedArg[0]);
                m_Level = int.Parse(parsedArg[1]);
            }
            else
            {
                Log.e("FacilityLevelChecker target value pattern wrong:" + targetValue);
            }
        }

        public override bool IsFinished()
        {
            return false;
        }

        public override string GetCurrentValue()
        {
            return "0";
        }

        public override string GetTargetValue()
        {
            return m_Level.ToString();
        }

        public override float GetProgressPercent()
        {
            return float.Parse(GetCurrentValue()) / m_Level;
        }
    }

    public class MapUnlockChecker : ConditionCheckerBase<int>
    {
        public override bool IsFinished()
        {
            return false;
        }

        /// <summary>
        /// "1" and "0" stand for done and not done, which matches the fixed target "1".
        /// </summary>
        public override string GetCurrentValue()
        {
            return IsFinished() ? "1" : "0";
        }

        public override string GetTargetValue()
        {
            return "1";
        }
    }

    public class UnlockClerkCatNumChecker : ConditionCheckerBase<int>
    {
        public override bool IsFinished()
        {
            return false;
        }

        public override string GetCurrentValue()
        {
            return IsFinished() ? "1" : "0";
        }

        public override string GetTargetValue()
        {
            return "1";
        }
    }
}
