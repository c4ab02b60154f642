namespace SydaTia.Game
{
    /// <summary>
    /// Match rule handed to a grid; classic mode passes none and matches in the grid itself.
    /// </summary>
    public interface IMatchChecker
    {
    }
}
