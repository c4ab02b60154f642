/*
 * Ids of guides whose finished flag GuideMgr keeps in PlayerPrefs.
 */
namespace SydaTia.Game
{
    public enum GuideID
    {
        ClassicModeClear = 1,
        ClassicModeRedpack = 2,
    }
}
