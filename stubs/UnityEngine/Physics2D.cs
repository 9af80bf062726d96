// Stand-in for the engine's plain 2D physics: Rigidbody2D moves its object each step, and
// CircleCollider2D overlaps are reported by Engine. There is no contact response.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse,
    }

    public class Rigidbody2D : Component
    {
        private Vector2 m_force;

        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;
        public float drag { get; set; }

        public void AddForce(Vector2 p_force, ForceMode2D p_mode = ForceMode2D.Force)
        {
            if (p_mode == ForceMode2D.Impulse)
            {
                velocity += p_force / mass;
            }
            else
            {
                m_force += p_force;
            }
        }

        internal void Simulate(float p_step)
        {
            // Only the accumulated force and drag change the velocity here, with no gravity,
            // unlike Unity, where a dynamic Rigidbody2D also accelerates by Physics2D.gravity
            // times its gravityScale.
            velocity = (velocity + m_force / mass * p_step) / (1 + drag * p_step);
            m_force = Vector2.zero;
            transform.position += (Vector3)(velocity * p_step);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        internal virtual bool Touches(Collider2D p_other)
        {
            return false;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        /// <summary>
        /// Two triggers never meet, nor two colliders under one Rigidbody2D.
        /// </summary>
        internal override bool Touches(Collider2D p_other)
        {
            Rigidbody2D a_body = GetComponentInParent<Rigidbody2D>();
            if ((isTrigger && p_other.isTrigger) || (a_body != null && a_body == p_other.GetComponentInParent<Rigidbody2D>()) || !(p_other is CircleCollider2D a_circle))
            {
                return false;
            }
            float a_reach = radius * transform.WorldScale + a_circle.radius * a_circle.transform.WorldScale;
            return (transform.position - p_other.transform.position).sqrMagnitude < a_reach * a_reach;
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D p_collider)
        {
            collider = p_collider;
        }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
