// Stands in for the LeanPool object pool (Lean.Pool.LeanPool).
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        /// <summary>A clone of prefab placed at position and rotation under parent (nothing despawns, so none is reused).</summary>
        public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent) where T : Component =>
            Object.Instantiate(prefab, position, rotation, parent);
    }
}
