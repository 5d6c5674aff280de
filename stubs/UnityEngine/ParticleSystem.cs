// Stand-in for UnityEngine.ParticleSystem: plays, emits and stops on the engine's frames (scaled time); particles live startLifetime after they are emitted; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            public float constantMax;
            public MinMaxCurve(float constant) { constantMax = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        /// <summary>A view on the system's emission settings: writes go to the system.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.m_EmissionEnabled; } set { system.m_EmissionEnabled = value; } }
            public MinMaxCurve rate { get { return system.m_Rate; } set { system.m_Rate = value; } }
        }

        enum State { Stopped, Playing, Paused }

        static readonly List<ParticleSystem> systems = new List<ParticleSystem>();

        static ParticleSystem()
        {
            Engine.FrameUpdate += () =>
            {
                systems.RemoveAll(s => s.destroyed);
                foreach (ParticleSystem s in systems.ToArray()) { s.Sync(); s.Advance(Time.deltaTime); }
            };
            Engine.Resetting += systems.Clear;
        }

        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Looping = true;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] float m_StartLifetime = 5f;
        [SerializeField] bool m_EmissionEnabled = true;
        [SerializeField] MinMaxCurve m_Rate = 10f;
        [NonSerialized] State state;
        [NonSerialized] bool emitting, wasActive;
        /// <summary>Seconds since Play, and how long the youngest particle still lives.</summary>
        [NonSerialized] float elapsed, particlesLeft;

        ParticleSystem() { systems.Add(this); }

        public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        /// <summary>Emitting, or stopped with particles still alive.</summary>
        public bool isPlaying { get { Sync(); return state == State.Playing; } }
        public bool isStopped { get { Sync(); return state == State.Stopped; } }

        /// <summary>Whether it has live particles or will emit more.</summary>
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren)
        {
            Sync();
            bool alive = state != State.Stopped && (emitting || particlesLeft > 0);
            if (withChildren) foreach (ParticleSystem child in Children()) alive |= child.IsAlive(false);
            return alive;
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            Sync();
            if (state == State.Paused) state = State.Playing;
            else if (!(state == State.Playing && emitting)) { state = State.Playing; emitting = true; elapsed = 0; }
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }

        /// <summary>Stops emitting; particles already out live their time.</summary>
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            Sync();
            emitting = false;
            if (particlesLeft <= 0) state = State.Stopped;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false);
        }

        /// <summary>Runs the system forward by t seconds (from the start when restart), then pauses it.</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            Sync();
            if (restart || state == State.Stopped) { emitting = true; elapsed = 0; particlesLeft = 0; }
            state = State.Playing;
            Advance(t);
            if (state == State.Playing) state = State.Paused;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Simulate(t, false, restart);
        }

        IEnumerable<ParticleSystem> Children()
        {
            foreach (ParticleSystem s in gameObject.GetComponentsInChildren<ParticleSystem>())
                if (s != this) yield return s;
        }

        /// <summary>Follows activation: playOnAwake starts it when it becomes active; deactivation clears it.</summary>
        void Sync()
        {
            bool active = !destroyed && !gameObject.isTemplate && gameObject.activeInHierarchy;
            if (active == wasActive) return;
            wasActive = active;
            if (!active) { state = State.Stopped; emitting = false; particlesLeft = 0; }
            else if (m_PlayOnAwake) { state = State.Playing; emitting = true; elapsed = 0; }
        }

        void Advance(float dt)
        {
            if (state != State.Playing) return;
            elapsed += dt;
            if (emitting && !m_Looping && elapsed >= m_Duration) emitting = false;
            // Only whether the rate is above zero counts here: while emitting, the youngest
            // particle's life is reset to startLifetime every frame, and no particle count is
            // kept. A rate of 0.1 keeps the system alive just as 1000 does, whereas Unity emits
            // particles in proportion to the rate.
            if (emitting && m_EmissionEnabled && m_Rate.constantMax > 0) particlesLeft = m_StartLifetime;
            else particlesLeft = Math.Max(0f, particlesLeft - dt);
            if (!emitting && particlesLeft <= 0) state = State.Stopped;
        }
    }
}
