// Stand-in for the Unity engine, not the engine: box colliders, raycasts and overlap queries, bodies
// whose velocity forces change (nothing is simulated: no gravity, no collision response), and the
// sprite and animator state that the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // A world box centred on the transform's position.
        Vector2 half => this is BoxCollider2D box ? box.size * 0.5f : Vector2.zero;
        internal Vector2 min => (Vector2)transform.position - half;
        internal Vector2 max => (Vector2)transform.position + half;

        internal bool Overlaps(Collider2D other) => min.x <= other.max.x && other.min.x <= max.x && min.y <= other.max.y && other.min.y <= max.y;

        internal float Distance(Vector2 point) => new Vector3(Math.Max(Math.Max(min.x - point.x, point.x - max.x), 0), Math.Max(Math.Max(min.y - point.y, point.y - max.y), 0)).magnitude;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public static class Physics2D
    {
        public static bool queriesStartInColliders = true;

        // The nearest collider on the masked layers that the ray meets within distance; triggers count.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            var d = direction * (1 / ((Vector3)direction).magnitude);
            var hit = new RaycastHit2D();
            foreach (var collider in Colliders(layerMask))
            {
                if (!queriesStartInColliders && collider.Distance(origin) == 0) continue;
                float near = 0, far = distance;
                if (Slab(origin.x, d.x, collider.min.x, collider.max.x, ref near, ref far) && Slab(origin.y, d.y, collider.min.y, collider.max.y, ref near, ref far))
                {
                    distance = near;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Colliders(layerMask).FirstOrDefault(c => c.Distance(point) <= radius);

        static IEnumerable<Collider2D> Colliders(int layerMask) => PlayerLoop.Components().OfType<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

        // Narrows [near, far] to where the ray lies between min and max on one axis.
        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
