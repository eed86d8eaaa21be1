using UnityEngine;

public class MoveBackground : MonoBehaviour
{
    public float speed;
    float offsetX;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Moves left by speed units per second, independent of frame rate. A negative speed moves
        // right.
        offsetX = Time.deltaTime * speed;
        transform.localPosition = new Vector3(transform.localPosition.x - offsetX, transform.localPosition.y,
            transform.localPosition.z);
    }
}
