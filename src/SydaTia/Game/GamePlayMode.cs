/*
 * Play mode GameWorldMgr records as current; None while at home.
 */
namespace SydaTia.Game
{
    public enum GamePlayMode
    {
        None,
        ClassicMode,
        CubeMode,
    }
}
