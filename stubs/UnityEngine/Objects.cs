// Stand-in for the game engine's object model: Object (a destroyed object compares equal to
// null), GameObject with its components and children, Transform, Behaviour, MonoBehaviour and
// coroutines. Instantiate copies a hierarchy with its components and points references that lead
// into the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps objects, components and hierarchies in plain lists and copies them by reflection;
    /// unlike Unity, nothing is serialized, so a copy takes every field of its source.
    /// </summary>
    public enum Space { World, Self }

    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull == bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && this == null;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object o)
        {
            if (o is null) return;
            Engine.destroyQueue.Add(o);
        }

        /// <summary>
        /// Only a GameObject or a Component can be copied here; Unity can also instantiate other
        /// Object types, such as a ScriptableObject.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            GameObject copy = Cloner.Copy(source, position, rotation);
            return original is Component c ? copy.GetComponent(c.GetType()) : copy;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            IEnumerable<Object> found = type == typeof(GameObject)
                ? Engine.objects.Where(g => g.activeInHierarchy && !g.destroyed)
                : Engine.objects.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.components).Where(type.IsInstanceOfType);
            var list = found.ToList();
            var result = (Object[])Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) result[i] = list[i];
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public string tag = "Untagged";

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transform; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelf) return false;
                return true;
            }
        }

        // The old property: reads whether the object is active in the scene.
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        /// <summary>
        /// Deactivating here only clears the flag, while Unity also calls OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.owner = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy && c is MonoBehaviour m) Engine.CallAwake(m);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();

        /// <summary>
        /// Matches the whole name only; Unity's Find also takes a path of parent and child names
        /// joined by slashes.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool active { get => owner.active; set => owner.active = value; }

        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public Rigidbody rigidbody => owner.rigidbody;
        public Renderer renderer => owner.renderer;
        public Collider collider => owner.collider;
        public AudioSource audio => owner.GetComponent<AudioSource>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it calls neither OnEnable nor OnDisable, as Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        Func<bool> waitUntil = () => true;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        // Whatever it waits for, a coroutine goes on at the next frame at the earliest.
        internal bool Ready => Engine.Frame > yieldFrame && waitUntil();

        // Runs the body up to its next yield and notes what that yield waits for.
        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Engine.LogException(e, owner.GetType().Name + " coroutine");
                    break;
                }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                yieldFrame = Engine.Frame;
                switch (y)
                {
                    case WaitForSeconds w:
                        float until = Time.time + w.seconds;
                        waitUntil = () => Time.time >= until - 1e-4f;
                        break;
                    case WWW www:
                        waitUntil = () => www.isDone;
                        break;
                    case Coroutine other:
                        waitUntil = () => other.done;
                        break;
                    case IEnumerator nested:
                        stack.Push(nested);
                        continue;
                    default:
                        waitUntil = () => true;
                        break;
                }
                return;
            }
            done = true;
        }
    }

    public sealed class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            // Keeps world position and rotation but not world scale, since localScale stays as it
            // was, whereas Unity's parent setter also keeps the world scale.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition
                : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale;
                Vector3 l = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                localPosition = new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) Rotate(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        internal IEnumerable<Transform> Descendants() => children.SelectMany(c => c.Descendants().Prepend(c));
    }

    // Copies a GameObject hierarchy for Instantiate.
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", Fields);

        internal static GameObject Copy(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = Engine.building;
            Engine.building = true;
            GameObject root = CopyTree(source, null, map);
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Repoint(c, map);
            Engine.building = wasBuilding;
            if (root.activeInHierarchy) Engine.Awaken(root);
            return root;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name)
            {
                tag = source.tag,
                activeSelf = source.activeSelf,
            };
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (parent != null) { ct.parentTransform = parent; parent.children.Add(ct); }
            foreach (Component c in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, including private and non-serialized ones,
                // where Unity's Instantiate copies only serialized fields and leaves the rest at
                // their initial values.
                var cc = (Component)memberwiseClone.Invoke(c, null);
                cc.owner = copy;
                if (cc is MonoBehaviour m) { m.awoken = false; m.started = false; }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children.ToList())
                CopyTree(child.gameObject, ct, map);
            return copy;
        }

        /// <summary>
        /// Only fields holding an Object or an array are replaced; a List or other class field
        /// still points at the source's instance, while Unity gives a copy its own serialized
        /// lists.
        /// </summary>
        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is Array plain && !(v is string)) f.SetValue(c, plain.Clone());
                }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is dropped, so AddComponent adds no required component here, unlike
        /// Unity, which adds it automatically.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
