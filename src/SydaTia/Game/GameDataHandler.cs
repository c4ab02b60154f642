using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The saved game data (GameData.json). Every part of it reports changes to
    /// s_DataDirtyRecorder, so GameDataMgr writes the file only when something changed.
    /// </summary>
    public class GameDataHandler : DataClassHandler<GameData>
    {
        public static DataDirtyHandler s_DataDirtyRecorder = new DataDirtyHandler();
    }
}
