/*
 * Scrolls the renderer's material texture over time, looping the offset between 0 and 1.
 */
using UnityEngine;

public class SM_TransSphere : MonoBehaviour {

    public float scrollSpeed = 0.5f;
    public bool U = false;
    public bool V = false;
    public float offset = 0.0f;
    public Material material;

    void Start()
    {
        material = GetComponent<Renderer>().material;
    }

    void Update()
    {

        // For example, a speed of 0.5 at time 3.4 gives 1.7 % 1 = 0.7; with neither U nor V set,
        // the offset is left unchanged.
        offset = (Time.time * scrollSpeed) % 1;
        if (U && V)
            material.mainTextureOffset = new Vector2(offset, offset);
        else if (U && !V)
        {
            material.mainTextureOffset = new Vector2(0, offset);
        }
        else if (!U && V)
        {
            material.mainTextureOffset = new Vector2(offset, 0);
        }

    }
}
