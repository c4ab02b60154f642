// Stand-in for the analytics SDK's DataAnalysisMgr: events are written to the log.
namespace Ixberex
{
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventName, string value = null)
        {
            Log.i("[Analytics] {0} {1}", eventName, value);
        }

        public void SatoriEvt_CheckIn(string day)
        {
            Log.i("[Analytics] CheckIn {0}", day);
        }
    }
}
