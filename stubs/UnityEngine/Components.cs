// Stand-in for the Unity engine (not Unity's code): the built-in components, assets and services
// the scripts call: sprites, camera, audio, colliders, UI, textures, Resources, PlayerPrefs, Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true, isPlaying;

        /// <summary>
        /// isPlaying stays true past the clip's length here; in Unity a non-looping source stops
        /// when its clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Rigidbody2D : Component { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        protected virtual Vector2 Half => Vector2.zero;

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position + (Vector3)offset, b = o.transform.position + (Vector3)o.offset;
            Vector2 ha = Half, hb = o.Half;
            return Math.Abs(a.x - b.x) < ha.x + hb.x && Math.Abs(a.y - b.y) < ha.y + hb.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Vector2 Half => new Vector2(size.x * Math.Abs(transform.lossyScale.x), size.y * Math.Abs(transform.lossyScale.y)) * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The circle is tested as a square of side 2 × radius, so corners overlap here, unlike
        /// Unity's round shape.
        /// </summary>
        protected override Vector2 Half => Vector2.one * radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect textureRect;
    }

    public enum TextureFormat { RGBA32 }

    public class Texture2D : Object
    {
        public readonly int width, height;
        Color[] pixels;

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = false)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();

        public Color[] GetPixels(int x, int y, int w, int h)
        {
            var block = new Color[w * h];
            for (int j = 0; j < h; j++) Array.Copy(pixels, (y + j) * width + x, block, j * w, w);
            return block;
        }

        public void SetPixels(int x, int y, int w, int h, Color[] colors)
        {
            for (int j = 0; j < h; j++) Array.Copy(colors, j * w, pixels, (y + j) * width + x, w);
        }

        public void Apply() { }
    }

    /// <summary>Assets under Resources/ beside the program: PNG files become textures and sprites, text files text.</summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();

        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(root, path + ".png");
            if (!File.Exists(file)) return null;
            var sprite = LoadFile(file);
            return typeof(T) == typeof(Texture2D) ? sprite.texture as T : sprite as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.png").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                            .Select(f => LoadFile(f) as T).Where(o => o != null).ToArray();
        }

        static Sprite LoadFile(string file)
        {
            if (cache.TryGetValue(file, out var o)) return o;
            var img = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
            var tex = new Texture2D(img.Width, img.Height) { name = Path.GetFileNameWithoutExtension(file) };
            var colors = new Color[img.Width * img.Height];
            for (int y = 0; y < img.Height; y++)
                for (int x = 0; x < img.Width; x++)
                {
                    int i = ((img.Height - 1 - y) * img.Width + x) * 4;
                    colors[y * img.Width + x] = new Color(img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f);
                }
            tex.SetPixels(colors);
            return cache[file] = new Sprite { name = tex.name, texture = tex, textureRect = new Rect(0, 0, img.Width, img.Height) };
        }
    }

    /// <summary>Kept in a plain file (key, type, value a line) so that a second start sees them.</summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2)
                                                     .ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Ints are kept as text, so GetString reads them and GetInt parses strings; Unity keeps
        /// the types apart and returns the default.
        /// </summary>
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(path);
        }

        public static IEnumerable<KeyValuePair<string, string>> All => Values.OrderBy(p => p.Key, StringComparer.Ordinal);
    }

    public enum SystemLanguage { English, French, German, Spanish, Portuguese, Chinese, ChineseSimplified, ChineseTraditional, Russian, Japanese }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate;
        public static bool quit;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quit = true;
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Phone", operatingSystem = "Android OS 13";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
        internal UnityEvent Copy() { var e = (UnityEvent)MemberwiseClone(); e.calls = calls.ToList(); return e; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        /// <summary>
        /// This fades color.a; Unity fades the CanvasRenderer's alpha and leaves color alone.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (duration <= 0) color.a = alpha;
            else DG.Tweening.DOTween.To(() => color.a, a => color.a = a, alpha, duration).SetUpdate(ignoreTimeScale).SetTarget(this);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILeaderboard { }
}

namespace UnityEngine.Apple.ReplayKit
{
    /// <summary>Stand-in for the device's screen recorder: it only keeps and prints its state.</summary>
    public static class ReplayKit
    {
        public static bool isRecording { get; private set; }

        public static bool StartRecording(bool enableMicrophone = false)
        {
            isRecording = true;
            Console.WriteLine("ReplayKit: recording started");
            return true;
        }

        public static bool StopRecording()
        {
            if (!isRecording) return false;
            isRecording = false;
            Console.WriteLine("ReplayKit: recording stopped");
            return true;
        }
    }
}
