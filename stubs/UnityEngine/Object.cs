// A plain stand-in for the Unity engine, not Unity itself: objects, components and the transform
// hierarchy, with only the members that the game's scripts, the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            Host.DestroyAt(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            Host.DestroyAt(obj, t);
        }

        // Copies the object, its children and its components' field values; references to parts of
        // the original point at the same parts of the copy. The copy starts next frame.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(map, null);
            foreach (Object made in map.Values)
            {
                for (System.Type t = made.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(made) is Object value && map.TryGetValue(value, out Object mapped))
                        {
                            f.SetValue(made, mapped);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.roots.Add(copy);
            Host.Print("created " + copy.name + " at " + position);
            return (T)map[original];
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        bool isactive = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Host.roots.Add(this);
        }

        public bool activeSelf { get { return isactive; } }
        public bool active { get { return isactive; } }
        public bool activeInHierarchy { get { return isactive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value != isactive)
            {
                isactive = value;
                Host.Print((value ? "shown " : "hidden ") + name);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            Host.roots.Remove(copy);
            copy.tag = tag;
            copy.isactive = isactive;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                Component made = (Component)c.Clone();
                made.gameObject = copy;
                made.Copied();
                copy.components.Add(made);
                map[c] = made;
            }
            if (parent != null)
            {
                copy.transform.parent = parent;
                copy.transform.position = copy.transform.parent.position + (transform.position - transform.parent.position);
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(map, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void Copied()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Copied()
        {
            started = false;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
        }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 local;
        Transform parenttransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        // Kept relative to the parent, so children move with it.
        public Vector3 position
        {
            get { return parenttransform == null ? local : parenttransform.position + local; }
            set { local = parenttransform == null ? value : value - parenttransform.position; }
        }

        public Transform parent
        {
            get { return parenttransform; }
            set
            {
                Vector3 world = position;
                if (parenttransform != null)
                {
                    parenttransform.children.Remove(this);
                }
                else
                {
                    Host.roots.Remove(gameObject);
                }
                parenttransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    Host.roots.Add(gameObject);
                }
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Along the object's own axes.
        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        internal void Detach()
        {
            if (parenttransform != null)
            {
                parenttransform.children.Remove(this);
            }
            Host.roots.Remove(gameObject);
        }
    }
}
