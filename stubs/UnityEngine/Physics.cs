// Stand-in for Unity's physics and cameras: sphere colliders hit by rays, a Rigidbody that only
// takes forces, the CharacterController's velocity, and a perspective Camera's rays.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public void AddForce(Vector3 force) => velocity += force;
        public void AddTorque(Vector3 torque) => angularVelocity += torque;
    }

    public static class Physics
    {
        // The nearest sphere collider on an active object whose layer is in the mask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float nearest = maxDistance;
            foreach (GameObject o in Engine.Scene.Where(o => (layerMask & (1 << o.layer)) != 0).ToList())
                foreach (SphereCollider c in o.components.OfType<SphereCollider>())
                {
                    Vector3 to = c.transform.position - origin;
                    float along = Vector3.Dot(to, d), miss = to.sqrMagnitude - along * along, r2 = c.radius * c.radius;
                    if (miss > r2) continue;
                    float t = along - Mathf.Sqrt(r2 - miss);
                    if (t < 0f) t = along + Mathf.Sqrt(r2 - miss);
                    if (t < 0f || t > nearest) continue;
                    nearest = t;
                    hitInfo = new RaycastHit { point = origin + d * t, collider = c };
                }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f;
        public bool orthographic;

        public static Camera main => Engine.Scene.Where(o => o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, (transform.rotation * View(position)).normalized);

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * (View(position) * position.z);

        // The camera-space direction through a screen point, at depth 1, by the field of view.
        Vector3 View(Vector3 p)
        {
            float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector3((2f * p.x / Screen.width - 1f) * h * Screen.width / Screen.height, (2f * p.y / Screen.height - 1f) * h, 1f);
        }
    }
}
