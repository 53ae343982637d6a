// Stand-in for Spine's SkeletonAnimation and SkeletonGraphic components: a skeleton with a skin and an animation state that plays each frame; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public abstract class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public float timeScale = 1f;

        [NonSerialized] Skeleton currentSkeleton;
        [NonSerialized] Spine.AnimationState currentState;

        static readonly List<SkeletonRenderer> playing = new List<SkeletonRenderer>();
        static readonly HashSet<SkeletonRenderer> registered = new HashSet<SkeletonRenderer>(ReferenceEqualityComparer.Instance);

        public Skeleton Skeleton { get { Initialize(false); return currentSkeleton; } }
        public Skeleton skeleton => Skeleton;
        public Spine.AnimationState AnimationState { get { Initialize(false); Register(); return currentState; } }

        public void Initialize(bool overwrite)
        {
            if (currentSkeleton != null && !overwrite) return;
            // Without a data asset this builds an empty skeleton and animation state, where
            // spine-unity's Initialize returns and leaves them unset.
            var data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData(null);
            currentSkeleton = new Skeleton(data);
            if (!string.IsNullOrEmpty(initialSkinName)) currentSkeleton.SetSkin(initialSkinName);
            currentState = new Spine.AnimationState(data);
            Register();
        }

        void Register()
        {
            if (!registered.Add(this)) return;
            playing.Add(this);
            Engine.OnFrameTick -= Tick;
            Engine.OnFrameTick += Tick;
            Engine.OnReset -= Clear;
            Engine.OnReset += Clear;
        }

        static void Clear()
        {
            playing.Clear();
            registered.Clear();
        }

        static void Tick()
        {
            foreach (var renderer in playing.ToArray())
            {
                if (renderer == null)
                {
                    playing.Remove(renderer);
                    registered.Remove(renderer);
                }
                else if (renderer.enabled && renderer.gameObject.activeInHierarchy && renderer.currentState != null)
                {
                    renderer.currentState.Update(Time.deltaTime * renderer.timeScale);
                }
            }
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
    }

    /// <summary>
    /// SkeletonGraphic derives from SkeletonRenderer here; in spine-unity it is a separate
    /// MaskableGraphic UI component.
    /// </summary>
    public class SkeletonGraphic : SkeletonRenderer
    {
    }
}
