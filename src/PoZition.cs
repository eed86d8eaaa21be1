/*
 * Defines serializable placement data for a weapon and a hat, namely local positions, Z rotations
 * and scales, so Unity can store and edit them in the Inspector.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocationWeapon
{
    public bool dualWield = true;

    public float reach;

    public bool twoHanded = false;

    public List<Vector2> hitVectors;
    public Vector2 LocalScale;

    /// <summary>
    /// Each hand pairs a 2D position with a Z-axis rotation.
    /// </summary>
    public Vector2 rightPos;
    public float rightRotZ;


    public Vector2 leftPos;
    public float leftRotZ;
}

[System.Serializable]
public class LocationHats
{
    public Vector2 Pos;
    public float RotZ;
    public Vector2 LocalScale;
}
