/*
 * Reloads the active scene by build index whenever the configured key is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadSceneOnKeyDown : MonoBehaviour {
	public KeyCode reloadKey = KeyCode.R;

	void Update () {
		if (Input.GetKeyDown(reloadKey))
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
}
