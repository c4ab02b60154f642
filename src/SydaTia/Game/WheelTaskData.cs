/*
 * One wheel task's id and progress; its constructor hands it the shared GameDataHandler dirty
 * recorder.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class WheelTaskData:IDataClass
    {
        public int id;
        public int curProgress;

        public WheelTaskData()
        {
            SetDirtyRecorder(GameDataHandler.s_DataDirtyRecorder);
        }
    }
}
