// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the PixelWings scripts and the example host call.
// Unity itself is the host engine and is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's "does it exist" test: false for null and for a destroyed object.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Destruction takes effect at once here, while Unity defers it to the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Engine.behaviours.Remove(c as MonoBehaviour);
                return;
            }
            var go = (GameObject)o;
            go.transform.parent = null;
            go.Remove();
        }

        public static Object[] FindObjectsOfType(Type type) => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

        // Copies the original's whole hierarchy, components and field values included, into the scene.
        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            return original is Component ? copy.GetComponent(original.GetType()) : copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable message is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        internal Component Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        // Takes this object and its children out of the scene and the player loop (destroyed, or kept as a prefab).
        internal void Remove(bool destroy = true)
        {
            inScene = false;
            destroyed = destroy;
            all.Remove(this);
            Engine.behaviours.RemoveAll(b => b.gameObject == this);
            foreach (var c in components) c.destroyed = destroy;
            foreach (var child in transform.children) child.gameObject.Remove(destroy);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            foreach (var c in components)
                if (c is not Transform) copy.Attach(c.Copy());
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var child in transform.children.ToArray()) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public GUIText guiText => GetComponent<GUIText>();

        public T GetComponent<T>() where T : Component => owner.GetComponent<T>();

        public Component GetComponent(Type type) => owner.GetComponent(type);

        /// <summary>
        /// A shallow copy: arrays and references to objects in the original hierarchy are shared
        /// with the original. Unity clones serialized arrays and redirects internal references to
        /// the copy.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Only Start, Update and the collision messages are ever sent; Unity also sends Awake and
        /// OnEnable.
        /// </summary>
        internal bool Live => enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy;

        public static void print(object message) => Console.WriteLine(message);

        // Runs the routine up to its first yield; the player loop resumes it when its wait has passed.
        public void StartCoroutine(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2;
            Engine.routines.Add((this, routine, Time.time + wait));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        internal Rotation localRotation = Rotation.identity;

        internal Rotation rotation
        {
            get => parent == null ? localRotation : parent.rotation.Then(localRotation);
            set => localRotation = parent == null ? value : parent.rotation.Undo(value);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.Euler;
            set => rotation = Rotation.FromEuler(value);
        }

        // Keeps the world position and rotation, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);

        public void Translate(Vector3 translation) => position = TransformPoint(translation);

        public Vector3 TransformPoint(Vector3 point) => position + rotation.Apply(point);

        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

        public Vector3 InverseTransformPoint(Vector3 point) => rotation.Invert(point - position);

        // Turns the forward (z) axis toward the target, keeping the world's up.
        public void LookAt(Transform target)
        {
            var forward = (target.position - position).normalized;
            var right = Vector3.Cross(new Vector3(0, 1, 0), forward).normalized;
            rotation = new Rotation(right, Vector3.Cross(forward, right), forward);
        }
    }
}
