// Stand-in for the Unity engine's runtime: the scene, the frame loop with the scripts' messages,
// coroutines, Instantiate and Destroy, mouse messages and the typed commands that drive a run.
// Written for this project; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static readonly List<Exception> logged = new List<Exception>();
        private static string pendingScene;
        private static bool building;
        private static GameObject hover, pressed;

        internal static bool BuildingAsset;
        public static bool Quitting { get; internal set; }
        public static string SceneName { get; private set; }
        public static TextWriter Out = Console.Out;

        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

        /// <summary>Clears the scene and all runtime state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in scene) MarkDestroyed(go);
            scene.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            hover = pressed = null;
            logged.Clear();
            Quitting = false;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            AudioSource.all.Clear();
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) scene.Add(go);
        }

        public static IEnumerable<GameObject> SceneObjects() { return scene.Where(go => !go.destroyed).ToList(); }

        /// <summary>Destroys the scene and runs the builder registered for name; Awake follows the build.</summary>
        public static void LoadScene(string name)
        {
            Action builder;
            if (!sceneBuilders.TryGetValue(name, out builder)) throw new ArgumentException("No scene named " + name);
            foreach (var go in scene) MarkDestroyed(go);
            scene.Clear();
            coroutines.Clear();
            hover = pressed = null;
            SceneName = name;
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (var go in scene.ToList()) if (go.transform.parent == null) Awaken(go);
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Runs the builder with the objects it makes kept out of the scene, as a prefab asset.</summary>
        public static T BuildAsset<T>(Func<T> builder)
        {
            var was = BuildingAsset;
            BuildingAsset = true;
            try { return builder(); }
            finally { BuildingAsset = was; }
        }

        internal static void Awaken(GameObject go)
        {
            if (building || go.isAsset || go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList())
            {
                var b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    SendMessage(b, "Awake");
                }
            }
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        // ---------------------------------------------------------------- messages

        private static MethodInfo FindMessage(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messages.TryGetValue(type, out byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (!byName.TryGetValue(name, out m))
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                byName[name] = m;
            }
            return m;
        }

        /// <summary>Calls the method of that name if the script has one, the way the engine sends a message.</summary>
        public static void SendMessage(MonoBehaviour b, string name, object arg = null)
        {
            var m = FindMessage(b.GetType(), name);
            if (m == null) return;
            // The method's return value is dropped, so an IEnumerator Start or other message
            // written as an iterator never runs its body here, whereas Unity starts such a Start
            // as a coroutine.
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        /// <summary>As the engine does with a script's exception: a line with its type and message, and the frame goes on.</summary>
        private static void LogException(Exception e)
        {
            logged.Add(e);
            Out.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        /// <summary>The scripts' exceptions logged since the last call (tests take those they expect).</summary>
        public static List<Exception> TakeExceptions()
        {
            var taken = logged.ToList();
            logged.Clear();
            return taken;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in scene.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components)
                {
                    var b = c as MonoBehaviour;
                    if (b != null && !b.destroyed) list.Add(b);
                }
            }
            return list;
        }

        private static void Broadcast(string name)
        {
            foreach (var b in Behaviours())
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) SendMessage(b, name);
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            // Only WaitForSeconds is waited on. Any other yielded value, a nested IEnumerator or
            // Coroutine included, resumes on the next frame instead of when that routine ends, as
            // it would in Unity.
            var wait = co.routine.Current as WaitForSeconds;
            co.waitUntil = wait != null ? Time.time + wait.seconds : 0;
            co.stepFrame = Time.frameCount;
        }

        private static void StepCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || co.owner.gameObject.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (co.stepFrame == Time.frameCount) continue;
                if (Time.time < co.waitUntil - 1e-4f) continue;
                Step(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---------------------------------------------------------------- instantiate and destroy

        internal static Object Instantiate(Object original, Action<Transform> place = null)
        {
            var component = original as Component;
            var source = original as GameObject ?? (component != null ? component.gameObject : null);
            if (source == null)
            {
                var clone = (Object)CopyObject(original);
                return clone;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(source, null, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            root.name = source.name + "(Clone)";
            if (place != null) place(root.transform);
            Awaken(root);
            return component != null ? (Object)map[component] : root;
        }

        private static object CopyObject(object original)
        {
            var copy = Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.SetActiveSilently(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (parent != null) go.transform.SetParentSilently(parent);
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                copy.name = go.name;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        private static bool IsEngineType(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        /// <summary>Copies what the engine would serialize: every field of its own types, the public and
        /// [SerializeField] fields of scripts; references into the copied tree point at the copies.</summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!IsEngineType(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (var i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (!(value is Object) && type.IsClass && type != typeof(string) && type.IsSerializable && !IsEngineType(type))
            {
                // A class with no parameterless constructor (XY) is made without one, as the engine's serializer does.
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object obj, float delay = 0)
        {
            if (ReferenceEquals(obj, null)) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        private static void DestroyNow(Object obj)
        {
            // No OnDisable or OnDestroy message reaches the destroyed scripts, here or when
            // LoadScene clears the scene, unlike Unity.
            var go = obj as GameObject;
            var c = obj as Component;
            if (go != null)
            {
                MarkDestroyed(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                scene.RemoveAll(o => o.destroyed);
            }
            else if (c != null && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // ---------------------------------------------------------------- the frame

        /// <summary>Runs one frame of game time.</summary>
        public static void Frame()
        {
            foreach (var b in Behaviours())
            {
                if (b.awoken && !b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    SendMessage(b, "Start");
                }
            }
            while (Time.fixedTime <= Time.time + 1e-4f)
            {
                Broadcast("FixedUpdate");
                Time.fixedTime += Time.fixedDeltaTime;
            }
            MouseMessages();
            // No LateUpdate message follows Update here, unlike Unity's frame.
            Broadcast("Update");
            StepCoroutines();
            AudioSource.StepAll(Time.deltaTime);
            // OnGUI is sent once a frame here; Unity calls it several times a frame, once for each
            // GUI event such as layout and repaint.
            Broadcast("OnGUI");
            Input.EndFrame();
            GUI.EndFrame();
            foreach (var d in destroyQueue.ToList())
            {
                if (d.Value <= Time.time + 1e-4f)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            Time.Advance();
        }

        public static void Frames(int count)
        {
            for (var i = 0; i < count && !Quitting; i++) Frame();
        }

        public static void Wait(float seconds) { Frames(Mathf.RoundToInt(seconds / Time.deltaTime)); }

        // ---------------------------------------------------------------- mouse

        /// <summary>The object whose collider lies under the screen point, nearest the camera.</summary>
        public static GameObject ObjectUnder(Vector3 screenPoint)
        {
            var cam = Camera.main;
            if (cam == null) return null;
            var p = cam.ScreenToWorldPoint(screenPoint);
            GameObject best = null;
            var bestZ = float.MaxValue;
            foreach (var go in scene)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components)
                {
                    var col = c as Collider;
                    if (col == null || col.destroyed || !col.enabled) continue;
                    var b = col.bounds;
                    // The object is picked by testing the colliders' x and y extents against the
                    // cursor's world point, and the lowest centre z wins, instead of by a physics
                    // raycast from the camera as in Unity.
                    if (p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y) continue;
                    if (b.center.z <= bestZ)
                    {
                        bestZ = b.center.z;
                        best = go;
                    }
                }
            }
            return best;
        }

        private static void Send(GameObject go, string message)
        {
            if (go == null) return;
            foreach (var c in go.components.ToList())
            {
                var b = c as MonoBehaviour;
                if (b != null && !b.destroyed) SendMessage(b, message);
            }
        }

        private static void MouseMessages()
        {
            var hit = ObjectUnder(Input.mousePosition);
            if (hover != hit)
            {
                if (hover != null) Send(hover, "OnMouseExit");
                hover = hit;
                if (hit != null) Send(hit, "OnMouseEnter");
            }
            if (hit != null) Send(hit, "OnMouseOver");
            if (Input.GetMouseButtonDown(0))
            {
                pressed = hit;
                Send(hit, "OnMouseDown");
            }
            else if (Input.GetMouseButton(0) && pressed != null)
            {
                Send(pressed, "OnMouseDrag");
            }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                var was = pressed;
                pressed = null;
                Send(was, "OnMouseUp");
                if (was == hit) Send(was, "OnMouseUpAsButton");
            }
        }

        // ---------------------------------------------------------------- typed commands

        /// <summary>Runs the typed commands, one a line, until the input ends or the game quits.</summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!Quitting && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Command(line);
            }
        }

        public static void Command(string line)
        {
            var parts = line.Split(new[] { ' ' }, 2);
            var verb = parts[0];
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            var words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "click":
                    {
                        Vector3 at;
                        if (!Target(words, words.Length == 2 ? 2 : 1, out at)) return;
                        Input.mousePosition = at;
                        Frame();
                        Input.Press(true);
                        Frame();
                        Input.Press(false);
                        Frame();
                        break;
                    }
                case "drag":
                    {
                        Vector3 from;
                        if (words.Length < 3 || !Target(words, 1, out from)) return;
                        var to = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0));
                        Input.mousePosition = from;
                        Frame();
                        Input.Press(true);
                        Frame();
                        const int steps = 20;
                        for (var i = 1; i <= steps; i++)
                        {
                            Input.mousePosition = Vector3.Lerp(from, to, i / (float)steps);
                            Frame();
                        }
                        Input.Press(false);
                        Frame();
                        break;
                    }
                case "key":
                    {
                        var key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
                        Input.Key(key, true);
                        Frame();
                        Input.Key(key, false);
                        Frame();
                        break;
                    }
                case "scroll":
                    Input.Scroll(Number(rest));
                    Frame();
                    break;
                case "wait":
                    Wait(Number(rest));
                    break;
                case "gui":
                    GUI.Press(rest);
                    Frame();
                    break;
                case "type":
                    GUI.typed = rest;
                    Frame();
                    break;
                case "look":
                    Look();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Out.WriteLine("unknown command: " + line);
                    break;
            }
        }

        private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        private static bool Target(string[] words, int count, out Vector3 screen)
        {
            screen = Vector3.zero;
            var cam = Camera.main;
            if (count == 2)
            {
                screen = cam.WorldToScreenPoint(new Vector3(Number(words[0]), Number(words[1]), 0));
                return true;
            }
            var go = words.Length > 0 ? GameObject.Find(words[0]) : null;
            if (go == null)
            {
                Out.WriteLine("no object " + (words.Length > 0 ? words[0] : ""));
                return false;
            }
            var col = go.GetComponent<Collider>();
            screen = cam.WorldToScreenPoint(col != null ? col.bounds.center : go.transform.position);
            screen.z = 0;
            return true;
        }

        /// <summary>Prints the camera, then each active object that would be drawn.</summary>
        public static void Look()
        {
            var cam = Camera.main;
            if (cam != null)
            {
                Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera {0} size {1:F2}", cam.transform.position, cam.orthographicSize));
            }
            foreach (var go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                var text = go.GetComponent<TextMesh>();
                var uiText = go.GetComponent<UI.Text>();
                var renderer = go.GetComponent<Renderer>();
                string what;
                if (uiText != null && uiText.enabled) what = "\"" + uiText.text + "\"";
                else if (text != null && (renderer == null || renderer.enabled)) what = "\"" + text.text + "\"";
                else if (renderer != null && renderer.enabled) what = renderer.DrawnColor().ToString();
                else continue;
                Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", go.name, go.transform.position, what));
            }
        }
    }
}
