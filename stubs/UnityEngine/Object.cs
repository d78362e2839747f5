// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and behaviours.
// The scene graph is kept by EngineHost, which also runs the messages (Awake, Start, Update, ...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Object
    {
        private static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>A destroyed object counts as null, as in Unity.</summary>
        public static implicit operator bool(Object exists) => !(exists is null) && !exists.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = a;
            bool bAlive = b;
            if (!aAlive || !bAlive)
            {
                return aAlive == bAlive;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        /// <summary>Destroyed at the end of the frame; Destroy(null) does nothing.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                EngineHost.pendingDestroy.Add(obj);
            }
        }

        /// <summary>There is one scene and it is never unloaded, so every object already stays.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object Instantiate(Object original) => EngineHost.Clone((GameObject)original);

        internal Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            copy.destroyed = false;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool asset;
        internal bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Activating wakes the object and its active children (Awake once, then OnEnable).</summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value && activeInHierarchy && EngineHost.loaded && !asset)
            {
                EngineHost.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.go = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && EngineHost.loaded && !asset && activeInHierarchy)
            {
                EngineHost.Enable(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value) => EngineHost.Send(this, methodName, value);

        public static GameObject Find(string name) => EngineHost.objects.Find(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        /// <summary>A component's name is its game object's.</summary>
        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>() => go.GetComponent<T>();
    }

    /// <summary>Position only goes through the parents; the scene's parents are neither rotated nor scaled.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Vector3 localEulerAngles { get; set; }

        public Vector3 position => parentTransform is null ? localPosition : parentTransform.position + localPosition;

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                localPosition = value is null ? world : world - value.position;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Moves along the object's own axes: Unity's rotation order, z, then x, then y.</summary>
        public void Translate(Vector3 translation)
        {
            Vector3 e = localEulerAngles * (Mathf.PI / 180f);
            Vector3 v = translation;
            v = new Vector3(v.x * Cos(e.z) - v.y * Sin(e.z), v.x * Sin(e.z) + v.y * Cos(e.z), v.z);
            v = new Vector3(v.x, v.y * Cos(e.x) - v.z * Sin(e.x), v.y * Sin(e.x) + v.z * Cos(e.x));
            v = new Vector3(v.x * Cos(e.y) + v.z * Sin(e.y), v.y, v.z * Cos(e.y) - v.x * Sin(e.y));
            localPosition += v;
        }

        /// <summary>Finds a descendant by a path of names such as "Background/OFF".</summary>
        public Transform FindChild(string name)
        {
            Transform found = this;
            foreach (string part in name.Split('/'))
            {
                found = found.children.Find(c => c.name == part);
                if (found is null)
                {
                    return null;
                }
            }
            return found;
        }

        private static float Cos(float a) => (float)Math.Cos(a);

        private static float Sin(float a) => (float)Math.Sin(a);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Calls the method so named, whatever its access, after the delay in game time.</summary>
        public void Invoke(string methodName, float time) => EngineHost.invokes.Add((this, methodName, Time.time + time));

        /// <summary>Runs at once to the first yield; a WaitForEndOfFrame resumes it at the end of the frame, anything else in the next frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineHost.Resume(this, routine);
            return new Coroutine();
        }
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
