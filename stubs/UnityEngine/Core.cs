// Stand-in for the Unity engine, not the engine: the objects, components and transforms that src/
// calls, with only the members it uses. Player.cs runs them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// In this stub, an original that is not a GameObject fails the cast, unlike Unity, which
        /// also clones components and other objects.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Player.clone((GameObject)original);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject c = Player.clone(original);
            c.transform.position = position;
            c.transform.rotation = rotation;
            return c;
        }

        public static void Destroy(Object o)
        {
            // A component passed here fails the cast when the deferred call runs, unlike Unity,
            // which removes just that component.
            Player.later(() => Player.destroy((GameObject)o));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool in_scene)
        {
            this.name = name;
            if (in_scene)
            {
                // Every object gets a RectTransform in this stub, where Unity gives non-UI objects
                // a plain Transform.
                AddComponent<RectTransform>();
                Player.roots.Add(this);
            }
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t)
            {
                transform = t;
            }
            return c;
        }

        public T GetComponent<T>()
        {
            T[] all = GetComponents<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string method, object value)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                Player.invoke(b, method, value);
            }
        }

        public static GameObject Find(string name)
        {
            // This stub matches the whole name only; Unity also accepts a path of names split by
            // slashes.
            return Player.all().Find(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string method)
        {
            Player.start_coroutine(this, method);
        }
    }

    /// <summary>
    /// Holds the local position and rotation; position and rotation are the world ones, as in Unity.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal Transform parent_;
        internal List<Transform> children = new List<Transform>();

        public Transform parent => parent_;

        public Transform root => parent_ == null ? this : parent_.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition;
            set => localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position);
        }

        public Quaternion rotation
        {
            get => parent_ == null ? localRotation : parent_.rotation * localRotation;
            set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Vector3 up => rotation * Vector3.up;

        /// <summary>
        /// Keeps the world position and rotation, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parent_ == null)
            {
                Player.roots.Remove(gameObject);
            }
            else
            {
                parent_.children.Remove(this);
            }
            parent_ = p;
            if (p == null)
            {
                Player.roots.Add(gameObject);
            }
            else
            {
                p.children.Add(this);
            }
            position = pos;
            rotation = rot;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        /// <summary>
        /// The angle is in radians, about a world axis through this transform's position.
        /// </summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AxisAngle(axis, angle) * rotation;
        }
    }

    public class RectTransform : Transform
    {
    }
}
