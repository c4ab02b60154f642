using System.Text.Json;
using Proyecto26;

namespace Ixberex
{
    /// <summary>
    /// One remote config key: Init requests its value for a channel, OnValue gets the answer's
    /// text. A subclass keeps what the game reads, with a default until the value arrives.
    /// </summary>
    public abstract class CreditRCHandler
    {
        private readonly string m_Key;

        protected CreditRCHandler(string key)
        {
            m_Key = key;
        }

        public void Init(string channelId)
        {
            RestClient.Get(TSingleton<CreditRemoteConfMgr>.S.GetRequestHelper_Get(m_Key, channelId), (error, response) =>
            {
                if (error != null)
                {
                    Log.w(string.Format("remote config {0}/{1}: {2}", channelId, m_Key, error.Message));
                    return;
                }
                OnValue(response.Text);
            });
        }

        protected virtual void OnValue(string text)
        {
        }

        protected static int ParseInt(string text, int fallback)
        {
            int value;
            return int.TryParse(text.Trim(), out value) ? value : fallback;
        }

        /// <summary>
        /// Picks a key of a JSON object of weights, e.g. {"10":1,"11":3} gives 11 three times in four.
        /// </summary>
        protected static int PickByRate(string text, int fallback)
        {
            var rates = JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, int>>(text);
            int total = 0;
            foreach (var rate in rates.Values)
            {
                total += rate;
            }
            int roll = UnityEngine.Random.Range(0, total);
            foreach (var rate in rates)
            {
                roll -= rate.Value;
                if (roll < 0)
                {
                    return int.Parse(rate.Key);
                }
            }
            return fallback;
        }
    }
}
