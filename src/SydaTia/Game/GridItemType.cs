namespace SydaTia.Game
{
    /// <summary>
    /// Tile colours of classic mode; the values start at 1 (Random.Range(1, 6) picks one).
    /// </summary>
    public enum GridItemType
    {
        Blue = 1,
        Green,
        Purple,
        Red,
        Yellow,
    }
}
