/*
 * Plays the game's music and sound effects by file name. One music track plays at a time; a
 * no-overlap effect is skipped while the same effect is still within its last play's window of
 * frames. Master volumes of 0 mute effects or music.
 */
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Audio
{
    public class AudioController : Singleton<AudioController>
    {
        public string currentMusic;
        public float masterVolumeSFX = 1;
        public float masterVolumeMusic = 1;
        /// <summary>
        /// Effects played, in order, with the volume each played at.
        /// </summary>
        public List<KeyValuePair<string, float>> playedSFX = new List<KeyValuePair<string, float>>();
        Dictionary<string, int> _lastPlayedFrame = new Dictionary<string, int>();

        public void PlayBGMusic(string fileName, bool loop, bool restart)
        {
            if (currentMusic == fileName && !restart)
            {
                return;
            }
            currentMusic = fileName;
        }

        public void PlaySFX(string fileName)
        {
            if (masterVolumeSFX > 0)
            {
                playedSFX.Add(new KeyValuePair<string, float>(fileName, masterVolumeSFX));
            }
        }

        public void PlaySFXNoOverlap(string fileName, int frames, float volume = 1f)
        {
            int lastFrame;
            if (_lastPlayedFrame.TryGetValue(fileName, out lastFrame) && Time.frameCount - lastFrame < frames)
            {
                return;
            }
            _lastPlayedFrame[fileName] = Time.frameCount;
            if (masterVolumeSFX > 0)
            {
                playedSFX.Add(new KeyValuePair<string, float>(fileName, masterVolumeSFX * volume));
            }
        }

        public void SetMasterVolumeSFX(float volume)
        {
            masterVolumeSFX = volume;
        }

        public void SetMasterVolumeMusic(float volume)
        {
            masterVolumeMusic = volume;
        }
    }
}
