// Stand-in for the Unity engine: objects, components and transforms, as plain C# state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool IsDestroyed => destroyed;
        static bool IsNull(Object o) => o is null || o.IsDestroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the whole hierarchy into the active scene; references inside it point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform).ToList())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        // Only fields of an Object type or an Object array are pointed at the
                        // copies; a List of objects still points at the originals, while Unity
                        // remaps serialized lists too.
                        if (v is Object o && map.TryGetValue(o, out object m)) f.SetValue(c, m);
                        else if (v is Object[] a)
                        {
                            var na = (Object[])a.Clone();
                            for (int i = 0; i < na.Length; i++)
                                if (na[i] is not null && map.TryGetValue(na[i], out object n)) na[i] = (Object)n;
                            f.SetValue(c, na);
                        }
                    }
            PlayerLoop.Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components)
            {
                // Every field, private ones too, is copied shallowly, so a List is shared by
                // original and copy; Unity clones through serialization, giving serialized
                // collections their own copies.
                var cc = (Component)c.MemberwiseClone();
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb) mb.started = mb.awoken = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0f) => PlayerLoop.destroys.Add((obj, PlayerLoop.time + t));

        /// <summary>The components of that type on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// The object's root is marked, so a child keeps its whole hierarchy; Unity accepts only
        /// root objects and otherwise warns and keeps nothing.
        /// </summary>
        public static void DontDestroyOnLoad(GameObject target) => target.transform.root.gameObject.kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) PlayerLoop.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            PlayerLoop.Awaken(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        static IEnumerable<GameObject> Active => PlayerLoop.objects.Where(o => o.activeInHierarchy);
        public static GameObject Find(string name) => Active.FirstOrDefault(o => o.name == name);
        /// <summary>
        /// An unused tag gives null here; Unity throws for a tag the project does not define.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool IsDestroyed => gameObject == null;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.tag == t;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awoken;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            PlayerLoop.routines.Add(co);
            co.Step();
            return co;
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform root => parent == null ? this : parent.root;

        /// <summary>
        /// Local position and rotation are kept, so the world pose moves with the new parent;
        /// Unity's SetParent(p) keeps the world pose.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n && !c.gameObject.destroyed);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 euler) => Rotate(euler.x, euler.y, euler.z);
    }
}
