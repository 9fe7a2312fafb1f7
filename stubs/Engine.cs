// Stand-in for the Unity engine, not Unity: the scene's objects, coroutines and the host's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // A clone of the object with a copy of each component, active in the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // In this stub a clone is always active, so clones of the inactive log prefab run; in
            // Unity a clone keeps the original's active state.
            var clone = new GameObject(null) { tag = original.tag, layer = original.layer };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var component in original.components)
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                    behaviour.coroutines = new List<Coroutine>();
                }
                clone.components.Add(copy);
            }
            return clone;
        }

        // The object leaves the scene: no more updates, coroutines or motion.
        public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.activeSelf && o.tag == tag).ToArray();

        // Calls the method, private or not, on each behaviour, as physics reports a contact.
        public void SendMessage(string methodName, object value)
        {
            // Unlike Unity, this also reaches inactive objects and stays silent when no behaviour
            // has the method.
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => coroutines.Remove(routine);

        // Runs the routine up to its next yield and sets the frame it resumes on, or ends it.
        internal void step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            var wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeFrame = Time.frameCount + (wait == null ? 1 : (int)Math.Round(wait.seconds / Time.deltaTime));
        }

        internal void call(string method, params object[] args)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The host's entry: the player loop.
    public static class Engine
    {
        // Runs one frame: Start once, Update, the coroutines whose wait is over, then gravity and motion.
        public static void runFrame()
        {
            Time.frameCount++;
            foreach (var behaviour in behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.call("Start");
            }
            foreach (var behaviour in behaviours())
            {
                behaviour.call("Update");
            }
            foreach (var behaviour in behaviours())
            {
                foreach (var coroutine in behaviour.coroutines.Where(c => c.resumeFrame <= Time.frameCount).ToList())
                {
                    behaviour.step(coroutine);
                }
            }
            foreach (var body in GameObject.scene.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()))
            {
                if (body == null || body.isKinematic) continue;
                body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * Time.deltaTime);
                var position = body.transform.position;
                body.transform.position = new Vector3(position.x + body.velocity.x * Time.deltaTime, position.y + body.velocity.y * Time.deltaTime, position.z);
            }
        }

        static List<MonoBehaviour> behaviours() =>
            GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}
