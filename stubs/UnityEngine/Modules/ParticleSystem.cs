// Stand-in for Unity's UnityEngine.ParticleSystem and its modules: play state and module values are kept; no particles are simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public enum ParticleSystemTriggerEventType { Inside = 0, Outside = 1, Enter = 2, Exit = 3 }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            float m_Min;
            float m_Max;

            public MinMaxCurve(float constant) { m_Min = constant; m_Max = constant; }

            public float constantMax { get { return m_Max; } set { m_Max = value; } }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }

            public Color color { get; set; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        /// <summary>
        /// Particle has no members in this stub, whereas Unity's Particle carries position,
        /// velocity, lifetime, colour and more.
        /// </summary>
        public struct Particle { }

        internal sealed class State
        {
            public MinMaxGradient startColor = new MinMaxGradient(Color.white);
            public MinMaxCurve startLifetime = 5f;
            public ParticleSystemSimulationSpace simulationSpace;
            public int maxParticles = 1000;
            public float rateOverDistanceMultiplier;
            public Dictionary<int, Component> triggerColliders = new Dictionary<int, Component>();

            public State Copy()
            {
                var c = (State)MemberwiseClone();
                c.triggerColliders = new Dictionary<int, Component>(triggerColliders);
                return c;
            }
        }

        public struct MainModule
        {
            readonly State s;
            internal MainModule(State state) { s = state; }

            public MinMaxGradient startColor { get { return s.startColor; } set { s.startColor = value; } }
            public MinMaxCurve startLifetime { get { return s.startLifetime; } set { s.startLifetime = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return s.simulationSpace; } set { s.simulationSpace = value; } }
            public int maxParticles { get { return s.maxParticles; } set { s.maxParticles = value; } }
        }

        public struct EmissionModule
        {
            readonly State s;
            internal EmissionModule(State state) { s = state; }

            public float rateOverDistanceMultiplier { get { return s.rateOverDistanceMultiplier; } set { s.rateOverDistanceMultiplier = value; } }
        }

        public struct TriggerModule
        {
            readonly State s;
            internal TriggerModule(State state) { s = state; }

            public void SetCollider(int index, Component collider) { s.triggerColliders[index] = collider; }
        }

        State state = new State();
        bool playing;

        public MainModule main { get { return new MainModule(state); } }
        public EmissionModule emission { get { return new EmissionModule(state); } }
        public TriggerModule trigger { get { return new TriggerModule(state); } }

        [System.Obsolete("maxParticles property is deprecated. Use main.maxParticles instead.")]
        public int maxParticles { get { return state.maxParticles; } set { state.maxParticles = value; } }

        public bool isPlaying { get { return playing; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Affected(withChildren)) ps.playing = true;
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Affected(withChildren)) ps.playing = false;
        }

        IEnumerable<ParticleSystem> Affected(bool withChildren)
        {
            if (!withChildren || gameObject == null) return new[] { this };
            return GetComponentsInChildren<ParticleSystem>(true);
        }

        public int GetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles)
        {
            // This stub always empties the list and reports 0, whatever the trigger colliders and
            // event type, whereas Unity fills the list with the particles matching that event and
            // returns their count.
            particles.Clear();
            return 0;
        }

        internal override Component CloneComponent()
        {
            var copy = (ParticleSystem)base.CloneComponent();
            copy.state = state.Copy();
            return copy;
        }
    }

    public sealed class ParticleSystemRenderer : Renderer { }
}
