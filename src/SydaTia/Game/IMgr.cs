namespace SydaTia.Game
{
    /// <summary>
    /// Marks a game manager.
    /// </summary>
    public interface IMgr
    {
    }
}
