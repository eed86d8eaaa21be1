/*
 * Holds one Vector3 position, which is copied in at construction because Vector3 is a struct.
 */
using UnityEngine;

public class PointInTime
{
    public Vector3 position;

    public PointInTime(Vector3 _position)
    {
        position = _position;
    }
}
