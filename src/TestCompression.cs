using UnityEngine;
using Spine.Unity;

/// <summary>
/// Empty component: Start and Update have no body, so it adds no behaviour.
/// </summary>
public class TestCompression : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
