// Stand-in for the Spine runtime (Spine, Spine.Unity): the animation state keeps the animation set on each
// track and its loop flag; nothing is drawn or timed, so Complete is never raised.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public string AnimationName { get; internal set; }
        public bool Loop { get; internal set; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public float TimeScale { get; set; } = 1f;
        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { AnimationName = animationName, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }
        public void ClearTracks() => tracks.Clear();
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        readonly AnimationState state = new AnimationState();
        public AnimationState AnimationState => state;
    }
}
