// Stand-in for the Unity engine (UnityEngine): box colliders and ray and sphere queries against
// their world bounds, over the active objects of the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Colliders are gathered with FindObjectsOfType, so only active objects take part, and every
    /// query tests axis-aligned world bounds.
    /// </summary>
    public class Collider : Component
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The world box around the rotated corners.
        public override Bounds bounds
        {
            get
            {
                var rotation = transform.rotation;
                Vector3 extents = Vector3.zero;
                foreach (var axis in new[] { new Vector3(size.x, 0, 0), new Vector3(0, size.y, 0), new Vector3(0, 0, size.z) })
                {
                    var r = rotation * axis / 2;
                    extents += new Vector3(Math.Abs(r.x), Math.Abs(r.y), Math.Abs(r.z));
                }
                return new Bounds(transform.position + rotation * center, extents * 2);
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders() => Object.FindObjectsOfType<Collider>();

        // The nearest collider whose bounds the ray enters within maxDistance; a ray that starts
        // inside a box does not hit it.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var collider in Colliders())
            {
                // Unity tests the rotated box itself, but this stub tests the axis-aligned box
                // around it, so a rotated box can be hit where Unity would miss; CheckSphere works
                // the same way.
                var b = collider.bounds;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], min = b.min[i], max = b.max[i];
                    if (Math.Abs(d) < 1e-7f)
                    {
                        if (o < min || o > max) exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = collider, distance = enter, point = ray.origin + ray.direction * enter };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(new Ray(origin, direction), out _, maxDistance);

        public static bool CheckSphere(Vector3 position, float radius) => Colliders().Any(c =>
        {
            var b = c.bounds;
            float distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float gap = Math.Max(b.min[i] - position[i], Math.Max(0, position[i] - b.max[i]));
                distance += gap * gap;
            }
            return distance <= radius * radius;
        });
    }
}
