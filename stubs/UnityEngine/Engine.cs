// The engine stand-in's core: the frame loop, Unity's component lifecycle (Awake, OnEnable,
// Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy) called through reflection (a
// behaviour enabled during an update pass is first called in the next frame's), coroutines,
// Invoke, Destroy and Application.Quit's teardown at the end of the frame, Instantiate as a copy,
// and the rule that fills serialized references when a scene or prefab is built. Not part of
// Unity's API: the host (player/, tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public partial class Component
    {
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;
    }

    public static partial class Engine
    {
        const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        internal static int suspendLifecycle;
        internal static int buildingAsset;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>Raised when Application.Quit is called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>True while Frame runs: a quit asked for then takes effect at the frame's end.</summary>
        internal static bool inFrame;

        /// <summary>The stand-in's own systems (physics, navigation, UI fades), once a frame after FixedUpdate.</summary>
        internal static event Action SystemsStep;

        /// <summary>Destroys everything and starts over with an empty scene, fresh time and input.</summary>
        public static void Reset()
        {
            DestroyAll();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            invocations.Clear();
            suspendLifecycle = 0;
            buildingAsset = 0;
            QuitRequested = false;
            inFrame = false;
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = Time.levelLoadTime = 0f;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            SceneManager.ResetScenes();
            Input.ResetInput();
            Resources.ClearCache();
            Physics.ResetContacts();
            ResetHooks?.Invoke();
        }

        internal static event Action ResetHooks;

        // ---------------------------------------------------------------- frame loop

        /// <summary>Runs one frame: time, input, FixedUpdate and physics, Start, Update, coroutines,
        /// Invoke, LateUpdate, end of frame, destroys and scene loads.</summary>
        public static void Frame()
        {
            Time.unscaledDeltaTime = Time.step;
            Time.deltaTime = Time.step * Time.timeScale;
            Time.unscaledTime += Time.step;
            // realtimeSinceStartup advances here by the fixed step each frame, unlike Unity, which
            // advances it with wall-clock time.
            Time.realtimeSinceStartup += Time.step;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            inFrame = true;

            Input.BeginFrame();
            CallStarts();
            // FixedUpdate runs exactly once per frame here, whatever Time.timeScale is. Unity runs
            // it zero or more times per frame at its fixed timestep, and not at all while
            // timeScale is 0.
            CallOnAll("FixedUpdate");
            Physics.Step();
            AI.NavMeshAgent.StepAll();
            SystemsStep?.Invoke();
            Input.DispatchPointerEvents();
            CallOnAll("Update");
            RunCoroutines(false);
            RunInvocations();
            CallOnAll("LateUpdate");
            RunCoroutines(true);
            RunDestroyQueue();
            SceneManager.ProcessPending();
            inFrame = false;
            if (QuitRequested) Quit();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) Frame();
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void RunSeconds(float seconds) => RunFrames(Mathf.CeilToInt(seconds / Time.step));

        /// <summary>Runs frames until the condition holds; false if it still doesn't after maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                if (QuitRequested) return condition();
                Frame();
            }
            return condition();
        }

        static void CallStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                MethodInfo start = Methods(mb.GetType()).Get("Start");
                if (start == null) continue;
                if (typeof(IEnumerator).IsAssignableFrom(start.ReturnType))
                {
                    var routine = (IEnumerator)Call(mb, start, null);
                    if (routine != null) StartCoroutine(mb, routine, "Start");
                }
                else Call(mb, start, null);
            }
        }

        /// <summary>Only behaviours enabled when the pass begins: one enabled during it is first called in the next frame.</summary>
        static void CallOnAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.Where(b => b.isActiveAndEnabled).ToArray())
            {
                if (!mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                MethodInfo method = Methods(mb.GetType()).Get(message);
                if (method != null) Call(mb, method, null);
            }
        }

        // ---------------------------------------------------------------- reflection

        class MessageTable
        {
            readonly Type type;
            readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
            public MessageTable(Type type) { this.type = type; }

            /// <summary>The most derived method of that name with no parameters, public or not.</summary>
            public MethodInfo Get(string name)
            {
                if (!cache.TryGetValue(name, out MethodInfo found))
                {
                    found = FindMethod(type, name, null, true);
                    cache[name] = found;
                }
                return found;
            }
        }

        static readonly Dictionary<Type, MessageTable> tables = new Dictionary<Type, MessageTable>();

        static MessageTable Methods(Type type)
        {
            if (!tables.TryGetValue(type, out MessageTable table)) tables[type] = table = new MessageTable(type);
            return table;
        }

        internal static MethodInfo FindMethod(Type type, string name, object argument, bool noArguments = false)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(InstanceMembers | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) return m;
                    if (!noArguments && ps.Length == 1 && (argument == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(argument)))
                        return m;
                }
            }
            return null;
        }

        /// <summary>Calls a script method; an exception is logged, as Unity logs it, and the frame goes on.</summary>
        internal static object Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static bool InvokeMessage(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo method = FindMethod(mb.GetType(), methodName, value);
            if (method == null) return false;
            Call(mb, method, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        /// <summary>Sends a physics message (OnTriggerEnter, ...) with its argument to every enabled script of the object.</summary>
        internal static void SendPhysicsMessage(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                // Disabled scripts are skipped here, unlike Unity, which sends trigger and
                // collision messages to disabled MonoBehaviours too.
                if (mb.destroyed || !mb.isActiveAndEnabled) continue;
                MethodInfo method = FindMethod(mb.GetType(), message, argument);
                if (method != null) Call(mb, method, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
        }

        // ---------------------------------------------------------------- objects and lifecycle

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            AddRoot(go, default);
        }

        /// <summary>Disables and destroys every live object at once.</summary>
        static void DestroyAll()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
        }

        /// <summary>Application.Quit's work, at the end of the frame that asked for it (at once when the
        /// host asks): every live object is disabled and destroyed, as the engine does on quit, then
        /// PlayerPrefs are saved with what their OnDisable and OnDestroy set.</summary>
        internal static void Quit()
        {
            DestroyAll();
            PlayerPrefs.Save();
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed).ToArray();

        internal static void AddRoot(GameObject go, Scene scene)
        {
            if (go.isAsset) return;
            SceneManager.AddRoot(go, scene);
        }

        internal static void RemoveRoot(GameObject go)
        {
            if (go.isAsset) return;
            SceneManager.RemoveRoot(go);
        }

        internal static int RootIndex(GameObject go) => SceneManager.RootIndex(go);
        internal static void SetRootIndex(GameObject go, int index) => SceneManager.SetRootIndex(go, index);

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go == null) throw new NullReferenceException("AddComponent on a destroyed GameObject");
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform)) return ConvertToRectTransform(go);
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type " + type.Name);
                return null;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (require.m_Type0 != null && go.GetComponent(require.m_Type0) == null) AddComponent(go, require.m_Type0);

            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObjectRef = go;
            go.components.Add(component);
            if (component is MonoBehaviour mb && !go.isAsset) behaviours.Add(mb);
            if (suspendLifecycle == 0 && go.activeInHierarchy) Activate(component);
            return component;
        }

        static RectTransform ConvertToRectTransform(GameObject go)
        {
            if (go.transform is RectTransform rect) return rect;
            Transform old = go.transform;
            rect = new RectTransform { gameObjectRef = go };
            rect.CopyTransformFrom(old);
            go.components[0] = rect;
            old.gameObjectRef = null;
            old.destroyed = true;
            return rect;
        }

        /// <summary>Awake once, then OnEnable when enabled.</summary>
        static void Activate(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb)
                {
                    MethodInfo awake = Methods(c.GetType()).Get("Awake");
                    if (awake != null) Call(c, awake, null);
                }
            }
            if (c.destroyed || !c.gameObjectRef.activeInHierarchy) return;
            if (c is Behaviour b && b.enabled && !c.enableCalled)
            {
                c.enableCalled = true;
                if (c is MonoBehaviour)
                {
                    MethodInfo onEnable = Methods(c.GetType()).Get("OnEnable");
                    if (onEnable != null) Call(c, onEnable, null);
                }
                else b.OnEngineEnable();
            }
        }

        static void Deactivate(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            if (c is MonoBehaviour mb)
            {
                MethodInfo onDisable = Methods(c.GetType()).Get("OnDisable");
                if (onDisable != null) Call(c, onDisable, null);
            }
            else if (c is Behaviour b) b.OnEngineDisable();
        }

        static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject go in Hierarchy(child.gameObjectRef))
                    yield return go;
        }

        internal static void HierarchyActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset || suspendLifecycle > 0) return;
            foreach (GameObject g in Hierarchy(go).ToArray())
            {
                if (g.destroyed) continue;
                if (active)
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (Component c in g.components.ToArray()) Activate(c);
                }
                else
                {
                    foreach (Component c in g.components.ToArray()) Deactivate(c);
                    StopCoroutinesOf(g);
                }
            }
        }

        /// <summary>Awake and OnEnable for a whole hierarchy built with the lifecycle suspended.</summary>
        internal static void ActivateHierarchy(GameObject root)
        {
            if (root.activeInHierarchy) HierarchyActivationChanged(root, true);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObjectRef == null || b.gameObjectRef.isAsset || suspendLifecycle > 0 || !b.gameObjectRef.activeInHierarchy) return;
            if (b.enabled) Activate(b);
            else Deactivate(b);
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add((obj, Time.time + delay));
        }

        static void RunDestroyQueue()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time + 1E-4f).ToList();
            destroyQueue.RemoveAll(d => d.time <= Time.time + 1E-4f);
            foreach (var d in due) DestroyNow(d.target);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            // Destroying a Transform destroys its whole GameObject here, unlike Unity, which
            // refuses to destroy a Transform and logs an error.
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) DestroyGameObject(t.gameObjectRef);
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go == null) return;
            GameObject[] all = Hierarchy(go).ToArray();
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray()) Deactivate(c);
            foreach (GameObject g in all)
            {
                StopCoroutinesOf(g);
                foreach (Component c in g.components.ToArray())
                    if (!(c is Transform)) DestroyComponent(c);
            }
            Transform t = go.transform;
            if (t.parentRef != null) t.parentRef.children.Remove(t);
            else RemoveRoot(go);
            foreach (GameObject g in all)
            {
                g.transform.destroyed = true;
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            Deactivate(c);
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                CancelInvoke(mb, null);
                if (c.awoken)
                {
                    MethodInfo onDestroy = Methods(c.GetType()).Get("OnDestroy");
                    if (onDestroy != null) Call(c, onDestroy, null);
                }
                behaviours.Remove(mb);
            }
            else c.OnEngineDestroy();
            c.destroyed = true;
            c.gameObjectRef?.components.Remove(c);
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, methodName = methodName, Root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray())
            {
                co.stopped = true;
                coroutines.Remove(co);
            }
        }

        static void StopCoroutinesOf(GameObject go)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner.gameObjectRef == go).ToArray())
            {
                co.stopped = true;
                coroutines.Remove(co);
            }
        }

        /// <summary>Resumes the routine until it yields something to wait for, or ends.</summary>
        static void Step(Coroutine co)
        {
            while (!co.stopped)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.stopped = true;
                    coroutines.Remove(co);
                    return;
                }
                if (co.stopped) return;
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                co.waitFor = y;
                co.resumeFrame = Time.frameCount + 1;
                switch (y)
                {
                    case CustomYieldInstruction custom:
                        if (!custom.keepWaiting) continue;
                        return;
                    case IEnumerator nested:
                        co.waitFor = null;
                        co.stack.Push(nested);
                        continue;
                    case Coroutine other:
                        if (other.done) continue;
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        return;
                    case WaitForSeconds wait:
                        co.resumeTime = Time.time + wait.seconds;
                        return;
                    default:
                        return;
                }
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.waitFor)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case CustomYieldInstruction custom:
                    return !endOfFrame && !custom.keepWaiting;
                case Coroutine other:
                    return !endOfFrame && other.done;
                case AsyncOperation op:
                    return !endOfFrame && op.isDone;
                case WaitForSeconds _:
                    return !endOfFrame && Time.frameCount >= co.resumeFrame && Time.time >= co.resumeTime - 1E-4f;
                default:
                    return !endOfFrame && Time.frameCount >= co.resumeFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.stopped || co.done) continue;
                bool ready;
                try
                {
                    ready = Ready(co, endOfFrame);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.stopped = true;
                    coroutines.Remove(co);
                    continue;
                }
                if (ready) Step(co);
            }
        }


        // ---------------------------------------------------------------- Invoke

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method) =>
            invocations.Any(i => i.target == (object)target && i.method == method);

        static void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.time > Time.time + 1E-4f) continue;
                if (inv.target == null) { invocations.Remove(inv); continue; }
                if (inv.repeat > 0f) inv.time += inv.repeat;
                else invocations.Remove(inv);
                if (inv.target.gameObjectRef.activeInHierarchy) InvokeMessage(inv.target, inv.method, null);
            }
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObjectRef;
            if (source == null)
            {
                Object copy = (Object)CreateInstance(original.GetType());
                CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            suspendLifecycle++;
            GameObject clone;
            try
            {
                clone = CloneHierarchy(source, null, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally
            {
                suspendLifecycle--;
            }
            if (suspendLifecycle == 0) ActivateHierarchy(clone);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelfValue;
            if (source.transform is RectTransform) ConvertToRectTransform(go);
            go.transform.CopyTransformFrom(source.transform, false);
            if (parent != null) go.transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = go.GetComponent(c.GetType());
                if (copy == null || map.ContainsValue(copy)) copy = AddComponent(go, c.GetType());
                if (copy is Behaviour b) b.enabled = ((Behaviour)c).enabled;
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneHierarchy(child.gameObjectRef, go.transform, map);
            return go;
        }

        internal static object CreateInstance(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            ConstructorInfo ctor = type.GetConstructor(InstanceMembers, null, Type.EmptyTypes, null);
            if (ctor != null) return ctor.Invoke(null);
            foreach (ConstructorInfo c in type.GetConstructors(InstanceMembers))
            {
                ParameterInfo[] ps = c.GetParameters();
                if (ps.All(p => p.HasDefaultValue))
                    return c.Invoke(ps.Select(p => p.DefaultValue).ToArray());
            }
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        static bool IsStandInType(Type t) => t.Assembly == typeof(Engine).Assembly;

        /// <summary>Fields Unity serializes: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && !(IsStandInType(t) && typeof(Object).IsAssignableFrom(t)); t = t.BaseType)
                chain.Add(t);
            chain.Reverse();
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(InstanceMembers | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
        }

        internal static bool IsSerializableClass(Type t) =>
            (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t);

        /// <summary>The types Unity serializes: primitives, strings, enums, object references, [Serializable]
        /// classes and structs, and arrays and lists of those. Dictionaries, interfaces and delegates are not.</summary>
        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            if (typeof(IDictionary).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return IsSerializableClass(t);
        }

        /// <summary>Fields of the stand-in's own components (their whole state), below Component.</summary>
        static IEnumerable<FieldInfo> StandInFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(Object); t = t.BaseType)
                if (IsStandInType(t))
                    foreach (FieldInfo f in t.GetFields(InstanceMembers | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()).Where(f => IsSerializableType(f.FieldType)).Concat(StandInFields(from.GetType())))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        /// <summary>Serialized data is copied by value; references to objects inside the copied hierarchy point at their copies.</summary>
        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate) return value;
            if (depth > 10) return null;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)CreateInstance(type);
                foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map, depth + 1);
                if (!IsStandInType(type)) CopyFields(value, copy, map);
                return copy;
            }
            if (type.IsValueType) return value;
            if (IsSerializableClass(type) || IsStandInType(type))
            {
                object copy = CreateInstance(type);
                if (IsStandInType(type))
                    foreach (FieldInfo f in type.GetFields(InstanceMembers))
                    {
                        if (f.IsInitOnly) continue;
                        bool notSerialized = (f.Attributes & FieldAttributes.NotSerialized) != 0;
                        f.SetValue(copy, notSerialized ? f.GetValue(copy) : CopyValue(f.GetValue(value), map, depth + 1));
                    }
                else
                    foreach (FieldInfo f in SerializedFields(type).Where(f => IsSerializableType(f.FieldType)))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }

        // ---------------------------------------------------------------- serialized references

        /// <summary>
        /// Each serialized reference field (public or [SerializeField], not [HideInInspector]) of a
        /// GameObject or Component type that is still null gets a new child object named after the
        /// field carrying that type; where the object or an ancestor already carries that type, the
        /// field points at it. A Button or Toggle made so comes with an Image and a child Text. Under a RectTransform the new child
        /// gets a RectTransform too, as Unity makes objects inside a UI. Lists, arrays and [Serializable]
        /// classes left null become empty ones, as Unity's serialization makes them; their items stay as
        /// the code leaves them.
        /// </summary>
        public static void FillSerializedReferences(GameObject root)
        {
            suspendLifecycle++;
            try
            {
                foreach (GameObject go in Hierarchy(root).ToArray())
                    foreach (Component c in go.components.ToArray())
                        FillReferences(c, 0);
            }
            finally
            {
                suspendLifecycle--;
            }
        }

        static void FillReferences(Component component, int depth)
        {
            if (depth > 3 || IsStandInType(component.GetType())) return;
            foreach (FieldInfo f in SerializedFields(component.GetType()))
            {
                Type type = f.FieldType;
                if (f.GetValue(component) == null && IsSerializableType(type) && !typeof(Object).IsAssignableFrom(type))
                {
                    f.SetValue(component, type == typeof(string) ? string.Empty : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : CreateInstance(type));
                    continue;
                }
                if (f.IsDefined(typeof(HideInInspector), false)) continue;
                bool isGameObject = type == typeof(GameObject);
                if (!isGameObject && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) continue;
                if (f.GetValue(component) is Object existing && existing != null) continue;

                if (!isGameObject && !typeof(Transform).IsAssignableFrom(type))
                {
                    Component onAncestor = null;
                    for (Transform t = component.transform; t != null && onAncestor == null; t = t.parentRef)
                        onAncestor = t.gameObjectRef.GetComponent(type);
                    if (onAncestor != null)
                    {
                        f.SetValue(component, onAncestor);
                        continue;
                    }
                }
                var child = new GameObject(f.Name);
                child.isAsset = component.gameObjectRef.isAsset;
                if (component.transform is RectTransform) ConvertToRectTransform(child);
                child.transform.SetParent(component.transform, false);
                if (isGameObject)
                {
                    f.SetValue(component, child);
                    continue;
                }
                Component made = AddComponent(child, type);
                f.SetValue(component, made);
                AddSelectableParts(made);
                if (made != null) FillReferences(made, depth + 1);
            }
        }

        /// <summary>A Button or Toggle made for a scene comes as Unity makes a new one: an Image as its
        /// target graphic and a child Text.</summary>
        static void AddSelectableParts(Component made)
        {
            if (!(made is UI.Button) && !(made is UI.Toggle)) return;
            var selectable = (UI.Selectable)made;
            if (selectable.targetGraphic == null)
                selectable.targetGraphic = made.gameObjectRef.GetComponent<UI.Image>() ?? (UI.Image)AddComponent(made.gameObjectRef, typeof(UI.Image));
            if (made.gameObjectRef.GetComponentInChildren(typeof(UI.Text), true) != null) return;
            var label = new GameObject("Text") { isAsset = made.gameObjectRef.isAsset };
            ConvertToRectTransform(label);
            label.transform.SetParent(made.transform, false);
            AddComponent(label, typeof(UI.Text));
        }

        /// <summary>A prefab asset (never in a scene, never awake) carrying these component types, its
        /// serialized references filled as for a scene: the host's templates and Resources' prefabs.</summary>
        public static GameObject BuildPrefab(string name, params Type[] componentTypes)
        {
            buildingAsset++;
            try
            {
                var go = new GameObject(name);
                go.isAsset = true;
                foreach (Type t in componentTypes)
                    if (go.GetComponent(t) == null || t == typeof(RectTransform)) AddSelectableParts(go.AddComponent(t));
                FillSerializedReferences(go);
                return go;
            }
            finally
            {
                buildingAsset--;
            }
        }
    }
}
