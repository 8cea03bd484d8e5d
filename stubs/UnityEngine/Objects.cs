// Stand-in for the Unity engine's object model: game objects in scenes, their components and
// transforms, and the behaviours whose messages (Awake, Start, Update...) the Engine class sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.LiveObjects().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A child moves with its own children but stays under its parent; Unity accepts only root
        /// objects here and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).MoveTo(Engine.dontDestroyScene);
        }

        /// <summary>
        /// Copies the object with its children. Serialized fields (public or [SerializeField]) that
        /// point inside the copied hierarchy point at the copies, as the engine's serializer does.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            Engine.loading++;
            GameObject clone = Copy(original, parent, copies);
            foreach (var pair in copies)
            {
                CopySerializedFields(pair.Key, pair.Value, copies);
            }
            Engine.loading--;
            Engine.AwakePending();
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var clone = new GameObject(original.name);
            clone.SetActive(original.activeSelf);
            clone.transform.parent = parent;
            // Only the local position is copied and forward keeps its default, where Unity copies
            // the whole transform, rotation and scale included.
            clone.transform.localPosition = original.transform.localPosition;
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            foreach (Component component in original.components.Skip(1))
            {
                copies[component] = clone.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, clone.transform, copies);
            }
            return clone;
        }

        static void CopySerializedFields(Object source, Object target, Dictionary<Object, Object> copies)
        {
            for (Type type = source.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                    {
                        continue;
                    }
                    object value = field.GetValue(source);
                    if (value is Object reference && copies.TryGetValue(reference, out Object copy))
                    {
                        value = copy;
                    }
                    // Reference values that are not engine objects, such as lists, go over as they
                    // are, so original and copy share them; Unity's serializer gives the copy its
                    // own.
                    field.SetValue(target, value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene = Engine.SceneForNewObjects;
            scene.objects.Add(this);
        }

        public Transform transform { get; }

        public Scene scene { get; private set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsLive => activeInHierarchy && scene.isLoaded;

        public void SetActive(bool value)
        {
            // Only Awake is sent, to any live behaviour not yet awoken; Unity would also send
            // OnEnable, which nothing here sends.
            _activeSelf = value;
            if (value && Engine.loading == 0)
            {
                Engine.AwakePending();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (Engine.loading == 0)
            {
                Engine.AwakePending();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            CollectComponents(found, includeInactive);
            return found.ToArray();
        }

        void CollectComponents<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.CollectComponents(found, includeInactive);
            }
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches; Unity also accepts a path of parent and child names
            // joined by slashes.
            return Engine.LiveObjects().FirstOrDefault(go => go.name == name);
        }

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Send(behaviour, methodName);
            }
        }

        internal void MoveTo(Scene target)
        {
            scene.objects.Remove(this);
            scene = target;
            target.objects.Add(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.MoveTo(target);
            }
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
    }

    /// <summary>
    /// Positions only: a child keeps its offset from its parent; rotation is the forward direction.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }

        public Vector3 forward { get; private set; } = Vector3.forward;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 worldPosition = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = worldPosition;
                if (value != null && value.gameObject.scene != gameObject.scene)
                {
                    gameObject.MoveTo(value.gameObject.scene);
                }
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = (worldPosition - position).normalized;
            if (direction.magnitude > 0)
            {
                forward = direction;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            // No Coroutine handle comes back, and yielded values are ignored: the routine steps
            // once a frame, where Unity waits on a WaitForSeconds or runs a yielded IEnumerator
            // first.
            Engine.StartCoroutine(this, routine);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Animator : Component
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
