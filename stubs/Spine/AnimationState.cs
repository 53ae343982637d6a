// Stand-in for Spine's AnimationState and TrackEntry: tracks of timed animations that raise their named events, complete, loop and hand over to queued entries.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float timeScale = 1f;
        internal TrackEntry next;

        /// <summary>
        /// Only Complete and Event exist here; Spine's TrackEntry and AnimationState also raise
        /// Start, Interrupt, End and Dispose, so replacing an entry with SetAnimation or clearing a
        /// track here sends the old entry no notice.
        /// </summary>
        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryEventDelegate Event;

        internal void RaiseComplete() => Complete?.Invoke(this);
        internal void RaiseEvent(Spine.Event e) => Event?.Invoke(this, e);
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        const float Epsilon = 1e-4f;
        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = data.FindAnimation(animationName), TrackIndex = trackIndex, Loop = loop };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null)
            {
                var first = SetAnimation(trackIndex, animationName, loop);
                first.Delay = delay > 0 ? delay : 0;
                return first;
            }
            bool isCurrent = true;
            while (last.next != null) { last = last.next; isCurrent = false; }
            // Spine also subtracts the mix duration between the two animations from this delay;
            // with no mixing here, the queued entry starts exactly where the previous one ends,
            // e.g. a looping 0.5 s entry at track time 0.7 gives 0.5 * (1 + 1) = 1.0.
            if (delay <= 0)
            {
                float duration = last.Animation.Duration;
                float time = isCurrent ? last.TrackTime : 0f;
                if (duration <= 0) delay += time;
                else delay += last.Loop ? duration * (1 + (int)(time / duration)) : System.Math.Max(duration, time);
            }
            var entry = new TrackEntry { Animation = data.FindAnimation(animationName), TrackIndex = trackIndex, Loop = loop, Delay = delay };
            last.next = entry;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex < tracks.Count) tracks[trackIndex] = null;
        }

        public void ClearTracks() => tracks.Clear();

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                float left = delta;
                var entry = tracks[i];
                while (entry != null)
                {
                    if (entry.Delay > 0)
                    {
                        entry.Delay -= left;
                        if (entry.Delay > 0) break;
                        left = -entry.Delay;
                        entry.Delay = 0;
                    }
                    Advance(entry, left);
                    if (i >= tracks.Count || tracks[i] != entry) break;
                    var next = entry.next;
                    if (next == null || entry.TrackTime + Epsilon < next.Delay) break;
                    left = entry.timeScale > 0 ? System.Math.Max(0f, entry.TrackTime - next.Delay) / entry.timeScale : 0f;
                    next.Delay = 0;
                    tracks[i] = next;
                    entry = next;
                }
            }
        }

        void Advance(TrackEntry entry, float delta)
        {
            float step = delta * entry.timeScale;
            if (step <= 0) return;
            float from = entry.TrackTime, to = from + step;
            float duration = entry.Animation.Duration;
            float ends = duration > 0 ? (float)System.Math.Round(to / duration) : 0f;
            if (ends > 0 && System.Math.Abs(to - ends * duration) < Epsilon) to = ends * duration;
            entry.TrackTime = to;
            if (duration <= 0)
            {
                if (entry.Loop || from == 0) RaiseComplete(entry);
                return;
            }
            for (int cycle = (int)((from + Epsilon) / duration); ; cycle++)
            {
                if (!entry.Loop && cycle > 0) return;
                float start = cycle * duration, end = start + duration;
                float low = from <= start ? -1f : from - start, high = System.Math.Min(to, end) - start;
                foreach (var key in entry.Animation.events ?? new List<EventKey>())
                {
                    if (key.time > low + Epsilon && key.time <= high + Epsilon)
                    {
                        var e = new Spine.Event(new EventData(key.name), key.time);
                        entry.RaiseEvent(e);
                        Event?.Invoke(entry, e);
                    }
                }
                if (to + Epsilon < end) return;
                RaiseComplete(entry);
                if (!entry.Loop || to <= end + Epsilon) return;
            }
        }

        void RaiseComplete(TrackEntry entry)
        {
            entry.RaiseComplete();
            Complete?.Invoke(entry);
        }
    }
}
