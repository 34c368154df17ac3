// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AnimatorClipInfo, RuntimeAnimatorController, AnimatorOverrideController (Unity engine): the current state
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

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        RuntimeAnimatorController baseController;
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            baseController = controller;
            exitTransitions = controller != null ? controller.exitTransitions : new Dictionary<string, string>();
            Refresh();
        }

        // The clip standing for the base controller's clip of that name: the override when set, else the original;
        // setting null drops the override.
        public AnimationClip this[string name]
        {
            get { AnimationClip c; return overrides.TryGetValue(name, out c) ? c : Original(name); }
            set { if (value == null) overrides.Remove(name); else overrides[name] = value; Refresh(); }
        }

        AnimationClip Original(string name)
        {
            if (baseController != null) foreach (AnimationClip c in baseController.animationClips) if (c != null && c.name == name) return c;
            return null;
        }

        void Refresh()
        {
            AnimationClip[] src = baseController != null ? baseController.animationClips : new AnimationClip[0];
            animationClips = new AnimationClip[src.Length];
            for (int i = 0; i < src.Length; i++) animationClips[i] = src[i] != null ? this[src[i].name] : null;
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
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

        /// <summary>
        /// The layer arguments of Play and GetCurrentAnimatorStateInfo are ignored here, because
        /// this stub keeps a single current state. In Unity, each layer of the controller has its
        /// own current state.
        /// </summary>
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

        // Every state plays the controller's clip of its name (a blank clip of that name when the controller has none).
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (state == "") return new AnimatorClipInfo[0];
            AnimationClip clip = null;
            if (runtimeAnimatorController != null) foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c != null && c.name == state) clip = c;
            return new[] { new AnimatorClipInfo { clip = clip ?? new AnimationClip { name = state } } };
        }

        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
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
