using System;
using System.Globalization;

namespace SydaTia.Game
{
    /// <summary>
    /// A task condition; Init turns the table's target text into T ("100" -> 100 for int).
    /// </summary>
    public abstract class ConditionCheckerBase<T> : IConditionChecker
    {
        protected T m_TargetValue;

        public virtual void Init(string targetValue)
        {
            m_TargetValue = (T)Convert.ChangeType(targetValue, typeof(T), CultureInfo.InvariantCulture);
        }

        public abstract bool IsFinished();

        public abstract string GetCurrentValue();

        public abstract string GetTargetValue();

        public virtual float GetProgressPercent()
        {
            return IsFinished() ? 1f : 0f;
        }
    }
}
