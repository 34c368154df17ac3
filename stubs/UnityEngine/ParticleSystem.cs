// Stand-in for UnityEngine.ParticleSystem (Unity engine): no particles, only the playing state; a system plays on
// enable when playOnAwake (Unity's default), and a non-looping one stops after its duration on the frame loop.
using System.Linq;

namespace UnityEngine
{
    public class ParticleSystem : Behaviour
    {
        float elapsed;
        float simulationSpeed = 1f;

        public struct MainModule
        {
            internal ParticleSystem system;
            public float simulationSpeed { get { return system.simulationSpeed; } set { system.simulationSpeed = value; } }
        }

        public MainModule main { get { return new MainModule { system = this }; } }

        // Settable in the stand-in (Unity sets them in the editor); Unity's defaults.
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying { get; private set; }

        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

        public void Play(bool withChildren = true)
        {
            foreach (var p in Systems(withChildren))
                if (!p.isPlaying) { p.isPlaying = true; p.elapsed = 0f; }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var p in Systems(withChildren)) p.isPlaying = false;
        }

        public bool IsAlive(bool withChildren = true) { return Systems(withChildren).Any(p => p.isPlaying); }

        void OnEnable() { if (playOnAwake) Play(false); }

        void Update()
        {
            if (!isPlaying) return;
            elapsed += Time.deltaTime * simulationSpeed;
            if (!loop && elapsed >= duration) isPlaying = false;
        }
    }
}
