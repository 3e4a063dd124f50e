// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the lifecycle in Unity's order. Plain: no rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects are plain classes. A GameObject keeps its components in a list whose first entry is
    /// its Transform, and adds itself to Host.scene. Activation, enabling, reparenting and
    /// AddComponent report to Host, which sends Awake, OnEnable and OnDisable. A destroyed object
    /// compares equal to null, as in Unity. Instantiate raises Host.suspend while it copies a
    /// hierarchy and its fields, so the copy gets no message until its references point into it.
    /// PrimitiveType has only Capsule, where Unity has six shapes.
    /// </summary>
    public enum PrimitiveType { Capsule }

    public class Object
    {
        string objectName = "";
        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && this == null;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            Host.suspend++;
            GameObject copy = Clone(source, null, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            Host.suspend--;
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Refresh(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Every instance field is copied here, private and unserialized ones too. Unity copies
        /// only serialized fields and leaves the rest at their initializers.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out object m)) v = m;
                    else if (v is IDictionary d) v = Activator.CreateInstance(d.GetType(), d);
                    else if (v is Object[] arr && arr.Any(e => e is not null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] is not null && map.TryGetValue(copy[i], out object e)) copy[i] = (Object)e;
                        v = copy;
                    }
                    f.SetValue(to, v);
                }
            }
        }

        /// <summary>
        /// Unlike Unity, the objects go at once rather than at the end of the frame, and passing a
        /// component throws an invalid cast instead of removing that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            var go = (GameObject)obj;
            var all = new List<GameObject>();
            go.Collect(all);
            Host.Shutdown(all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList());
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                Host.scene.Remove(g);
            }
            go.transform.SetParent(null);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Host.Refresh(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Host.UpdateState(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// The object's own component is returned even when the object is inactive, where Unity by
        /// default returns only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeInHierarchy && (found = child.gameObject.GetComponentInChildren<T>()) != null) return found;
            }
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);
        /// <summary>
        /// A message that no script receives is ignored here, where Unity's default option logs an
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) Host.Call(mb, methodName, value);
        }

        internal void Collect(List<GameObject> all)
        {
            all.Add(this);
            foreach (Transform child in transform.children) child.gameObject.Collect(all);
        }

        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        /// <summary>
        /// Only a MeshRenderer is added, where Unity also adds a MeshFilter and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) Host.UpdateState(mb);
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine };
            Host.Step(this, co);
            return co;
        }

        public void Invoke(string methodName, float time) => Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Host.time + time, interval = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Host.time + time, interval = repeatRate });
        public void CancelInvoke(string methodName)
        {
            foreach (Host.Timer t in Host.timers.Where(t => t.owner == this && t.method == methodName)) t.cancelled = true;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        internal void SetParent(Transform value)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = pos;
            rotation = rot;
            Host.Refresh(gameObject);
        }

        public Vector3 position
        {
            // Parent scale is left out of world position here, unlike Unity, so positions under a
            // scaled parent differ.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parent == null ? Host.scene.Where(g => g.transform.parent == null).ToList().IndexOf(gameObject) : parent.children.IndexOf(this);

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }
}
