// A stand-in for the Unity engine: objects, game objects and the component base classes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unlike Unity, which also copies a component's object and a prefab's children, this
        /// accepts only a game object and copies that object alone: a component argument throws an
        /// invalid cast, and its child objects are not copied.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copy = ((GameObject)(Object)original).Clone();
            SceneManager.Send(copy, "Awake");
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var transform = ((GameObject)(Object)copy).transform;
            transform.position = position;
            transform.localRotation = rotation;
            return copy;
        }

        /// <summary>Removes a game object and its children from the scene; it gets no more messages.</summary>
        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.destroyed = true;
            SceneManager.objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        /// <summary>The live components of type T on active objects, in scene order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool kept;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        /// <summary>Makes a scene object.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
            {
                SceneManager.objects.Add(this);
            }
        }

        /// <summary>For the host: an object kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, false);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal GameObject Clone()
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            copy.components.AddRange(components.Select(c => c.CopyTo(copy)));
            return copy;
        }

        public static GameObject Find(string name)
        {
            return SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Unity returns only active objects with the tag; this also returns inactive ones in the
        /// scene, though not prefabs.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return SceneManager.objects.Where(o => o.tag == tag).ToArray();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>For the host. A transform type, such as RectTransform, replaces the object's transform.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform && components.Count > 0)
            {
                components[0] = component;
            }
            else
            {
                components.Add(component);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject copy)
        {
            var component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component CopyTo(GameObject copy)
        {
            var component = (MonoBehaviour)base.CopyTo(copy);
            component.started = false;
            return component;
        }
    }

    /// <summary>Positions only: no rotation or scale math.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Keeps the world position, as setting parent does.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + translation;
        }

        internal override Component CopyTo(GameObject copy)
        {
            var component = (Transform)base.CopyTo(copy);
            component.parentTransform = null;
            component.children = new List<Transform>();
            return component;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
