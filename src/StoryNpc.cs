/*
 * Holds references to a mesh renderer, Spine animation and head object, with no logic.
 */
using UnityEngine;
using Spine.Unity;

public class StoryNpc : MonoBehaviour
{
    public MeshRenderer meshRenderer;
    public SkeletonAnimation spine;
    public GameObject head;
}
