// Stand-in for UnityEngine.Animation, AnimationClip, AnimationCurve, Keyframe (Unity engine): the legacy animation
// plays its clip for the clip's length on the frame loop; curves evaluate with linear interpolation between keys.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // Settable in the stand-in so a test can give a clip its length.
        public float length { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        float time;

        public AnimationClip clip;
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            if (clip == null) return false;
            time = 0f;
            isPlaying = true;
            return true;
        }

        public void Stop() { isPlaying = false; time = 0f; }

        void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time >= clip.length) isPlaying = false;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time > a.time ? a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }
}
