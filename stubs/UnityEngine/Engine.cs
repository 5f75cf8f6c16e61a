// Stand-in for the Unity player loop: the frame (Awake, Start, Update, Invoke, coroutines, Destroy,
// scene switches), Time and the yield instructions. The host and tests call Engine.Step and
// Engine.Run. Written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A public field that Step writes each frame, where Unity's Time.deltaTime is a read-only
        /// property.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1f;

        /// <summary>Game time: frame time times timeScale, added up.</summary>
        public static float time { get { return (float)Engine.now; } }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double due = -1;
        internal Coroutine waitingOn;
        internal bool done;
    }

    public static class Engine
    {
        public const float FrameTime = 0.02f;
        const double Epsilon = 1e-6;

        class Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double due;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static double now;
        internal static int frame;
        internal static bool inFrame;
        internal static string sceneToLoad;

        /// <summary>Runs frames of FrameTime for that many seconds of frame time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Step(FrameTime);
        }

        public static void Step(float seconds)
        {
            inFrame = true;
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            for (bool more = true; more; )
            {
                more = false;
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
                {
                    behaviour.awoken = more = true;
                    Call(behaviour, "Awake", null);
                }
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled && !b.started))
                {
                    behaviour.started = more = true;
                    Call(behaviour, "Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update", null);
            foreach (Invocation invocation in invocations.ToList())
            {
                if (invocation.due > now + Epsilon || !invocations.Contains(invocation))
                    continue;
                if (invocation.rate > 0)
                    invocation.due += invocation.rate;
                else
                    invocations.Remove(invocation);
                Call(invocation.owner, invocation.method, null);
            }
            // Coroutines here keep advancing while their owner's object is inactive. Only
            // destroying the owner removes them, whereas Unity stops a GameObject's coroutines
            // when it is deactivated.
            foreach (Coroutine coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && (coroutine.waitingOn != null ? coroutine.waitingOn.done
                        : coroutine.due >= 0 ? coroutine.due <= now + Epsilon : coroutine.frame < frame))
                    Advance(coroutine);
            foreach (KeyValuePair<Object, double> destroy in destroys.ToList())
                if (destroy.Value <= now + Epsilon)
                {
                    destroys.Remove(destroy);
                    DestroyNow(destroy.Key);
                }
            AsyncOperation ready = operations.FirstOrDefault(op => op.allowSceneActivation && op.progress >= 0.9f);
            if (ready != null && sceneToLoad == null)
                sceneToLoad = ready.sceneName;
            inFrame = false;
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                SceneManager.Load(scene);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects.Clear();
            operations.Clear();
            invocations.Clear();
            coroutines.Clear();
            destroys.Clear();
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        internal static void Call(object target, string methodName, object value)
        {
            MethodInfo method = Method(target.GetType(), methodName);
            if (method != null)
                Call(target, method, value);
        }

        /// <summary>An exception from a script is printed and the frame goes on.</summary>
        static void Call(object target, MethodInfo method, object value)
        {
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time, float rate)
        {
            MethodInfo method = Method(owner.GetType(), methodName);
            if (method == null)
                Console.WriteLine("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
            else
                invocations.Add(new Invocation { owner = owner, method = method, due = now + time, rate = rate });
        }

        /// <summary>Runs the routine to its first yield at once, as Unity does.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            bool more = false;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            if (!more)
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
                return;
            }
            object current = coroutine.routine.Current;
            coroutine.frame = frame;
            coroutine.waitingOn = current as Coroutine;
            coroutine.due = current is WaitForSeconds wait ? now + wait.seconds : -1;
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target != null)
                destroys.Add(new KeyValuePair<Object, double>(target, now + delay));
        }

        /// <summary>
        /// No OnDisable or OnDestroy is called on the destroyed behaviours, unlike Unity, which
        /// calls both.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else if (target is GameObject go && !go.destroyed)
            {
                go.transform.parent = null;
                MarkDestroyed(go);
            }
            coroutines.RemoveAll(c => Gone(c.owner));
            invocations.RemoveAll(i => Gone(i.owner));
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        static bool Gone(Component component)
        {
            return component.destroyed || component.gameObject.destroyed;
        }
    }
}
