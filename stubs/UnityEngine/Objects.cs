// Stand-in for the Unity engine (UnityEngine): objects, components and transforms, only as far as the game's scripts and the start use them.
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

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal virtual Object Copy() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            // The copy keeps the source's name here, while Unity appends "(Clone)" to an
            // instantiated object's name.
            var copy = Clone(original, null, map);
            // References into the copied hierarchy point into the copy; others stay.
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, active = g.active };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.SetParent(parent, false);
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            c.transform.localScale = g.transform.localScale;
            foreach (var k in g.components.Skip(1)) c.components.Add((Component)(map[k] = k.Copy()));
            foreach (var child in g.transform.children) Clone(child.gameObject, c.transform, map);
            return c;
        }

        /// <summary>
        /// Only whole GameObjects can be destroyed here: passing a component throws
        /// InvalidCastException, whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add(((GameObject)obj, Engine.now + t));

        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            Engine.Wake(this);
            return c;
        }

        T Attach<T>(T c) where T : Component
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Matches the whole name only; Unity also accepts a slash-separated hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent => parentTransform;

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException here, where Unity throws a
        /// UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? q : parent.TransformPoint(q);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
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

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Object Copy()
        {
            var b = (MonoBehaviour)base.Copy();
            b.awoken = b.started = false;
            return b;
        }

        // Messages are found by name, public or private; one that returns IEnumerator runs as a coroutine.
        internal void Send(string message, params object[] args)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) StartCoroutine(e);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Step();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        double until;

        // Runs to the next yield; a WaitForSeconds waits that much scaled time, anything else one frame.
        internal void Step()
        {
            // Only destruction of the owner ends a coroutine here; in Unity, deactivating its
            // GameObject also stops it.
            if (Engine.now < until - 1e-4 && owner.gameObject != null) return;
            Engine.routines.Remove(this);
            if (owner.gameObject != null && routine.MoveNext())
            {
                until = Engine.now + (routine.Current is WaitForSeconds w ? w.seconds : 0);
                Engine.routines.Add(this);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }
}
