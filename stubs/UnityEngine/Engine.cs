// A stand-in for the Unity engine: the frame loop that calls the scripts' messages, input, time,
// a flat physics step with triggers, and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        W = 119
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>
        /// True in the first frame that the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    /// <summary>
    /// Does the engine's part: runs the scene's frames in Unity's order.
    /// </summary>
    public static class Engine
    {
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static int frame;

        /// <summary>
        /// Empties the scene, so that a new level can be built.
        /// </summary>
        public static void Clear()
        {
            GameObject.scene.Clear();
            coroutines.Clear();
            Input.held.Clear();
            Time.time = 0;
        }

        public static void Frame(float deltaTime, params KeyCode[] held)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.heldBefore = Input.held;
            Input.held = new HashSet<KeyCode>(held);

            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            Send(Live<MonoBehaviour>(), "FixedUpdate");

            // No gravity, drag or solid contact: the level is flat and seen from above.
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                body.velocity += (body.force * deltaTime + body.impulse) / body.mass;
                body.force = body.impulse = new Vector3();
                body.transform.position += body.velocity * deltaTime;
            }

            Collider[] colliders = Live<Collider>().ToArray();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && Takes(a) && Takes(b) && a.box.Intersects(b.box))
                    {
                        Send(a.gameObject.GetComponents<MonoBehaviour>(), "OnTriggerStay", b);
                        if (Takes(a) && Takes(b))
                        {
                            Send(b.gameObject.GetComponents<MonoBehaviour>(), "OnTriggerStay", a);
                        }
                    }
                }
            }

            Send(Live<MonoBehaviour>(), "Update");

            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner == null)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.frame < frame && Time.time >= coroutine.resumeAt)
                {
                    Resume(coroutine);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        // Runs the coroutine to its next yield; one that yields null resumes in the next frame.
        private static void Resume(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.frame = frame;
                coroutine.resumeAt = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
            else
            {
                coroutines.Remove(coroutine);
            }
        }

        /// <summary>
        /// Calls the message if the script declares it, as Unity does with its private methods.
        /// </summary>
        internal static void Call(Component script, string message, params object[] args)
        {
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
        }

        // Started scripts that are still on an active object.
        private static void Send(IEnumerable<MonoBehaviour> scripts, string message, params object[] args)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && Takes(script))
                {
                    Call(script, message, args);
                }
            }
        }

        private static bool Takes(Component component) => component != null && component.gameObject.activeInHierarchy;

        private static IEnumerable<T> Live<T>() where T : Component =>
            GameObject.scene.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty: only so that the scripts' using line compiles.
    /// </summary>
    public class SceneManager
    {
    }
}

namespace UnityEngine.UIElements
{
    /// <summary>
    /// Empty: only so that the scripts' using line compiles.
    /// </summary>
    public class VisualElement
    {
    }
}
