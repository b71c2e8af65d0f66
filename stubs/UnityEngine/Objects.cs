// Stand-in for the Unity engine (not Unity itself): objects, game objects, components and the
// messages that the engine sends them. It holds only what the game's scripts call; members marked
// "host step" are for the program that plays the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and is false in a condition.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!(obj is null))
            {
                EngineHost.DestroyLater(obj, t);
            }
        }
        public static void DontDestroyOnLoad(Object target)
        {
            // Unity's DontDestroyOnLoad only works on root objects or components on root objects;
            // this stub instead marks the root of the target's hierarchy as kept.
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
            {
                go.Root().kept = true;
            }
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    T c = go.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }
        public static Object Instantiate(Object original) { return EngineHost.Clone(original, null); }
        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the clone.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)EngineHost.Clone(original, position);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool asset;
        internal bool kept;

        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            EngineHost.objects.Add(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform)))
            {
                AddComponent(t);
            }
        }
        internal GameObject(GameObject original)
        {
            name = original.name;
            tag = original.tag;
            layer = original.layer;
            selfActive = original.selfActive;
            EngineHost.objects.Add(this);
        }
        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t)
            {
                transform = t;
            }
        }

        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                return !destroyed && !asset && selfActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
            }
        }
        public void SetActive(bool value)
        {
            if (value == selfActive)
            {
                return;
            }
            bool before = activeInHierarchy;
            selfActive = value;
            if (before != activeInHierarchy)
            {
                EngineHost.ActiveChanged(this, !before);
            }
        }
        internal GameObject Root()
        {
            Transform t = transform;
            while (!(t.parent is null))
            {
                t = t.parent;
            }
            return t.gameObject;
        }
        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject go in child.gameObject.Hierarchy())
                {
                    yield return go;
                }
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                EngineHost.Activate(mb);
            }
            return c;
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
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            // This stub compares whole names only, while Unity treats a name containing '/' as a
            // path through the hierarchy.
            return EngineHost.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, while Unity throws.
            return EngineHost.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        // Calls the named method on every component; the host's physics part sends collisions so.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                EngineHost.Call(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInParent(Type type) { return gameObject.GetComponentInParent(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only stores the flag, while Unity also calls OnEnable or OnDisable
        /// on the behaviour.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return EngineHost.StartRoutine(this, (IEnumerator)EngineHost.Call(this, methodName, null), methodName);
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.stopped = true;
            }
        }
        public void StopCoroutine(string methodName) { EngineHost.StopRoutines(r => r.owner == this && r.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { EngineHost.StopRoutines(r => r.owner == this && r.routine == routine); }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;

        /// <summary>
        /// In this stub position is a stored value that does not follow the parent, so moving a
        /// parent leaves its children where they were, unlike Unity.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles { get; set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform p)
        {
            bool before = gameObject.activeInHierarchy;
            if (!(parentTransform is null))
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (!(p is null))
            {
                p.children.Add(this);
            }
            if (before != gameObject.activeInHierarchy)
            {
                EngineHost.ActiveChanged(gameObject, !before);
            }
        }
        internal void Adopt(Transform child)
        {
            child.parentTransform = this;
            children.Add(child);
        }
        public void Translate(Vector3 translation) { position += translation; }
        /// <summary>
        /// The angles are added straight onto eulerAngles, while Unity composes rotations in the
        /// object's local space.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
