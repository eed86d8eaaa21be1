using UnityEngine;

/// <summary>
/// Flags of the scene that gate input and pickups; the values are set in the scene.
/// </summary>
public class SceneManagerCustom : MonoBehaviour
{
    public enum State { notStarted, gameStarted }

    public static SceneManagerCustom instance;
    public bool gameStarted;
    public bool inputStarted;
    public State currentState;

    private void Awake()
    {
        instance = this;
    }
}
