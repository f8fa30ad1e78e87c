// Stand-in for UnityEngine's wheel colliders and character controllers, plainly: a wheel is on the
// ground when a ray down from its centre meets a collider (not the car's own) within its radius
// and suspension travel; a character controller's Move stops on the top of a collider below it or
// at the side of one in its way, and tells the object's scripts what it hit.
namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring, damper;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public struct WheelHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public float mass = 1f;
        public JointSpring suspensionSpring;
        public WheelFrictionCurve forwardFriction;
        public WheelFrictionCurve sidewaysFriction;

        public override Bounds bounds => new Bounds(transform.position, Vector3.one * radius * 2f);

        public bool isGrounded => GetGroundHit(out WheelHit _);

        public bool GetGroundHit(out WheelHit hit)
        {
            bool found = Physics.Cast(transform.position, -transform.up, radius + suspensionDistance, ~0, transform.root, out RaycastHit ray);
            hit = new WheelHit { collider = ray.collider, point = ray.point };
            return found;
        }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Vector3 point { get; internal set; }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public bool detectCollisions = true;

        public bool isGrounded { get; private set; }

        public override Bounds bounds => new Bounds(transform.position + center, new Vector3(radius * 2f, height, radius * 2f));

        public CollisionFlags Move(Vector3 motion)
        {
            var flags = CollisionFlags.None;
            Vector3 at = transform.position;
            var flat = new Vector3(motion.x, 0f, motion.z);
            if (flat.sqrMagnitude > 0f && Physics.Cast(at + center, flat, flat.magnitude + radius, ~0, transform.root, out RaycastHit side))
            {
                flat = flat.normalized * Mathf.Max(0f, side.distance - radius);
                flags |= CollisionFlags.Sides;
                Hit(side);
            }
            at += flat;
            float bottom = center.y - height / 2f;
            isGrounded = false;
            if (motion.y <= 0f && Physics.Cast(at + Vector3.up * (center.y), Vector3.down, height / 2f - motion.y + 0.01f, ~0, transform.root, out RaycastHit below))
            {
                at.y = below.point.y - bottom;
                isGrounded = true;
                flags |= CollisionFlags.Below;
                Hit(below);
            }
            else at.y += motion.y;
            transform.position = at;
            return flags;
        }

        void Hit(RaycastHit hit) =>
            gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = hit.collider, point = hit.point }, SendMessageOptions.DontRequireReceiver);
    }
}
