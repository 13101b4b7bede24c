// Stand-in of the Unity engine: 2D colliders and the point query. Circles and upright boxes,
// scaled with their object; triggers are raised by Host after each frame's Updates.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 HalfSize
        {
            get { return new Vector2(0, 0); }
        }

        internal virtual float Radius
        {
            get { return 0; }
        }

        // Two shapes overlap when the distance between their centres, outside the sum of the boxes,
        // is within the sum of the radii.
        internal bool Overlaps(Vector2 center, Vector2 halfSize, float radius)
        {
            Vector2 own = transform.position;
            float dx = Math.Max(Math.Abs(center.x - own.x) - halfSize.x - HalfSize.x, 0);
            float dy = Math.Max(Math.Abs(center.y - own.y) - halfSize.y - HalfSize.y, 0);
            return dx * dx + dy * dy <= (radius + Radius) * (radius + Radius);
        }

        internal bool Overlaps(Collider2D other)
        {
            return Overlaps(other.transform.position, other.HalfSize, other.Radius);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get { return radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y)); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        // The placeholder sprites are 1 x 1 unit, so this is also the sprite's size.
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize
        {
            get { return new Vector2(size.x * Math.Abs(transform.lossyScale.x) / 2, size.y * Math.Abs(transform.lossyScale.y) / 2); }
        }
    }

    public static class Physics2D
    {
        // The collider under the point with the lowest z, then the newest.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Host.Colliders().Where(c => c.Overlaps(point, new Vector2(0, 0), 0))
                .OrderBy(c => c.transform.position.z).ThenByDescending(c => c.id).FirstOrDefault();
        }
    }
}
