// Stand-in for the Unity engine (not Unity's code): objects, components and their messages,
// written from what the scripts in src/ call. Engine.cs runs the frames.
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

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;

        internal Object CloneShallow() => (Object)MemberwiseClone();

        /// <summary>
        /// In this stub Instantiate casts the original to GameObject and ignores rotation, so
        /// passing a component fails with a NullReferenceException. Unity instead clones the
        /// component's whole GameObject and returns the matching component of the copy, and it
        /// applies the rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (original as GameObject).Clone(null, position) as T;

        /// <summary>
        /// This stub destroys at once, as DestroyImmediate does. Unity's Destroy waits until the
        /// end of the current frame's update loop, so the object can still be used until then.
        /// </summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
        }

        /// <summary>
        /// This stub casts to GameObject, so passing a component throws an InvalidCastException.
        /// Unity accepts a component and applies the call to that component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).transform.root.gameObject.keep = true;
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool keep, prefab;
        bool active = true;

        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
            foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            if (!value) Engine.Deactivate(this);
            active = value;
            if (value && !was && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (!prefab && !Engine.loading && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(components.OfType<T>());
            foreach (var child in transform.children.ToList()) child.gameObject.Collect(list, includeInactive);
        }

        /// <summary>
        /// In this stub an undefined tag just finds nothing and gives null. Unity throws a
        /// UnityException when the tag is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b && b.enabled && activeInHierarchy) Engine.Send(c, "OnDisable");
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyTree()
        {
            if (activeInHierarchy) Engine.Deactivate(this);
            foreach (var g in Tree()) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); Engine.objects.Remove(g); }
            transform.SetParent(null);
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        /// <summary>Copies this object with its children and components; references inside the copy point to the copy.</summary>
        internal GameObject Clone(Transform parent, Vector3? position)
        {
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(map, parent);
            if (position.HasValue) root.transform.position = position.Value;
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            if (!Engine.loading && root.activeInHierarchy) Engine.Activate(root);
            return root;
        }

        GameObject CloneTree(Dictionary<Object, Object> map, Transform parent)
        {
            var go = (GameObject)CloneShallow();
            go.components = new List<Component>();
            go.prefab = go.keep = false;
            if (parent == null) go.name = name + "(Clone)";
            Engine.Register(go);
            map[this] = go;
            foreach (var c in components)
            {
                var copy = (Component)c.CloneShallow();
                copy.gameObject = go;
                copy.awoken = copy.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            go.transform = (Transform)map[transform];
            go.transform.children = new List<Transform>();
            go.transform.parent = null;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var child in transform.children) child.gameObject.CloneTree(map, go.transform);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == nameof(Component.gameObject) || f.Name == "children" || f.Name == "parent") continue;
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
                    else if (v is Object[] arr) f.SetValue(c, MapArray(arr, map));
                    else if (v is Events.UnityEvent e) f.SetValue(c, e.Copy());
                }
        }

        static Array MapArray(Object[] arr, Dictionary<Object, Object> map)
        {
            var copy = (Object[])arr.Clone();
            for (int i = 0; i < copy.Length; i++)
                if (copy[i] is not null && map.TryGetValue(copy[i], out var m)) copy[i] = m;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject.activeInHierarchy && awoken) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localEulerAngles;
        public Vector3 localScale = Vector3.one;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            // World position here is the parent's position plus the local offset, with no parent
            // rotation or scale applied. Unity transforms the local position by the parent's full
            // rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void Translate(Vector3 v) => localPosition += v;
        /// <summary>
        /// This stub returns the direction unchanged. Unity rotates it by the transform's world
        /// rotation.
        /// </summary>
        public Vector3 TransformDirection(Vector3 v) => v;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) => seconds = s; }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float s) => seconds = s; }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
