// Stand-in for the Spine runtime (Spine, Spine.Unity): no skeleton data and nothing drawn; a
// skeleton keeps the skin set on it and an animation state keeps the animation set per track,
// each change printed as one Debug.Log line.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public readonly int TrackIndex;
        public readonly string AnimationName;
        public readonly bool Loop;

        public TrackEntry(int trackIndex, string animationName, bool loop)
        {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
        }
    }

    public class AnimationState
    {
        internal readonly Component Owner;
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(Component owner)
        {
            Owner = owner;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(trackIndex, animationName, loop);
            _tracks[trackIndex] = entry;
            Debug.Log("[spine] " + Owner.name + " track " + trackIndex + ": " + animationName + (loop ? " (loop)" : ""));
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            _tracks.Remove(trackIndex);
        }

        /// <summary>The entry playing on that track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return _tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }

    public class Skeleton
    {
        internal readonly Component Owner;

        public Skeleton(Component owner)
        {
            Owner = owner;
        }

        public string SkinName { get; private set; }

        public void SetSkin(string skinName)
        {
            SkinName = skinName;
            Debug.Log("[spine] " + Owner.name + " skin: " + skinName);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public string initialSkinName = "";
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        // Runtime state, never shared with a copy: a clone made by Instantiate builds its own.
        private AnimationState _state;

        public AnimationState state
        {
            get
            {
                if (_state == null || !ReferenceEquals(_state.Owner, this)) _state = new AnimationState(this);
                return _state;
            }
        }

        public AnimationState AnimationState => state;
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        private Skeleton _skeleton;
        private AnimationState _state;

        public Skeleton Skeleton
        {
            get
            {
                if (_skeleton == null || !ReferenceEquals(_skeleton.Owner, this)) _skeleton = new Skeleton(this);
                return _skeleton;
            }
        }

        public AnimationState AnimationState
        {
            get
            {
                if (_state == null || !ReferenceEquals(_state.Owner, this)) _state = new AnimationState(this);
                return _state;
            }
        }
    }
}
