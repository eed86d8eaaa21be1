/*
 * Recolors a belt's sprites in two independent groups, setting every renderer in a group to one
 * color.
 */
using Spine.Unity;
using UnityEngine;

public class KungfuBelt : MonoBehaviour
{
    public SpriteRenderer[] mainSrs;
    public SpriteRenderer[] altSrs;
    public BoneFollower boneFollower;
    public void SetMainColor(Color color)
    {
        for (int i = 0; i < mainSrs.Length; i++)
        {
            mainSrs[i].color = color;
        }
    }
    /// <summary>
    /// Touches only altSrs, so the main group's colors stay as they were.
    /// </summary>
    public void SetAltColor(Color color)
    {
        for (int i = 0; i < altSrs.Length; i++)
        {
            altSrs[i].color = color;
        }
    }
}
