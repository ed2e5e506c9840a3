using System.Collections;
using UnityEngine;

namespace TappyTower
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance { get; private set; }

        public AudioSource audioSource;
        public Sound rewarded;

        /// <summary>
        /// The first instance to wake keeps Instance; any later copy destroys its own GameObject at
        /// once.
        /// </summary>
        void Awake()
        {
            if (Instance)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                Instance = this;
            }
        }

        /// <summary>
        /// Plays the sound once at _volumeScale. With _autoScaleVolume the volume is divided among the
        /// copies of this sound already playing; with _skipIfPlaying nothing plays while one still does.
        /// </summary>
        public void PlaySound(Sound _sound, bool _autoScaleVolume, bool _skipIfPlaying, float _volumeScale)
        {
            if (_skipIfPlaying && _sound.simultaneousPlayCount > 0)
            {
                return;
            }

            float volume = _volumeScale;
            if (_autoScaleVolume)
            {
                volume /= _sound.simultaneousPlayCount + 1;
            }

            audioSource.PlayOneShot(_sound.clip, volume);
            StartCoroutine(CountWhilePlaying(_sound));
        }

        /// <summary>
        /// simultaneousPlayCount is one higher for the length of the clip.
        /// </summary>
        IEnumerator CountWhilePlaying(Sound _sound)
        {
            _sound.simultaneousPlayCount++;
            yield return new WaitForSeconds(_sound.clip.length);
            _sound.simultaneousPlayCount--;
        }
    }
}
