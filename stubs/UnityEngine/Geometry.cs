// Stands in for Unity's Rect, Ray, Plane and LayerMask.

namespace UnityEngine
{
    /// <summary>
    /// Holds only the four fields, while Unity's Rect also offers xMin, center, Contains and more.
    /// </summary>
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            float m = direction.magnitude;
            this.direction = m > 0 ? direction / m : direction;
        }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            float m = inNormal.magnitude;
            normal = m > 0 ? inNormal / m : inNormal;
            distance = -Vector3.Dot(normal, inPoint);
        }

        /// <summary>Distance along the ray to the plane; false (and 0) when parallel, false when behind.</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(along) < 1e-6f) { enter = 0; return false; }
            enter = -(Vector3.Dot(ray.origin, normal) + distance) / along;
            return enter > 0;
        }
    }

    /// <summary>
    /// Unity's LayerMask also has GetMask and NameToLayer, and neither exists here.
    /// </summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
