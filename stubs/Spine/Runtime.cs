// Stand-in for the parts of the spine-csharp runtime that src/Spine lacks: skeleton, slots, skeleton data, animations and the animation state.
using System.Collections.Generic;

namespace Spine
{
    public class ExposedList<T> : List<T> { }

    public class Event { }

    public class AtlasPage { }

    public class Animation
    {
        public string name;
        /// <summary>Length in seconds.</summary>
        public float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }

    public class SkeletonData
    {
        public ExposedList<Animation> animations = new ExposedList<Animation>();
    }

    public class SlotData
    {
        public string name;
        /// <summary>Setup-pose colour.</summary>
        public float r = 1f, g = 1f, b = 1f, a = 1f;

        public SlotData(string name) { this.name = name; }
    }

    public class Slot
    {
        public SlotData data;
        public float R, G, B, A;

        public Slot(SlotData data)
        {
            this.data = data;
            SetToSetupPose();
        }

        internal void SetToSetupPose()
        {
            R = data.r; G = data.g; B = data.b; A = data.a;
        }
    }

    public class Skeleton
    {
        public ExposedList<Slot> slots = new ExposedList<Slot>();
        /// <summary>Tint of the whole skeleton.</summary>
        public float r = 1f, g = 1f, b = 1f, a = 1f;

        public void SetToSetupPose()
        {
            foreach (Slot slot in slots) slot.SetToSetupPose();
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; }
        public bool Loop { get; }

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }
    }

    /// <summary>The animation playing on each track.</summary>
    public class AnimationState
    {
        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data; }

        /// <summary>Plays an animation of the skeleton data; one the data does not list gets a nominal length of 1 s.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = data != null ? data.animations.Find(a => a.name == animationName) : null;
            while (tracks.Count <= trackIndex) tracks.Add(null);
            return tracks[trackIndex] = new TrackEntry(animation ?? new Animation(animationName, 1f), loop);
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void ClearTracks() { tracks.Clear(); }
    }
}
