// Stand-in for Unity's legacy Animation and for the Animator: no poses are drawn, only the states
// and times that scripts read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer, StopAll }

    public enum AnimationCullingType { AlwaysAnimate }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState : Object
    {
        public AnimationClip clip;
        public float normalizedTime;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public AnimationCullingType cullingType;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, clip = clip };

        public void Play() => Play(states.Values.FirstOrDefault(s => s.clip == clip)?.name);

        // Stops the others and starts this one unless it is playing: a playing state is not rewound.
        public void Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            foreach (AnimationState s in states.Values.Where(s => s.name != animation)) Rewind(s);
            Start(animation);
        }

        // Starts this one unless it is playing and lets the others run to their end.
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Start(animation);

        public void Stop()
        {
            foreach (AnimationState s in states.Values) Rewind(s);
        }

        void Start(string animation)
        {
            AnimationState s = animation == null ? null : this[animation];
            if (s != null) s.playing = true;
        }

        static void Rewind(AnimationState s)
        {
            s.playing = false;
            s.normalizedTime = 0f;
        }

        void Update()
        {
            foreach (AnimationState s in states.Values.Where(s => s.playing))
                if ((s.normalizedTime += Time.deltaTime / s.clip.length) >= 1f) Rewind(s);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime;
        public bool IsName(string stateName) => stateName == name;
    }

    public class Animator : Behaviour
    {
        // The controller, as the scene gives it: one bool parameter and the state for each value.
        public string parameter, stateWhenTrue, stateWhenFalse;
        string state;
        float time;

        public void SetBool(string name, bool value)
        {
            string next = value ? stateWhenTrue : stateWhenFalse;
            if (name != parameter || next == (state ?? stateWhenFalse)) return;
            state = next;
            time = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { name = state ?? stateWhenFalse, normalizedTime = time };

        void Update() => time += Time.deltaTime;
    }
}
