using Spine.Unity;
using UnityEngine;

/// <summary>
/// The character on screen; ItemManager sets its pose through spine.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    public static CharacterManager instance;
    public SkeletonAnimation spine;

    private void Awake()
    {
        instance = this;
    }
}
