// Stand-in for the Spine runtime (Spine, Spine.Unity), a skeleton renderer: it draws nothing. Its
// animation state plays the animations of a SkeletonData that the host hands in (names,
// durations, named events at times, bone positions), in game time, and raises Event and Complete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public string name;
        public string Name => name;
    }

    public class Event
    {
        public EventData data;
        public EventData Data => data;
        public float time;
    }

    public class Animation
    {
        public string Name { get; internal set; }
        public float Duration { get; internal set; }
        internal readonly List<Event> events = new List<Event>();
    }

    /// <summary>What the host hands in for a skeleton; an animation or bone it lacks is blank.</summary>
    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
        internal readonly Dictionary<string, Vector2> bones = new Dictionary<string, Vector2>();

        public SkeletonData AddAnimation(string name, float duration, params (float time, string name)[] events)
        {
            var a = new Animation { Name = name, Duration = duration };
            a.events.AddRange(events.Select(e => new Event { time = e.time, data = new EventData { name = e.name } }));
            animations[name] = a;
            return this;
        }

        public SkeletonData AddBone(string name, Vector2 skeletonSpacePosition)
        {
            bones[name] = skeletonSpacePosition;
            return this;
        }

        internal Animation FindAnimation(string name) =>
            animations.TryGetValue(name, out var a) ? a : animations[name] = new Animation { Name = name };
    }

    public class Bone
    {
        readonly Vector2 position;
        internal Bone(Vector2 position) { this.position = position; }
        public Vector2 GetSkeletonSpacePosition() => position;
    }

    public class Skeleton
    {
        readonly SkeletonData data;
        public float A = 1;
        internal Skeleton(SkeletonData data) { this.data = data; }
        public Bone FindBone(string boneName) => data.bones.TryGetValue(boneName, out var p) ? new Bone(p) : null;
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
        internal float time;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        readonly SkeletonData data;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        internal AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            tracks[trackIndex] = new TrackEntry { Animation = data.FindAnimation(animationName), Loop = loop };

        internal TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var t) ? t : null;

        /// <summary>Moves every track on; events fire as their time is passed, Complete at each end.</summary>
        internal void Update(float delta)
        {
            foreach (var entry in tracks.Values.ToList())
            {
                float duration = entry.Animation.Duration, from = entry.time, to = from + delta;
                entry.time = to;
                if (duration <= 0)
                {
                    if (entry.Loop || from == 0) Complete?.Invoke(entry);
                    continue;
                }
                int last = entry.Loop ? (int)(to / duration) : 0;
                for (int loop = entry.Loop ? (int)(from / duration) : 0; loop <= last && tracks.ContainsValue(entry); loop++)
                {
                    foreach (var e in entry.Animation.events)
                        if (loop * duration + e.time > from && loop * duration + e.time <= to) Event?.Invoke(entry, e);
                    float end = (loop + 1) * duration;
                    if (end > from && end <= to) Complete?.Invoke(entry);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        /// <summary>Handed in by the host; blank when it is not.</summary>
        public SkeletonData skeletonData;
        [NonSerialized] Skeleton skeletonInstance;
        [NonSerialized] AnimationState stateInstance;

        SkeletonData Data => skeletonData ??= new SkeletonData();
        public Skeleton Skeleton => skeletonInstance ??= new Skeleton(Data);
        public Skeleton skeleton => Skeleton;
        public AnimationState AnimationState => stateInstance ??= new AnimationState(Data);
        public AnimationState state => AnimationState;

        void Update() => AnimationState.Update(Time.deltaTime);
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public string AnimationName => AnimationState.GetCurrent(0)?.Animation.Name;
    }

    public class SkeletonGraphic : SkeletonRenderer { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpineAnimation : Attribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "") { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBone : Attribute
    {
        public SpineBone(string startsWith = "", string dataField = "") { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineEvent : Attribute
    {
        public SpineEvent(string startsWith = "", string dataField = "") { }
    }
}
