// Stand-in for the Unity engine's 2D physics: Rigidbody2D motion without gravity, circle colliders,
// trigger and collision messages (bodies pass through each other), and Physics2D.OverlapCircle.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        private Vector2? movePosition;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>
        /// Moves the body to the position at the next physics step.
        /// </summary>
        public void MovePosition(Vector2 target)
        {
            movePosition = target;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force * (Time.fixedDeltaTime / mass);
        }

        internal void Step()
        {
            if (movePosition.HasValue)
            {
                position = movePosition.Value;
                movePosition = null;
            }
            position += velocity * Time.fixedDeltaTime;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract float reach { get; }

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal bool Overlaps(Vector2 center, float radius)
        {
            // Distances use the radius alone, with no collider offset and no transform scale; in
            // Unity a circle collider's radius grows with its object's scale.
            return ((Vector2)transform.position - center).magnitude < reach + radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float reach
        {
            get { return radius; }
        }
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        /// <summary>
        /// The pairs that touched at the last step, and whether each was a trigger contact.
        /// </summary>
        internal static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask)
        {
            return Engine.Live<Collider2D>().FirstOrDefault(c => (layerMask.value & 1 << c.gameObject.layer) != 0 && c.Overlaps(point, radius));
        }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
            {
                body.Step();
            }
            List<Collider2D> colliders = Engine.Live<Collider2D>();
            var touching = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    if ((bodyA != null || bodyB != null) && bodyA != bodyB && a.Overlaps(b.transform.position, b.reach))
                    {
                        touching[(a, b)] = a.isTrigger || b.isTrigger;
                    }
                }
            }
            Dictionary<(Collider2D, Collider2D), bool> before = contacts;
            contacts = touching;
            foreach (var ((a, b), trigger) in touching)
            {
                if (!before.ContainsKey((a, b)))
                {
                    Send(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
                }
                else if (trigger)
                {
                    Send(a, b, "OnTriggerStay2D", true);
                }
            }
            // Only trigger pairs get Stay and Exit messages: a solid pair that keeps touching or
            // parts sends nothing, whereas Unity sends OnCollisionStay2D and OnCollisionExit2D.
            foreach (var ((a, b), trigger) in before)
            {
                if (trigger && !touching.ContainsKey((a, b)))
                {
                    Send(a, b, "OnTriggerExit2D", true);
                }
            }
        }

        private static void Send(Collider2D a, Collider2D b, string message, bool trigger)
        {
            Engine.SendToObject(a.gameObject, message, trigger ? b : new Collision2D(b.gameObject));
            Engine.SendToObject(b.gameObject, message, trigger ? a : new Collision2D(a.gameObject));
        }
    }
}
