// Stand-in for Spine's skeleton data and its Unity asset: the animations (name, duration, named events) listed in assets/data/<name>.json.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    [Serializable]
    public class Animation
    {
        public const float UnknownDuration = 1f;

        public string name;
        public float duration;
        public List<EventKey> events = new List<EventKey>();

        public string Name => name;
        public float Duration => duration;
    }

    [Serializable]
    public class EventKey
    {
        public string name;
        public float time;
    }

    public class EventData
    {
        public EventData(string name) { Name = name; }
        public string Name { get; }
    }

    public class Event
    {
        public Event(EventData data, float time) { Data = data; Time = time; }
        public EventData Data { get; }
        public float Time { get; }
    }

    public class SkeletonData
    {
        readonly List<Animation> animations;

        public SkeletonData(List<Animation> animations) { this.animations = animations ?? new List<Animation>(); }

        public List<Animation> Animations => animations;

        public Animation FindAnimation(string animationName)
        {
            var found = animations.Find(a => a != null && a.name == animationName);
            // A name with no matching animation gets a new one-second animation with no events
            // here, so playing it still completes; Spine's FindAnimation returns null and
            // SetAnimation by name then throws.
            return found ?? new Animation { name = animationName, duration = Animation.UnknownDuration };
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data) { Data = data; }
        public SkeletonData Data { get; }
        public string SkinName { get; private set; }

        public void SetSkin(string skinName) { SkinName = skinName; }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public List<Spine.Animation> animations = new List<Spine.Animation>();

        public SkeletonData GetSkeletonData(bool quiet) => new SkeletonData(animations);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
        public SpineAnimation(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSkin : Attribute
    {
        public SpineSkin(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false) { }
    }
}
