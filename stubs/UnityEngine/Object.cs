// Stand-in for the Unity engine (UnityEngine), not the engine: objects, components and their
// hierarchy, with no rendering and no physics. Host.cs holds the frame loop and the host's part.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies the hierarchy and its public fields; the copy's name ends in "(Clone)".</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject is cloned: a component passed in becomes null through the cast,
            // whereas Unity clones its GameObject and returns the copied component.
            return (T)(Object)Host.Clone(original as GameObject);
        }

        /// <summary>Destroyed at the end of the frame, children too; OnDestroy is called.</summary>
        public static void DestroyObject(Object obj)
        {
            // A component throws InvalidCastException here; Unity's DestroyObject removes just
            // that component.
            Host.destroyQueue.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool inScene
        {
            get { return !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.inScene); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Host.Awaken(this);
            }
            else
            {
                Host.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
                // A deactivated Animator goes back to its default parameters.
                foreach (Animator animator in Host.objects.Where(o => !o.activeInHierarchy).SelectMany(o => o.components.OfType<Animator>()))
                {
                    animator.parameters.Clear();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Host.Awaken(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Calls the named method on every MonoBehaviour of an active object; an
        /// IEnumerator result runs as a coroutine.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            int received = 0;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (activeInHierarchy && Host.Call(behaviour, methodName, value == null ? new object[0] : new[] { value }))
                {
                    received++;
                }
            }
            if (received == 0)
            {
                // Throws where Unity only logs an error when no component takes the message.
                throw new System.InvalidOperationException("SendMessage " + methodName + " has no receiver on " + name);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public enum Space { Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            // Adds only the parent's position, ignoring its scale and rotation, which Unity
            // applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Pending { owner = this, method = methodName, time = Time.time + time });
        }

        /// <summary>Runs to the first yield now, then once a frame or after a WaitForSeconds.</summary>
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Host.Step(new Host.Routine { owner = this, routine = routine });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}
