// Stand-in for Unity's 2D physics queries: Physics2D.Raycast against box and circle colliders.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        internal abstract bool Contains(Vector2 p);

        internal Vector2 Center => transform.TransformPoint(offset);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override bool Contains(Vector2 p)
        {
            Vector2 s = transform.lossyScale, d = p - Center;
            return Mathf.Abs(d.x) <= Mathf.Abs(size.x * s.x) / 2f && Mathf.Abs(d.y) <= Mathf.Abs(size.y * s.y) / 2f;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override bool Contains(Vector2 p)
        {
            float r = radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
            return (p - Center).sqrMagnitude <= r * r;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Hits the enabled collider on an active object whose bounds contain the origin; of several, the one
        /// with the lowest world z (nearest the camera).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is never used: only colliders that contain the origin count, whereas
            // Unity's Raycast casts along the direction and reports the first collider the ray
            // meets.
            Collider2D hit = null;
            foreach (Object o in EngineLoop.FindAll(typeof(Collider2D)))
            {
                Collider2D c = (Collider2D)o;
                if (c.enabled && c.Contains(origin) && (hit == null || c.transform.position.z < hit.transform.position.z))
                {
                    hit = c;
                }
            }
            return new RaycastHit2D { collider = hit };
        }
    }
}
