/* A stand-in for the Unity engine: its objects, and the frame loop that runs the scripts. Not Unity's code. */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /* What the host drives: held keys, frames, scene builders, and what the game did */
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<string> sounds = new List<string>();
        public static string scene;
        public static bool quit;
        internal static string loading;
        internal static List<(Object thing, float due)> doomed = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void frame(float length)
        {
            Time.deltaTime = length;
            Time.timeSinceLevelLoad += length;
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                send(script, "Start");
            }
            scripts.ForEach(s => send(s, "Update"));
            /* OnGUI runs once per GUI event: at least a layout and a repaint each frame */
            foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                scripts.ForEach(s => send(s, "OnGUI"));
            }
            /* trigger messages when two colliders begin to overlap */
            List<Collider2D> colliders = objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    if (Math.Sqrt((p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y)) >= a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        trigger(a, b);
                        trigger(b, a);
                    }
                }
            touching = now;
            foreach ((Object thing, float due) due in doomed.Where(d => d.due <= Time.timeSinceLevelLoad).ToList())
            {
                doomed.Remove(due);
                // A Destroy aimed at a component does nothing in this stub, since only GameObjects
                // are removed. Unity removes the component.
                objects.Remove(due.thing as GameObject);
            }
            if (loading != null)
            {
                objects.Clear();
                doomed.Clear();
                Time.timeSinceLevelLoad = 0;
                scene = loading;
                loading = null;
                scenes[scene]();
            }
        }

        static void trigger(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                send(script, "OnTriggerEnter2D", other);
        }

        static void send(MonoBehaviour script, string message, params object[] values)
        {
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, values, null);
        }
    }

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only this object's own components are copied here, with no child objects. Unity's
            // Instantiate copies the whole child hierarchy.
            GameObject source = (GameObject)original, copy = new GameObject(source.name) { tag = source.tag };
            copy.components = source.components.Select(part =>
            {
                Component twin = (Component)part.MemberwiseClone();
                twin.gameObject = copy;
                if (twin is MonoBehaviour script)
                    script.started = false;
                return twin;
            }).ToList();
            /* fields that pointed at the original, or at its parts, point at the copy's own */
            foreach (Component twin in copy.components)
                foreach (FieldInfo field in twin.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = field.GetValue(twin);
                    if (value == source)
                        field.SetValue(twin, copy);
                    else if (value is Component part && part.gameObject == source)
                        field.SetValue(twin, copy.components[source.components.IndexOf(part)]);
                }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.doomed.Add((obj, Time.timeSinceLevelLoad + t));
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    /* A new GameObject joins the scene; the host takes a prefab out of Engine.objects */
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            T part = new T { gameObject = this };
            components.Add(part);
            return part;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /* Turns only about z; Translate goes along relativeTo's turned axes, its scale left out */
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        internal Quaternion rotation;

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // The x and y angles are ignored in this stub. Unity turns about all three axes.
            rotation.z += zAngle;
        }

        public void Translate(Vector3 translation, Transform relativeTo)
        {
            double turn = relativeTo.rotation.z * Math.PI / 180, cos = Math.Cos(turn), sin = Math.Sin(turn);
            position = new Vector3(position.x + (float)(translation.x * cos - translation.y * sin),
                                   position.y + (float)(translation.x * sin + translation.y * cos),
                                   position.z + translation.z);
        }
    }
}
