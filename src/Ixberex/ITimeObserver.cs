namespace Ixberex
{
    /// <summary>
    /// Observer of TimeUpdateMgr, ticked once per second of real time.
    /// </summary>
    public interface ITimeObserver
    {
        void OnTimeTick();
    }
}
