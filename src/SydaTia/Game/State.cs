namespace SydaTia.Game
{
    /// <summary>
    /// Board state: taps are taken only in IDLE.
    /// </summary>
    public enum State
    {
        INIT,
        IDLE,
        DROPPING,
    }
}
