/*
 * A stand-in of the Unity engine's player loop. The start registers a builder for each scene by
 * name and runs frames; each frame advances Time by one fixed step, then sends Start, FixedUpdate,
 * the 2D physics step, Update, due coroutines and invokes, and at its end destroys what Destroy
 * marked and loads the scene that SceneManager.LoadScene asked for. An exception thrown from a
 * message is logged and the frame goes on, as in the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float step = 1f / 30;

        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static List<GameObject> roots = new List<GameObject>();

        internal static List<GameObject> destroying = new List<GameObject>();

        internal static string loading;

        internal static double now;

        static bool building;

        internal class Call
        {
            public MonoBehaviour owner;

            public string method;

            public double at;

            public float repeat;

            public IEnumerator routine;
        }

        internal static List<Call> calls = new List<Call>();

        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Forgets every object and timer, as a new run of the player starts.
        /// </summary>
        public static void reset()
        {
            roots.Clear();

            destroying.Clear();

            calls.Clear();

            touching.Clear();

            loading = null;

            now = 0;
        }

        /// <summary>
        /// Marks an object as a prefab: it gets no messages and only its copies enter the scene.
        /// </summary>
        public static GameObject asset(GameObject go)
        {
            go.asset = true;

            return go;
        }

        public static void wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++)
            {
                frame();
            }
        }

        public static void frame()
        {
            now += step;

            List<MonoBehaviour> live = behaviours().ToList();

            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                if (b.enabledNow)
                {
                    b.started = true;

                    send(b, "Start");
                }
            }

            // FixedUpdate runs exactly once per frame here, with the same 1/30 s step, unlike
            // Unity, where it runs on its own fixed timestep zero or more times per frame.
            sendAll(live, "FixedUpdate");

            physics();

            sendAll(live, "Update");

            foreach (Call c in calls.Where(c => c.at <= now + 1e-4).ToList())
            {
                if (!calls.Contains(c))
                {
                    continue;
                }

                if (c.routine != null)
                {
                    calls.Remove(c);

                    resume(c);
                }
                else
                {
                    c.at += c.repeat;

                    send(c.owner, c.method);
                }
            }

            foreach (GameObject go in destroying.ToList())
            {
                kill(go);
            }

            destroying.Clear();

            if (loading != null)
            {
                load();
            }
        }

        static void load()
        {
            string scene = loading;

            loading = null;

            foreach (GameObject go in roots.Where(r => !r.kept).ToList())
            {
                kill(go);
            }

            building = true;

            try
            {
                scenes[scene]();
            }
            finally
            {
                building = false;
            }

            foreach (GameObject go in roots.ToList())
            {
                refresh(go);
            }
        }

        /// <summary>
        /// Every object of the scene, parents before their children.
        /// </summary>
        public static IEnumerable<GameObject> objects()
        {
            return roots.Where(r => !r.asset && !r.destroyed).ToList().SelectMany(tree);
        }

        /// <summary>
        /// The active object at a path of names from a root, such as "Canvas/Panel/0/Buy"; a number
        /// picks a child by its index.
        /// </summary>
        public static GameObject find(string path)
        {
            IEnumerable<GameObject> level = objects().Where(o => o.transform.parent == null);

            GameObject found = null;

            foreach (string part in path.Split('/'))
            {
                List<GameObject> all = level.ToList();

                found = all.FirstOrDefault(o => o.name == part && o.activeInHierarchy) ?? (int.TryParse(part, out int i) && i < all.Count ? all[i] : null);

                if (found == null || !found.activeInHierarchy)
                {
                    return null;
                }

                level = found.transform.children.Select(c => c.gameObject);
            }

            return found;
        }

        /// <summary>
        /// The screen: a line of path and text for each active Text.
        /// </summary>
        public static string texts()
        {
            return string.Concat(objects().Where(o => o.activeInHierarchy && o.GetComponent<UI.Text>() != null).Select(o => path(o) + ": " + o.GetComponent<UI.Text>().text + "\n"));
        }

        static string path(GameObject o)
        {
            Transform p = o.transform.parent;

            if (p == null)
            {
                return o.name;
            }

            return path(p.gameObject) + "/" + (p.children.Count(c => c.gameObject.name == o.name) > 1 ? p.children.IndexOf(o.transform).ToString() : o.name);
        }

        static IEnumerable<GameObject> tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => tree(c.gameObject)));
        }

        static IEnumerable<MonoBehaviour> behaviours()
        {
            return objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabledNow);
        }

        static void sendAll(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live)
            {
                if (b.enabledNow && b.started)
                {
                    send(b, message);
                }
            }
        }

        static bool inScene(GameObject go)
        {
            Transform t = go.transform;

            while (t.parent != null)
            {
                t = t.parent;
            }

            return !building && !go.destroyed && !t.gameObject.asset && roots.Contains(t.gameObject) && go.activeInHierarchy;
        }

        /// <summary>
        /// Sends Awake (once) and OnEnable to the scripts of an object that became active in the
        /// scene, and OnDisable to those of one that stopped being so; then does the same below it.
        /// </summary>
        internal static void refresh(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (inScene(go) && !b.enabledNow)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;

                        send(b, "Awake");
                    }

                    if (inScene(go) && !b.enabledNow)
                    {
                        b.enabledNow = true;

                        send(b, "OnEnable");
                    }
                }
                else if (!inScene(go) && b.enabledNow)
                {
                    disable(b);
                }
            }

            foreach (Transform child in go.transform.children.ToList())
            {
                refresh(child.gameObject);
            }
        }

        static void disable(MonoBehaviour b)
        {
            b.enabledNow = false;

            calls.RemoveAll(c => c.owner == b && c.routine != null);

            send(b, "OnDisable");
        }

        static void kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                kill(child.gameObject);
            }

            go.destroyed = true;

            foreach (Component c in go.components)
            {
                c.destroyed = true;

                if (c is MonoBehaviour b && b.enabledNow)
                {
                    disable(b);
                }
            }

            calls.RemoveAll(c => c.owner.destroyed);

            roots.Remove(go);

            go.transform.parent?.children.Remove(go.transform);
        }

        internal static GameObject instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();

            GameObject copy = clone(original, map);

            // Points the references inside the copy at the copy, and gives every event a fresh
            // list of listeners, as the engine copies no listener added at run time.
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);

                        if (value is Object o && map.ContainsKey(o))
                        {
                            f.SetValue(c, map[o]);
                        }
                        else if (value is Events.UnityEvent)
                        {
                            f.SetValue(c, Activator.CreateInstance(value.GetType()));
                        }
                    }
                }
            }

            roots.Add(copy);

            refresh(copy);

            return copy;
        }

        static GameObject clone(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false);

            copy.activeSelf = original.activeSelf;

            copy.transform.position = original.transform.position;

            copy.transform.localScale = original.transform.localScale;

            map[original] = copy;

            map[original.transform] = copy.transform;

            foreach (Component c in original.components.Skip(1))
            {
                Component k = (Component)c.MemberwiseCopy();

                if (k is MonoBehaviour b)
                {
                    b.awoken = b.enabledNow = b.started = false;
                }

                copy.components.Add(k);

                map[c] = k;
            }

            foreach (Transform child in original.transform.children)
            {
                clone(child.gameObject, map).transform.SetParent(copy.transform);
            }

            return copy;
        }

        static Object MemberwiseCopy(this Object o)
        {
            return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }

        internal static void startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            resume(new Call { owner = owner, routine = routine });
        }

        /// <summary>
        /// Runs a coroutine up to its next yield; WaitForSeconds delays it, anything else waits a
        /// frame.
        /// </summary>
        static void resume(Call c)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    c.at = now + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);

                    calls.Add(c);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("coroutine of " + c.owner.GetType().Name + ": " + e.Message);
            }
        }

        static void send(MonoBehaviour b, string message, params object[] args)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

                if (m != null)
                {
                    try
                    {
                        m.Invoke(b, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(message + " of " + t.Name + ": " + e.InnerException.Message);
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Moves each body under gravity and sends OnTriggerEnter2D to the scripts of a trigger
        /// collider, and of the collider entering it, when their boxes begin to overlap.
        /// </summary>
        static void physics()
        {
            List<GameObject> live = objects().Where(o => o.activeInHierarchy).ToList();

            // Bodies only fall at 9.81 times their gravity scale and move by their velocity.
            // Unlike Unity, nothing here stops one collider from passing through another, and
            // rotation never turns the transform.
            foreach (Rigidbody2D body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                body.velocity.y -= 9.81f * body.gravityScale * step;

                body.rotation += body.angularVelocity * step;

                body.transform.position.x += body.velocity.x * step;

                body.transform.position.y += body.velocity.y * step;
            }

            List<Collider2D> colliders = live.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();

            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
            {
                // Only a collider whose own object has a Rigidbody2D can enter a trigger here,
                // whereas Unity also reports the pair when the body is on the trigger's side.
                foreach (Collider2D other in colliders.Where(c => c != trigger && c.GetComponent<Rigidbody2D>() != null))
                {
                    Vector3 a = trigger.transform.position, b = other.transform.position;

                    // The boxes come from size and position alone; scale and rotation, which Unity
                    // takes into account, are ignored here.
                    bool overlap = Math.Abs(a.x - b.x) * 2 <= trigger.size.x + other.size.x && Math.Abs(a.y - b.y) * 2 <= trigger.size.y + other.size.y;

                    if (!overlap)
                    {
                        // Leaving the box only clears the pair so that it can enter again; no
                        // OnTriggerExit2D or OnTriggerStay2D is ever sent, unlike Unity.
                        touching.Remove((trigger, other));
                    }
                    else if (touching.Add((trigger, other)))
                    {
                        foreach (MonoBehaviour s in trigger.gameObject.components.Concat(other.gameObject.components).OfType<MonoBehaviour>().ToList())
                        {
                            send(s, "OnTriggerEnter2D", s.gameObject == trigger.gameObject ? other : trigger);
                        }
                    }
                }
            }
        }
    }
}
