// Stands in for spine-unity's SkeletonDataAsset (namespace Spine.Unity): the skeleton data of a Spine JSON export file.
using System.IO;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        internal SkeletonData data;

        /// <summary>An asset holding the animations of the skeleton JSON file at path.</summary>
        public static SkeletonDataAsset FromJson(string path)
        {
            var asset = CreateInstance<SkeletonDataAsset>();
            asset.name = Path.GetFileNameWithoutExtension(path);
            asset.data = SkeletonData.Parse(File.ReadAllText(path));
            return asset;
        }
    }
}
