/*
 * Bobs the object's local y between minY and maxY with Mathf.PingPong. Each one-way sweep takes
 * (maxY - minY) / speed seconds.
 */
using UnityEngine;

public class UpAndDown : MonoBehaviour
{
    public float speed;
    public float minY;
    public float maxY;

    private void Update()
    {
        float newY = minY + Mathf.PingPong(Time.time * speed, maxY - minY);
        transform.localPosition = new Vector3(transform.localPosition.x, newY, transform.localPosition.z);
    }
}
