// Stand-in for the Unity engine (not Unity; it draws nothing): objects, game objects, components and
// transforms, behaving as the game's scripts expect of them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        /// <summary>A destroyed object counts as null, as in the engine.</summary>
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>At the end of the frame, or after t seconds of scaled time.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        /// <summary>
        /// Casts the original to GameObject, so passing a Component throws InvalidCastException
        /// here; Unity copies that component's whole game object and returns the copy's matching
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Copier.Copy((GameObject)(Object)original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)(Object)Copier.Copy((GameObject)(Object)original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Copier.Copy((GameObject)(Object)original, null, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)(Object)copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) Engine.Root(go).kept = true;
        }

        /// <summary>The objects of the scene of that type (active ones only unless asked), in an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type, bool includeInactive = false)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            var result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept;
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; }

        /// <summary>A RectTransform takes the Transform's place when asked for.</summary>
        public GameObject(string name = "New Game Object", params Type[] componentTypes)
        {
            this.name = name;
            transform = Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.all.Add(this);
            foreach (Type type in componentTypes)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        /// <summary>Itself first, then its children depth first; inactive objects are skipped.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found);
        }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it sends no message, while Unity calls OnEnable or OnDisable on a
        /// MonoBehaviour.
        /// </summary>
        public bool enabled = true;
    }

    /// <summary>
    /// Its messages (Awake, Start, Update, OnGUI, OnDestroy, the 2D trigger messages and
    /// OnMouseDown) are found by name at any access level and sent by the Engine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>
        /// Returns nothing, while Unity returns a Coroutine handle that can also be passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>Stops that very enumerator, if it runs.</summary>
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(routine);
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
                Engine.Wake(gameObject);
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        /// <summary>A direct child, active or not.</summary>
        public Transform Find(string name)
        {
            // A name with slashes is compared as it stands, so a path finds nothing here, while
            // Unity walks such a path down the hierarchy.
            foreach (Transform child in children)
                if (child.name == name) return child;
            return null;
        }

        /// <summary>The direct children.</summary>
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        /// <summary>Points the forward (z) axis at the point, with the world's up as up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction, Vector3.up);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        Vector2 size = new Vector2(100, 100);

        public Rect rect => new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float value)
        {
            if (axis == Axis.Horizontal) size.x = value;
            else size.y = value;
        }
    }
}
