// The stand-in engine's host loop (Unity itself is not rebuilt): it keeps the scene's objects,
// calls the scripts' messages frame by frame as Unity does, runs coroutines and Invoke, destroys
// at the end of the frame, clones for Instantiate and loads levels. The Player and the tests
// drive it through Reset, BeginLoad/EndLoad, Frame and Contact.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const double Tolerance = 1E-06;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<(string kind, GameObject a, GameObject b)> contacts = new List<(string, GameObject, GameObject)>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<string> levels = new List<string>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        internal static bool loading;
        static bool inEndOfFrame;
        static string pendingLevel;

        internal static int frameCount;
        internal static double time;
        internal static string levelName = "";

        /// Forgets the scene, time, input, prefs and resources: a fresh start of the game.
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            coroutines.Clear();
            invokes.Clear();
            contacts.Clear();
            loads.Clear();
            levels.Clear();
            loading = inEndOfFrame = false;
            pendingLevel = null;
            mouseOver = null;
            frameCount = 0;
            time = 0;
            levelName = "";
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Resources.Clear();
            Random.seed = 0;
        }

        /// Objects made between BeginLoad and EndLoad are a scene being built: their fields can be
        /// set before they wake. EndLoad calls Awake and OnEnable, as a scene load does.
        public static void BeginLoad(string level)
        {
            levelName = level;
            if (!levels.Contains(level)) levels.Add(level);
            loading = true;
        }

        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy) Wake(go);
        }

        public static IEnumerable<GameObject> LiveObjects() => objects.Where(o => !o.destroyed).ToArray();

        internal static void Register(GameObject go) => objects.Add(go);

        /// <summary>
        /// Any name asked about gets the next free index here, so a level's index depends on the
        /// order of loads and lookups, unlike Unity, where the build settings fix each scene's
        /// index.
        /// </summary>
        internal static int LevelIndex(string level)
        {
            if (!levels.Contains(level)) levels.Add(level);
            return levels.IndexOf(level);
        }

        internal static string LevelAt(int index) => index >= 0 && index < levels.Count ? levels[index] : null;

        internal static AsyncOperation LoadLevel(string level)
        {
            if (level == null)
            {
                Debug.LogError("Level couldn't be loaded because it has not been added to the build settings.");
                return new AsyncOperation();
            }
            pendingLevel = level;
            var op = new AsyncOperation();
            loads.Add(op);
            return op;
        }

        /// Queues a contact between two objects, delivered both ways in the next frame's physics
        /// step: collide (OnCollisionEnter), trigger (OnTriggerEnter), touch (…Stay) or exit (…Exit).
        public static void Contact(string kind, GameObject a, GameObject b) => contacts.Add((kind, a, b));

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            // Each frame advances the clock by a fixed 0.02 scaled by Time.timeScale and, when
            // that scale is above zero, runs exactly one fixed step, ignoring Time.fixedDeltaTime;
            // Unity instead runs FixedUpdate zero or more times a frame, as elapsed time and
            // fixedDeltaTime dictate.
            if (frameCount > 0) time += 0.02 * Time.timeScale;
            frameCount++;
            StartPending();
            if (Time.timeScale > 0f)
            {
                Broadcast("FixedUpdate");
                foreach (Rigidbody body in FindLive(typeof(Rigidbody))) body.Step();
                // Coroutines waiting on WaitForFixedUpdate resume here, before the contact
                // messages below; Unity sends the OnTrigger and OnCollision messages of a physics
                // step first and resumes those coroutines after them.
                Resume(Wait.FixedUpdate);
            }
            DeliverContacts();
            StartPending();
            CheckMouse();
            Broadcast("Update");
            foreach (NavMeshAgent agent in FindLive(typeof(NavMeshAgent)).ToArray()) agent.Step();
            RunInvokes();
            Resume(Wait.Frame);
            Broadcast("LateUpdate");
            CheckVisibility();
            // OnGUI runs once per frame here, while Unity calls it several times a frame, once for
            // each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            inEndOfFrame = true;
            Resume(Wait.EndOfFrame);
            inEndOfFrame = false;
            // Due destructions happen only after the end-of-frame coroutines have run; Unity
            // carries them out after the current Update loop and before rendering, so ahead of
            // WaitForEndOfFrame.
            DestroyDue();
            Input.EndFrame();
            if (pendingLevel != null) LoadPendingLevel();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b && !b.destroyed) found.Add(b);
            return found;
        }

        static void StartPending()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Message(b, "Main");
                    Message(b, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, message);
        }

        // ---- messages ----

        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                        && !list.Any(k => k.GetBaseDefinition() == m.GetBaseDefinition() && SameParameters(k, m)))
                        list.Add(m);
            return methodCache[(type, name)] = list.ToArray();
        }

        static bool SameParameters(MethodInfo a, MethodInfo b) =>
            a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));

        static bool Accepts(ParameterInfo p, object value) =>
            value == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(value);

        /// An engine message: the form that takes Unity's argument, else the one without parameters.
        internal static void Message(MonoBehaviour b, string name) => Message(b, name, false, null);

        internal static void Message(MonoBehaviour b, string name, bool hasArg, object arg)
        {
            MethodInfo[] methods = Methods(b.GetType(), name);
            (MethodInfo withArg, MethodInfo bare) = Pick(methods, hasArg, arg);
            if (withArg != null) Call(b, withArg, new[] { arg });
            else if (bare != null) Call(b, bare, null);
        }

        static (MethodInfo withArg, MethodInfo bare) Pick(MethodInfo[] methods, bool hasArg, object arg) =>
            (hasArg ? methods.FirstOrDefault(m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0], arg)) : null,
             methods.FirstOrDefault(m => m.GetParameters().Length == 0));

        static void Call(MonoBehaviour b, MethodInfo method, object[] args)
        {
            object result;
            try
            {
                result = method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return;
            }
            if (result is IEnumerator routine && method.ReturnType == typeof(IEnumerator)) StartCoroutine(b, routine);
        }

        /// SendMessage as Unity does it: every behaviour of an active object with a method of that
        /// name; the argument is not converted, and a missing or mismatched one is an error.
        internal static bool Send(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options)
        {
            bool received = false;
            if (go && go.activeInHierarchy)
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed) continue;
                    MethodInfo[] methods = Methods(b.GetType(), name);
                    if (methods.Length == 0) continue;
                    received = true;
                    (MethodInfo withArg, MethodInfo bare) = Pick(methods, hasArg, arg);
                    if (withArg != null) Call(b, withArg, new[] { arg });
                    else if (bare != null) Call(b, bare, null);
                    else if (hasArg)
                        Debug.LogError($"Failed to call function {name} of class {b.GetType().Name}\nCalling function {name} with a {(arg == null ? "null" : arg.GetType().Name)} parameter but the function requires a {methods[0].GetParameters()[0].ParameterType.Name}.");
                    else
                        Debug.LogError($"Failed to call function {name} of class {b.GetType().Name}\nCalling function {name} with no parameters but the function requires 1.");
                }
            if (!received && options == SendMessageOptions.RequireReceiver) NoReceiver(name);
            return received;
        }

        internal static void NoReceiver(string name) => Debug.LogError($"SendMessage {name} has no receiver!");

        // ---- life cycle ----

        static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Message(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
        }

        /// The object went inactive: OnDisable, and its behaviours' coroutines stop.
        static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.destroyed)
                {
                    if (b.enabled) Message(b, "OnDisable");
                    StopCoroutines(b, r => true);
                }
        }

        internal static void Added(Component component)
        {
            if (!loading && component is MonoBehaviour b) Wake(b);
        }

        internal static List<(GameObject go, bool wasActive)> ActiveStates(GameObject root)
        {
            var states = new List<(GameObject, bool)>();
            void Walk(GameObject go)
            {
                states.Add((go, go.activeInHierarchy));
                foreach (Transform child in go.transform.children) Walk(child.gameObject);
            }
            Walk(root);
            return states;
        }

        internal static void ActiveChanged(List<(GameObject go, bool wasActive)> before)
        {
            if (loading) return;
            foreach ((GameObject go, bool wasActive) in before)
            {
                bool now = go.activeInHierarchy;
                if (now && !wasActive) Wake(go);
                else if (!now && wasActive) Sleep(go);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!loading && behaviour.GetType().Assembly == typeof(Host).Assembly)
                Trace.Write($"enabled {behaviour.name}.{behaviour.GetType().Name} {(behaviour.enabled ? "true" : "false")}");
            if (loading || !(behaviour is MonoBehaviour b) || !b.awoken || !behaviour.gameObject.activeInHierarchy) return;
            Message(b, behaviour.enabled ? "OnEnable" : "OnDisable");
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object target, float delay) => doomed.Add((target, time + delay));

        static void DestroyDue()
        {
            foreach (var entry in doomed.ToArray())
                if (time >= entry.due - Tolerance)
                {
                    doomed.Remove(entry);
                    DestroyNow(entry.target);
                }
        }

        internal static void DestroyNow(Object target) => DestroyNow(target, true);

        static void DestroyNow(Object target, bool traced)
        {
            if (target.destroyed) return;
            switch (target)
            {
                case GameObject go:
                    if (traced) Trace.Write($"destroy {go.name}");
                    var tree = ActiveStates(go);
                    foreach ((GameObject member, bool active) in tree)
                        if (active) Sleep(member);
                    foreach ((GameObject member, bool _) in tree)
                        foreach (Component c in member.components.ToArray())
                            if (c is MonoBehaviour b && b.awoken) Message(b, "OnDestroy");
                    foreach ((GameObject member, bool _) in tree)
                    {
                        member.destroyed = true;
                        foreach (Component c in member.components) c.destroyed = true;
                        objects.Remove(member);
                    }
                    go.transform.parent?.children.Remove(go.transform);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component component:
                    if (traced) Trace.Write($"destroy {component.name}.{component.GetType().Name}");
                    if (component is MonoBehaviour mb && mb.awoken)
                    {
                        if (mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnDisable");
                        Message(mb, "OnDestroy");
                    }
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                    break;
                default:
                    target.destroyed = true;
                    break;
            }
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position ?? source.transform.position;
            clone.transform.rotation = rotation ?? source.transform.rotation;
            Trace.Write($"instantiate {clone.name}");
            if (!loading)
                foreach ((GameObject go, bool active) in ActiveStates(clone))
                    if (active) Wake(go);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var transform = new Transform();
            var go = new GameObject(source.name, transform) { tag = source.tag, layer = source.layer, activeFlag = source.activeFlag };
            objects.Add(go);
            if (parent != null) transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, transform, map);
            return go;
        }

        /// Copies what Unity serializes: the stand-ins' own state, and a script's public or
        /// [SerializeField] fields of serializable types; references into the clone are remapped.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Host).Assembly;
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engine && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static bool Serialized(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (type.IsArray) return Serialized(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(type.GetGenericArguments()[0]);
            return type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type);
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object clone) ? clone : o;
                case string _: return value;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType || !type.IsSerializable) return value;
            object record = Activator.CreateInstance(type, true);
            foreach (FieldInfo f in type.GetFields(AnyInstance))
                if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    f.SetValue(record, Remap(f.GetValue(value), map));
            return record;
        }

        // ---- finding ----

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static T[] Collect<T>(GameObject go, bool children, bool includeInactive)
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (children && !includeInactive && !g.activeInHierarchy) return;
                foreach (Component c in g.components)
                    if (!c.destroyed && c is T match) found.Add(match);
                if (children)
                    foreach (Transform child in g.transform.children) Walk(child.gameObject);
            }
            Walk(go);
            return found.ToArray();
        }

        // ---- coroutines ----

        internal enum Wait { Frame, Seconds, FixedUpdate, EndOfFrame, Routine, Load }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && !c.done && which(c))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    coroutines.Remove(c);
                    return;
                }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                c.yieldFrame = frameCount;
                c.waitOn = top.Current;
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        c.wait = Wait.Seconds;
                        c.resumeAt = time + w.seconds;
                        break;
                    case WaitForFixedUpdate _:
                        c.wait = Wait.FixedUpdate;
                        break;
                    case WaitForEndOfFrame _:
                        c.wait = Wait.EndOfFrame;
                        c.yieldFrame = inEndOfFrame ? frameCount : frameCount - 1;
                        break;
                    case Coroutine _:
                        c.wait = Wait.Routine;
                        break;
                    case AsyncOperation _:
                        c.wait = Wait.Load;
                        break;
                    default:
                        c.wait = Wait.Frame;
                        break;
                }
                return;
            }
        }

        static bool Ready(Coroutine c, Wait phase)
        {
            if (c.yieldFrame >= frameCount) return false;
            switch (c.wait)
            {
                case Wait.Frame: return phase == Wait.Frame;
                case Wait.Seconds: return phase == Wait.Frame && time >= c.resumeAt - Tolerance;
                case Wait.Routine: return phase == Wait.Frame && ((Coroutine)c.waitOn).done;
                case Wait.Load: return phase == Wait.Frame && ((AsyncOperation)c.waitOn).isDone;
                default: return phase == c.wait;
            }
        }

        static void Resume(Wait phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    continue;
                }
                if (Ready(c, phase)) Step(c);
            }
        }

        // ---- Invoke ----

        sealed class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add(new InvokeCall { owner = owner, method = method, due = time + delay, rate = rate });

        internal static void CancelInvokes(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (!invokes.Contains(call) || time < call.due - Tolerance) continue;
                if (!call.owner)
                {
                    invokes.Remove(call);
                    continue;
                }
                if (call.rate < 0f) invokes.Remove(call);
                else call.due += Math.Max(call.rate, 0.02f * Time.timeScale);
                MethodInfo method = Methods(call.owner.GetType(), call.method).FirstOrDefault(m => m.GetParameters().Length == 0);
                if (method == null) Debug.LogError($"Trying to Invoke method: {call.owner.GetType().Name}.{call.method} couldn't be called.");
                else Call(call.owner, method, null);
            }
        }

        // ---- visibility ----

        // A renderer coming into or leaving the main camera's view tells its object's scripts.
        static void CheckVisibility()
        {
            foreach (Renderer renderer in FindLive(typeof(Renderer)).ToArray())
            {
                bool visible = renderer.isVisible;
                if (visible == renderer.wasVisible) continue;
                renderer.wasVisible = visible;
                Tell(renderer.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }

        // ---- the mouse ----

        static GameObject mouseOver;

        // The object whose collider the main camera's ray through the mouse meets first hears the
        // mouse come over it, leave it and press on it.
        static void CheckMouse()
        {
            Camera camera = Camera.main;
            GameObject over = null;
            if (camera)
            {
                Ray ray = camera.ViewportPointToRay(new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 0f));
                if (Physics.Cast(ray.origin, ray.direction, camera.farClipPlane, ~0, null, out RaycastHit hit)) over = hit.collider.gameObject;
            }
            if (over != mouseOver)
            {
                if (mouseOver) Tell(mouseOver, "OnMouseExit");
                if (over) Tell(over, "OnMouseEnter");
                mouseOver = over;
            }
            // Only enter, exit and a left-button press are sent; Unity also sends OnMouseOver each
            // frame the pointer stays, and OnMouseDrag, OnMouseUp and OnMouseUpAsButton, which
            // this stub never delivers.
            if (over && Input.GetMouseButtonDown(0)) Tell(over, "OnMouseDown");
        }

        // The message to every live script of the object, with its argument if it has one.
        static void Tell(GameObject go, string message, bool hasArg = false, object arg = null)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Message(b, message, hasArg, arg);
        }

        // ---- contacts ----

        static void DeliverContacts()
        {
            foreach ((string kind, GameObject a, GameObject b) in contacts.ToArray())
            {
                contacts.Remove((kind, a, b));
                Touch(kind, a, b);
                Touch(kind, b, a);
            }
        }

        static void Touch(string kind, GameObject self, GameObject other)
        {
            if (!self || !other || !self.activeInHierarchy) return;
            var mine = self.GetComponent<Collider>();
            var theirs = other.GetComponent<Collider>();
            if (mine && theirs && Physics.Ignored(mine, theirs)) return;
            bool trigger = kind == "trigger" || (kind != "collide" && ((mine && mine.isTrigger) || (theirs && theirs.isTrigger)));
            string phase = kind == "exit" ? "Exit" : kind == "touch" ? "Stay" : "Enter";
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            object arg = trigger ? (object)theirs : new Collision(self, theirs, other, Velocity(self) - Velocity(other));
            Tell(self, message, true, arg);
        }

        static Vector3 Velocity(GameObject go) => go.GetComponent<Rigidbody>() is Rigidbody body && body ? body.velocity : Vector3.zero;

        // ---- levels ----

        static void LoadPendingLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            Trace.Write($"load level {level}");
            foreach (GameObject go in LiveObjects())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go, false);
            doomed.RemoveAll(d => !d.target);
            BeginLoad(level);
            EndLoad();
            foreach (AsyncOperation op in loads) op.isDone = true;
            loads.Clear();
            int index = LevelIndex(level);
            foreach (MonoBehaviour b in Behaviours()) Message(b, "OnLevelWasLoaded", true, index);
        }
    }
}
