// Stand-in for the Unity engine's object model and player loop: Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour and coroutines, with lifecycle messages found by name and a
// frame that the host runs (Engine.Frame). It is not Unity: only what the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Mimics Unity's object model and player loop in plain C#. Every GameObject and every
    /// component other than a Transform is kept in the Engine's static lists. Lifecycle messages
    /// such as Awake, Start and Update are found by name through reflection and called from
    /// Engine.Frame, while Destroy, Invoke and coroutines queue work that a later Frame carries
    /// out. Engine.Refresh runs after changes to activity or parenting so that Awake, OnEnable and
    /// OnDisable go out, and Engine.Reset destroys every root object and empties the queues between
    /// scenes.
    /// </summary>
    public class Object
    {
        string m_Name = string.Empty;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Unlike Unity, where a destroyed object's Equals(null) is true just as its == operator
        /// is, this compares references only, so a destroyed object never equals null here.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, true, Tuple.Create(position, rotation));
        }

        /// <summary>
        /// Takes effect at the end of the frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!ReferenceEquals(obj, null))
                Engine.s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DestroyObject(Object obj, float t = 0f)
        {
            Destroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// This stub does nothing, unlike Unity, which keeps the target alive across scene loads;
        /// Engine.Reset destroys it along with every other root object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Only components are searched, so asking for a GameObject or a Transform always gives
        /// null here, while Unity finds those too.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Engine.s_Components)
            {
                if (c is T found && !c.m_Destroyed && c.gameObject.activeInHierarchy)
                    return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Active;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.Attach(this, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Engine.s_Objects.Add(this);
            Engine.Refresh(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform))
                    AddComponent(t);
            }
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            Engine.Attach(this, transform);
            Engine.s_Objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return m_ActiveSelf && !m_Destroyed && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, c);
            if (m_Active)
                Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T found && !c.m_Destroyed)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (includeInactive || t.gameObject.activeInHierarchy)
            {
                foreach (Component c in t.gameObject.m_Components)
                {
                    if (c is T item && !c.m_Destroyed)
                        found.Add(item);
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
                Collect(child, includeInactive, found);
        }

        /// <summary>
        /// Calls the named method, public or not, on every behaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // If no component has the method, nothing happens here, whereas Unity by default logs
            // an error that the message had no receiver.
            foreach (Component c in m_Components.ToArray())
            {
                if (!c.m_Destroyed)
                    Engine.Call(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal long m_Id;
        internal bool m_Awoken;
        internal bool m_Started;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (m_Awoken && m_GameObject.m_Active)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.s_Invokes.Add(new KeyValuePair<Component, KeyValuePair<string, float>>(this, new KeyValuePair<string, float>(methodName, Time.time + time)));
        }

        /// <summary>
        /// Runs the routine to its first yield at once, then once a frame while this object is active.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (c.Step())
                Engine.s_Coroutines.Add(c);
            return c;
        }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour m_Owner;
        readonly IEnumerator m_Routine;
        int m_ResumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        internal bool Dead
        {
            get { return m_Owner.m_Destroyed || !m_Owner.m_GameObject.m_Active; }
        }

        internal bool Due
        {
            get
            {
                AsyncOperation op = m_Routine.Current as AsyncOperation;
                // Any yielded value other than an AsyncOperation waits exactly one frame here. A
                // WaitForEndOfFrame resumes on the next frame rather than at the end of the
                // current one, and a yielded Coroutine is not waited on until it finishes, as
                // Unity would do.
                return Engine.frameCount >= m_ResumeFrame && (op == null || op.isDone);
            }
        }

        internal bool Step()
        {
            m_ResumeFrame = Engine.frameCount + 1;
            try
            {
                return m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Divide(local.x, s.x), Divide(local.y, s.y), Divide(local.z, s.z));
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        /// <summary>
        /// Setting the parent keeps the world position, rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            SetParentCore(parent, worldPositionStays);
            Engine.Refresh(gameObject);
        }

        internal void SetParentCore(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (m_Parent != null)
                m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (parent != null)
                parent.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
                localScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        /// <summary>
        /// Finds a child by name, or a descendant by a path such as "root/Button".
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_Children.Find(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }
    }

    /// <summary>
    /// The player loop: the host calls Frame once a frame and Reset between scenes.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<Component> s_PendingStart = new List<Component>();
        internal static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<KeyValuePair<Component, KeyValuePair<string, float>>> s_Invokes = new List<KeyValuePair<Component, KeyValuePair<string, float>>>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static long s_NextId;
        static double s_FixedTime;
        internal static int frameCount;

        /// <summary>
        /// Every live GameObject, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return s_Objects.ToArray(); }
        }

        /// <summary>
        /// Runs one frame of dt seconds: Starts, FixedUpdates with physics steps, Updates, due Invokes
        /// and coroutines, Animators, due destroys, then the key-down flags clear.
        /// </summary>
        public static void Frame(float dt)
        {
            frameCount++;
            Time.time += dt;
            RunStarts();
            s_FixedTime += dt;
            while (s_FixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                s_FixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Rigidbody2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            Broadcast("Update");
            foreach (var invoke in s_Invokes.ToArray())
            {
                if (invoke.Value.Value <= Time.time + 1e-4f && s_Invokes.Remove(invoke) && !invoke.Key.m_Destroyed)
                    Call(invoke.Key, invoke.Value.Key, null);
            }
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.Dead || (c.Due && !c.Step()))
                    s_Coroutines.Remove(c);
            }
            foreach (Component c in s_Components.ToArray())
            {
                if (c is Animator a && !a.m_Destroyed && a.enabled && a.m_GameObject.m_Active)
                    a.Advance(dt);
            }
            foreach (var d in s_Destroys.ToArray())
            {
                if (d.Value <= Time.time + 1e-4f && s_Destroys.Remove(d))
                    DestroyNow(d.Key);
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Destroys every object and puts time, input, screen, settings, assets, the ad SDK and the
        /// Messenger back to a fresh start, as a new run of the player would have them.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.transform.parent == null)
                    DestroyNow(go);
            }
            s_PendingStart.Clear();
            s_Destroys.Clear();
            s_Invokes.Clear();
            s_Coroutines.Clear();
            s_FixedTime = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.fixedDeltaTime = 0.02f;
            Input.Reset();
            Screen.SetResolution(720, 1280, true);
            Application.Reset();
            PlayerPrefs.Reload();
            Resources.Reset();
            Polymer.PolyBaseApi.Reset();
            Messenger.Cleanup();
        }

        static bool Live(Behaviour b)
        {
            return !b.m_Destroyed && b.m_Started && b.enabled && b.m_GameObject.m_Active;
        }

        static void RunStarts()
        {
            bool progress = true;
            while (progress)
            {
                progress = false;
                s_PendingStart.RemoveAll(c => c.m_Destroyed);
                s_PendingStart.Sort((a, b) => a.m_Id.CompareTo(b.m_Id));
                foreach (Component c in s_PendingStart.ToArray())
                {
                    if (!c.m_Destroyed && c.m_GameObject.m_Active && ((Behaviour)c).enabled)
                    {
                        s_PendingStart.Remove(c);
                        c.m_Started = true;
                        Call(c, "Start", null);
                        progress = true;
                    }
                }
            }
        }

        static void Broadcast(string method)
        {
            foreach (Component c in s_Components.ToArray())
            {
                if (c is MonoBehaviour b && Live(b))
                    Call(c, method, null);
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            c.m_Id = s_NextId++;
            go.m_Components.Add(c);
            if (!(c is Transform))
                s_Components.Add(c);
        }

        /// <summary>
        /// Sends Awake, OnEnable and OnDisable as objects enter or leave the active hierarchy.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now != go.m_Active)
            {
                go.m_Active = now;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (go.m_Active != now || c.m_Destroyed)
                        continue;
                    if (now)
                    {
                        Activate(c);
                    }
                    else if (c is Behaviour b && b.enabled && c.m_Awoken)
                    {
                        Call(c, "OnDisable", null);
                    }
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void Activate(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake", null);
                if (c is MonoBehaviour)
                    s_PendingStart.Add(c);
            }
            if (c is Behaviour b && b.enabled && !c.m_Destroyed && c.m_GameObject.m_Active)
                Call(c, "OnEnable", null);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            // Unity refuses to destroy a Transform component and logs an error; here destroying a
            // Transform destroys its whole GameObject.
            if (comp is Transform)
                go = comp.gameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is Transform))
                        DestroyNow(c);
                }
                go.transform.SetParentCore(null, false);
                go.m_Destroyed = true;
                go.transform.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            else if (comp != null)
            {
                if (comp is Behaviour b && b.enabled && comp.m_Awoken && comp.m_GameObject.m_Active)
                    Call(comp, "OnDisable", null);
                if (comp.m_Awoken)
                    Call(comp, "OnDestroy", null);
                comp.m_Destroyed = true;
                comp.m_GameObject.m_Components.Remove(comp);
                s_Components.Remove(comp);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        /// <summary>
        /// Calls a method by name, public or private, with no argument or with one; an exception is
        /// logged, as Unity does, and the frame goes on.
        /// </summary>
        internal static void Call(Component c, string name, object arg)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null)
                return;
            try
            {
                // A Start declared as returning IEnumerator only builds its iterator here, and the
                // body never runs, while Unity runs such a Start as a coroutine.
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                        found = m;
                }
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>
        /// Instantiate: a GameObject tree is copied with every component field by field, references
        /// into the tree pointed at the copies; any other asset is copied shallowly.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, bool world, Tuple<Vector3, Quaternion> place)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Unity copies such an asset through serialization, so its arrays and lists are
                // fresh; this shallow copy shares them with the original.
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            if (parent != null)
                root.transform.SetParentCore(parent, false);
            if (place != null)
            {
                root.transform.position = place.Item1;
                root.transform.rotation = place.Item2;
            }
            Refresh(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            Transform st = source.transform;
            Transform t = (Transform)Activator.CreateInstance(st.GetType());
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            GameObject go = new GameObject(source.name, t);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.layer = source.layer;
            go.tag = source.tag;
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
                CopyTree(child.gameObject, map).transform.SetParentCore(t, false);
            return go;
        }

        static readonly object Skip = new object();

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, which copies only serialized fields, every instance field is
                    // copied here, private and non-serialized ones included.
                    object value = CopyValue(f.GetValue(from), map, true);
                    if (value != Skip)
                        f.SetValue(to, value);
                }
            }
        }

        /// <summary>
        /// Objects map to their copies, arrays and lists are copied; other classes (events,
        /// dictionaries, delegates) keep the new component's own value.
        /// </summary>
        static object CopyValue(object value, Dictionary<Object, Object> map, bool field)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map, false), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CopyValue(item, map, false));
                return copy;
            }
            // Unity deep-copies fields holding instances of [Serializable] classes; here such
            // fields keep the value the new component's constructor gave them.
            return field ? Skip : value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
