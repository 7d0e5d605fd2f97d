// Stand-in for the Unity engine (not rebuilt): only the types and members this project calls, doing
// plainly what the engine does for it. A component's null serialized component fields are built as
// new child objects, as a prefab would hold them; art is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        public override string ToString()
        {
            return "(" + this.x + ", " + this.y + ", " + this.z + ")";
        }
    }

    public struct Color
    {
        public static readonly Color white = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
        public static readonly Color gray = new Color { r = 0.5f, g = 0.5f, b = 0.5f, a = 1f };
        public float r;
        public float g;
        public float b;
        public float a;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, unlike Unity, which sends the message to its own log and
        /// console.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the URL, unlike Unity, which opens it in the app that handles it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Resources
    {
        /// <summary>A text file is read from Resources/ in the output folder; a Sprite is a blank placeholder.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // A missing text file throws here, and any other type gets a new blank Sprite (or null
            // if T is not a Sprite), whereas Unity returns the asset at that path or null when
            // none exists.
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
            }
            return new Sprite { name = path } as T;
        }
    }

    public class WaitForFixedUpdate
    {
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>A new object with the original's component types, under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // Copies only the component types, with fresh field values and no children, unlike
            // Unity, which copies serialized values and the whole child hierarchy.
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            GameObject copy = new GameObject(source.name);
            copy.SetActive(false);
            copy.transform.SetParent(parent, worldPositionStays);
            foreach (Component component in source.Components.Where(c => !(c is Transform)))
            {
                copy.AddComponent(component.GetType());
            }
            copy.SetActive(source.activeSelf);
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }

        /// <summary>
        /// Acts at once and casts to GameObject, so a component throws; Unity delays destruction to
        /// the end of the frame, accepts components, and sends OnDisable before OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            foreach (Component component in gameObject.GetComponentsInChildren<Component>().Where(c => c.awoken))
            {
                Component.Send(component, "OnDestroy");
            }
            gameObject.transform.SetParent(null, false);
        }
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; set; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Every new object starts with a RectTransform, where Unity gives a plain Transform.
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            this.activeSelf = true;
            this.AddComponent(typeof(RectTransform));
        }

        public Transform transform { get { return (Transform)this.components[0]; } }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        internal IEnumerable<Component> Components { get { return this.components; } }

        /// <summary>Awake, then Start, once, when first active in the hierarchy; OnDisable on deactivation.</summary>
        public void SetActive(bool value)
        {
            bool wasActive = this.activeInHierarchy;
            this.activeSelf = value;
            if (!wasActive && this.activeInHierarchy)
            {
                this.Wake();
            }
            else if (wasActive && !value)
            {
                foreach (Component component in this.ActiveComponents())
                {
                    Component.Send(component, "OnDisable");
                }
            }
        }

        internal void Wake()
        {
            List<Component> active = this.ActiveComponents();
            foreach (Component component in active.Where(c => !c.awoken))
            {
                component.awoken = true;
                Component.Send(component, "Awake");
            }
            foreach (Component component in active.Where(c => !c.started && c.gameObject.activeInHierarchy))
            {
                component.started = true;
                Component.Send(component, "Start");
            }
        }

        private List<Component> ActiveComponents()
        {
            List<Component> list = new List<Component>(this.components);
            foreach (Transform child in this.transform.children.Where(c => c.gameObject.activeSelf))
            {
                list.AddRange(child.gameObject.ActiveComponents());
            }
            return list;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            this.components.Add(component);
            component.BuildSerializedFields();
            if (this.activeInHierarchy && this.components.Count > 1)
            {
                this.Wake();
            }
            return component;
        }

        public Component GetComponent(Type type)
        {
            return this.components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return this.GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.components.OfType<T>().Concat(this.transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return this.gameObject.transform; } }

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return this.gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.gameObject.GetComponentsInChildren<T>();
        }

        /// <summary>Calls the engine message found by name, as the engine does.</summary>
        internal static void Send(Component component, string message)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        /// <summary>A prefab holds its parts: each null serialized component field gets a child
        /// object with that component (a prefab asset itself stays outside the scene, inactive).</summary>
        internal void BuildSerializedFields()
        {
            for (Type type = this.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (!serialized || !typeof(Component).IsAssignableFrom(field.FieldType) || field.GetValue(this) != null)
                    {
                        continue;
                    }
                    GameObject child = new GameObject(field.Name);
                    if (field.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        child.SetActive(false);
                    }
                    else
                    {
                        child.transform.SetParent(this.transform, false);
                    }
                    bool isTransform = typeof(Transform).IsAssignableFrom(field.FieldType);
                    field.SetValue(this, isTransform ? child.transform : child.AddComponent(field.FieldType));
                }
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localPosition { get; set; }

        public int childCount { get { return this.children.Count; } }

        public Transform GetChild(int index)
        {
            return this.children[index];
        }

        /// <summary>
        /// worldPositionStays is ignored and localPosition kept, whereas Unity with true changes it
        /// to keep the world position.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
                if (this.gameObject.activeInHierarchy)
                {
                    this.gameObject.Wake();
                }
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        public Vector2 sizeDelta { get; set; }

        public Vector2 pivot { get; set; }

        public Vector2 anchorMin { get; set; }

        public Vector2 anchorMax { get; set; }

        /// <summary>Bottom-left, top-left, top-right, bottom-right of the rect around its world position.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Vector3 position = new Vector3();
            for (Transform t = this; t != null; t = t.parent)
            {
                position = position + t.localPosition;
            }
            float left = position.x - this.pivot.x * this.sizeDelta.x;
            float bottom = position.y - this.pivot.y * this.sizeDelta.y;
            corners[0] = new Vector3(left, bottom, position.z);
            corners[1] = new Vector3(left, bottom + this.sizeDelta.y, position.z);
            corners[2] = new Vector3(left + this.sizeDelta.x, bottom + this.sizeDelta.y, position.z);
            corners[3] = new Vector3(left + this.sizeDelta.x, bottom, position.z);
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine straight through; a yielded wait passes at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Runs to the end inside this call and ignores what is yielded, so nested routines do
            // not run; Unity resumes a coroutine over frames and returns a Coroutine.
            while (routine.MoveNext())
            {
            }
        }
    }
}
