// Stand-in for Unity's physics and cameras: colliders, Rigidbody, rays, Physics.Raycast, Physics2D and the orthographic Camera.
// Boxes are axis-aligned and scaled with their transform; rotation is not taken into account.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct Bounds
    {
        public Vector3 min, max;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;

        public Bounds bounds { get { return new Bounds { min = new Vector3(Min(0), Min(1), Min(2)), max = new Vector3(Max(0), Max(1), Max(2)) }; } }

        internal float Min(int axis) { return Axis(transform.position + Vector3.Scale(center, transform.localScale), axis) - Math.Abs(Axis(Vector3.Scale(size, transform.localScale), axis)) / 2; }
        internal float Max(int axis) { return Min(axis) + Math.Abs(Axis(Vector3.Scale(size, transform.localScale), axis)); }

        internal bool Overlaps(BoxCollider other)
        {
            for (int axis = 0; axis < 3; axis++) if (Min(axis) >= other.Max(axis) || other.Min(axis) >= Max(axis)) return false;
            return true;
        }

        internal static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public class Collider2D : Component { }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics
    {
        // The nearest BoxCollider that the ray meets within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            // Only BoxColliders are tested, as axis-aligned boxes; Unity also tests sphere,
            // capsule, mesh and other colliders.
            foreach (BoxCollider box in Boxes())
            {
                // Since near starts at 0, a ray whose origin lies inside a box hits it at distance
                // 0, whereas Unity does not report a collider that contains the ray's origin.
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float origin = BoxCollider.Axis(ray.origin, axis), direction = BoxCollider.Axis(ray.direction, axis);
                    if (Math.Abs(direction) < 1e-6f)
                    {
                        if (origin < box.Min(axis) || origin > box.Max(axis)) far = -1;
                        continue;
                    }
                    float t1 = (box.Min(axis) - origin) / direction, t2 = (box.Max(axis) - origin) / direction;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && (hitInfo.collider == null || near < hitInfo.distance)) hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }

        internal static List<BoxCollider> Boxes()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).ToList();
        }

        private static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // Sends OnTriggerEnter / OnTriggerExit to both objects when a trigger box and a box start or stop overlapping,
        // where one of the two objects has a Rigidbody.
        internal static void Triggers()
        {
            List<BoxCollider> boxes = Boxes();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider trigger in boxes.Where(b => b.isTrigger))
                foreach (BoxCollider other in boxes)
                    if (other != trigger && !(other.isTrigger && boxes.IndexOf(other) < boxes.IndexOf(trigger))
                        && (trigger.GetComponent<Rigidbody>() != null || other.GetComponent<Rigidbody>() != null) && trigger.Overlaps(other))
                        now.Add((trigger, other));
            foreach ((BoxCollider a, BoxCollider b) in now.Where(p => !touching.Contains(p))) Send("OnTriggerEnter", a, b);
            foreach ((BoxCollider a, BoxCollider b) in touching.Where(p => !now.Contains(p))) Send("OnTriggerExit", a, b);
            touching = now;
        }

        internal static void Reset() { touching.Clear(); }

        private static void Send(string message, BoxCollider a, BoxCollider b)
        {
            foreach (MonoBehaviour behaviour in a.GetComponents<MonoBehaviour>()) Engine.Send(behaviour, message, b);
            foreach (MonoBehaviour behaviour in b.GetComponents<MonoBehaviour>()) Engine.Send(behaviour, message, a);
        }
    }

    public static class Physics2D
    {
        // The scenes hold no 2D colliders, so these find none.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }

        public static Collider2D[] OverlapPointAll(Vector2 point) { return new Collider2D[0]; }
    }

    // An orthographic camera looking along +z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // The first active camera of the scene.
        public static Camera main { get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

        private float Unit { get { return 2 * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
        }

        /// <summary>
        /// The ray always points along +z and ignores the camera's rotation, where Unity uses the
        /// camera's forward direction.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
    }
}
