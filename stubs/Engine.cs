// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, the messages the engine sends them, coroutines, and a
// frame loop (Engine) that the start and the tests drive. It is no engine: nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string nameField;
        internal bool destroyed;

        // As in the engine, a component's name is its object's.
        public string name
        {
            get { return this is Component component ? component.gameObject.name : nameField; }
            set
            {
                if (this is Component component)
                {
                    component.gameObject.name = value;
                }
                else
                {
                    nameField = value;
                }
            }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // As in the engine, a destroyed object compares equal to null and is false in a test.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        // The object itself, or the object a component sits on.
        static GameObject ObjectOf(Object obj)
        {
            return obj as GameObject ?? ((Component)obj).gameObject;
        }

        /// <summary>
        /// The copy is shallow: fields that refer to objects inside the copied hierarchy still
        /// point at the original's, unlike Unity, which points them at the clone's own objects.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = ObjectOf(original);
            GameObject copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            Engine.Wake(copy);
            if (original is Component component)
            {
                return (T)(Object)copy.components[source.components.IndexOf(component)];
            }
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = ObjectOf(copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Destruction takes effect at once and sends neither OnDisable nor OnDestroy, unlike
        /// Unity, which defers it to the end of the frame and sends both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.Remove();
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>
        /// For a child, this marks its root as kept, unlike Unity, which warns and keeps nothing
        /// when the object is not a root.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            Transform transform = ObjectOf(obj).transform;
            while (transform.parent != null)
            {
                transform = transform.parent;
            }
            transform.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool activeField = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeField; }
        }

        public bool activeInHierarchy
        {
            get { return activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        /// <summary>
        /// Deactivating only clears the OnEnable flags and sends no OnDisable, unlike Unity. Its
        /// behaviours' coroutines also keep running, whereas Unity stops them.
        /// </summary>
        public void SetActive(bool value)
        {
            activeField = value;
            if (value)
            {
                Engine.Wake(this);
            }
            else
            {
                Engine.Sleep(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
        }

        // A copy of this object, its components with their field values and its children.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeField = activeField;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)component.Clone();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.enabledSent = behaviour.started = false;
                }
                copy.Attach(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Remove();
            }
            destroyed = true;
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            transform.SetParent(null, false);
            Engine.objects.Remove(this);
        }

        /// <summary>
        /// Only an exact name matches, so a path with slashes finds nothing, unlike Unity, which
        /// walks the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// A behaviour without the method is skipped silently, unlike Unity's default, which logs
        /// an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Engine.Send(behaviour, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this sends no OnEnable or OnDisable, unlike Unity. A behaviour that is disabled
        /// when its object wakes gets no Awake until a later wake of that object, whereas Unity
        /// sends Awake to disabled scripts too.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledSent;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (Engine.Advance(coroutine))
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The stand-in's frame loop: one call of Frame runs one frame of a fixed 0.02 s step.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToArray(); }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            SceneManager.Advance();
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in all)
            {
                if (Live(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start", null);
                }
            }
            // FixedUpdate runs exactly once a frame while time runs, unlike Unity, which runs it
            // as many times as fixed steps have passed.
            if (Time.timeScale > 0)
            {
                Run(all, "FixedUpdate");
            }
            Run(all, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.frame < Time.frameCount && Time.time >= coroutine.resumeAt && !Advance(coroutine))
                {
                    coroutines.Remove(coroutine);
                }
            }
            Run(all, "LateUpdate");
        }

        /// <summary>
        /// Removes every object and coroutine and puts time back, for a clean start.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.Remove();
            }
            behaviours.Clear();
            coroutines.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
        }

        static void Run(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour behaviour in all)
            {
                if (Live(behaviour) && behaviour.started)
                {
                    Send(behaviour, message, null);
                }
            }
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        // Awake and OnEnable for the components of an object that is now active in the hierarchy.
        // While a scene is being built they wait until the whole scene is there.
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.enabledSent && behaviour.enabled && !behaviour.destroyed)
                {
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake", null);
                    }
                    if (!behaviour.destroyed && go.activeInHierarchy)
                    {
                        behaviour.enabledSent = true;
                        Send(behaviour, "OnEnable", null);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Component component in go.components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    behaviour.enabledSent = false;
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Sleep(child.gameObject);
            }
        }

        internal static void Build(Action builder)
        {
            loading = true;
            try
            {
                builder();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.destroyed)
                {
                    Wake(go);
                }
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        // Calls a message on a behaviour if it has it; a message that throws is written to standard
        // error and the frame goes on, as in the engine.
        internal static void Send(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = Method(behaviour.GetType(), name);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static bool Advance(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return false;
            }
            coroutine.frame = Time.frameCount;
            // Any yield other than WaitForSeconds waits one frame, so yielding a nested coroutine
            // does not wait for it to end, as it does in Unity.
            coroutine.resumeAt = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public class Transform : Component
    {
        Vector3 localPositionField;
        Quaternion localRotationField = Quaternion.identity;
        Transform parentField;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPositionField; }
            set { localPositionField = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationField; }
            set { localRotationField = value; }
        }

        /// <summary>
        /// No scale is kept: world position and rotation come only from the parents' positions and
        /// rotations.
        /// </summary>
        public Vector3 position
        {
            get { return parentField == null ? localPositionField : parentField.position + parentField.rotation * localPositionField; }
            set { localPositionField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position); }
        }

        public Quaternion rotation
        {
            get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
            set { localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Transform parent
        {
            get { return parentField; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentField != null)
            {
                parentField.children.Remove(this);
            }
            parentField = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
