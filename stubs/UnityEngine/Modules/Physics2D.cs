// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D and its shapes, Collision2D, RaycastHit2D, Physics2D):
// bodies and colliders hold their values; no simulation runs, no collisions are raised and casts hit nothing.
namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // Mass is ignored here, so the change matches Unity only for a body of mass 1, because
            // Unity divides the force by the mass.
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            float change = mode == ForceMode2D.Impulse ? torque : torque * Time.fixedDeltaTime;
            // Rotational inertia is ignored here, whereas Unity divides the torque by the body's
            // inertia.
            angularVelocity += change * Mathf.Rad2Deg;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; set; }
        public ContactPoint2D[] contacts { get; set; } = new ContactPoint2D[0];
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D[0];
        }
    }
}
