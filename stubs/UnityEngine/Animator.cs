// Stand-in for UnityEngine.Animator: records the state it is told to play; nothing is animated. A state may have an
// end (m_Length seconds of scaled time after it starts, on activation or Play) that sends an animation event
// (m_EndEvent) and, when its clip keys the object off, deactivates the object; a looping state (m_Loop) starts again.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        static readonly List<Animator> animators = new List<Animator>();

        static Animator()
        {
            Engine.FrameUpdate += () =>
            {
                animators.RemoveAll(a => a.destroyed);
                foreach (Animator a in animators.ToArray()) a.Advance();
            };
            Engine.Resetting += animators.Clear;
        }

        [SerializeField] string m_State = "";
        [SerializeField] float m_Length;
        [SerializeField] string m_EndEvent;
        [SerializeField] bool m_DeactivateAtEnd;
        [SerializeField] bool m_Loop;
        [NonSerialized] float time;
        [NonSerialized] bool wasActive;

        Animator() { animators.Add(this); }

        /// <summary>Switches to the named state, from its start.</summary>
        public void Play(string stateName) { m_State = stateName; time = 0; }

        void Advance()
        {
            bool active = !gameObject.isTemplate && gameObject.activeInHierarchy && enabled;
            if (active && !wasActive) time = 0;
            wasActive = active;
            if (!active || m_Length <= 0 || time >= m_Length) return;
            time += Time.deltaTime;
            if (time < m_Length) return;
            if (!string.IsNullOrEmpty(m_EndEvent)) gameObject.SendMessage(m_EndEvent, SendMessageOptions.DontRequireReceiver);
            if (m_Loop) { time = 0; return; }
            if (m_DeactivateAtEnd) gameObject.SetActive(false);
            wasActive = gameObject.activeInHierarchy && enabled;
        }
    }
}
