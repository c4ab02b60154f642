using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Sound effects and the sound/music switches, which are saved in PlayerPrefs (default on).
    /// There is no audio output: a sound is only looked up as a clip.
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private const string SOUND_KEY = "audio_sound_enable";
        private const string MUSIC_KEY = "audio_music_enable";

        public bool isSoundEnable
        {
            get { return PlayerPrefs.GetInt(SOUND_KEY, 1) == 1; }
            set { PlayerPrefs.SetInt(SOUND_KEY, value ? 1 : 0); }
        }

        public bool isMusicEnable
        {
            get { return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1; }
            set { PlayerPrefs.SetInt(MUSIC_KEY, value ? 1 : 0); }
        }

        public void PlaySound(string name)
        {
            if (isSoundEnable)
            {
                Resources.Load<AudioClip>("Sound/" + name);
            }
        }

        /// <summary>
        /// A one-shot sound, the button click by default.
        /// </summary>
        public void PlaySoundShoot(string name = "default_Btn")
        {
            PlaySound(name);
        }
    }
}
