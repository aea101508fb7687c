// Stand-in for the Spine runtime (Spine, Spine.Unity): SkeletonAnimation plays the placeholder
// skeleton data the scene gives (each animation's length and its named events with times) on one
// track, raising Event and Complete as Spine does. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Event
    {
        readonly string name;
        public Event(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public class AnimationData
    {
        public readonly string name;
        public readonly float duration;
        public readonly (string name, float time)[] events;
        public AnimationData(string name, float duration, params (string, float)[] events) { this.name = name; this.duration = duration; this.events = events; }
    }

    public class SkeletonData
    {
        public readonly List<AnimationData> animations;
        public SkeletonData(params AnimationData[] animations) { this.animations = animations.ToList(); }
        public AnimationData FindAnimation(string name) => animations.FirstOrDefault(a => a.name == name);
    }

    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        readonly SkeletonData data;
        AnimationData current;
        bool loop, finished;
        float time;
        int passes;

        public AnimationState(SkeletonData data) { this.data = data; }

        /// <summary>
        /// trackIndex is ignored: the one track always reports index 0, and the call returns the
        /// animation data rather than the TrackEntry Spine returns.
        /// </summary>
        public AnimationData SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = data?.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            current = animation;
            this.loop = loop;
            time = 0;
            passes = 0;
            finished = false;
            return animation;
        }

        /// <summary>Moves the track on; each handler sees the pass it was raised for.</summary>
        public void Update(float delta)
        {
            // Events and Complete fire from Update itself; the Spine runtime advances time in
            // Update and raises them when the state is applied.
            if (current == null || finished) return;
            var entry = current;
            float from = time;
            time += delta;
            float end = Math.Max(entry.duration, 0.01f);
            while (true)
            {
                foreach (var e in entry.events.Where(e => e.time > from && e.time <= Math.Min(time, end)).ToList())
                {
                    Event?.Invoke(this, 0, new Spine.Event(e.name));
                    if (current != entry) return;
                }
                if (time < end) return;
                passes++;
                Complete?.Invoke(this, 0, passes);
                if (current != entry) return;
                if (!loop) { finished = true; time = end; return; }
                time -= end;
                from = -1e-6f;
            }
        }

        public override string ToString() => current?.name ?? "<none>";
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset
    {
        public readonly SkeletonData data;
        public SkeletonDataAsset(SkeletonData data) { this.data = data; }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string AnimationName;
        public bool loop;
        Spine.AnimationState animationState;

        public Spine.AnimationState state
        {
            get
            {
                if (animationState != null) return animationState;
                animationState = new Spine.AnimationState(skeletonDataAsset?.data);
                if (!string.IsNullOrEmpty(AnimationName)) animationState.SetAnimation(0, AnimationName, loop);
                return animationState;
            }
        }

        void Update() => state.Update(Time.deltaTime);
    }
}
