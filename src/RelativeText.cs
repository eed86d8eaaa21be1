/*
 * Places this object at the main camera's screen projection of a target plus an offset. Start
 * places it once, LateUpdate then snaps or eases it each frame, and it destroys itself once the
 * target is gone.
 */
using UnityEngine;


public class RelativeText : MonoBehaviour
{
      public GameObject target;
      public Vector3 offset;
      public float followSpeed;
      public bool onlyY;
      public bool fullChase;

      public void Start()
    {
            transform.position = Camera.main.WorldToScreenPoint(target.transform.position) + offset;
    }

    private void LateUpdate()
    {
        // Unity's overloaded null check is also true for a destroyed target, so the follower is
        // removed along with it.
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }
        
        // With onlyY, the current x and z are kept and only the projected y is followed.
        if (onlyY)
        {
            if (fullChase)
                transform.position = new Vector3(transform.position.x, (Camera.main.WorldToScreenPoint(target.transform.position) + offset).y, transform.position.z);
            else
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, (Camera.main.WorldToScreenPoint(target.transform.position) + offset).y, transform.position.z), Time.fixedDeltaTime * followSpeed);
        }
        else
        {
            // fullChase snaps to the point; otherwise Lerp closes a fraction fixedDeltaTime ×
            // followSpeed of the gap per frame, e.g. 0.02 × 10 = 0.2, and Lerp clamps that
            // fraction at 1.
            if (fullChase)
                transform.position = Camera.main.WorldToScreenPoint(target.transform.position) + offset;
            else
                transform.position = Vector3.Lerp(transform.position, Camera.main.WorldToScreenPoint(target.transform.position) + offset, Time.fixedDeltaTime * followSpeed);

        }


    }
}
