/*
 * At Start, stores the main camera's z, the mover's world position and this layer's local position
 * as base values, alongside public parallax settings.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

public class BackgroundLayer : MonoBehaviour
{
    public GameObject mover;
    public Vector3 offset;
    public Vector3 camOffset;
    public float originalY;
    public float parallaxFactor;
    public bool zoomEffectOn;
    public bool bgTrees;
    public float zoomOffset;
    public Vector3 startingOffset;

    // Use this for initialization
    void Start()
    {
        // Needs a camera tagged MainCamera, because Camera.main is null when none exists.
        zoomOffset = Camera.main.transform.position.z;
        camOffset = mover.transform.position;
        offset = transform.localPosition;
        // originalY keeps the mover's starting height.
        originalY = camOffset.y;
    }

    // Update is called once per frame
    void LateUpdate()
    {
    }
}
