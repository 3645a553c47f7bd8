// Stand-in for Unity's built-in components and services: GUI elements, sprites, sounds (no device), 2D
// colliders, the camera, Time, Screen, Input, PlayerPrefs (kept in a file) and the rest the scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}

	public class Texture : Object {}

	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		readonly int width;
		public Texture2D(int width, int height) { this.width = width; pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public void Apply() {}
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.gray;
		public Rect pixelInset;
		public Texture texture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {}

	public class Sprite : Object {}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class AudioClip : Object {}

	// No sound device: a source only remembers whether it was asked to play.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider2D : Behaviour {}

	// A moving body: two colliders meet only when one of them has one, as in Unity.
	public class Rigidbody2D : Component {}

	public class CircleCollider2D : Collider2D
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
	}

	// An orthographic camera at (0, 0, -10) that shows ten world units from bottom to top.
	public class Camera : Behaviour
	{
		public static readonly Camera main = new Camera();
		public float orthographicSize = 5;
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((p.x - 0.5f) * 2 * orthographicSize * aspect, (p.y - 0.5f) * 2 * orthographicSize, -10 + p.z);
		}
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { Player.drawn.Add(text); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 750;
		public static int height = 1334;
	}

	// The mouse held at a screen point; Player presses and releases it.
	public static class Input
	{
		internal static bool held;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
	}

	public static class Application
	{
		public static void Quit() { Player.quit = true; }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
	}

	// Kept in a file, so a second run remembers records and settings.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "dodgers", "PlayerPrefs.txt");
		static Dictionary<string, int> values;
		static string loadedFrom;

		static Dictionary<string, int> Values()
		{
			if (values == null || loadedFrom != path)
			{
				values = new Dictionary<string, int>();
				loadedFrom = path;
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						int eq = line.LastIndexOf('=');
						if (eq > 0)
							values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
					}
				}
			}
			return values;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { int v; return Values().TryGetValue(key, out v) ? v : defaultValue; }

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			var lines = new List<string>();
			foreach (var kv in values)
				lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}
}
