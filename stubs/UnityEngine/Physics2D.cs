// Stands in for Unity's 2D physics: gravity, boxes, enter messages and friction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force) { velocity += force * Time.deltaTime; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal HashSet<BoxCollider2D> touching = new();
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public static class Physics2D
    {
        const float gravity = 9.81f, friction = 0.4f;

        static BoxCollider2D[] Boxes() => Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled).ToArray();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Boxes().Where(b =>
        {
            Vector2 c = b.transform.position;
            float dx = Math.Max(Math.Abs(point.x - c.x) - b.size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - c.y) - b.size.y / 2, 0);
            return (layerMask & 1 << b.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
        }).ToArray();

        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                var box = body.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled) continue;
                var t = body.transform;
                body.velocity.y -= gravity * Time.deltaTime;
                t.position += (Vector3)(body.velocity * Time.deltaTime);
                var before = box.touching;
                box.touching = new();
                foreach (var other in Boxes())
                {
                    Vector2 p = t.position, o = other.transform.position;
                    float dx = (box.size.x + other.size.x) / 2 - Math.Abs(p.x - o.x);
                    float dy = (box.size.y + other.size.y) / 2 - Math.Abs(p.y - o.y);
                    if (other == box || !other.enabled || dx <= 0 || dy <= 0) continue;
                    box.touching.Add(other);
                    if (!other.isTrigger && dx < dy)
                    {
                        t.position += new Vector3(Math.Sign(p.x - o.x) * dx, 0, 0);
                        body.velocity.x = 0;
                    }
                    else if (!other.isTrigger)
                    {
                        t.position += new Vector3(0, Math.Sign(p.y - o.y) * dy, 0);
                        body.velocity.y = 0;
                        // Friction here is a fixed deceleration applied only while the body rests
                        // on top of a solid box. Unity takes friction from physics materials.
                        if (p.y > o.y) body.velocity.x -= Math.Sign(body.velocity.x) * Math.Min(Math.Abs(body.velocity.x), friction * gravity * Time.deltaTime);
                    }
                    if (before.Contains(other)) continue;
                    // Only the moving body gets an enter message, and no exit or stay message
                    // exists. Unity also notifies the other collider and sends exit and stay
                    // messages.
                    if (other.isTrigger) body.gameObject.SendMessage("OnTriggerEnter2D", other);
                    else body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                }
            }
        }
    }
}
