// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): written for this project, with only the members the game's scripts
// call. Objects live in the scene that Engine runs; a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Scene objects whose null test also counts a destroyed flag as null, game objects that own a
    /// list of components with their Transform added first, and transforms that derive world
    /// position, rotation and scale by walking up the parent chain. Component lookups scan in the
    /// order components were added and skip destroyed ones. Destruction, instantiation, coroutines
    /// and the registering and waking of objects are handed to Engine.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.destroyed;
            var bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// This stub gives only the name, unlike Unity, which appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void Destroy(Object obj, float delay) { Engine.Destroy(obj, delay); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Engine.Instantiate(original, t => { t.position = position; t.rotation = rotation; });
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                var c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        private bool active = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.BuildingAsset;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Awaken(this);
        }

        internal void SetActiveSilently(bool value) { active = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        /// <summary>Finds a component by its class name or the name of a class it derives from.</summary>
        public Component GetComponent(string type)
        {
            foreach (var c in components)
            {
                for (var t = c.GetType(); t != null; t = t.BaseType)
                {
                    if (!c.destroyed && t.Name == type) return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// Inactive objects are searched too in this stub, unlike Unity, which by default skips
        /// components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            CollectInChildren<T>(typeof(T), includeInactive, list.Add);
            return list.ToArray();
        }

        internal void CollectInChildren<T>(Type type, bool includeInactive, Action<T> add)
        {
            if (!includeInactive && !activeSelf) return;
            foreach (var c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) add((T)(object)c);
            }
            foreach (var child in transform.children) child.gameObject.CollectInChildren(type, includeInactive, add);
        }

        /// <summary>The first active object of the scene with this name.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole here, so a path with slashes finds nothing, unlike Unity,
            // which follows such a path through the hierarchy.
            return Engine.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        /// <summary>As in the engine, a component's name is its object's name.</summary>
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so switching it triggers nothing, unlike Unity, which calls
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position, as in the engine.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform value, bool worldPositionStays = true)
        {
            var pos = position;
            var rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            // Only position and rotation are kept in this stub; Unity also adjusts localScale so
            // the world scale stays the same.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (gameObject.activeInHierarchy) Engine.Awaken(gameObject);
        }

        internal void SetParentSilently(Transform value)
        {
            parentTransform = value;
            value.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal float waitUntil;
        internal int stepFrame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
