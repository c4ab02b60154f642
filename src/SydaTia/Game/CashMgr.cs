using Ixberex;

namespace SydaTia.Game
{
    public class CashMgr : TSingleton<CashMgr>
    {
        /// <summary>
        /// The first of the server's withdraw options (in its order; id = list index) that has
        /// uses left today by CashData; null when all are used or the options have not arrived.
        /// </summary>
        public CashInfo GetTarCashInfo()
        {
            var infos = TSingleton<CreditServerMgr>.S.withdrawInfos;
            var cashData = TSingleton<GameDataMgr>.S.GetGameData().cashData;
            for (int i = 0; i < infos.Count; i++)
            {
                if (cashData.GetCashTimes(i) < infos[i].times)
                {
                    return new CashInfo { id = i, missionId = infos[i].missionId, cashValue = infos[i].amount };
                }
            }
            return null;
        }
    }
}
