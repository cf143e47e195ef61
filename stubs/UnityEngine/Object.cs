// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only what the game's scripts, the example and the tests call. Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other ? this == other : base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Host.destroys.Add(obj);
        /// <summary>
        /// Makes an empty GameObject named after the original plus (Clone), with no components or
        /// children, while Unity copies the whole object.
        /// </summary>
        public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.components.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly bool inScene;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            if (inScene) Host.objects.Add(this);
        }

        public T GetComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault(c => !c.destroyed);
        public T GetComponentInParent<T>() where T : Component =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            if (inScene) Host.components.Add(c);
            return c;
        }

        // The behaviours of this object and of the children reached through active objects.
        internal IEnumerable<MonoBehaviour> Reached() =>
            comps.OfType<MonoBehaviour>().Where(b => !b.destroyed).Concat(transform.children
                .Where(t => t.gameObject.activeSelf).SelectMany(t => t.gameObject.Reached())).ToList();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            if (!value && activeInHierarchy)
                foreach (var b in Reached()) b.Disable();
            activeSelf = value;
            if (value && activeInHierarchy)
                foreach (var b in Reached())
                {
                    if (!b.awoken) b.Wake();
                    else if (b.enabled) Host.Call(b, "OnEnable");
                }
        }

        /// <summary>
        /// Calls every behaviour on this object even when the object is inactive, and says nothing
        /// when none has the method, while Unity sends nothing to inactive objects and by default
        /// logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in comps.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList())
                Host.Call(b, methodName, value);
        }

        /// <summary>
        /// The name is matched whole, so slashes are not read as a path, while Unity's Find reads
        /// them as one.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake()
        {
            awoken = true;
            Host.Call(this, "Awake");
            if (enabled) Host.Call(this, "OnEnable");
        }

        internal void Disable()
        {
            if (awoken && enabled) Host.Call(this, "OnDisable");
            Host.coroutines.RemoveAll(c => c.owner == this);
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Host.now + time, repeat = repeatRate });

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Host.coroutines.Add(c);
            Host.Step(c);
            return c;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(t => t.name == name);

        // No parent maths: world and local values are the same.
        public Vector3 position { get; set; }
        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion rotation { get; set; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        /// <summary>
        /// Angles come back as they were set, so an x of 370 reads as 370, while Unity gives them
        /// back within 0 to 360.
        /// </summary>
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
    }
}
