// Stand-in for the Unity engine (not Unity itself): the frame loop, messages, coroutines, time and
// input. EngineHost and the members marked "host step" are the host's part: run a frame, build a
// scene, start anew, set the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building, frame, pass;
        internal static double time;

        // Host step: runs one frame of dt seconds: scene loads, due Starts, Updates, coroutines,
        // end-of-frame coroutines, then the due destroys.
        public static void RunFrame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledDeltaTime = dt;
            time += Time.deltaTime;
            Time.realtimeSinceStartup += dt;
            Input.NextFrame();
            SceneManager.LoadPending();
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours().Where(b => b.live && !b.started))
                {
                    if (mb.live && !mb.started)
                    {
                        mb.started = true;
                        any = true;
                        Call(mb, "Start", null);
                    }
                }
            }
            // This stub calls only Start, Update and coroutines each frame. Unlike Unity, which
            // runs FixedUpdate on its fixed timestep, LateUpdate after Update, and its physics
            // step, it calls none of these, so collisions and triggers happen only when the host
            // sends those messages.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.live && mb.started)
                {
                    Call(mb, "Update", null);
                }
            }
            RunRoutines(false);
            RunRoutines(true);
            foreach (var d in destroys.ToArray())
            {
                if (time >= d.Value)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        // Host step: builds objects as a loaded scene holds them: Awake and OnEnable run once the
        // whole build is in place, in the order the components were added.
        public static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            if (building == 0)
            {
                MonoBehaviour[] list = pending.ToArray();
                pending.Clear();
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.gameObject.activeInHierarchy)
                    {
                        Activate(mb);
                    }
                }
            }
        }

        // Host step: starts anew, as the app does at launch: every object goes, and time, prefs,
        // resources, input and settings are back to their first state.
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent is null).ToArray())
            {
                try
                {
                    DestroyNow(go);
                }
                catch (Exception)
                {
                }
            }
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            pending.Clear();
            building = 0;
            frame = 0;
            time = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            PlayerPrefs.DeleteAll();
            Resources.Clear();
            Input.Clear();
            SceneManager.Clear();
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Screen.SetResolution(1920, 1080, true);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).ToArray();
        }

        // Finds the method on the most derived class that declares it, private or public.
        internal static object Call(Component target, string name, object value)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name + (value == null ? "" : ":" + value.GetType().FullName);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(Component); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(mi => mi.Name == name && (mi.GetParameters().Length == 0
                            || (value != null && mi.GetParameters().Length == 1 && mi.GetParameters()[0].ParameterType.IsInstanceOfType(value))));
                }
                methods[key] = m;
            }
            if (m == null)
            {
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (building > 0)
            {
                if (!pending.Contains(mb))
                {
                    pending.Add(mb);
                }
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Call(mb, "OnEnable", null);
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            StopRoutines(r => r.owner == mb);
            if (mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable", null);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject node in go.Hierarchy().ToArray())
            {
                if (node.activeInHierarchy == nowActive)
                {
                    foreach (MonoBehaviour mb in node.components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (nowActive)
                        {
                            Activate(mb);
                        }
                        else
                        {
                            Deactivate(mb);
                        }
                    }
                }
            }
        }

        internal static void DestroyLater(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                GameObject[] nodes = go.Hierarchy().ToArray();
                MonoBehaviour[] all = nodes.SelectMany(n => n.components.OfType<MonoBehaviour>()).ToArray();
                foreach (MonoBehaviour mb in all)
                {
                    Deactivate(mb);
                }
                foreach (MonoBehaviour mb in all.Where(b => b.awoken))
                {
                    Call(mb, "OnDestroy", null);
                }
                foreach (GameObject n in nodes)
                {
                    n.destroyed = true;
                    n.components.ForEach(c => c.destroyed = true);
                    objects.Remove(n);
                }
                if (!(go.transform.parent is null))
                {
                    go.transform.parent.children.Remove(go.transform);
                }
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    if (mb.awoken)
                    {
                        Call(mb, "OnDestroy", null);
                    }
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                // A Transform passed to DestroyNow is marked destroyed here but stays attached.
                // Unity instead refuses to destroy a Transform and logs an error.
                obj.destroyed = true;
            }
        }

        // A copy of the whole hierarchy; references to objects inside it point at their copies.
        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject root = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyNode(root, null, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                        else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                        {
                            Array b = (Array)a.Clone();
                            for (int i = 0; i < b.Length; i++)
                            {
                                if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object me))
                                {
                                    b.SetValue(me, i);
                                }
                            }
                            f.SetValue(c, b);
                        }
                    }
                }
            }
            if (position.HasValue)
            {
                Vector3 delta = position.Value - root.transform.position;
                foreach (GameObject n in copy.Hierarchy())
                {
                    n.transform.position += delta;
                }
            }
            if (copy.activeInHierarchy)
            {
                ActiveChanged(copy, true);
            }
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyNode(GameObject node, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(node);
            map[node] = copy;
            foreach (Component c in node.components)
            {
                Component cc = (Component)c.ShallowCopy();
                cc.destroyed = false;
                if (cc is MonoBehaviour mb)
                {
                    mb.awoken = mb.started = mb.live = false;
                }
                if (cc is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parentTransform = null;
                }
                copy.Attach(cc);
                map[c] = cc;
            }
            if (!(parent is null))
            {
                parent.Adopt(copy.transform);
            }
            foreach (Transform child in node.transform.children)
            {
                CopyNode(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            Step(c);
            if (!c.done)
            {
                routines.Add(c);
            }
            return c;
        }

        internal static void StopRoutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in routines.Where(match))
            {
                c.stopped = true;
            }
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frame;
            c.pass = pass;
            if (c.wait is WaitForSeconds w)
            {
                c.until = time + w.seconds;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            pass++;
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.stopped || c.done || c.pass >= pass)
                {
                    continue;
                }
                bool ready;
                if (c.wait is WaitForEndOfFrame)
                {
                    ready = endOfFrame;
                }
                else if (endOfFrame || c.frame >= frame)
                {
                    ready = false;
                }
                else if (c.wait is WaitForSeconds)
                {
                    ready = time + 1e-6 >= c.until;
                }
                else if (c.wait is Coroutine child)
                {
                    ready = child.done;
                }
                else
                {
                    ready = true;
                }
                if (ready)
                {
                    Step(c);
                }
            }
            routines.RemoveAll(c => c.stopped || c.done);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done, stopped;
        internal object wait;
        internal int frame, pass;
        internal double until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    /// <summary>
    /// Only Escape is defined in this stub; Unity's KeyCode covers the whole keyboard, the mouse
    /// buttons and joysticks.
    /// </summary>
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static bool held, pressed, down;
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// In this stub only button 0 is ever reported; Unity also reports the right and middle
        /// mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // Host step: the mouse button held or not, and where it points, in pixels.
        public static void SetMouse(bool isHeld, Vector3 position)
        {
            pressed |= isHeld && !held;
            held = isHeld;
            mousePosition = position;
        }
        // Host step: a key pressed for the next frame.
        public static void PressKey(KeyCode key) { keysPressed.Add(key); }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = false;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
        }
        internal static void Clear()
        {
            held = pressed = down = false;
            keysPressed.Clear();
            keysDown.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
