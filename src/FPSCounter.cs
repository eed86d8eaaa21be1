/*
 * Measures the frame rate by sampling the frame count over each `frequency`-second interval in an
 * endless coroutine. It writes the rounded result to the Text on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour {

	public float frequency = 0.5f;
	public int FramesPerSec { get; protected set; }

    Text txt_fps;
	// Use this for initialization
	void Start () {
        txt_fps = GetComponent<Text>();
        StartCoroutine (FPS ());
	}
	
	IEnumerator FPS() {

		for (;;) {
			int lastFrameCount = Time.frameCount;
			float lastTime = Time.realtimeSinceStartup;
			yield return new WaitForSeconds (frequency);
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;

			// Example: 30 frames over 0.5 s gives 60.
			FramesPerSec =  Mathf.RoundToInt (frameCount / timeSpan);
            txt_fps.text = "FPS: "+FramesPerSec;
		}
	}
}
