// Stand-in for the Unity engine, written from this game's calls, not Unity's code.
// Values, art, sound, saved settings, time and input.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color operator /(Color c, float f) { return new Color(c.r / f, c.g / f, c.b / f, c.a / f); }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
		public static float Round(float f) { return (float)System.Math.Round(f); }
		public static float Abs(float f) { return System.Math.Abs(f); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public class Sprite : Object { }

	public class Material : Object {
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>(); // by shader property name
		public Color color { get { return colors.GetValueOrDefault("_Color"); } set { colors["_Color"] = value; } }
		public void SetColor(string property, Color value) { colors[property] = value; }
	}

	public class Renderer : Behaviour {
		public Material material;
		public Material[] materials;
	}
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class TrailRenderer : Renderer { }
	public class AudioSource : Behaviour { public float volume = 1; }
	public static class RenderSettings { public static Material skybox; }

	// kept in memory, and in the file that the host opens, as Unity keeps them between runs
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		/// <summary>
		/// Unity's PlayerPrefs has no Open. Here the host names a file whose lines hold key, type
		/// and value, read with invariant number format.
		/// </summary>
		public static void Open(string path) {
			file = path;
			prefs.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split(' '))) {
				prefs[f[0]] = f[1] == "int" ? (object)int.Parse(f[2]) : float.Parse(f[2], CultureInfo.InvariantCulture);
			}
		}
		/// <summary>
		/// Values reach the file only when Save is called; Unity also writes them when the
		/// application quits.
		/// </summary>
		public static void Save() {
			if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + (p.Value is int ? " int " : " float ") + ((System.IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture)));
		}
		public static int GetInt(string key) { return prefs.GetValueOrDefault(key) is int i ? i : 0; }
		public static float GetFloat(string key) { return prefs.GetValueOrDefault(key) is float f ? f : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 0.02f; // a fixed 50 frames a second
	}

	public static class Input {
		public static Touch[] touches = new Touch[0]; // the host sets the frame's touches and keys
		public static List<KeyCode> keys = new List<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}
	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}
	public enum TouchPhase { Began, Ended }
	public enum KeyCode { Escape }
}

namespace UnityEngine.UI {
	public class Image : Behaviour { public Sprite sprite; }
	/// <summary>
	/// Setting value here is not clamped and raises no event, unlike Unity's Slider, so the host
	/// calls the handler itself.
	/// </summary>
	public class Slider : Behaviour { public float value; }
}
