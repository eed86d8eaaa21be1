// Stands in for spine-unity's components (namespace Spine.Unity): SkeletonAnimation, SkeletonGraphic and BoneFollower.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>What SkeletonAnimation and SkeletonGraphic share: the data asset, a skeleton and a state that plays in the frame loop.</summary>
    public class SkeletonComponent : MonoBehaviour
    {
        static readonly List<SkeletonComponent> playing = new List<SkeletonComponent>();

        static SkeletonComponent()
        {
            Host.SpineStep += Step;
            Host.Resetting += playing.Clear;
        }

        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1;
        Spine.AnimationState animationState;
        Skeleton skeletonInstance;

        /// <summary>Made on first use once skeletonDataAsset is set; null before.</summary>
        public Spine.AnimationState AnimationState { get { Build(); return animationState; } }
        public Skeleton Skeleton { get { Build(); return skeletonInstance; } }

        void Build()
        {
            if (animationState != null || skeletonDataAsset == null) return;
            skeletonInstance = new Skeleton(skeletonDataAsset.data);
            animationState = new Spine.AnimationState(skeletonDataAsset.data);
            playing.Add(this);
        }

        // Each active component's state moves on by deltaTime x its timeScale (the state applies its own TimeScale).
        // As with Update, a handler that throws is logged and the other components go on.
        static void Step(float deltaTime)
        {
            playing.RemoveAll(c => c == null);
            foreach (var c in playing.ToArray())
            {
                try { if (c != null && c.isActiveAndEnabled) c.animationState.Update(deltaTime * c.timeScale); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class SkeletonAnimation : SkeletonComponent
    {
        public Spine.AnimationState state => AnimationState;
        public Skeleton skeleton => Skeleton;
        /// <summary>The name of track 0's animation, null when the track is empty.</summary>
        public string AnimationName => state?.GetCurrent(0)?.Animation.Name;

        public void ClearState()
        {
            skeleton?.SetToSetupPose();
            state?.ClearTracks();
        }
    }

    public class SkeletonGraphic : SkeletonComponent { }

    /// <summary>Nothing of it is called; the stand-in keeps no bones to follow.</summary>
    public class BoneFollower : MonoBehaviour { }
}
