// Stand-in for the Unity engine (not Unity's code): box colliders and the physics queries the
// game calls. Bounds are position ± size/2 · lossyScale; rotation is ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        /// <summary>
        /// Only BoxCollider supplies bounds in this stub; every other collider returns false, so
        /// Cast and OverlapSphere skip it, unlike Unity, whose raycasts and overlap queries also
        /// find sphere, capsule and mesh colliders.
        /// </summary>
        internal virtual bool GetBounds(out Vector3 theMin, out Vector3 theMax) { theMin = theMax = transform.position; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override bool GetBounds(out Vector3 theMin, out Vector3 theMax)
        {
            Vector3 c = transform.position;
            Vector3 s = transform.lossyScale;
            Vector3 e = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2f;
            theMin = c - e;
            theMax = c + e;
            return true;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        private const float Epsilon = 1E-03f;

        private static List<Collider> ActiveColliders()
        {
            List<Collider> result = new List<Collider>();
            foreach (GameObject go in Player.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component comp in go.components)
                {
                    Collider col = comp as Collider;
                    if (col != null) result.Add(col);
                }
            }
            return result;
        }

        private static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        /// <summary>Slab test; a box that holds the origin is not hit.</summary>
        private static bool Cast(Collider theCol, Vector3 theOrigin, Vector3 theDir, float theMaxDistance, out RaycastHit theHit)
        {
            theHit = new RaycastHit();
            Vector3 min, max;
            if (!theCol.GetBounds(out min, out max)) return false;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                if (Axis(theOrigin, i) < Axis(min, i) - Epsilon || Axis(theOrigin, i) > Axis(max, i) + Epsilon) inside = false;
            }
            if (inside) return false;
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            int nearAxis = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = Axis(theOrigin, i), d = Axis(theDir, i), lo = Axis(min, i), hi = Axis(max, i);
                if (Math.Abs(d) < 1E-12f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tNear) { tNear = t1; nearAxis = i; }
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar) return false;
            }
            if (tNear < 0 || tNear > theMaxDistance) return false;
            float sign = -Math.Sign(Axis(theDir, nearAxis));
            theHit.point = theOrigin + theDir * tNear;
            theHit.normal = new Vector3(nearAxis == 0 ? sign : 0, nearAxis == 1 ? sign : 0, nearAxis == 2 ? sign : 0);
            theHit.distance = tNear;
            theHit.collider = theCol;
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
            hitInfo = new RaycastHit();
            foreach (RaycastHit hit in hits)
            {
                if (hitInfo.collider == null || hit.distance < hitInfo.distance) hitInfo = hit;
            }
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> result = new List<RaycastHit>();
            Vector3 dir = Vector3.Normalize(direction);
            if (dir == Vector3.zero) return result.ToArray();
            foreach (Collider col in ActiveColliders())
            {
                RaycastHit hit;
                if (Cast(col, origin, dir, maxDistance, out hit)) result.Add(hit);
            }
            return result.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider col in ActiveColliders())
            {
                Vector3 min, max;
                if (!col.GetBounds(out min, out max)) continue;
                Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if (Vector3.Distance(closest, position) <= radius) result.Add(col);
            }
            return result.ToArray();
        }
    }
}
