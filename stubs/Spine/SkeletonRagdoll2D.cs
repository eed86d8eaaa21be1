// Stands in for spine-unity's SkeletonRagdoll2D (namespace Spine.Unity.Modules): whether the ragdoll is applied and its mix.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        bool applied;
        // How much the ragdoll overrides the animation, 0 to 1.
        float mix = 1;

        public void Apply()
        {
            applied = true;
            mix = 1;
        }

        public void Remove() => applied = false;

        /// <summary>Sets the mix; no bones are simulated, so it takes the target at once.</summary>
        public void SmoothMix(float target, float duration) => mix = target;
    }
}
