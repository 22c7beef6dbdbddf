// Stand-in for the rest of the Unity engine API that the scripts call (UnityEngine): Transform,
// vectors and maths, Time, Debug, PlayerPrefs in a file, Application, 2D colliders and raycasts,
// audio, animation, camera, screen, textures with a real PNG encoder, AnimationCurve, Android's Java
// bridge and Social. Plain working code written for this project, not Unity's.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Engine types work here with nothing rendered. Positions and scales compose through parents,
	/// colliders become boxes tested for overlap, and prefs persist as JSON. Time and Physics2D
	/// change only through their internal Reset, Advance and Step methods, so frames and contacts
	/// happen only when those run.
	/// </summary>
	public class Transform : Component
	{
		Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 position
		{
			// Rotation plays no part, unlike Unity: a child at local (1, 0) under a parent at (5,
			// 0) with scale 2 is at (7, 0) whatever either object's rotation.
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set
			{
				if (parentTransform == null) { local = value; return; }
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				local = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) position = world;
		}
		public void Translate(Vector3 translation) { position += translation; }
		/// <summary>
		/// Only eulers.z is applied, added to the angle, whereas Unity also turns about x and y.
		/// </summary>
		public void Rotate(Vector3 eulers) { rotation = new Quaternion(rotation.angle + eulers.z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public Vector2 normalized { get { float m = magnitude; return m > 0 ? new Vector2(x / m, y / m) : new Vector2(); } }
		public static float Distance(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y).magnitude; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	/// <summary>A rotation about the screen's axis, the only one a 2D scene uses here.</summary>
	public struct Quaternion
	{
		public float angle;
		public Quaternion(float angle) { this.angle = angle; }
		public static Quaternion identity { get { return new Quaternion(0); } }
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) { return new Quaternion((float)(Math.Atan2(-upwards.x, upwards.y) * 180 / Math.PI)); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float PingPong(float t, float length)
		{
			float m = t % (2 * length);
			// A negative t gives a negative result here, where Unity's stays between 0 and length:
			// t of -1 with length 2 gives -1 instead of 1.
			return m <= length ? m : 2 * length - m;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// NextDouble never reaches 1, so max is never returned, whereas Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = 0; frameCount = 0; }
		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			frameCount++;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log.WriteLine(message); }
		public static void LogError(object message) { Engine.log.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept as JSON in a file under Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> data;

		static Dictionary<string, string> Data()
		{
			string path = Path.Combine(Application.persistentDataPath, "prefs.json");
			if (path != file)
			{
				file = path;
				data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			}
			return data;
		}
		static void Set(string key, string value)
		{
			Data()[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			// Every set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until Save or quit.
			File.WriteAllText(file, JsonSerializer.Serialize(data));
		}
		public static bool HasKey(string key) { return Data().ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			int value;
			return Data().TryGetValue(key, out s) && int.TryParse(s, out value) ? value : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return Data().TryGetValue(key, out s) ? s : defaultValue;
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
		public float progress;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Taken from the GAME_DATA environment variable, or else a save folder under the current
		/// directory; Unity's path is set by the platform.
		/// </summary>
		public static string persistentDataPath { get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "save"); } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.RequestLoad(Engine.IndexOf(name), operation);
			return operation;
		}
		/// <summary>
		/// Only logged, and no browser opens, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
	}

	public abstract class Collider2D : Behaviour
	{
		static int ids;
		internal readonly int id = ++ids;
		public bool isTrigger;
		public Vector2 offset;
		internal abstract Vector2 Extent { get; }
		internal void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			Vector2 e = Extent;
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y, hx = Math.Abs(e.x * s.x) / 2, hy = Math.Abs(e.y * s.y) / 2;
			min = new Vector2(cx - hx, cy - hy);
			max = new Vector2(cx + hx, cy + hy);
		}
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 Extent { get { return size; } }
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// A circle is tested as its bounding square, so its corners overlap things a Unity circle
		/// would miss.
		/// </summary>
		internal override Vector2 Extent { get { return new Vector2(radius * 2, radius * 2); } }
	}
	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	/// <summary>Trigger contacts between the boxes of active colliders (no rigid bodies) and raycasts.</summary>
	public static class Physics2D
	{
		static readonly HashSet<long> ignored = new HashSet<long>();
		static HashSet<long> overlaps = new HashSet<long>();
		internal static void Reset() { overlaps.Clear(); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			long key = Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.scene)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D && ((Collider2D)c).enabled) list.Add((Collider2D)c);
			return list;
		}

		/// <summary>
		/// Unlike Unity, no Rigidbody2D is needed, only a trigger on one side and an object that
		/// Engine.Handles reports as handling OnTriggerEnter2D. Boxes are axis-aligned, and only
		/// entering is reported, never stay or exit. Because this step's pairs replace overlaps, a
		/// pair that separates and meets again enters again.
		/// </summary>
		internal static void Step()
		{
			List<Collider2D> all = Colliders();
			Dictionary<GameObject, bool> handles = new Dictionary<GameObject, bool>();
			foreach (Collider2D c in all)
				if (!handles.ContainsKey(c.gameObject)) handles[c.gameObject] = Engine.Handles(c.gameObject, "OnTriggerEnter2D");
			Vector2[] min = new Vector2[all.Count], max = new Vector2[all.Count];
			for (int i = 0; i < all.Count; i++) all[i].Bounds(out min[i], out max[i]);
			HashSet<long> now = new HashSet<long>();
			List<Collider2D[]> enters = new List<Collider2D[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(handles[a.gameObject] || handles[b.gameObject])) continue;
					if (ignored.Contains(Math.Min(a.gameObject.layer, b.gameObject.layer) * 64L + Math.Max(a.gameObject.layer, b.gameObject.layer))) continue;
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y) continue;
					long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
					now.Add(key);
					if (!overlaps.Contains(key)) enters.Add(new[] { a, b });
				}
			overlaps = now;
			foreach (Collider2D[] pair in enters)
				for (int k = 0; k < 2; k++)
				{
					Collider2D self = pair[k], other = pair[1 - k];
					if (self.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy && self.enabled && other.enabled)
						foreach (Component c in self.gameObject.components.ToArray()) Engine.Call(c, "OnTriggerEnter2D", other);
				}
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~4)
		{
			Vector2 d = direction.normalized;
			RaycastHit2D best = new RaycastHit2D();
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector2 min, max;
				c.Bounds(out min, out max);
				float near = 0, far = distance;
				if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)) continue;
				if (best.collider == null || near < best.distance)
					best = new RaycastHit2D { collider = c, distance = near };
			}
			return best;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, since no clip ever ends here as it would in Unity.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>There is no art: the clip played is kept for the host to show.</summary>
	public class Animation : Behaviour
	{
		public string played;
		public void Play() { played = "(default)"; }
		public void Play(string animation) { played = animation; }
	}
	public class Animator : Behaviour
	{
		public string trigger;
		public void SetTrigger(string name) { trigger = name; }
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Behaviour { }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first Camera found, tagged or not, whereas Unity's main is the enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Uses a fixed 100 pixels per world unit around the camera and ignores its size and
			// projection.
			return transform.position + new Vector3((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, 0);
		}
	}

	public static class Input
	{
		/// <summary>
		/// Always the centre of a fixed 1280 by 720 screen; no pointer is read.
		/// </summary>
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum TextureFormat { RGB24, RGBA32 }

	/// <summary>An RGB image; the screen it reads is blank, as nothing is rendered here.</summary>
	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] pixels;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}
		/// <summary>
		/// The rectangle and destination are ignored, and the whole image is cleared to black.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { Array.Clear(pixels, 0, pixels.Length); }
		public void Apply() { }
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(pixels, y * width * 3, width * 3);
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BigEndian(byte[] b, int at, int value)
		{
			for (int i = 0; i < 4; i++) b[at + i] = (byte)(value >> (24 - 8 * i));
		}
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			BigEndian(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public static class Shader
	{
		public static void WarmupAllShaders() { }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Evaluates its keys linearly, held flat before the first and after the last.</summary>
	public class AnimationCurve
	{
		readonly Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		/// <summary>
		/// Draws straight lines between keys, where Unity interpolates with each key's tangents.
		/// </summary>
		public float Evaluate(float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
			return keys[keys.Length - 1].value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	/// <summary>Android's Java bridge: the objects keep the calls they get; starting an activity prints
	/// the intent, as the device's share sheet would show it.</summary>
	public class AndroidJavaObject
	{
		public readonly string className;
		public readonly List<string> calls = new List<string>();
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public T GetStatic<T>(string fieldName)
		{
			object value = typeof(T) == typeof(string) ? className + "." + fieldName : (object)new AndroidJavaObject(fieldName);
			return (T)value;
		}
		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			return (T)(object)this;
		}
		public void Call(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "startActivity") Debug.Log("startActivity " + args[0]);
		}
		public override string ToString() { return calls.Count == 0 ? className : className + " [" + string.Join("; ", calls) + "]"; }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>The platform's leaderboards: the best score reported per board.</summary>
	public static class Social
	{
		static readonly Dictionary<string, long> boards = new Dictionary<string, long>();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!boards.TryGetValue(board, out best) || score > best) boards[board] = score;
			callback(true);
		}
		public static void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> b in boards) Debug.Log("Leaderboard " + b.Key + ": " + b.Value.ToString("N0"));
		}
	}
}

namespace UnityEngine.SocialPlatforms { }
