// Stands in for Unity's engine: a plain 2D physics of boxes, gravity and contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    // Size and offset are scaled by the object's localScale, around transform.position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        internal Vector2 Min => new Vector2(Center.x - HalfWidth, Center.y - HalfHeight);

        internal Vector2 Max => new Vector2(Center.x + HalfWidth, Center.y + HalfHeight);

        /// <summary>
        /// Rotation is ignored here, while Unity turns the box with its object.
        /// </summary>
        private Vector2 Center => new Vector2(transform.position.x + offset.x * transform.localScale.x, transform.position.y + offset.y * transform.localScale.y);

        private float HalfWidth => size.x * Math.Abs(transform.localScale.x) / 2f;

        private float HalfHeight => size.y * Math.Abs(transform.localScale.y) / 2f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct LayerMask
    {
        public int value;
    }

    public static class Physics2D
    {
        private const float gravity = -9.81f;
        // Boxes this close still touch, so a body resting on ground stays one contact.
        private const float contactMargin = 0.01f;
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask)
        {
            foreach (var box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => (layerMask.value & (1 << b.gameObject.layer)) != 0))
            {
                var closest = new Vector2(Math.Clamp(point.x, box.Min.x, box.Max.x), Math.Clamp(point.y, box.Min.y, box.Max.y));
                if (Vector2.Distance(point, closest) <= radius)
                {
                    return box;
                }
            }
            return null;
        }

        internal static void Step()
        {
            var boxes = Object.FindObjectsOfType<BoxCollider2D>();
            var solids = boxes.Where(b => !b.isTrigger && b.GetComponent<Rigidbody2D>() == null).ToList();
            // Bodies are pushed out only of boxes without a Rigidbody2D, so two bodies pass
            // through each other; in Unity, dynamic bodies collide.
            foreach (var body in boxes.Select(b => b.GetComponent<Rigidbody2D>()).Where(b => b != null).Distinct())
            {
                body.velocity.y += gravity * body.gravityScale * Time.deltaTime;
                body.transform.position += new Vector3(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0f);
                foreach (var box in body.gameObject.components.OfType<BoxCollider2D>().Where(b => !b.isTrigger))
                {
                    foreach (var solid in solids)
                    {
                        PushOut(body, box, solid);
                    }
                }
            }

            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D a, BoxCollider2D b)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    var pair = (boxes[i], boxes[j]);
                    bool anyBody = boxes[i].GetComponent<Rigidbody2D>() != null || boxes[j].GetComponent<Rigidbody2D>() != null;
                    if (boxes[i].gameObject != boxes[j].gameObject && anyBody && Overlap(boxes[i], boxes[j], contactMargin))
                    {
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }
            touching = now;

            // Only the Enter messages are sent; Unity also sends OnTriggerExit2D, OnTriggerStay2D,
            // OnCollisionExit2D and OnCollisionStay2D.
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b, float margin)
        {
            return a.Min.x - margin < b.Max.x && b.Min.x - margin < a.Max.x && a.Min.y - margin < b.Max.y && b.Min.y - margin < a.Max.y;
        }

        // Pushes the body out along the axis of least overlap and stops it on that axis.
        private static void PushOut(Rigidbody2D body, BoxCollider2D box, BoxCollider2D solid)
        {
            if (!Overlap(box, solid, 0f))
            {
                return;
            }
            float overlapX = Math.Min(box.Max.x, solid.Max.x) - Math.Max(box.Min.x, solid.Min.x);
            float overlapY = Math.Min(box.Max.y, solid.Max.y) - Math.Max(box.Min.y, solid.Min.y);
            bool before = box.Min.x + box.Max.x < solid.Min.x + solid.Max.x;
            bool below = box.Min.y + box.Max.y < solid.Min.y + solid.Max.y;
            if (overlapX < overlapY)
            {
                body.transform.position += new Vector3(before ? -overlapX : overlapX, 0f, 0f);
                body.velocity.x = 0f;
            }
            else
            {
                body.transform.position += new Vector3(0f, below ? -overlapY : overlapY, 0f);
                body.velocity.y = 0f;
            }
        }
    }
}
