// Stand-in for the Spine runtime, not the real one: no skeleton data and nothing is drawn; it
// keeps the animation that each track plays now.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { Animation = new Animation { Name = animationName }, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : Behaviour
    {
        public Spine.AnimationState AnimationState = new Spine.AnimationState();
        public float timeScale = 1;
    }
}
