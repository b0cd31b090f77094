// Stand-in for UnityEngine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): only the members the game scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        internal readonly int id = ++ids;
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference gives false here; Unity's conversion also gives false for a
        /// destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        /// <summary>The components of that type on active objects.</summary>
        public static Object[] FindObjectsOfType(Type type) => Engine.Live<Component>().Where(type.IsInstanceOfType).ToArray();

        /// <summary>A deep copy of a GameObject and its children, active, at the given place.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var go = Copy((GameObject)original, null);
            go.name += "(Clone)";
            // The clone is always made active here, while Unity's Instantiate leaves the clone of
            // an inactive original inactive.
            go.activeSelf = true;
            go.transform.position = position;
            go.transform.rotation = rotation;
            Engine.Toggle(go, true);
            return go;
        }

        static GameObject Copy(GameObject src, Transform parent)
        {
            var go = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
            foreach (var c in src.components.Where(c => !(c is Transform)))
                go.Add(c.Clone());
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Transform child in src.transform)
                Copy(child.gameObject, go.transform);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        internal T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Toggle(this, value);
        }

        /// <summary>Calls the named method (0 or 1 argument) on each behaviour of an active object.</summary>
        public void SendMessage(string method, object value = null)
        {
            if (activeInHierarchy && !Engine.Broadcast(this, method, value))
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        /// <summary>
        /// A tag that no active object carries gives null in this stub, while Unity throws for a
        /// tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
        public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
        public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
        public Collider collider => (Collider)GetComponent(typeof(Collider));
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, enabled, started;

        public static void print(object message) => Debug.Log(message);
        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Invocation(this, method, time, -1));
        public void InvokeRepeating(string method, float time, float repeat) => Engine.invokes.Add(new Engine.Invocation(this, method, time, repeat));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awake = c.enabled = c.started = false;
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (value == parentTransform) return;
                // World position and rotation are kept across the reparenting, but localScale is
                // left as it was, unlike Unity, which also changes the local scale to keep the
                // world scale.
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? local : parent.TransformPoint(local);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = (parent == null ? p : parent.InverseTransformPoint(p)) - localPosition;
            return Vector3.Scale(Quaternion.Inverse(localRotation) * local, new Vector3(1 / localScale.x, 1 / localScale.y, 1 / localScale.z));
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
