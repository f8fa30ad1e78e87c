// The example host's scene runner: reads the commands of a .scene file (see README), builds the
// objects on the stand-in engine, plays frames and input, and hands each trace line to its output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>
    /// Runs one scene file. Execute handles the commands in file order. Start runs once: it is
    /// reached through the first frames, call, send or show command, or otherwise after the last
    /// line, and it wires unset fields and ends the load.
    /// </summary>
    public sealed class Scene
    {
        /// <summary>
        /// This finds private members as well as public ones, and static settings named as
        /// Type.member. Call removes Static from it so that only instance methods match.
        /// </summary>
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Type names are searched in the Game assembly first, then in the host's. Wire uses
        /// Assemblies[0] to tell which fields hold the game's own scripts.
        /// </summary>
        static readonly Assembly[] Assemblies = { Assembly.Load("Game"), typeof(Host).Assembly };

        readonly string folder;
        readonly Action<string> output;
        /// <summary>
        /// Holds objects made by object commands, keyed by name. A repeated name points the entry
        /// at the newer object, and the older one is not destroyed here.
        /// </summary>
        readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
        /// <summary>
        /// Set by a prefs command. When set, Run writes the prefs back to this file after the last
        /// command.
        /// </summary>
        string prefsPath;
        bool started;

        /// folder: where the file's relative paths (prefs) start; output: one line a trace event.
        public Scene(string folder, Action<string> output)
        {
            this.folder = folder;
            this.output = output;
        }

        /// <summary>
        /// Host.Reset and BeginLoad("") start every run from an empty, unnamed level. The trace
        /// hook is cleared in finally, so a FormatException reaches the caller with the hook
        /// already detached.
        /// </summary>
        public void Run(IEnumerable<string> lines)
        {
            Host.Reset();
            // Each trace line is prefixed with the frame count right-aligned in 5 columns plus a
            // space. Continuation lines are indented 6 spaces to sit under the text: frame 12
            // gives "   12 text".
            Trace.Hook = line => output($"{Time.frameCount,5} {line.Replace("\n", "\n      ")}");
            Host.BeginLoad("");
            try
            {
                foreach (string raw in lines)
                {
                    // Everything from the first # onward is dropped, so no argument can contain #.
                    // Blank lines are skipped.
                    string line = raw.Split('#')[0].Trim();
                    if (line.Length > 0) Execute(line);
                }
                // This covers a file that has no frames, call, send or show command. Otherwise
                // Start returns at once.
                Start();
                // Prefs are saved only after every command and Start have succeeded, so a command
                // that throws leaves the prefs file untouched.
                if (prefsPath != null) PlayerPrefs.Write(prefsPath);
            }
            finally
            {
                Trace.Hook = null;
            }
        }

        void Execute(string line)
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // The text after the first n words, spaces kept.
            string Rest(int n) => line.Split((char[])null, n + 1, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(n);
            switch (w[0])
            {
                case "level": Host.BeginLoad(w[1]); break;
                case "prefs":
                    // Path.Combine keeps an absolute path as given; a relative one is taken from
                    // the scene file's folder.
                    prefsPath = Path.Combine(folder, Rest(1));
                    PlayerPrefs.Load(prefsPath);
                    break;
                case "pref": PlayerPrefs.Preset(w[1], PrefValue(Rest(2))); break;
                case "screen":
                    Screen.width = int.Parse(w[1]);
                    Screen.height = int.Parse(w[2]);
                    break;
                case "platform": Application.platform = Enum.Parse<RuntimePlatform>(w[1], true); break;
                case "reachability":
                    // Only lan and carrier are recognised; any other word gives NotReachable.
                    Application.internetReachability = w[1] == "lan" ? NetworkReachability.ReachableViaLocalAreaNetwork
                        : w[1] == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.NotReachable;
                    break;
                // Registers a bare Object under the full path, named after its last segment:
                // resource fx/Splash makes an Object named Splash.
                case "resource": Resources.Register(w[1], new Object { name = w[1].Split('/').Last() }); break;
                case "object": MakeObject(Rest(1)); break;
                case "set": Set(w[1], Rest(2)); break;
                case "frames":
                    Start();
                    Host.Frames(int.Parse(w[1]));
                    break;
                case "key": Input.SetKey(w[1], w[2] == "down"); break;
                // All words but the last are joined back with single spaces to form the axis name,
                // so axis Mouse X 0.5 sets "Mouse X" to 0.5.
                case "axis": Input.SetAxis(string.Join(" ", w[1..^1]), Number(w[^1])); break;
                // A third word sets the button, with down meaning pressed and any other word
                // released. With only x and y, null is passed for the button.
                case "mouse": Input.SetMouse(Number(w[1]), Number(w[2]), w.Length > 3 ? w[3] == "down" : (bool?)null); break;
                // Only w[1] is read, so the vector must be one word such as 0,-1,0.
                case "accel": Input.acceleration = (Vector3)Value(w[1], typeof(Vector3)); break;
                // This case must come before the next one. With four arguments, touch is a screen
                // touch (finger, x, y, phase); with two, it is a contact between objects, like
                // collide, trigger and exit.
                case "touch" when w.Length == 5:
                    Input.SetTouch(int.Parse(w[1]), Number(w[2]), Number(w[3]), Enum.Parse<TouchPhase>(w[4], true));
                    break;
                case "touch":
                case "collide":
                case "trigger":
                case "exit":
                    // Both objects must be findable. The command word itself tells Host which kind
                    // of contact to deliver.
                    Host.Contact(w[0], Find(w[1]), Find(w[2]));
                    break;
                // Call, send and show first finish building the scene, so scripts are wired and
                // woken before they are called or read.
                case "call":
                    Start();
                    Call(w[1], Rest(2));
                    break;
                case "send":
                    Start();
                    // The argument is the rest of the line, typed by Loose: send Car Hit 3 sends
                    // the int 3, and send Car Say hi there sends the string "hi there".
                    if (w.Length > 3) Find(w[1]).SendMessage(w[2], Loose(Rest(3)));
                    else Find(w[1]).SendMessage(w[2]);
                    break;
                case "show":
                    Start();
                    Show(w[1]);
                    break;
                default: throw new FormatException($"unknown scene command: {line}");
            }
        }

        /// The scene is built: placeholders fill what the file left unwired, then everything wakes.
        void Start()
        {
            // Only the first call does anything, which lets several commands call Start safely in
            // any order.
            if (started) return;
            started = true;
            // Only objects from object commands are wired here. Objects that Placeholder creates
            // are wired inside Placeholder. All wiring finishes before Host.EndLoad.
            foreach (GameObject go in named.Values.ToArray())
                foreach (Component c in go.GetComponents<Component>()) Wire(c, 0);
            Host.EndLoad();
        }

        /// <summary>
        /// Fills a component's unset fields as a saved Unity scene would hold them. Placeholder
        /// calls back in with depth + 1, so for scene components (depth 0) the chain is wired at
        /// depths 1 and 2. Objects made for a depth-2 component are created, but their own fields
        /// are left as they are.
        /// </summary>
        static void Wire(Component component, int depth)
        {
            if (depth > 2) return;
            // Only public instance fields are considered; private serialized fields are left
            // untouched.
            foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Unity's serializer always makes an instance of a serializable class field.
                if (f.FieldType.IsClass && f.FieldType.IsSerializable && !typeof(Object).IsAssignableFrom(f.FieldType) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                    && f.FieldType.GetConstructor(Type.EmptyTypes) != null && f.GetValue(component) == null)
                    f.SetValue(component, Activator.CreateInstance(f.FieldType));
                // Nor does it leave an array null: one the file does not set starts empty.
                if (f.FieldType.IsArray && f.GetValue(component) == null)
                    f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                // Past this check, only Object-typed fields that still hold nothing remain. An
                // abstract type cannot be created, so such a field stays null. A field that
                // already holds an object tests true and is skipped.
                if (!typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract || f.GetValue(component) as Object) continue;
                // A field of one of the game's scripts points at that script on the same object, or
                // elsewhere in the scene; with none there, it stays empty.
                if (f.FieldType.Assembly == Assemblies[0] && typeof(MonoBehaviour).IsAssignableFrom(f.FieldType))
                    f.SetValue(component, component.GetComponent(f.FieldType) ?? Object.FindObjectOfType(f.FieldType));
                else f.SetValue(component, Placeholder(f.FieldType, f.Name, depth + 1));
            }
        }

        /// <summary>
        /// The format is object NAME option=value ... : Type Type. Words before the colon name the
        /// object and set its options; words after it name components to add, as in object Car
        /// tag=Player pos=0,1,0 parent=Road : Rigidbody CarMultiPlayer.
        /// </summary>
        void MakeObject(string spec)
        {
            string[] halves = spec.Split(new[] { ':' }, 2);
            string[] words = halves[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var go = new GameObject(words[0]);
            named[words[0]] = go;
            foreach (string option in words.Skip(1))
            {
                string[] kv = option.Split(new[] { '=' }, 2);
                switch (kv[0])
                {
                    case "tag": go.tag = kv[1]; break;
                    case "layer": go.layer = int.Parse(kv[1]); break;
                    // The parent must already exist. Passing false keeps local values, so pos, rot
                    // and scale are relative to the parent whether they come before or after this
                    // option.
                    case "parent": go.transform.SetParent(Find(kv[1]).transform, false); break;
                    case "pos": go.transform.localPosition = (Vector3)Value(kv[1], typeof(Vector3)); break;
                    case "rot": go.transform.localEulerAngles = (Vector3)Value(kv[1], typeof(Vector3)); break;
                    case "scale": go.transform.localScale = (Vector3)Value(kv[1], typeof(Vector3)); break;
                    case "inactive": go.SetActive(false); break;
                    default: throw new FormatException($"unknown object option: {option}");
                }
            }
            // Transform is skipped because every GameObject already has one.
            if (halves.Length > 1)
                foreach (string type in halves[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                    if (type != "Transform") go.AddComponent(ComponentType(type));
        }

        static Type ComponentType(string name) =>
            AnyType(name, typeof(Component)) ?? throw new FormatException($"no component named {name}");

        /// <summary>
        /// Matches the simple or full name, restricted to types assignable to kind. When two types
        /// share a simple name, the first one met wins.
        /// </summary>
        static Type AnyType(string name, Type kind) =>
            Assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => (t.Name == name || t.FullName == name) && kind.IsAssignableFrom(t));

        /// <summary>
        /// The lookup order is the named map, then GameObject.Find, then any live object Host knows
        /// of by name. This lets later commands name objects that were not made by an object
        /// command.
        /// </summary>
        GameObject Find(string name)
        {
            if (named.TryGetValue(name, out GameObject go) && go) return go;
            go = GameObject.Find(name) ?? Host.LiveObjects().FirstOrDefault(o => o.name == name);
            return go ?? throw new FormatException($"no object named {name}");
        }

        /// NAME.Component.member on an object, or Type.member for a static setting.
        (object target, MemberInfo member) Member(string path)
        {
            string[] parts = path.Split('.');
            // Two parts that are not an object name mean Type.member. An object name takes
            // priority over a type with the same name.
            if (parts.Length == 2 && !named.ContainsKey(parts[0]))
            {
                Type type = AnyType(parts[0], typeof(object)) ?? throw new FormatException($"no object or type named {parts[0]}");
                return (null, type.GetMember(parts[1], Members).First());
            }
            Component component = Find(parts[0]).GetComponent(parts[1]) ?? throw new FormatException($"{parts[0]} has no {parts[1]}");
            (object target, MemberInfo member) = (component, Field(component.GetType(), parts[2]));
            // Deeper parts reach into a serialized class or an array element: caches.0.prefab.
            for (int i = 3; i < parts.Length; i++)
            {
                // Each further part steps into the current member's value. A numeric part indexes
                // that value as a list and consumes the next part as the member name:
                // Car.Spawner.caches.0.prefab reads caches, takes element 0, and returns that
                // element with its prefab field.
                object inner = member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
                // A serialized class the scene has not filled yet is made, as Unity's serializer would.
                if (inner == null && member is FieldInfo field && !typeof(Object).IsAssignableFrom(field.FieldType))
                    field.SetValue(target, inner = Activator.CreateInstance(field.FieldType));
                target = inner;
                if (int.TryParse(parts[i], out int index))
                {
                    target = ((IList)target)[index];
                    i++;
                }
                member = Field(target.GetType(), parts[i]);
            }
            return (target, member);
        }

        /// <summary>
        /// Walks up through base classes so that private fields and properties declared on a base
        /// are found too, which GetMember alone does not return. The most derived match wins, and
        /// methods with the name are passed over.
        /// </summary>
        static MemberInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo m = t.GetMember(name, Members | BindingFlags.DeclaredOnly).FirstOrDefault(x => x is FieldInfo || x is PropertyInfo);
                if (m != null) return m;
            }
            throw new FormatException($"{type.Name} has no member {name}");
        }

        /// <summary>
        /// The rest of the line is converted to the member's declared type by Value, so spaces
        /// inside it are kept.
        /// </summary>
        void Set(string path, string text)
        {
            (object target, MemberInfo member) = Member(path);
            if (member is FieldInfo f) f.SetValue(target, Value(text, f.FieldType));
            else ((PropertyInfo)member).SetValue(target, Value(text, ((PropertyInfo)member).PropertyType));
        }

        /// <summary>
        /// A bare name prints the object's world position and rotation and whether it is active in
        /// the hierarchy. A member path prints the value: lists and arrays as [a, b], null as null,
        /// and a string as is rather than as its characters.
        /// </summary>
        void Show(string path)
        {
            if (!path.Contains('.'))
            {
                GameObject go = Find(path);
                output($"{Time.frameCount,5} show {path}: position {go.transform.position} rotation {go.transform.eulerAngles} active {(go.activeInHierarchy ? "true" : "false")}");
                return;
            }
            (object target, MemberInfo member) = Member(path);
            object value = member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
            string text = value is IEnumerable list && !(value is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : value?.ToString() ?? "null";
            output($"{Time.frameCount,5} show {path} = {text}");
        }

        /// <summary>
        /// Picks the first instance method of that name taking no parameters, or one parameter when
        /// an argument is given. The argument is converted to that parameter's type. A returned
        /// IEnumerator is started as a coroutine on the component. An exception thrown inside the
        /// method is logged rather than ending the run.
        /// </summary>
        void Call(string path, string arg)
        {
            string[] parts = path.Split('.');
            Component component = Find(parts[0]).GetComponent(parts[1]) ?? throw new FormatException($"{parts[0]} has no {parts[1]}");
            // Private methods declared on base classes are not found this way.
            MethodInfo method = component.GetType().GetMethods(Members & ~BindingFlags.Static)
                .Where(m => m.Name == parts[2] && m.GetParameters().Length == (arg == null ? 0 : 1))
                .FirstOrDefault() ?? throw new FormatException($"{parts[1]} has no method {parts[2]}");
            object[] args = arg == null ? null : new[] { Value(arg, method.GetParameters()[0].ParameterType) };
            try
            {
                object result = method.Invoke(component, args);
                if (result is IEnumerator routine && component is MonoBehaviour behaviour) behaviour.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// Uses the invariant culture, so a decimal point is always a dot, whatever the machine's
        /// locale.
        /// </summary>
        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>
        /// An int is tried first, so 3 stays an int. A float needs a dot, so 0.5 is a float while
        /// 1e3 stays text, as does any other word.
        /// </summary>
        static object PrefValue(string text) =>
            int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i
            : text.Contains('.') && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)text;

        /// A message argument as a script would send it: int, float (with a dot), bool or text.
        static object Loose(string text) => text == "true" ? true : text == "false" ? false : PrefValue(text);

        object Value(string text, Type type)
        {
            if (type.IsArray && text.StartsWith("[") && text.EndsWith("]"))
            {
                Type element = type.GetElementType();
                var array = Array.CreateInstance(element, int.Parse(text.Substring(1, text.Length - 2)));
                for (int i = 0; i < array.Length; i++) array.SetValue(Placeholder(element, $"{element.Name}{i}", 1), i);
                return array;
            }
            if (type.IsArray)
            {
                string[] items = text.Split(',');
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Value(items[i].Trim(), type.GetElementType()), i);
                return array;
            }
            if (text.StartsWith("@"))
            {
                string[] parts = text.Substring(1).Split('.');
                GameObject go = Find(parts[0]);
                if (parts.Length > 1) return go.GetComponent(parts[1]);
                if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return go;
                return go.GetComponent(type);
            }
            if (type == typeof(string) || type == typeof(object)) return text;
            // A LayerMask is written as its bit mask, so 5 selects layers 0 and 2.
            if (type == typeof(LayerMask)) return (LayerMask)int.Parse(text);
            if (type == typeof(bool)) return bool.Parse(text);
            // Enum names match case-insensitively.
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color) || type == typeof(Quaternion) || type == typeof(Rect))
            {
                // A Color may leave out alpha, which then becomes 1. A Quaternion is written as
                // Euler angles in degrees, so 0,90,0 is a quarter turn about y.
                float[] n = text.Split(',').Select(Number).ToArray();
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
                if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
                if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
                return new Vector3(n[0], n[1], n[2]);
            }
            // Every other type, numbers included, goes through Convert.ChangeType with the
            // invariant culture.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// A stand-in for what the scene would have wired; its own fields are wired in turn.
        static object Placeholder(Type type, string name, int depth)
        {
            // A GameObject field gets a new empty object named after the field, and a plain class
            // gets a default instance. Any other Object, such as a Mesh, is built with its
            // non-public constructor allowed and then named.
            if (type == typeof(GameObject)) return new GameObject(name);
            if (!typeof(Object).IsAssignableFrom(type)) return Activator.CreateInstance(type);
            if (typeof(Component).IsAssignableFrom(type))
            {
                // A Transform is simply the new object's own one, so it needs no wiring.
                if (type == typeof(Transform)) return new GameObject(name).transform;
                Component part = new GameObject(name).AddComponent(type);
                // Every component on the new object is wired at this depth, not only the one just
                // added.
                foreach (Component c in part.GetComponents<Component>()) Wire(c, depth);
                return part;
            }
            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }
    }
}
