// Stand-in for the Unity engine's physics, plain: each collider is the box round its shape in
// world axes. Each fixed step compares the overlapping pairs (one of each pair a trigger) with the
// step before and sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to the scripts of both
// objects. Rigidbodies keep their velocity and do not move; the character controller's Move moves it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 Size { get { return Vector3.zero; } }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        /// <summary>
        /// Scale is left out of the box, unlike Unity, which sizes a collider by its transform's
        /// scale.
        /// </summary>
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Quaternion r = transform.rotation;
            Vector3 h = Size * 0.5f;
            Vector3 a = r * new Vector3(h.x, 0, 0), b = r * new Vector3(0, h.y, 0), c = r * new Vector3(0, 0, h.z);
            var half = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
            Vector3 middle = transform.position + r * center;
            min = middle - half;
            max = middle + half;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Size { get { return Vector3.one * radius * 2; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 Size { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 Size { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }

        /// <summary>Moves by motion; nothing blocks it.</summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            // Pairs are found with no Rigidbody on either object, unlike Unity, which sends
            // trigger messages only when one of the two has a Rigidbody or is a character
            // controller.
            var live = new List<Collider>();
            foreach (Component c in Engine.Components())
                if (c is Collider col && col.enabled) live.Add(col);
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && (live[i].isTrigger || live[j].isTrigger) && Overlap(live[i], live[j]))
                        now.Add((live[i], live[j]));
            foreach ((Collider, Collider) p in now)
                Tell(p, pairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            var next = new HashSet<(Collider, Collider)>(now);
            foreach ((Collider, Collider) p in pairs)
                if (!next.Contains(p)) Tell(p, "OnTriggerExit");
            pairs = next;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out Vector3 amin, out Vector3 amax);
            b.Bounds(out Vector3 bmin, out Vector3 bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        static void Tell((Collider, Collider) p, string message)
        {
            Tell(p.Item1, p.Item2, message);
            Tell(p.Item2, p.Item1, message);
        }

        static void Tell(Collider to, Collider other, string message)
        {
            if (!to.Live || !other.Live) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, message, other);
        }

        /// <summary>The nearest non-trigger collider whose box the ray crosses, skipping any that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            float[] o = { origin.x, origin.y, origin.z };
            Vector3 n = direction.normalized;
            float[] d = { n.x, n.y, n.z };
            foreach (Component c in Engine.Components())
            {
                // Triggers are skipped on every call and no layer mask is taken, unlike Unity,
                // whose raycasts hit triggers by default.
                if (!(c is Collider col) || !col.enabled || col.isTrigger) continue;
                col.Bounds(out Vector3 min, out Vector3 max);
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                float near = 0, far = best;
                bool inside = true;
                for (int k = 0; k < 3; k++)
                {
                    inside &= o[k] >= lo[k] && o[k] <= hi[k];
                    if (Math.Abs(d[k]) < 1e-8f)
                    {
                        if (o[k] < lo[k] || o[k] > hi[k]) far = -1;
                        continue;
                    }
                    float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far) continue;
                best = near;
                hitInfo.collider = col;
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        /// <summary>Pushes the velocity away from the point, weaker toward the edge of the radius, as one fixed step of force would.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (isKinematic || away.magnitude > explosionRadius) return;
            // Mass is not used, so each body moves as one of Unity's default mass of 1 would. A
            // zero radius pushes no body that is off the point, unlike Unity, which then applies
            // the full force at any distance.
            velocity += away.normalized * explosionForce * (1 - away.magnitude / explosionRadius) * Time.fixedDeltaTime;
        }
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class CharacterJoint : Component
    {
    }

    public struct LayerMask
    {
    }

    public enum HumanBodyBones
    {
    }
}
