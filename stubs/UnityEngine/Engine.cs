// Stand-in for Unity's player loop: the scene's objects, the frame (messages, coroutines, mouse events, physics), time and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame here is a fixed 0.02 s and runs FixedUpdate exactly once, whereas Unity's
        /// frames vary in length and may run FixedUpdate zero or several times.
        /// </summary>
        public const float Step = 0.02f;
        // The host's scenes, built in code: index i is what SceneManager.LoadScene(i) builds.
        public static readonly List<Action> Scenes = new List<Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> toAwake = new List<Component>();
        static readonly List<Component> toStart = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int sceneToLoad = -1;
        internal static double time;
        static int frame;
        static GameObject hovered, pressed;

        public static IReadOnlyList<GameObject> Objects => objects;

        // Every object of the scene goes, with its coroutines, and scene index is built.
        public static void Load(int index)
        {
            objects.Clear();
            toAwake.Clear();
            toStart.Clear();
            coroutines.Clear();
            hovered = pressed = null;
            sceneToLoad = -1;
            Scenes[index]();
        }

        public static void Frame()
        {
            frame++;
            time += Step;
            for (List<Component> ready; (ready = toAwake.Where(c => c.gameObject.activeInHierarchy).ToList()).Count > 0;)
            {
                foreach (Component component in ready)
                {
                    toAwake.Remove(component);
                    toStart.Add(component);
                    Send(component, "Awake");
                }
            }
            foreach (MonoBehaviour behaviour in toStart.OfType<MonoBehaviour>().Where(Listens).ToList())
            {
                toStart.Remove(behaviour);
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Broadcast("FixedUpdate");
            foreach (Rigidbody body in Live().SelectMany(o => o.components.OfType<Rigidbody>()))
            {
                body.transform.position += body.velocity * Step;
            }
            Mouse();
            Broadcast("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.frame < frame && time >= coroutine.resumeAt - 1e-6)
                {
                    Resume(coroutine);
                }
            }
            Broadcast("LateUpdate");
            Input.EndFrame();
            if (sceneToLoad >= 0)
            {
                Load(sceneToLoad);
            }
        }

        static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

        static bool Listens(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (behaviour.started && Listens(behaviour))
                {
                    Send(behaviour, message);
                }
            }
        }

        static void SendToAll(GameObject target, string message)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().Where(Listens).ToList())
            {
                Send(behaviour, message);
            }
        }

        // Finds the message by name, private ones too; an exception is printed and ends only this call.
        static void Send(Component component, string message)
        {
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                messages[key] = method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            }
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        // Runs the coroutine to its next yield: WaitForSeconds resumes after that much game time, anything else next frame.
        internal static void Resume(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            if (!coroutine.owner.gameObject.activeInHierarchy || !objects.Contains(coroutine.owner.gameObject))
            {
                return;
            }
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            coroutine.frame = frame;
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            coroutines.Add(coroutine);
        }

        // The pointer is cast straight down into the scene; the collider under it gets the mouse messages.
        static void Mouse()
        {
            GameObject under = null;
            if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                under = hit.collider.gameObject;
            }
            if (hovered != null && hovered != under)
            {
                SendToAll(hovered, "OnMouseExit");
            }
            hovered = under;
            if (hovered != null)
            {
                SendToAll(hovered, "OnMouseOver");
            }
            if (Input.mouseDown && hovered != null)
            {
                pressed = hovered;
                SendToAll(pressed, "OnMouseDown");
            }
            if (pressed != null && Input.mouseHeld)
            {
                SendToAll(pressed, "OnMouseDrag");
            }
            if (pressed != null && !Input.mouseHeld)
            {
                SendToAll(pressed, "OnMouseUp");
                pressed = null;
            }
        }

        // The fields Unity's serializer keeps: public or [SerializeField], of the script and its base classes.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Unlike Unity's serializer, this also keeps public fields that are readonly or marked
            // NonSerialized, and it does not check whether a field's type can be serialized.
            for (; type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        yield return field;
                    }
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 here, in Update too, whereas Unity's deltaTime in Update is the real length
        /// of the frame.
        /// </summary>
        public static float deltaTime => Engine.Step;
    }

    /// <summary>
    /// Only O and P exist in this stub, so the host's key command accepts no other names; Unity's
    /// KeyCode has every key.
    /// </summary>
    public enum KeyCode
    {
        O,
        P
    }

    // Set by the host between frames: the pointer, the mouse button and the keys held.
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseDown;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed ? held.Add(key) : held.Remove(key))
            {
                (pressed ? down : up).Add(key);
            }
        }

        public static void SetMouseButton(bool pressed)
        {
            mouseDown = pressed && !mouseHeld;
            mouseHeld = pressed;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown = false;
        }
    }
}
