// Stand-in for Unity's value types and static services: vectors, colours, Mathf, Random, Time,
// Screen, Input, Debug, Application and Resources. Not Unity: only what the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>Kept as Euler angles; the game only turns about one axis at a time.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
		}
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
		}

		/// <summary>A critically damped spring toward target, as Unity's SmoothDamp.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float maxChange = maxSpeed * smoothTime;
			float change = Math.Max(-maxChange, Math.Min(maxChange, current - target));
			float goal = target;
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (goal - current > 0f == output > goal)
			{
				output = goal;
				currentVelocity = 0f;
			}
			return output;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// Never returns max, since NextDouble is below 1, while Unity's float Range is inclusive
		/// of max. Likewise value never reaches 1, unlike Unity's.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		/// <summary>
		/// Plain fields the host sets each frame; in Unity these are read-only and filled by the
		/// engine.
		/// </summary>
		public static float deltaTime, unscaledDeltaTime;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size that tests overwrite; in Unity these are read-only and report the
		/// real window.
		/// </summary>
		public static int width = 1080, height = 1920;
	}

	/// <summary>Mouse state the host sets through Host.Mouse.</summary>
	public static class Input
	{
		internal static bool held;
		internal static int pressFrame = -1;
		public static Vector3 mousePosition;
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && pressFrame == Time.frameCount; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static string loadedLevelName { get { return SceneManager.loadedName; } }
		public static void OpenURL(string url) { Host.openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public float progress;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
	}

	/// <summary>Prefabs the host registered, else files under Resources/ beside the program.</summary>
	public static class Resources
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (prefabs.TryGetValue(path, out GameObject prefab)) return type.IsInstanceOfType(prefab) ? prefab : null;
			string file = Path.Combine(Root, path);
			// Only .txt and .xml come back as TextAsset and only .png as Sprite; Unity also loads
			// other text extensions such as .json and .bytes.
			foreach (string ext in new[] { ".txt", ".xml" })
				if (File.Exists(file + ext) && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
			if (File.Exists(file + ".png") && type.IsAssignableFrom(typeof(Sprite))) return LoadSprite(file + ".png");
			return null;
		}

		public static T[] LoadAll<T>(string folder) where T : Object
		{
			List<T> found = new List<T>();
			string dir = Path.Combine(Root, folder);
			// Only sprites are found, and any other T gives an empty array, where Unity loads
			// every asset of that type.
			if (Directory.Exists(dir) && typeof(T) == typeof(Sprite))
			{
				string[] files = Directory.GetFiles(dir, "*.png");
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files) found.Add((T)(Object)LoadSprite(f));
			}
			return found.ToArray();
		}

		static Sprite LoadSprite(string file)
		{
			if (!sprites.TryGetValue(file, out Sprite s))
			{
				byte[] png = File.ReadAllBytes(file);
				// PNG header: width and height are big-endian at bytes 16 and 20.
				int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
				int h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
				s = new Sprite(Path.GetFileNameWithoutExtension(file), new Rect(0, 0, w, h), new Bounds(Vector3.zero, new Vector3(w / 100f, h / 100f, 0)));
				sprites[file] = s;
			}
			return s;
		}
	}
}
