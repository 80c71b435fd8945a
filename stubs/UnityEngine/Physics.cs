// Stand-in for Unity's physics (Unity is not rebuilt): a Rigidbody that turns forces into velocity
// and position on each fixed step, with no gravity, rotation or collisions, and colliders that each
// stand for flat, level ground at their own height.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force
    }

    public enum RigidbodyInterpolation
    {
        Interpolate
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float angularDrag = 0.05f;
        public RigidbodyInterpolation interpolation;
        public Vector3 velocity;
        Vector3 force;
        Vector3 torque;

        // The total force and torque of the last fixed step, in world axes.
        public Vector3 lastForce { get; private set; }
        public Vector3 lastTorque { get; private set; }

        public void AddForce(Vector3 f) => force += f;
        public void AddForce(Vector3 f, ForceMode mode) => force += f;
        public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
        public void AddTorque(Vector3 t) => torque += t;
        public void AddRelativeForce(float x, float y, float z) => force += transform.TransformDirection(new Vector3(x, y, z));
        public void AddRelativeTorque(float x, float y, float z) => torque += transform.TransformDirection(new Vector3(x, y, z));

        internal void Step(float step)
        {
            velocity += force * (step / mass);
            transform.position += velocity * step;
            lastForce = force;
            lastTorque = torque;
            force = torque = Vector3.zero;
        }
    }

    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (GameObject g in GameObject.all)
            {
                Collider ground = g.GetComponent<Collider>();
                float distance = (g.transform.position.y - origin.y) / direction.y;
                if (g.active && ground != null && distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.point = origin + direction * distance;
                    hitInfo.collider = ground;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
    }

    /// <summary>
    /// This only holds its settings here; unlike Unity's, no wheel touches the ground or pushes on
    /// a body.
    /// </summary>
    public class WheelCollider : Component
    {
        public float radius;
        public float suspensionDistance;
        public JointSpring suspensionSpring;
    }
}
