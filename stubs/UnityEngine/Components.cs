// Stand-in for the Unity engine's components and services (renderers, camera, colliders, physics,
// audio, text, GUI, input, time, screen, application, resources, player prefs): written for this
// project, with only the members the game's scripts call. Components hold their values; nothing
// is drawn and no sound leaves the machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Always throws here, whereas Unity's LoadImage decodes PNG or JPG bytes into the texture
        /// and returns whether it succeeded.
        /// </summary>
        public bool LoadImage(byte[] data) { throw new NotSupportedException("LoadImage is not supported: the engine stand-in decodes no images"); }
    }
    /// <summary>
    /// Gives a new shader for any name, even one that does not exist; Unity's Shader.Find returns
    /// null when no shader of that name is found.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Material() { }
        public Material(Material source) { color = source.color; shader = source.shader; name = source.name; }
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        public void SetColor(string property, Color value)
        {
            // Only "_Color" is kept and any other property name is ignored here, while Unity sets
            // whichever named property the material has.
            if (property == "_Color") color = value;
        }

        /// <summary>
        /// The property name is ignored, so every texture, offset or scale set through these lands
        /// on the main texture, unlike Unity, which sets the named property.
        /// </summary>
        public void SetTexture(string property, Texture value) { mainTexture = value; }
        public void SetTextureOffset(string property, Vector2 value) { mainTextureOffset = value; }
        public void SetTextureScale(string property, Vector2 value) { mainTextureScale = value; }
    }

    /// <summary>A blank placeholder image of the given size in world units.</summary>
    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
        public static Sprite Create(string name, float width, float height)
        {
            return new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)) };
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public byte[] bytes;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material sharedMaterial = new Material();
        [NonSerialized] private bool ownMaterial;

        /// <summary>The renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = false; } // the next get gives this renderer its own copy, as in the engine
        }

        public virtual Color DrawnColor() { return sharedMaterial == null ? Color.white : sharedMaterial.color; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override Color DrawnColor() { return color; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        /// <summary>
        /// Play only records the state name; no animation state or parameter takes effect, unlike
        /// Unity's Animator.
        /// </summary>
        public void Play(string state) { parameters["state"] = state; }
        public void StopPlayback() { parameters.Remove("state"); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor = Color.black;

        /// <summary>The first enabled camera of the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.SceneObjects())
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.activeInHierarchy) return cam;
                }
                return null;
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        /// <summary>
        /// The camera's rotation is ignored: points map as through an unrotated orthographic
        /// camera, and ScreenPointToRay always points along world +z, whereas Unity uses the
        /// camera's own orientation and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(
                c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize,
                c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(
                ((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height,
                p.z - c.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            return new Ray(origin, Vector3.forward);
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        /// <summary>World box from the transform: position, lossy scale, no rotation.</summary>
        public abstract Bounds bounds { get; }

        protected Bounds Box(Vector3 offset, Vector3 size)
        {
            var s = transform.lossyScale;
            var scaled = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z));
            return new Bounds(transform.TransformPoint(offset), scaled);
        }
    }

    /// <summary>
    /// This class derives from Collider here, so GetComponent&lt;Collider&gt;() also finds 2D
    /// colliders; in Unity, Collider2D and Collider are unrelated classes.
    /// </summary>
    public class Collider2D : Collider
    {
        public override Bounds bounds { get { return Box(Vector3.zero, Vector3.one); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset = Vector2.zero;
        public override Bounds bounds { get { return Box(offset, new Vector3(size.x, size.y, 0)); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
        public override Bounds bounds { get { return Box(center, size); } }
    }

    public static class Physics
    {
        /// <summary>Casts along the ray against the 3D box colliders; the nearest hit wins.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            var found = false;
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                // Only BoxCollider is tested, and only the first one on each object, while Unity's
                // Raycast hits every kind of 3D collider.
                var col = go.GetComponent<BoxCollider>();
                if (col == null || !col.enabled) continue;
                float distance;
                if (!Hits(ray, col.bounds, out distance) || distance > maxDistance) continue;
                if (!found || distance < hitInfo.distance)
                {
                    found = true;
                    hitInfo = new RaycastHit { collider = col, distance = distance, point = ray.GetPoint(distance) };
                }
            }
            return found;
        }

        private static bool Hits(Ray ray, Bounds b, out float distance)
        {
            var tMin = 0f;
            var tMax = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            for (var i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) { distance = 0; return false; }
                    continue;
                }
                var t1 = (min[i] - o[i]) / d[i];
                var t2 = (max[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            distance = tMin;
            return tMin <= tMax;
        }
    }

    /// <summary>Samples read from a WAV file.</summary>
    public class AudioClip : Object
    {
        public int frequency = 44100;
        public int channels = 1;
        public int samples;
        internal float[] data = new float[0];
        public float length { get { return frequency == 0 ? 0 : samples / (float)frequency; } }

        public bool GetData(float[] buffer, int offsetSamples)
        {
            for (var i = 0; i < buffer.Length; i++)
            {
                var j = offsetSamples * channels + i;
                buffer[i] = j < data.Length ? data[j] : 0;
            }
            return true;
        }

        public static AudioClip FromWav(string name, byte[] wav)
        {
            var clip = new AudioClip { name = name };
            var pos = 12;
            var bits = 16;
            while (pos + 8 <= wav.Length)
            {
                var id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
                var size = BitConverter.ToInt32(wav, pos + 4);
                if (id == "fmt ")
                {
                    clip.channels = BitConverter.ToInt16(wav, pos + 10);
                    clip.frequency = BitConverter.ToInt32(wav, pos + 12);
                    bits = BitConverter.ToInt16(wav, pos + 22);
                }
                else if (id == "data")
                {
                    var bytesPer = bits / 8;
                    var count = Math.Min(size, wav.Length - pos - 8) / bytesPer;
                    clip.data = new float[count];
                    for (var i = 0; i < count; i++)
                    {
                        var at = pos + 8 + i * bytesPer;
                        clip.data[i] = bits == 8 ? (wav[at] - 128) / 128f : BitConverter.ToInt16(wav, at) / 32768f;
                    }
                    clip.samples = count / Math.Max(clip.channels, 1);
                }
                pos += 8 + size + (size & 1);
            }
            return clip;
        }
    }

    /// <summary>Plays in game time: playing until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        internal static readonly List<AudioSource> all = new List<AudioSource>();
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        private bool playing, paused;
        private float delay, oneShot;
        private float position;

        public AudioSource() { all.Add(this); }

        public bool isPlaying { get { return playing && !paused || oneShot > 0; } }

        public float time
        {
            get { return position; }
            set { position = value; }
        }

        public int timeSamples
        {
            get { return clip == null ? 0 : (int)(position * clip.frequency); }
            set { position = clip == null ? 0 : value / (float)clip.frequency; }
        }

        public void Play() { PlayDelayed(0); }

        public void PlayDelayed(float seconds)
        {
            if (!paused) position = 0;
            playing = true;
            paused = false;
            delay = seconds;
        }

        /// <summary>
        /// The volume scale is ignored and no sound plays; this only keeps isPlaying true until the
        /// longest one-shot clip's length has passed.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { oneShot = Math.Max(oneShot, clip.length); }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }

        public void Stop()
        {
            playing = paused = false;
            position = 0;
        }

        internal static void StepAll(float dt)
        {
            all.RemoveAll(s => s.destroyed || (s.gameObject != null && s.gameObject.destroyed));
            foreach (var s in all.ToList())
            {
                s.oneShot = Math.Max(0, s.oneShot - dt);
                if (!s.playing || s.paused || s.gameObject == null || s.gameObject.isAsset) continue;
                if (s.delay > 0)
                {
                    s.delay -= dt;
                    continue;
                }
                s.position += dt * s.pitch;
                var length = s.clip == null ? 0 : s.clip.length;
                if (s.position >= length) s.Stop();
            }
        }
    }

    public enum KeyCode
    {
        Escape, UpArrow, DownArrow, LeftArrow, RightArrow, L,
        Keypad0, KeypadPlus, KeypadMinus
    }

    public struct Touch { public Vector2 position; }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        private static bool button, buttonDown, buttonUp;
        private static float scroll;
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled;
        public static bool mousePresent { get { return true; } }
        /// <summary>
        /// Touch input is never reported and a mouse always counts as present, whatever the device,
        /// unlike Unity.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 ever reads as pressed; the other buttons always give false.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && button; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && buttonUp; }
        /// <summary>
        /// Every axis except the scroll wheel gives 0 here, even axes such as Horizontal that
        /// Unity's default input settings drive from keys.
        /// </summary>
        public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0; }

        public static void Press(bool pressed)
        {
            if (pressed == button) return;
            button = pressed;
            if (pressed) buttonDown = true;
            else buttonUp = true;
        }

        public static void Key(KeyCode key, bool pressed)
        {
            if (pressed) held.Add(key);
            else if (held.Remove(key)) up.Add(key);
        }

        public static void Scroll(float amount) { scroll = amount; }

        internal static void EndFrame()
        {
            buttonDown = buttonUp = false;
            up.Clear();
            scroll = 0;
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            button = false;
            mousePosition = Vector3.zero;
        }
    }

    public class GUIStyle { }

    /// <summary>A button is pressed in the frame in which a typed "gui LABEL" names it.</summary>
    public static class GUI
    {
        private static string pressed;
        internal static string typed;

        public static bool Button(Rect position, string text) { return text == pressed; }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static string TextField(Rect position, string text, int maxLength = int.MaxValue) { return typed ?? text; }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend = true) { }

        internal static void Press(string label) { pressed = label; }
        internal static void EndFrame() { pressed = null; }
        internal static void Reset() { pressed = typed = null; }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>Steps by a fixed 1/60 s a frame, so runs repeat exactly.</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get { return 1f / 60f; } }
        /// <summary>FixedUpdate runs at its own 0.02 s step, as in the engine.</summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; private set; }
        internal static void Advance() { frameCount++; time = frameCount * deltaTime; }
        internal static void Reset() { frameCount = 0; time = 0; fixedTime = 0; }
    }

    public struct Resolution { public int width, height; }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static bool fullScreen;
        public static int sleepTimeout;
        /// <summary>
        /// This lists only the current size, while Unity lists every resolution the display
        /// supports.
        /// </summary>
        public static Resolution[] resolutions { get { return new[] { new Resolution { width = width, height = height } }; } }
    }

    public static class Cursor { public static bool visible = true; }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static void Quit() { Engine.Quitting = true; }
        /// <summary>
        /// Writes a line to Engine.Out instead of opening the URL as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Engine.Out.WriteLine("open " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
    }

    /// <summary>Files under Root (a path less its last extension) and the assets the start registers.</summary>
    public static class Resources
    {
        public static string Root = "Assets/Resources";
        private static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static void Register(string path, Func<Object> builder)
        {
            builders[path] = builder;
            loaded.Remove(path);
        }

        /// <summary>Forgets what was read, so files are read again.</summary>
        public static void UnloadAll() { loaded.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            Object found;
            if (!loaded.TryGetValue(path, out found))
            {
                Func<Object> builder;
                if (builders.TryGetValue(path, out builder)) found = Engine.BuildAsset(builder);
                else found = FromFile(path);
                if (found != null) loaded[path] = found;
            }
            return found != null && type.IsInstanceOfType(found) ? found : null;
        }

        private static Object FromFile(string path)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full));
            if (file == null) return null;
            var name = Path.GetFileName(full);
            // Only .bytes, .txt, .json and .wav files load here; any other file, an image for
            // instance, gives null, though Unity would import it as an asset.
            switch (Path.GetExtension(file))
            {
                case ".bytes":
                case ".txt":
                case ".json":
                    var bytes = File.ReadAllBytes(file);
                    return new TextAsset { name = name, bytes = bytes, text = System.Text.Encoding.UTF8.GetString(bytes) };
                case ".wav":
                    return AudioClip.FromWav(name, File.ReadAllBytes(file));
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path, Type type)
        {
            var found = new List<Object>();
            var prefix = path.TrimEnd('/');
            foreach (var key in builders.Keys.Where(k => k == prefix || k.StartsWith(prefix + "/")).ToList())
            {
                var o = Load(key, type);
                if (o != null) found.Add(o);
            }
            var dir = Path.Combine(Root, prefix);
            if (Directory.Exists(dir))
            {
                foreach (var file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
                {
                    var o = Load(prefix + "/" + Path.GetFileNameWithoutExtension(file), type);
                    if (o != null) found.Add(o);
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>Written through to a file at FilePath, so progress survives a restart.</summary>
    public sealed class PlayerPrefs
    {
        private static string path = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        foreach (var line in File.ReadAllLines(path))
                        {
                            var tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set writes the whole file at once, whereas Unity keeps changes in memory until
            // Save or a normal quit.
            Save();
        }

        public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value)); }

        private static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class Canvas : Behaviour { public int sortingOrder; }
}
