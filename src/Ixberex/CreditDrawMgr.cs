/*
 * Picks a row of the draw rule table by weighted random choice, skipping rows that the local draw
 * record marks as limited. GetRandomTarId records each pick in the local draw data. GetDrawReward
 * turns a picked id into a mission submission plus completion events. GetBreakReward sizes a
 * separate random reward from the current coin damping level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
  public class CreditDrawMgr : TSingleton<CreditDrawMgr>
  {
    /// <summary>
    /// Holds running totals of the table weights, built on first use and kept for the life of the
    /// singleton. For example, weights 10, 30 and 60 become 10, 40 and 100.
    /// </summary>
    private List<int> m_LstWeights;

    public void Init()
    {
    }

    public int GetRandomTarId()
    {
      if(m_LstWeights==null) {
        int weight = 0;
        m_LstWeights = new List<int>();
         for (var i=0; i< SydaTia.Game.TDCreditDrawRuleTable.count; i++) {
           weight += SydaTia.Game.TDCreditDrawRuleTable.dataList[i].weight;
           m_LstWeights.Add(weight);
        }   
      }

      // The table needs at least one row. With totals 10, 40 and 100, a roll of 25 is first below
      // 40, so index 1 is chosen.
      int roll = RandomHelper.Range(0, m_LstWeights[m_LstWeights.Count - 1]);
      for (var i=0; i< m_LstWeights.Count; i++) {
        if (roll < m_LstWeights[i]) {
          SydaTia.Game.CreditDrawItemRecorder rec = DataClassHandler<CreditLocalData>.data.drawData.GetRecord(i);
          if (rec == null || !rec.limited) {
            DataClassHandler<CreditLocalData>.data.drawData.AddDrawRecord(i);
            return i;
          }
          else if (rec.limited) {
            // A limited item is never returned; the whole draw is rolled again while a weighted
            // item is still open. Once every one is limited the draw falls back to index 0.
            for (var j=0; j< m_LstWeights.Count; j++) {
              SydaTia.Game.CreditDrawItemRecorder open = DataClassHandler<CreditLocalData>.data.drawData.GetRecord(j);
              // A zero-weight row has equal neighbouring totals and can never be rolled, so it
              // does not count as open and cannot trigger a retry.
              if (m_LstWeights[j] > (j > 0 ? m_LstWeights[j - 1] : 0) && (open == null || !open.limited)) {
                return GetRandomTarId();
              }
            }
            break;
          }
        }
      }
      return 0;
    }

    public void GetDrawReward(int id)
    {
      SydaTia.Game.TDCreditDrawRule tar = SydaTia.Game.TDCreditDrawRuleTable.GetData(id);
      if (tar == null) return;

        // The daily count is raised locally before the mission is submitted, and nothing here
        // waits on the submit's result.
        DataClassHandler<CreditLocalData>.data.drawData.AddDailyCount();
        TSingleton<CreditServerMgr>.S.MissionSubmit(CreditUtils.GetStagedMissionId(CreditDefine.MISSION_EGG), tar.amount, 0, 1, false);
        TSingleton<EventSystem>.S.Send(CreditEventID.OnDrawComplete);
        TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckDrawCount);
    }

    public int GetBreakReward()
    {
        int dampingLevl =  TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler.coinDampingLvl;
        int basis = 0;
        var rewards = CreditDefine.CREDIT_BREAK_EGG_REWARD;
        // Levels past the end of the table use its last entry: level 1 gives a basis of 40, and
        // level 9 gives 10.
        if (dampingLevl > rewards.Length - 1)
        {
            basis = rewards[rewards.Length - 1];
        }
        else
        {
            basis = rewards[dampingLevl];
        }

        // UnityEngine's integer Range excludes its maximum, so a basis of 40 yields 20 to 39.
        return (Random.Range(basis/2, basis));
    }
  }
}
