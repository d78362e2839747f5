// Stand-in for the Unity engine: the player loop that Unity runs for a loaded scene, for a host program to drive.
// The host builds the scene's objects, calls LoadScene, then Frame once a frame; it reads what the device
// shows (toasts, ads, opened addresses) from the screen list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Where PlayerPrefs and Player.log are kept.</summary>
        public static string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "game");

        /// <summary>Lines that the device has shown since the host last cleared the list.</summary>
        public static List<string> screen = new List<string>();

        /// <summary>Whether a finger is on the screen during the next frames.</summary>
        public static bool fingerDown;

        /// <summary>Whether a finger that leaves the screen is taken by the system (a call, a gesture) rather than lifted.</summary>
        public static bool fingerCancelled;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool loaded;
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour owner, string method, float time)>();
        private static List<(MonoBehaviour owner, IEnumerator routine, bool endOfFrame)> routines = new List<(MonoBehaviour owner, IEnumerator routine, bool endOfFrame)>();
        private static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
        private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Show(string line) => screen.Add(line);

        /// <summary>Makes an object and its children an asset: never updated, rendered or collided, only instantiated.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            prefab.asset = true;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        /// <summary>Runs Awake and OnEnable for every active behaviour of the scene that has been built.</summary>
        public static void LoadScene()
        {
            loaded = true;
            foreach (GameObject root in objects.Where(o => o.transform.parent is null).ToList())
            {
                if (root.activeSelf)
                {
                    Wake(root);
                }
            }
        }

        /// <summary>Unity saves PlayerPrefs when the player quits.</summary>
        public static void Quit() => PlayerPrefs.Save();

        /// <summary>Delivers a tap to the active button or toggle so named; false when there is none.</summary>
        public static bool Tap(string name)
        {
            GameObject target = objects.Find(o => o.name == name && o.activeInHierarchy && o.GetComponent<IPointerClickHandler>() != null);
            target?.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
            return target != null;
        }

        /// <summary>One frame: Start, physics, the host's input, Update, Invoke, rendering, end of frame.</summary>
        public static void Frame(float deltaTime, Action input = null)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame(fingerDown, fingerCancelled);
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b && b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // Physics runs once per frame with the frame's deltaTime. Unity runs its physics steps
            // at a fixed rate, zero or more times per frame, and sends FixedUpdate; this stub
            // sends no FixedUpdate.
            StepPhysics(deltaTime);
            input?.Invoke();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b && b.started && b.isActiveAndEnabled)
                {
                    Call(b, "Update");
                }
            }
            var due = invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var invoke in due.Where(i => i.owner))
            {
                Call(invoke.owner, invoke.method);
            }
            StepRoutines(false);
            Render();
            StepRoutines(true);
            // Unity destroys pending objects after the Update loop and before rendering. Here
            // destruction comes after Render and after the end-of-frame coroutines.
            foreach (Object obj in pendingDestroy.ToList())
            {
                DestroyNow(obj);
            }
            pendingDestroy.Clear();
        }

        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                Enable(b);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Wake(child.gameObject);
                }
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b && b.enabled)
            {
                Call(b, "OnEnable");
            }
        }

        internal static void Send(GameObject go, string method, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                Call(b, method, args);
            }
        }

        /// <summary>Calls a message method found by name whatever its access; exceptions go to the caller.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[(b.GetType(), name)] = method;
            }
            object[] parameters = method?.GetParameters().Length == 0 ? null : args;
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, parameters, null);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, routine.Current is WaitForEndOfFrame));
            }
        }

        private static void StepRoutines(bool endOfFrame)
        {
            var ready = routines.Where(r => r.endOfFrame == endOfFrame).ToList();
            routines.RemoveAll(ready.Contains);
            foreach (var r in ready.Where(r => r.owner))
            {
                Resume(r.owner, r.routine);
            }
        }

        /// <summary>Clones a prefab or scene object with its children; references inside it point at the clone's own parts.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        // Only fields that hold an Object directly are redirected to the clone;
                        // Unity also redirects references inside serialized lists and arrays.
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            if (loaded && copy.activeSelf)
            {
                Wake(copy);
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // Copy uses MemberwiseClone, so every field is copied shallowly and a list or
                // array is shared with the original. Unity copies serialized fields by value and
                // leaves non-serialized fields at their initial values.
                var k = (Component)c.Copy();
                k.go = copy;
                if (k is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                if (k is Renderer r)
                {
                    r.isVisible = false;
                }
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void DestroyNow(Object obj)
        {
            // No OnDisable or OnDestroy is sent here, while Unity calls both on a destroyed
            // behaviour and on the behaviours of a destroyed game object.
            if (obj is Component c)
            {
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            if (!(obj is GameObject go))
            {
                obj.destroyed = true;
                return;
            }
            go.transform.parent?.children.Remove(go.transform);
            DestroyTree(go);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children)
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }

        private static IEnumerable<T> Active<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>Bodies fall under gravity; a non-trigger box that starts to overlap another sends OnCollisionEnter2D to both objects.</summary>
        private static void StepPhysics(float dt)
        {
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                body.velocity.y += -9.81f * body.gravityScale * dt;
                body.transform.localPosition += new Vector3(body.velocity.x, body.velocity.y, 0f) * dt;
            }
            List<BoxCollider2D> boxes = Active<BoxCollider2D>().Where(b => b.enabled && !b.isTrigger).ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Vector3 a = boxes[i].transform.position;
                    Vector3 b = boxes[j].transform.position;
                    // The overlap test uses transform positions and box sizes only, ignoring
                    // rotation and scale. Unlike Unity, a contact needs no Rigidbody2D on either
                    // object, and overlapping bodies are not pushed apart.
                    if (Math.Abs(a.x - b.x) * 2f < boxes[i].size.x + boxes[j].size.x && Math.Abs(a.y - b.y) * 2f < boxes[i].size.y + boxes[j].size.y)
                    {
                        var key = (boxes[i].id, boxes[j].id);
                        now.Add(key);
                        if (!contacts.Contains(key))
                        {
                            entered.Add((boxes[i], boxes[j]));
                        }
                    }
                }
            }
            contacts = now;
            foreach (var (a, b) in entered)
            {
                Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
            }
        }

        /// <summary>OnBecameVisible when a renderer comes into the main camera's view.</summary>
        private static void Render()
        {
            Camera camera = Camera.mainCamera;
            if (camera == null)
            {
                return;
            }
            Vector3 c = camera.transform.position;
            float halfHeight = camera.orthographicSize;
            float halfWidth = halfHeight * camera.aspect;
            foreach (Renderer r in Active<Renderer>())
            {
                Vector3 p = r.transform.position;
                // Only the transform's position is tested, against the main camera's orthographic
                // rectangle. Unity uses the renderer's bounds and every camera that draws it.
                bool inView = Math.Abs(p.x - c.x) <= halfWidth && Math.Abs(p.y - c.y) <= halfHeight;
                if (inView && !r.isVisible)
                {
                    Send(r.gameObject, "OnBecameVisible");
                }
                r.isVisible = inView;
            }
        }
    }
}
