// Stand-in for the Unity engine: objects, the game objects in play and their components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // The object leaves play at once, and only game objects are taken; Unity destroys at
            // the frame's end and also destroys components.
            GameObject.InPlay.Remove((GameObject)obj);
        }

        /// <summary>Puts a copy of the prefab, its components with their field values, into play.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.Components.Clear();
            foreach (var component in original.Components)
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.Components.Add(copy);
            }
            // Unlike Unity, this ignores the rotation and sends no Awake to the clone's
            // behaviours.
            clone.transform.position = position;
            return clone;
        }
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the loaded scene, oldest first. A prefab is a template and is never among them.</summary>
        internal static readonly List<GameObject> InPlay = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        public string tag;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            InPlay.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform
        {
            get { return GetComponent<Transform>(); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return InPlay.Find(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return InPlay.Find(o => o.activeInHierarchy && o.tag == tag);
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        /// <summary>Calls the named method, private ones too, on each behaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
    }
}
