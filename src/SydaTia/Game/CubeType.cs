namespace SydaTia.Game
{
    /// <summary>
    /// Block shapes of cube mode; the Cubes table's BlocksInfo names one of them.
    /// </summary>
    public enum CubeType
    {
        Single,
        Line2H,
        Line2V,
        Line3H,
        Line3V,
        Square2,
        Corner3,
        Line4H,
        Line4V,
        Square3,
    }
}
