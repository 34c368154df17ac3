// Stand-in for UnityEngine.AudioSource and AudioClip (Unity engine): no sound; a source plays its clip for the clip's
// length on the frame loop (or until Stop when it loops).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }

        // Settable in the stand-in so a test can give a clip its length.
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        float elapsed;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            elapsed = 0f;
            isPlaying = true;
            paused = false;
        }

        public void Stop() { isPlaying = false; paused = false; }

        // Paused keeps the position; UnPause resumes only a paused source.
        bool paused;
        public bool mute { get; set; }
        public void Pause() { paused = isPlaying || paused; isPlaying = false; }
        public void UnPause() { if (paused) isPlaying = true; paused = false; }

        void Update()
        {
            if (!isPlaying) return;
            elapsed += Time.deltaTime;
            if (!loop && elapsed >= clip.length) isPlaying = false;
        }
    }
}
