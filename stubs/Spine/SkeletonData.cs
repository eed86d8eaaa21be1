// Stands in for the Spine runtime's skeleton data (namespace Spine): SkeletonData read from Spine's JSON export, Animation, EventData, Event, Skeleton.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Spine
{
    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        /// <summary>Null when the skeleton has no animation of that name.</summary>
        public Animation FindAnimation(string animationName) =>
            animations.TryGetValue(animationName, out var a) ? a : null;

        /// <summary>Reads each animation's name, its event keys and its duration (the last key time of any timeline).</summary>
        internal static SkeletonData Parse(string json)
        {
            var data = new SkeletonData();
            using (var doc = JsonDocument.Parse(json))
            {
                if (!doc.RootElement.TryGetProperty("animations", out var animations)) return data;
                foreach (var a in animations.EnumerateObject())
                {
                    var animation = new Animation(a.Name, LastKeyTime(a.Value));
                    if (a.Value.TryGetProperty("events", out var keys))
                        foreach (var key in keys.EnumerateArray())
                            animation.events.Add(new Event(key.TryGetProperty("time", out var t) ? t.GetSingle() : 0,
                                new EventData(key.GetProperty("name").GetString())));
                    animation.events.Sort((x, y) => x.Time.CompareTo(y.Time));
                    data.animations[a.Name] = animation;
                }
            }
            return data;
        }

        static float LastKeyTime(JsonElement e)
        {
            float last = 0;
            if (e.ValueKind == JsonValueKind.Object)
                foreach (var p in e.EnumerateObject())
                    last = Math.Max(last, p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetSingle() : LastKeyTime(p.Value));
            else if (e.ValueKind == JsonValueKind.Array)
                foreach (var item in e.EnumerateArray())
                    last = Math.Max(last, LastKeyTime(item));
            return last;
        }
    }

    public class Animation
    {
        internal readonly List<Event> events = new List<Event>();

        public Animation(string name, float duration) { Name = name; Duration = duration; }

        public string Name { get; }
        public float Duration { get; }
    }

    public class EventData
    {
        public EventData(string name) { Name = name; }

        public string Name { get; }
    }

    public class Event
    {
        public Event(float time, EventData data) { Time = time; Data = data; }

        public float Time { get; }
        public EventData Data { get; }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data) { Data = data; }

        public SkeletonData Data { get; }
        /// <summary>-1 mirrors the skeleton horizontally.</summary>
        public float ScaleX { get; set; } = 1;

        /// <summary>The stand-in keeps no bones or slots, so there is no pose to reset.</summary>
        public void SetToSetupPose() { }
    }
}
