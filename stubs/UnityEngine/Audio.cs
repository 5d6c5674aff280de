// Stand-in for Unity's AudioSource and AudioListener: sources keep their clip and settings and play for the clip's length in real time; nothing is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        static readonly List<AudioSource> sources = new List<AudioSource>();

        static AudioSource()
        {
            Engine.FrameUpdate += Tick;
            Engine.Resetting += sources.Clear;
        }

        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] bool m_IgnoreListenerPause;
        [NonSerialized] bool playing, paused, wasActive;
        [NonSerialized] float played;

        AudioSource() { sources.Add(this); }

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        /// <summary>Plays each time the source becomes active and enabled.</summary>
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        /// <summary>Keeps playing while AudioListener.pause is set.</summary>
        public bool ignoreListenerPause { get { return m_IgnoreListenerPause; } set { m_IgnoreListenerPause = value; } }
        /// <summary>Playing and not paused: a clip that does not loop ends after its length.</summary>
        public bool isPlaying { get { Sync(); return playing && !paused; } }

        public void Play()
        {
            played = 0; paused = false;
            playing = m_Clip != null && isActiveAndEnabled;
        }

        public void Stop() { playing = false; paused = false; played = 0; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }

        /// <summary>Follows activation: playOnAwake starts the clip when the source becomes active, deactivation stops it.</summary>
        void Sync()
        {
            bool active = !destroyed && !gameObject.isTemplate && isActiveAndEnabled;
            if (active == wasActive) return;
            wasActive = active;
            if (!active) Stop();
            else if (m_PlayOnAwake) Play();
        }

        static void Tick()
        {
            sources.RemoveAll(s => s.destroyed);
            foreach (AudioSource s in sources.ToArray())
            {
                s.Sync();
                if (!s.playing || s.paused || (AudioListener.pause && !s.m_IgnoreListenerPause)) continue;
                s.played += Time.unscaledDeltaTime;
                if (!s.m_Loop && (s.m_Clip == null || s.played >= s.m_Clip.length)) s.playing = false;
            }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        static AudioListener() { Engine.Resetting += () => pause = false; }

        /// <summary>Pauses every source that does not ignore it.</summary>
        public static bool pause { get; set; }
    }
}
