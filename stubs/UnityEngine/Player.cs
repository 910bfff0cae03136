// Stand-in for Unity's player loop, scenes and resources, not the engine. The host registers what
// each build index holds and the prefabs, opens a scene and steps frames: each frame finishes a
// pending scene load and the pending work (the SDK's, and the last frame's Destroy calls), then runs
// Start, FixedUpdate, Update and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        /// <summary>
        /// A plain writable field in this stub, set by the player when the pending load is opened;
        /// in Unity isDone is a read-only property.
        /// </summary>
        public bool isDone;
    }

    public static class Player
    {
        public static List<GameObject> roots = new List<GameObject>();
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static List<Exception> errors = new List<Exception>();
        internal static int scene;
        static int frame;
        static (int index, AsyncOperation operation)? loading;
        static List<Action> later_ = new List<Action>();
        static List<(MonoBehaviour owner, IEnumerator routine, int frame, float until)> coroutines = new List<(MonoBehaviour, IEnumerator, int, float)>();
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Forgets the running game, as a new start of the player does.
        /// </summary>
        public static void reset()
        {
            roots.Clear();
            scenes.Clear();
            keys.Clear();
            errors.Clear();
            later_.Clear();
            coroutines.Clear();
            loading = null;
            Resources.prefabs.Clear();
            Time.time = 0;
            Application.quit_called = false;
            GoogleMobileAds.Api.MobileAds.initialized = false;
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
        }

        public static void open(int index)
        {
            foreach (GameObject g in roots.ToArray())
            {
                destroy(g);
            }
            scene = index;
            scenes[index]();
        }

        internal static void load(int index, AsyncOperation operation)
        {
            loading = (index, operation);
        }

        internal static void later(Action action)
        {
            later_.Add(action);
        }

        public static void run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                step();
            }
        }

        public static void step()
        {
            frame++;
            if (loading is var (index, operation))
            {
                loading = null;
                open(index);
                operation.isDone = true;
            }
            Action[] due = later_.ToArray();
            later_.Clear();
            foreach (Action a in due)
            {
                guard(a);
            }
            List<MonoBehaviour> fresh;
            while ((fresh = behaviours().FindAll(b => !b.started)).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    invoke(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per stepped frame, just ahead of Update; Unity runs it
            // on its own fixed timestep, which can be zero or several times in one frame.
            foreach (string method in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in behaviours())
                {
                    if (b.started && b.gameObject.activeInHierarchy)
                    {
                        invoke(b, method);
                    }
                }
            }
            foreach (var c in coroutines.ToArray())
            {
                bool alive = c.owner.gameObject.activeInHierarchy;
                bool waiting = c.frame == frame || Time.time < c.until;
                if (!alive || !waiting)
                {
                    coroutines.Remove(c);
                }
                if (alive && !waiting)
                {
                    resume(c.owner, c.routine);
                }
            }
            Time.time += Time.deltaTime;
        }

        /// <summary>
        /// Every object of the scene, active or not, parents before their children.
        /// </summary>
        public static List<GameObject> all()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in roots.ToArray())
            {
                add(g.transform, found);
            }
            return found;
        }

        static void add(Transform t, List<GameObject> found)
        {
            found.Add(t.gameObject);
            foreach (Transform c in t.children)
            {
                add(c, found);
            }
        }

        static List<MonoBehaviour> behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject g in all())
            {
                if (g.activeInHierarchy)
                {
                    found.AddRange(Array.FindAll(g.GetComponents<MonoBehaviour>(), b => b.enabled));
                }
            }
            return found;
        }

        internal static void guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException)
                {
                    e = e.InnerException;
                }
                errors.Add(e);
                Console.WriteLine("Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Calls a method by name, as Unity calls Start or a button's persistent call; an exception is
        /// printed and kept, and the game goes on.
        /// </summary>
        internal static object invoke(object target, string method, params object[] args)
        {
            object result = null;
            MethodInfo m = target.GetType().GetMethod(method, any);
            if (m != null)
            {
                guard(() => result = m.Invoke(target, m.GetParameters().Length == 0 ? null : args));
            }
            return result;
        }

        internal static void start_coroutine(MonoBehaviour owner, string method)
        {
            if (invoke(owner, method) is IEnumerator routine)
            {
                resume(owner, routine);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time.
        /// </summary>
        static void resume(MonoBehaviour owner, IEnumerator routine)
        {
            guard(() =>
            {
                if (routine.MoveNext())
                {
                    coroutines.Add((owner, routine, frame, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
                }
            });
        }

        internal static void destroy(GameObject g)
        {
            List<GameObject> gone = new List<GameObject>();
            add(g.transform, gone);
            foreach (GameObject d in gone)
            {
                d.destroyed = true;
            }
            if (g.transform.parent_ == null)
            {
                roots.Remove(g);
            }
            else
            {
                g.transform.parent_.children.Remove(g.transform);
            }
        }

        /// <summary>
        /// Clones a whole hierarchy with its components: references inside it point at the clones,
        /// and serializable values (materials, events, settings) are copied, not shared.
        /// </summary>
        internal static GameObject clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            copy(original, map);
            foreach (object c in new List<object>(map.Values))
            {
                if (c is Component)
                {
                    copy_fields(c, map);
                }
            }
            GameObject root = (GameObject)map[original];
            root.name = original.name + "(Clone)";
            root.transform.parent_ = null;
            root.transform.localPosition = original.transform.position;
            root.transform.localRotation = original.transform.rotation;
            roots.Add(root);
            return root;
        }

        static void copy(GameObject o, Dictionary<object, object> map)
        {
            GameObject c = new GameObject(o.name, false) { tag = o.tag, activeSelf = o.activeSelf };
            map[o] = c;
            foreach (Component k in o.components)
            {
                // The memberwise copy carries over every field, private and non-serialized ones
                // included, whereas Unity's Instantiate copies only serialized fields and leaves
                // the others at their initial values.
                Component kc = (Component)shallow(k);
                if (kc is MonoBehaviour b)
                {
                    b.started = false;
                }
                map[k] = kc;
                c.components.Add(kc);
            }
            c.transform = (Transform)map[o.transform];
            foreach (Transform t in o.transform.children)
            {
                copy(t.gameObject, map);
            }
        }

        static object shallow(object o) => typeof(object).GetMethod("MemberwiseClone", any).Invoke(o, null);

        static void copy_fields(object o, Dictionary<object, object> map)
        {
            for (Type t = o.GetType(); t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(any | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(o, copy_value(f.GetValue(o), map));
                }
            }
        }

        static object copy_value(object v, Dictionary<object, object> map)
        {
            if (v == null || v is Object && !map.ContainsKey(v))
            {
                return v;
            }
            if (map.TryGetValue(v, out object mapped))
            {
                return mapped;
            }
            if (v is Array a)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                {
                    b.SetValue(copy_value(a.GetValue(i), map), i);
                }
                return b;
            }
            if (v is IList list)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list)
                {
                    n.Add(copy_value(e, map));
                }
                return n;
            }
            if (v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is string) && !(v is Delegate))
            {
                object n = shallow(v);
                map[v] = n;
                copy_fields(n, map);
                return n;
            }
            return v;
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) => prefabs.TryGetValue(path, out GameObject p) ? p : null;

        /// <summary>
        /// The host's part: takes a built object out of the scene as the prefab named path.
        /// </summary>
        public static void add(string path, GameObject prefab)
        {
            Player.roots.Remove(prefab);
            prefabs[path] = prefab;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// A public field in this stub; Unity's Scene exposes buildIndex as a read-only property.
        /// </summary>
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>
        /// The load finishes on a later frame: the old scene's objects go and the new one is built.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            Player.load(sceneBuildIndex, operation);
            return operation;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = Player.scene };
    }
}
