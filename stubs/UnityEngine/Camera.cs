// Stands in for Unity's engine: Camera, an orthographic view centred on the camera's x and y.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        const float nearClipPlane = 0.3f;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Behaviour b in Host.behaviours)
                    if (b is Camera c && !c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3((position.x - cam.x) / HalfWidth * Screen.width / 2f + Screen.width / 2f,
                               (position.y - cam.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f,
                               position.z - cam.z);
        }

        /// <summary>z of the point is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (position.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
                               cam.y + (position.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize,
                               cam.z + position.z);
        }

        /// <summary>Starts on the near plane under the screen point and looks along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), Vector3.forward);
    }
}
