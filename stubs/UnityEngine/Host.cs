// Stand-in for the Unity engine (UnityEngine): the engine's frame loop and the host's part. A host
// (the example or a test) builds objects, runs frames, sets input and sends the messages that
// physics, rendering and animation events would send.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        private static int frameCount;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Seconds each frame takes.</summary>
        private const float frameTime = 0.02f;

        /// <summary>A prefab: it and its children stay out of the frame loop until instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { isPrefab = true };
        }

        /// <summary>The live components of a type, in the order their objects were made.</summary>
        public static List<T> Find<T>()
        {
            return objects.Where(o => o.inScene).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>
        /// Sends Start and Update but never FixedUpdate or LateUpdate, which Unity also sends each
        /// frame.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            // Each frame advances time by a fixed 0.02 s, unlike Unity, where deltaTime is the
            // real time the last frame took.
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started).ToList())
            {
                if (IsLive(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", new object[0]);
                }
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started).ToList())
            {
                if (IsLive(behaviour))
                {
                    Call(behaviour, "Update", new object[0]);
                }
            }
            foreach (Pending due in invokes.Where(p => p.time <= Time.time + 0.0001f).OrderBy(p => p.time).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.gameObject.destroyed)
                {
                    Call(due.owner, due.method, new object[0]);
                }
            }
            foreach (Routine routine in coroutines.ToList())
            {
                if (coroutines.Contains(routine) && routine.frame < frameCount && routine.resumeAt <= Time.time + 0.0001f)
                {
                    coroutines.Remove(routine);
                    Step(routine);
                }
            }
            while (destroyQueue.Count > 0)
            {
                GameObject gameObject = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                Destroy(gameObject);
            }
            Input.EndFrame();
        }

        /// <summary>Runs frames for that many seconds.</summary>
        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds - 0.0001f; Time.time < end; )
            {
                Frame();
            }
        }

        /// <summary>Destroys every object and sets the engine back to its start.</summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToList())
            {
                Destroy(gameObject);
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.time = 0;
            Input.Clear();
            Screen.SetResolution(1024, 768, false);
            Application.quitRequested = false;
            Application.levelRequested = null;
            Application.platform = RuntimePlatform.WindowsPlayer;
            Handheld.moviePlayed = null;
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(IsLive);
        }

        private static bool IsLive(MonoBehaviour behaviour)
        {
            GameObject gameObject = behaviour.gameObject;
            return behaviour.awoken && behaviour.enabled && gameObject.inScene && gameObject.activeInHierarchy;
        }

        internal static void Awaken(GameObject gameObject)
        {
            if (!gameObject.inScene || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken && gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake", new object[0]);
                }
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void Step(Routine routine)
        {
            if (!routine.owner.gameObject.activeInHierarchy || !routine.routine.MoveNext())
            {
                return;
            }
            // Only WaitForSeconds delays a routine; any other yielded value resumes it the next
            // frame, unlike Unity, where yielding another coroutine waits for that one to finish.
            WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            routine.frame = frameCount;
            coroutines.Add(routine);
        }

        /// <summary>Calls a method by name, public or not, as the engine calls its messages.</summary>
        internal static bool Call(MonoBehaviour behaviour, string name, object[] args)
        {
            string key = behaviour.GetType().FullName + "." + name + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (System.Type type = behaviour.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            object result;
            try
            {
                result = method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine)
            {
                behaviour.StartCoroutine(routine);
            }
            return true;
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, copies);
            foreach (KeyValuePair<object, object> pair in copies.Where(p => p.Key is MonoBehaviour || (p.Key is Component && !(p.Key is Transform))).ToList())
            {
                // Copies only public fields, unlike Unity's Instantiate, which also copies private
                // fields marked SerializeField.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                }
            }
            copy.name = original.name + "(Clone)";
            Awaken(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component copied = (Component)System.Activator.CreateInstance(component.GetType());
                copied.gameObject = copy;
                copy.components.Add(copied);
                copies[component] = copied;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, copies);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<object, object> copies)
        {
            if (value != null && copies.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is System.Array array)
            {
                System.Array copiedArray = (System.Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copiedArray.SetValue(Remap(array.GetValue(i), copies), i);
                }
                return copiedArray;
            }
            return value;
        }

        private static void Destroy(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                Call(behaviour, "OnDestroy", new object[0]);
            }
            gameObject.destroyed = true;
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            objects.Remove(gameObject);
            invokes.RemoveAll(p => p.owner.gameObject == gameObject);
            coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
        }
    }
}
