// A plain stand-in for the Unity engine's 2D physics, not Unity itself. Bodies move by their velocity
// and gravity pulls them down; a body with an enabled solid collider lands one unit above a ground
// object that the host names. Every other contact starts and ends when the host says (touch, part),
// or ends by itself when the two move apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public Transform transform { get { return gameObject.transform; } }
    }

    static class Physics
    {
        const int None = 0, Trigger = 1, Solid = 2;
        const float Apart = 0.5f;
        internal static List<GameObject> grounds = new List<GameObject>();
        static List<Contact> contacts = new List<Contact>();

        class Contact
        {
            public GameObject a, b;
            public float start;
            public int kind;
            public bool ground, parted;
        }

        internal static void Reset()
        {
            grounds.Clear();
            contacts.Clear();
        }

        // A new touch of two objects already in contact ends the old contact first.
        internal static void Touch(GameObject a, GameObject b)
        {
            Part(a, b);
            contacts.Add(new Contact { a = a, b = b, start = (a.transform.position - b.transform.position).magnitude });
        }

        internal static void Part(GameObject a, GameObject b)
        {
            Contact c = Find(a, b);
            if (c != null)
            {
                c.parted = true;
            }
        }

        static Contact Find(GameObject a, GameObject b)
        {
            return contacts.FirstOrDefault(c => !c.parted && ((c.a == a && c.b == b) || (c.a == b && c.b == a)));
        }

        // None without an enabled collider, Trigger when every enabled one is a trigger, else Solid.
        static int Side(GameObject o)
        {
            int side = None;
            if (o.activeInHierarchy)
            {
                foreach (Collider2D c in o.components.OfType<Collider2D>().Where(c => c.enabled))
                {
                    side = Math.Max(side, c.isTrigger ? Trigger : Solid);
                }
            }
            return side;
        }

        internal static void Step(float dt)
        {
            List<Rigidbody2D> bodies = Host.All(Host.roots, true).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (Rigidbody2D body in bodies)
            {
                // Gravity here is a fixed 9.81 downwards on every body, while Unity takes it from
                // Physics2D.gravity and does not pull kinematic or static bodies.
                body.velocity.y -= 9.81f * body.gravityScale * dt;
            }
            foreach (Contact c in contacts.Where(c => c.kind == Solid && !c.ground))
            {
                Stop(c.a, c.b);
                Stop(c.b, c.a);
            }
            foreach (Rigidbody2D body in bodies)
            {
                Vector3 from = body.transform.position;
                Vector3 to = from + new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
                GameObject landed = null;
                if (Side(body.gameObject) == Solid)
                {
                    foreach (GameObject g in grounds)
                    {
                        float floor = g.transform.position.y + 1;
                        if (from.y >= floor - 1e-3f && to.y < floor && (landed == null || floor > landed.transform.position.y + 1))
                        {
                            landed = g;
                        }
                    }
                }
                if (landed != null)
                {
                    to.y = landed.transform.position.y + 1;
                    body.velocity.y = Math.Max(body.velocity.y, 0);
                    if (Find(body.gameObject, landed) == null)
                    {
                        contacts.Add(new Contact { a = body.gameObject, b = landed, ground = true });
                    }
                }
                body.transform.position = to;
            }
            foreach (Contact c in contacts.ToArray())
            {
                Vector3 gap = c.a.transform.position - c.b.transform.position;
                bool ends = c.parted || c.a.destroyed || c.b.destroyed || (c.ground ? Math.Abs(gap.y - 1) > 1e-3f : gap.magnitude > c.start + Apart);
                int kind = ends ? None : Math.Min(Side(c.a), Side(c.b));
                if (kind != c.kind)
                {
                    if (c.kind != None)
                    {
                        Send(c, c.kind, "Exit");
                    }
                    c.kind = kind;
                    if (kind != None)
                    {
                        Send(c, kind, "Enter");
                    }
                }
                else if (kind != None)
                {
                    Send(c, kind, "Stay");
                }
                if (ends)
                {
                    contacts.Remove(c);
                }
            }
        }

        // A solid contact stops the body's velocity towards the other object.
        static void Stop(GameObject o, GameObject other)
        {
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            Vector3 d = other.transform.position - o.transform.position;
            if (body == null)
            {
                return;
            }
            // Only the velocity on the axis with the larger offset is zeroed here, and bodies are
            // never pushed apart, whereas Unity's solver also separates overlapping colliders.
            if (Math.Abs(d.x) > Math.Abs(d.y))
            {
                if (body.velocity.x * d.x > 0)
                {
                    body.velocity.x = 0;
                }
            }
            else if (body.velocity.y * d.y > 0)
            {
                body.velocity.y = 0;
            }
        }

        static void Send(Contact c, int kind, string phase)
        {
            Send(c.a, c.b, kind, phase);
            Send(c.b, c.a, kind, phase);
        }

        static void Send(GameObject to, GameObject other, int kind, string phase)
        {
            Collider2D collider = other.GetComponent<Collider2D>();
            object arg = kind == Trigger ? collider : new Collision2D { gameObject = other, collider = collider };
            string message = (kind == Trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            foreach (MonoBehaviour s in to.components.OfType<MonoBehaviour>().ToArray())
            {
                // Disabled scripts get no contact message in this stub, unlike Unity, which sends
                // collision and trigger messages to disabled MonoBehaviours as well.
                if (s.enabled && to.activeInHierarchy)
                {
                    Host.Send(s, message, arg);
                }
            }
        }
    }
}
