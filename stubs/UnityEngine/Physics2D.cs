// Stand-in for Unity's engine: plain 2D physics, axis-aligned boxes moved by their velocity,
// with no gravity and no joint solving.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force)
        {
            velocity += force / mass * 0.02f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public class DistanceJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public static class LayerMask
    {
        static readonly List<string> Names = new List<string> { "Default" };

        public static int NameToLayer(string layerName)
        {
            // Registers an unknown name and returns its new index, whereas Unity returns -1 for a
            // layer that is not defined.
            if (!Names.Contains(layerName))
                Names.Add(layerName);
            return Names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Aggregate(0, (mask, layerName) => mask | 1 << NameToLayer(layerName));
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The nearest box on the mask that the ray enters within the distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            direction = direction / direction.magnitude;
            foreach (BoxCollider2D box in Boxes().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
            {
                Vector2 centre = box.transform.position;
                float enter = float.MinValue, exit = float.MaxValue;
                // A ray that starts inside a box gets a negative entry and misses that box; by
                // default, Unity reports it.
                if (Slab(origin.x - centre.x, direction.x, box.size.x / 2, ref enter, ref exit)
                    && Slab(origin.y - centre.y, direction.y, box.size.y / 2, ref enter, ref exit)
                    && enter >= 0 && enter <= exit && enter < distance)
                {
                    distance = enter;
                    hit.collider = box;
                    hit.point = origin + direction * enter;
                }
            }
            return hit;
        }

        static bool Slab(float from, float direction, float half, ref float enter, ref float exit)
        {
            if (direction == 0)
                return Math.Abs(from) < half;
            float a = (-half - from) / direction, b = (half - from) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return true;
        }

        static BoxCollider2D[] Boxes()
        {
            return Frames.Live<BoxCollider2D>().Where(b => b.enabled).ToArray();
        }

        /// <summary>
        /// Moves the bodies, then reports each pair of boxes that has just come to overlap.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in Frames.Live<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            BoxCollider2D[] boxes = Boxes();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (BoxCollider2D a in boxes)
                foreach (BoxCollider2D b in boxes)
                {
                    Vector3 apart = a.transform.position - b.transform.position;
                    // Any two overlapping boxes report, even when neither has a Rigidbody2D, and
                    // only enter messages exist; Unity needs a Rigidbody2D on one of them and also
                    // sends stay and exit messages.
                    if (a.gameObject == b.gameObject || Math.Abs(apart.x) * 2 >= a.size.x + b.size.x || Math.Abs(apart.y) * 2 >= a.size.y + b.size.y)
                        continue;
                    touching.Add((a, b));
                    if (Touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                        a.gameObject.Send("OnTriggerEnter2D", b);
                    else
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                }
            Touching = touching;
        }
    }
}
