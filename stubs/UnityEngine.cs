// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), so that the game's scripts build and
// run outside the editor. It holds only the members that GameManager, the example and the tests call.
// It does not render, simulate physics, load scene files or call Awake, Start and Update by itself: the
// host (example/Program.cs) builds the scene and calls them. A scene is the set of GameObjects made since
// the last Application.LoadLevel.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything in a scene. As in Unity, an object of a scene that has been unloaded compares
	/// equal to null.
	/// </summary>
	public class Object
	{
		public string name;
		readonly int sceneLoad = Application.loads;

		static Object Live(Object o)
		{
			return o is null || o.sceneLoad != Application.loads ? null : o;
		}

		public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// The first component of type T on the loaded scene's active objects, or null.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; }
	}

	public class MeshRenderer : Component
	{
		public Material material { get; set; }
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// The point at t of the way from a to b, with t clamped to 0..1.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
	}

	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>
		/// The frame's real length, set by the host before each Update.
		/// </summary>
		public static float unscaledDeltaTime { get; set; }

		public static float deltaTime => unscaledDeltaTime * timeScale;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class Application
	{
		internal static int loads;

		public static int loadedLevel { get; private set; }

		/// <summary>
		/// Unloads the current scene, whose objects then compare equal to null, and records level as
		/// loaded. Building the level's scene is the host's part.
		/// </summary>
		public static void LoadLevel(int level)
		{
			loads++;
			GameObject.scene.Clear();
			loadedLevel = level;
		}
	}

	/// <summary>
	/// Saved ints, kept as KEY=VALUE lines in a file in the working directory: read at first use,
	/// written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Prefs.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) => Prefs.Remove(key);
		public static void DeleteAll() => Prefs.Clear();

		public static void Save()
		{
			File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
	}
}
