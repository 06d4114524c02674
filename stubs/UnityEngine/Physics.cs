// Stand-in for the Unity engine's physics: box and sphere colliders in world space (rotation and
// scale ignored), ray and sphere queries, and rigid bodies that fall and are stopped by solid colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class PhysicMaterial : Object { }

    /// <summary>A box of that size around the object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public PhysicMaterial sharedMaterial;
        public PhysicMaterial material { get => sharedMaterial; set => sharedMaterial = value; }

        internal Vector3 Center => transform.position;
        internal virtual Vector3 Half => size * 0.5f;

        /// <summary>Distance from a point to the shape, 0 inside it.</summary>
        internal virtual float Distance(Vector3 point)
        {
            var (offset, half, outside) = (point - Center, Half, new Vector3());
            for (int i = 0; i < 3; i++) outside[i] = Math.Max(0, Math.Abs(offset[i]) - half[i]);
            return outside.magnitude;
        }

        /// <summary>Distance along a unit direction to the shape, negative when the ray misses.</summary>
        internal virtual float Hit(Vector3 origin, Vector3 direction)
        {
            var (offset, half) = (Center - origin, Half);
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-6f)
                {
                    if (Math.Abs(offset[i]) > half[i]) return -1;
                    continue;
                }
                float a = (offset[i] - half[i]) / direction[i], b = (offset[i] + half[i]) / direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : -1;
        }
    }

    public class BoxCollider : Collider { }

    /// <summary>Treated as its box.</summary>
    public class CapsuleCollider : Collider { }

    /// <summary>Treated as its box.</summary>
    public class MeshCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 Half => new Vector3(radius, radius, radius);

        internal override float Distance(Vector3 point) => Math.Max(0, Vector3.Distance(point, Center) - radius);

        internal override float Hit(Vector3 origin, Vector3 direction)
        {
            var offset = origin - Center;
            float b = Vector3.Dot(offset, direction), c = Vector3.Dot(offset, offset) - radius * radius, d = b * b - c;
            return d < 0 ? -1 : -b - MathF.Sqrt(d);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>Only impulses are used: an impulse changes the velocity by force / mass.</summary>
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public static class Physics
    {
        const float gravity = -9.81f;

        static IEnumerable<Collider> Colliders() => Object.FindObjectsOfType<Collider>();

        /// <summary>The nearest hit, skipping layer 2 ("Ignore Raycast") and colliders that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            var unit = direction.normalized;
            foreach (var c in Colliders().Where(c => c.gameObject.layer != 2 && c.Distance(origin) > 0))
            {
                float distance = c.Hit(origin, unit);
                if (distance >= 0 && distance < hit.distance)
                    hit = new RaycastHit { collider = c, point = origin + unit * distance, distance = distance };
            }
            return hit.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Colliders().Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(position) < radius);

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => c.Distance(position) < radius).ToArray();

        /// <summary>Moves each non-kinematic body by its velocity under gravity, axis by axis; a move that
        /// would make its colliders newly overlap another solid collider ends at the contact and stops that axis.</summary>
        internal static void Step()
        {
            var solid = Colliders().Where(c => !c.isTrigger).ToList();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.velocity.y += gravity * Engine.frameTime;
                var own = solid.Where(c => Within(c.transform, body.transform)).ToList();
                var others = solid.Except(own).ToList();
                for (int axis = 0; axis < 3; axis++)
                {
                    var move = new Vector3();
                    move[axis] = body.velocity[axis] * Engine.frameTime;
                    float allowed = Math.Abs(move[axis]);
                    foreach (var c in own)
                        foreach (var o in others.Where(o => !Overlap(c, o, new Vector3()) && Overlap(c, o, move)))
                            allowed = Math.Min(allowed, Math.Max(0, Math.Abs(c.Center[axis] - o.Center[axis]) - c.Half[axis] - o.Half[axis] - 0.0001f));
                    if (allowed < Math.Abs(move[axis]))
                    {
                        move[axis] = Math.Sign(move[axis]) * allowed;
                        body.velocity[axis] = 0;
                    }
                    body.transform.position += move;
                }
            }
        }

        static bool Within(Transform t, Transform ancestor) => t != null && (t == ancestor || Within(t.parent, ancestor));

        static bool Overlap(Collider a, Collider b, Vector3 shift)
        {
            var (offset, reach) = (a.Center + shift - b.Center, a.Half + b.Half);
            for (int i = 0; i < 3; i++)
                if (Math.Abs(offset[i]) >= reach[i]) return false;
            return true;
        }
    }
}
