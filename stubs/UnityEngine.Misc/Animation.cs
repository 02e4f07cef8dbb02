// Stand-in for the engine's animation types (UnityEngine): Animator keeps the state it was told to play;
// AnimationCurve evaluates its keys linearly. Nothing is animated.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the state last given to Play.</summary>
        public string PlayingState { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime) { PlayingState = stateName; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (Keyframe[])(keys ?? new Keyframe[0]).Clone();
            Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>Linear between the keys; before the first and after the last key it holds their values.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time > keys[i].time) continue;
                var a = keys[i - 1]; var b = keys[i];
                float span = b.time - a.time;
                return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
