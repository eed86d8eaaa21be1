// Stands in for Unity's engine: 2D colliders, rigidbodies, the trigger check and OverlapCircleAll (boxes only).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        /// <summary>Half the size of the box in world units (scaled by the transforms).</summary>
        internal virtual Vector2 HalfExtents => Vector2.zero;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale, p = transform.position;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        /// <summary>Enabled, on an active object, and not on a body taken out of the simulation.</summary>
        internal bool InSimulation => enabled && gameObject.activeInHierarchy && (attachedRigidbody == null || attachedRigidbody.simulated);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
    }

    public static class Physics2D
    {
        /// <summary>Pairs of colliders that overlapped at the last check.</summary>
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Collider2D[] Colliders() => Host.behaviours.OfType<Collider2D>().Where(c => !c.destroyed && c.InSimulation).ToArray();

        /// <summary>
        /// After FixedUpdate: each pair of boxes that starts to overlap, one of them with a Rigidbody2D,
        /// sends OnTriggerEnter2D(other) to every Behaviour on both objects.
        /// </summary>
        internal static void CheckTriggers()
        {
            Collider2D[] all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (a.gameObject == b.gameObject || (ra == null && rb == null) || ra == rb || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Notify(a, b);
                    Notify(b, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify(Collider2D self, Collider2D other)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (Behaviour b in self.gameObject.GetComponents<Behaviour>()) Host.Send(b, "OnTriggerEnter2D", other);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.Center, cb = b.Center, ha = a.HalfExtents, hb = b.HalfExtents;
            return Mathf.Abs(ca.x - cb.x) <= ha.x + hb.x && Mathf.Abs(ca.y - cb.y) <= ha.y + hb.y;
        }

        /// <summary>The colliders on the mask's layers whose box meets the circle.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            return Colliders().Where(c =>
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
                Vector2 center = c.Center, half = c.HalfExtents;
                float dx = System.Math.Max(Mathf.Abs(point.x - center.x) - half.x, 0), dy = System.Math.Max(Mathf.Abs(point.y - center.y) - half.y, 0);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }
    }
}
