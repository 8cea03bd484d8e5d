using UnityEngine;

namespace Zaltanix.Core.Game.Audio
{
    /// <summary>
    /// Plain stand-in for the sound device: it logs what it would play and the volumes it is set to.
    /// </summary>
    public class AudioSystem
    {
        public enum ECategory
        {
            Music,
            SFX
        }

        public void Play(string clipName)
        {
            Debug.Log("Audio: play " + clipName);
        }

        public bool IsMute(ECategory category)
        {
            return PlayerPrefs.GetInt("mute_" + category) == 1;
        }

        public void SetVolume(ECategory category, float volume, float duration)
        {
            Debug.Log($"Audio: {category} volume to {volume} over {duration}s");
        }

        public void UpdateSystem(float deltaTime)
        {
        }
    }
}
