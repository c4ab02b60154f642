namespace SydaTia.Game
{
    /// <summary>
    /// The manager of a play mode; GameWorldMgr ends the current one on the way home.
    /// </summary>
    public interface IPlayModeMgr
    {
        void EndPlay();
    }
}
