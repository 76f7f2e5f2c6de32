// Stand-in for Unity's audio: AudioClip (blank, named), AudioListener, AudioSource (keeps its state
// and prints a line per sound that would be heard) and UnityEngine.Audio.AudioMixer (type only).
using System;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    /// <summary>Prints "[Sound] name" (" (loop)" when looping) for each sound that would be heard:
    /// not when muted or at volume 0. Blank clips have no length, so after Play the source stays
    /// playing until Stop, looped or not; PlayOneShot does not change isPlaying.</summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] float m_Volume = 1f;
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] bool m_Mute;
        bool m_IsPlaying;

        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
        public bool mute { get => m_Mute; set => m_Mute = value; }
        public bool isPlaying => m_IsPlaying;

        public void Play()
        {
            if (m_Clip == null || !CanPlay()) return;
            m_IsPlaying = true;
            Heard(m_Clip, 1f, m_Loop);
        }

        public void Stop() => m_IsPlaying = false;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null && CanPlay())
                Heard(clip, volumeScale, false);
        }

        bool CanPlay()
        {
            if (enabled && gameObject.activeInHierarchy) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        void Heard(AudioClip c, float volumeScale, bool looped)
        {
            if (m_Mute || m_Volume <= 0f || volumeScale <= 0f) return;
            Console.WriteLine("[Sound] " + c.name + (looped ? " (loop)" : ""));
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
