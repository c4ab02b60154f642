using System;
using System.Globalization;

namespace SydaTia.Game
{
    /// <summary>
    /// A task reward; Init turns the table's reward text into T, OnRewardClaimed pays it.
    /// </summary>
    public abstract class RewardHandlerBase<T> : IRewardHandler
    {
        protected T m_Value;

        public virtual void Init(string targetValue)
        {
            m_Value = (T)Convert.ChangeType(targetValue, typeof(T), CultureInfo.InvariantCulture);
        }

        public virtual void OnRewardClaimed()
        {
        }
    }
}
