/*
 * Stand-in for the Unity engine (UnityEngine), which is not on this machine: objects with Unity's null
 * rules, GameObjects and their components, the transform hierarchy, Instantiate and Destroy.
 * Only what the app's scripts call, plus what the host needs to build a scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object counts as null, as in Unity.
        private static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && Dead(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destroys at once, marking the object's children and components dead and taking the
        /// object off the scene list; Unity only marks it and destroys it at the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!Dead(obj)) obj.OnDestroyed();
        }

        internal virtual void OnDestroyed() { destroyed = true; }

        // Components of active scene objects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Loop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Only a GameObject can be copied here, since the original is cast to one; Unity also
        /// takes a component and copies its whole object. Components are copied field by field, so
        /// a field that points into the original tree keeps pointing there, where Unity points it
        /// at the matching copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = ((GameObject)(object)original).CloneTree();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour behaviour in copy.GetComponentsInChildren<MonoBehaviour>(true)) Loop.Awake(behaviour);
            return (T)(object)copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        internal bool isAsset;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, false) { }

        // An asset (a prefab loaded from a bundle) is not in the scene until it is instantiated.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            Attach(transform);
            if (!asset) Loop.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the behaviours the change
        /// affects.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        private void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!isAsset && c is MonoBehaviour behaviour) Loop.Awake(behaviour);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

        // Without includeInactive only active objects are searched, as in Unity.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !active) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return Loop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
        // A name with '/' is a path: the first object of that name, then its children by name.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            GameObject found = Loop.objects.FirstOrDefault(o => o.name == path[0] && o.activeInHierarchy);
            foreach (string part in path.Skip(1))
            {
                found = found?.transform.children.Select(c => c.gameObject).FirstOrDefault(o => o.name == part && o.activeSelf);
            }
            return found;
        }

        /// <summary>
        /// A name that no behaviour has is passed over silently; Unity's default needs a receiver
        /// and logs an error when none takes the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = Loop.FindMethod(behaviour.GetType(), methodName);
                if (method != null) Loop.Invoke(behaviour, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal GameObject CloneTree()
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                copy.Attach(c.Clone());
            }
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Transform child in transform.children) child.gameObject.CloneTree().transform.Adopt(copy.transform);
            return copy;
        }

        internal override void OnDestroyed()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.OnDestroyed();
            foreach (Component c in components.ToList()) c.OnDestroyed();
            transform.Adopt(null);
            Loop.objects.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal virtual Component Clone()
        {
            Component copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour behaviour) behaviour.started = false;
            return copy;
        }

        internal override void OnDestroyed()
        {
            if (destroyed) return;
            destroyed = true;
            gameObject.components.Remove(this);
            if (this is MonoBehaviour behaviour) Loop.Call(behaviour, "OnDestroy");
        }
    }

    // Translation only: a child's position is its parent's position plus its local position.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 world = position; Adopt(value); position = world; }
        }

        internal void Adopt(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parent) if (t == other) return true;
            return false;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Loop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Loop.StartCoroutine(this, (System.Collections.IEnumerator)Loop.FindMethod(GetType(), methodName).Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Loop.StopCoroutine(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }
}
