/*
 * Turns a left mouse button release into an attack event that carries which side of the character
 * was clicked. This happens only when time is running and both the game and input have started.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputManager : MonoBehaviour
{
    public static InputManager instance;
    public delegate void AttackAction(int side);
    public static event AttackAction OnAttackPressed;
    float width, height;
    public Vector3 Mouse;

    void Awake()
    {
        instance = this;
        // The screen size is read once, in Awake.
        width = Screen.width;
        height = Screen.height;
    }

    /// <summary>
    /// Casts the camera ray onto a plane facing +Z at depth z. If the ray runs parallel to the
    /// plane, Raycast leaves distance at 0 and the ray origin is returned.
    /// </summary>
    Vector3 GetWorldPositionMouse(Vector3 screenPosition, float z)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);
        Plane xy = new Plane(Vector3.forward, new Vector3(0, 0, z));
        float distance;
        xy.Raycast(ray, out distance);
        return ray.GetPoint(distance);
    }


    // Update is called once per frame
    void Update()
    {
        // Input is ignored while paused (timeScale 0).
        if (Time.timeScale <= 0) { return; }
        if (SceneManagerCustom.instance.gameStarted && SceneManagerCustom.instance.inputStarted)
        {
            if (Input.GetMouseButtonUp(0))
            {
                //Block the click if the button clicked was a UI button
                if (EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject.layer == 12)
                {
                    return;
                }

                Mouse = GetWorldPositionMouse(Input.mousePosition, CharacterManager.instance.transform.position.z);
                // With the mouse at x 3 and the character at x 1, side is 1; an equal x gives -1.
                int side = Mouse.x > CharacterManager.instance.transform.position.x ? 1 : -1;
                OnAttackPressed(side);
            }
        }
    }

    public void retunOK()
    {

    }
}
