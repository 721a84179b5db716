/*
 * A stand-in of the Unity engine: objects, components, the hierarchy and the messages the scripts
 * receive. A destroyed object compares equal to null, as in the engine.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        static bool dead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return dead(a) ? dead(b) : !dead(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Host.instantiate(original);
        }

        /// <summary>
        /// The rotation is ignored in this stub, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Host.instantiate(original);

            copy.transform.position = position;

            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Only a whole object can be destroyed in this stub, unlike Unity, whose Destroy also
            // takes a single component.
            Host.destroying.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Host.objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        internal bool activeSelf = true, asset, kept;

        internal List<Component> components = new List<Component>();

        public Transform transform { get; }

        /// <summary>
        /// A new object is a root of the scene, as in the engine.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool root)
        {
            this.name = name;

            // Every object gets a RectTransform in this stub, while a new GameObject in Unity gets
            // a plain Transform.
            transform = AddComponent<RectTransform>();

            if (root)
            {
                Host.roots.Add(this);
            }
        }

        public GameObject gameObject
        {
            get
            {
                return this;
            }
        }

        public bool activeInHierarchy
        {
            get
            {
                return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;

            Host.refresh(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, unlike Unity, which sends them at once when the
            // object is active.
            T component = new T();

            component.gameObject = this;

            components.Add(component);

            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get
            {
                return gameObject.transform;
            }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Positions are kept in world space for each object; a parent does not move its children.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parent;

        internal List<Transform> children = new List<Transform>();

        public Vector3 position;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public void SetParent(Transform p)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                Host.roots.Remove(gameObject);
            }

            parent = p;

            p.children.Add(this);

            Host.refresh(gameObject);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// Receives the messages that the Host finds by name: Awake, OnEnable, Start, FixedUpdate,
    /// Update, OnDisable and OnTriggerEnter2D.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.startCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.calls.Add(new Host.Call { owner = this, method = methodName, at = Host.now + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            // This also stops the owner's coroutines, which share the call list, unlike Unity,
            // where CancelInvoke leaves coroutines running.
            Host.calls.RemoveAll(c => c.owner == this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute
    {
    }
}
