namespace Ixberex
{
    /// <summary>
    /// Prize kinds; a jackpot item's Type column holds one of these names.
    /// </summary>
    public enum PropertyType
    {
        Coin,
        Phone,
        TV,
    }
}
