// Stand-in for the Unity engine, not the engine: Object, GameObject, Component, MonoBehaviour and
// Transform with the members that the scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object, or a component of one, compares equal to null.</summary>
        internal virtual bool Gone => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Gone;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object o) => ReferenceEquals(this, o);

        public override int GetHashCode() => id;

        /// <summary>Clones the GameObject of original with its components and children and returns the
        /// clone's matching component.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = Clone(source, null, copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)copies[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                // Fields are copied shallowly, so a script's reference to another object of the
                // cloned hierarchy still points at the original, unlike Unity, which redirects
                // such references to the copies.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (var child in source.transform.children.ToList())
                Clone(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>Takes obj out at the end of the frame once t seconds of frames have passed.</summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        /// <summary>Host: a prefab is kept out of the scene; only its clones take part.</summary>
        public bool prefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        /// <summary>Active, not a prefab and not destroyed, and so is each parent.</summary>
        internal bool InScene => !destroyed && !prefab && active && (transform.parent == null || transform.parent.gameObject.InScene);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only a plain name is matched here, whereas Unity's GameObject.Find also accepts a
        /// hierarchy path with '/'.
        /// </summary>
        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Gone => destroyed || gameObject.destroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>World position and rotation kept relative to the parent; no scale.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 up => rotation * Vector3.up;

        public void LookAt(Vector3 point)
        {
            var d = point - position;
            var flat = System.Math.Sqrt(d.x * d.x + d.z * d.z);
            if (flat == 0 && d.y == 0) return;
            rotation = Quaternion.Euler((float)(-System.Math.Atan2(d.y, flat) * 180 / System.Math.PI), (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI), 0);
        }

        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        /// <summary>Keeps the world position and rotation; null detaches.</summary>
        public void SetParent(Transform newParent)
        {
            var p = position;
            var r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }
}
