// Stand-in for the Unity engine's physics, plain: a Rigidbody integrates its velocity (gravity when
// useGravity and not kinematic) and rests on the solid colliders below it; colliders are boxes; two
// colliders that start to overlap, one with a Rigidbody, get OnTriggerEnter (either is a trigger) or
// OnCollisionEnter, and OnCollisionStay while they touch; Raycast hits those boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is placed by position only: the transform's rotation and scale are ignored,
        /// while Unity's BoxCollider turns and scales with its transform.
        /// </summary>
        internal Vector3 Min => transform.position + center - size / 2f;

        internal Vector3 Max => transform.position + center + size / 2f;

        internal Rigidbody attachedBody
        {
            get
            {
                for (var t = transform; t != null; t = t.parentTransform)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        internal Collider other;

        public GameObject gameObject => other.gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class LayerMask
    {
        private static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "enemy", "edie", "gold", "gold1", "attackPlDash", "Player", "attack", "", "", "ground"
        };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static HashSet<(Collider, Collider, bool)> touching = new HashSet<(Collider, Collider, bool)>();

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y + 1e-3f && amax.y + 1e-3f >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        internal static void Step(float dt)
        {
            var colliders = Engine.Live<Collider>().ToList();
            foreach (var rb in Engine.Live<Rigidbody>())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                var c = rb.constraints;
                var move = rb.velocity * dt;
                if ((c & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0;
                if ((c & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0;
                if ((c & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0;
                rb.transform.position += move;
                Rest(rb, colliders);
            }
            var now = new HashSet<(Collider, Collider, bool)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    var ra = a.attachedBody;
                    var rbb = b.attachedBody;
                    if (ra == null && rbb == null || ra != null && ra == rbb) continue;
                    if (!Overlap(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Solid colliders that overlap are never pushed apart here, except through
                    // Rest, while Unity's solver separates them.
                    if (!trigger && (ra == null || ra.isKinematic) && (rbb == null || rbb.isKinematic)) continue;
                    now.Add((a, b, trigger));
                    bool entered = !touching.Contains((a, b, trigger));
                    // Triggers only get OnTriggerEnter, never OnTriggerStay or OnTriggerExit, and
                    // OnCollisionExit is never sent, while Unity sends all of these.
                    if (trigger)
                    {
                        if (!entered) continue;
                        Send(a, "OnTriggerEnter", b);
                        Send(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        var msg = entered ? "OnCollisionEnter" : "OnCollisionStay";
                        Send(a, msg, new Collision { other = b });
                        Send(b, msg, new Collision { other = a });
                    }
                }
            touching = now;
        }

        internal static void Reset() => touching = new HashSet<(Collider, Collider, bool)>();

        /// <summary>A physics message goes to the scripts on the collider's object and on its body's.</summary>
        private static void Send(Collider c, string message, object arg)
        {
            var body = c.attachedBody;
            foreach (var go in body != null && body.gameObject != c.gameObject ? new[] { c.gameObject, body.gameObject } : new[] { c.gameObject })
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && mb.live) Engine.Call(mb, message, arg, true);
        }

        /// <summary>A falling body stops on top of a solid collider that has no Rigidbody.</summary>
        private static void Rest(Rigidbody rb, List<Collider> colliders)
        {
            foreach (var own in rb.gameObject.components.OfType<Collider>().ToList())
            {
                if (own.isTrigger) continue;
                foreach (var ground in colliders)
                {
                    if (ground.isTrigger || ground.attachedBody != null || !ground.gameObject.activeInHierarchy) continue;
                    Vector3 min = own.Min, max = own.Max, gmin = ground.Min, gmax = ground.Max;
                    if (min.x > gmax.x || max.x < gmin.x || min.z > gmax.z || max.z < gmin.z) continue;
                    if (min.y >= gmax.y || max.y <= gmin.y || rb.velocity.y > 0) continue;
                    if (min.y < gmax.y - 0.5f * (gmax.y - gmin.y)) continue;
                    rb.transform.position += new Vector3(0, gmax.y - min.y, 0);
                    rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                }
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in Engine.Live<Collider>())
            {
                // Triggers are skipped, while Unity's default lets rays hit them
                // (queriesHitTriggers).
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!RayBox(origin, direction, c.Min, c.Max, out var d) || d > maxDistance || d >= best) continue;
                best = d;
                hitInfo = new RaycastHit { point = origin + direction * d };
            }
            return best < float.MaxValue;
        }

        /// <summary>
        /// dist is counted in lengths of dir, so maxDistance is in world units only when dir has
        /// length 1, while Unity normalizes the direction. A ray that starts inside a box hits it
        /// at distance 0, while Unity does not report colliders the ray starts inside.
        /// </summary>
        private static bool RayBox(Vector3 o, Vector3 dir, Vector3 min, Vector3 max, out float dist)
        {
            float tmin = 0f, tmax = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) { dist = 0; return false; }
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { dist = 0; return false; }
            }
            dist = tmin;
            return true;
        }
    }
}
