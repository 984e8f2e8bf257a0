using UnityEngine;

namespace Drarofen.BraviNo
{
    /// <summary>
    /// Plays the sounds by name; the mute flag is kept in PlayerPrefs so that it holds after a reload.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        //--------------------------------------------------------------------------
        public static SoundManager Instance;
        //--------------------------------------------------------------------------

        #region Inspector

        [Tooltip("The source that plays the sounds")]
        public AudioSource Source;

        #endregion

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Plays the clip of that name from Resources; a looping clip takes the source's own clip.
        /// </summary>
        public void PlaySound(string name, bool loop = false)
        {
            if (IsMuted())
                return;

            AudioClip clip = Resources.Load<AudioClip>(name);
            if (loop)
            {
                Source.clip = clip;
                Source.loop = true;
                Source.Play();
            }
            else
                Source.PlayOneShot(clip);
        }

        public void ToggleMute()
        {
            PlayerPrefs.SetInt("Muted", IsMuted() ? 0 : 1);
            Source.mute = IsMuted();
        }

        public bool IsMuted()
        {
            return PlayerPrefs.GetInt("Muted") == 1;
        }
    }
}
