// Stands in for the Spine runtime's AnimationState and TrackEntry (namespace Spine): tracks that play animations in time and raise their events.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        internal readonly int trackIndex;
        internal float time;
        internal bool ended;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            this.trackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public Animation Animation { get; }
        public bool Loop { get; }
    }

    public class AnimationState
    {
        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data; }

        public float TimeScale { get; set; } = 1;
        /// <summary>Raised for each event key that a track's time passes.</summary>
        public event Action<TrackEntry, Event> Event;
        /// <summary>Raised each time an animation reaches its end (every loop for a looping one).</summary>
        public event Action<TrackEntry> Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = data.FindAnimation(animationName)
                ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            var entry = new TrackEntry(trackIndex, animation, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        /// <summary>Empties the track; the stand-in models no mixing, so it empties at once.</summary>
        public void SetEmptyAnimation(int trackIndex, float mixDuration) => SetCurrent(trackIndex, null);

        public void ClearTracks() => tracks.Clear();

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
        }

        internal void Update(float delta)
        {
            delta *= TimeScale;
            if (delta <= 0) return;
            for (int i = 0; i < tracks.Count; i++)
                if (tracks[i] != null) Advance(tracks[i], delta);
        }

        // A handler may set another animation: the replaced entry then stops at once.
        void Advance(TrackEntry entry, float delta)
        {
            if (entry.ended) return;
            float duration = entry.Animation.Duration, from = entry.time, to = from + delta;
            if (!entry.Loop || duration <= 0)
            {
                bool end = to >= duration;
                if (!Fire(entry, from, end ? duration : to, end)) return;
                entry.time = Math.Min(to, duration);
                if (!end) return;
                entry.ended = !entry.Loop;
                Complete?.Invoke(entry);
                return;
            }
            while (to >= duration)
            {
                if (!Fire(entry, from, duration, true)) return;
                entry.time = from = 0;
                to -= duration;
                Complete?.Invoke(entry);
                if (GetCurrent(entry.trackIndex) != entry) return;
            }
            if (Fire(entry, from, to, false)) entry.time = to;
        }

        // Raises the keys from 'from' up to 'to' ('to' itself only at an animation's end); false once the entry is replaced.
        bool Fire(TrackEntry entry, float from, float to, bool includeEnd)
        {
            foreach (var e in entry.Animation.events)
            {
                if (e.Time < from || e.Time > to || (e.Time == to && !includeEnd)) continue;
                Event?.Invoke(entry, e);
                if (GetCurrent(entry.trackIndex) != entry) return false;
            }
            return true;
        }
    }
}
