namespace Ixberex
{
    /// <summary>
    /// Background music: keeps the name of the current track (there is no audio output).
    /// </summary>
    public class MusicMgr : TSingleton<MusicMgr>
    {
        private string m_CurrentMusic;

        public void PlayBgMusic(string name)
        {
            m_CurrentMusic = name;
        }
    }
}
