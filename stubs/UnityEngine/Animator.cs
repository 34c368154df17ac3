// Stand-in for UnityEngine.Animator, AnimatorStateInfo, RuntimeAnimatorController (Unity engine): the current state
// as plain state; normalized time advances with the frame loop over the state's clip length; parameters drive nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
        // Stand-in only: the state a state passes to when its clip ends (the controller's exit-time transitions).
        public Dictionary<string, string> exitTransitions = new Dictionary<string, string>();

        internal float ClipLength(string state)
        {
            foreach (AnimationClip c in animationClips)
                if (c != null && c.name == state) return c.length;
            return 1f;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public int shortNameHash { get { return Animator.StringToHash(state); } }
        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    public class Animator : Behaviour
    {
        string state = "";
        float time;

        public float speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name ?? "") h = (h ^ c) * 16777619;
            return (int)h;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (float.IsNegativeInfinity(normalizedTime)) { if (stateName == state) return; normalizedTime = 0f; }
            state = stateName;
            time = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = time, length = Length() };
        }

        public void SetTrigger(string name) { }
        public void SetFloat(string name, float value) { }

        float Length() { return runtimeAnimatorController != null ? runtimeAnimatorController.ClipLength(state) : 1f; }

        void Update()
        {
            if (state == "") return;
            float len = Length();
            time += len > 0f ? Time.deltaTime * speed / len : 1f;
            string next;
            if (time >= 1f && runtimeAnimatorController != null && runtimeAnimatorController.exitTransitions.TryGetValue(state, out next)) Play(next, 0, 0f);
        }
    }
}
