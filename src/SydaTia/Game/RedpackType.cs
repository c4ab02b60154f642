namespace SydaTia.Game
{
    /// <summary>
    /// Where a red packet comes from: a finished level, a full power meter or a bonus tile.
    /// </summary>
    public enum RedpackType
    {
        levelRedPack,
        powerRedPack,
        randomBonusRedPack,
    }
}
