// Stands in for the Unity engine (UnityEngine 4.6): its objects, game objects and components, with only
// the members that the game's scripts and the stand-in player call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: each game object holds a list of components, the engine loop
    /// reads the scene list and the destroyed and started flags, and scripts are called by method
    /// name through reflection.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>Drops the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only game objects can be destroyed here, and passing a component throws on the cast,
            // unlike Unity, which removes just that component.
            Engine.doomed.Add((GameObject)obj);
        }

        /// <summary>Clones a game object, with copies of its components, into the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)");
            clone.components.Clear();
            // The components are shallow copies that keep the source's started flag, and child
            // objects are not copied, unlike Unity, which clones the whole hierarchy and runs
            // Start on the clone's scripts.
            clone.components.AddRange(source.components.Select(c => c.CloneTo(clone)));
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.parent = null;
            clone.SetActive(source.activeSelf);
            return clone;
        }

        /// <summary>The active game objects, or the components of active objects, of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.scene.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.Prepend<Object>(go)).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }

        static bool Alive(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (var type in components)
                AddComponent(type);
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        /// <summary>Active only while all its parents are.</summary>
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>The first active object of the scene with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method on every script of the object that has one.</summary>
        public void SendMessage(string methodName)
        {
            // A method name that no script defines does nothing here, while Unity by default logs
            // an error when there is no receiver.
            foreach (var script in GetComponents<MonoBehaviour>())
                script.Call(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CloneTo(GameObject owner)
        {
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the named coroutine up to its first yield now, the rest on later frames.</summary>
        public void StartCoroutine(string methodName)
        {
            Engine.Run(this, (IEnumerator)Call(methodName));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Run(this, Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Call(methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        internal object Call(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }
}
