// Stand-in for the Unity engine's components, kept as plain data: transform, renderer, colliders, audio,
// particles, a Rigidbody with plain motion, plus time, input, prefs, application and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum ForceMode { Impulse, VelocityChange }

	/// <summary>Position is the parent's position plus the local position; rotation is the object's own.</summary>
	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
		}
		internal Transform Root() { return _parent == null ? this : _parent.Root(); }
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Texture : Object { }

	public class Material
	{
		public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class TrailRenderer : Renderer { }
	public class Collider : Behaviour { }
	public class Camera : Behaviour { public float fieldOfView = 60; }

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	/// <summary>No sound: a played source counts as playing for a second, or until stopped.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public int plays;
		float until = -1;
		public bool isPlaying { get { return Time.unscaledTime < until; } }
		public void Play() { plays++; until = Time.unscaledTime + 1; }
		public void Stop() { until = -1; }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	/// <summary>No animation is drawn.</summary>
	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value) { }
	}

	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
		public int emitted;
		public void Emit() { emitted++; }
	}

	public class ParticleSystem : Behaviour
	{
		public int plays;
		public void Play() { plays++; }
	}

	/// <summary>Plain motion: each step moves the body by its velocity and slows it by a constant drag. A body
	/// moved through its transform is awake until the step after the move.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;
		const float drag = 60;
		Vector3 stepped;
		bool moved;

		public void AddForce(float x, float y, float z, ForceMode mode) { velocity = velocity + new Vector3(x, y, z); }
		public bool IsSleeping() { return velocity.magnitude < 0.05f && !moved && transform.position.Equals(stepped); }

		internal void Step(float dt)
		{
			moved = !transform.position.Equals(stepped);
			stepped = transform.position = transform.position + velocity * dt;
			float speed = velocity.magnitude;
			velocity = speed <= drag * dt ? Vector3.zero : velocity * ((speed - drag * dt) / speed);
		}
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, unscaledTime;
		public static float timeScale = 1;
	}

	/// <summary>The host sets what was pressed or dragged this frame.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0; }
		internal static void EndFrame() { keysUp.Clear(); axes.Clear(); }
	}

	/// <summary>The plain files the stand-ins keep: a key=value line per key.</summary>
	internal static class KeyValueFile
	{
		public static Dictionary<string, string> Read(string path)
		{
			return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)) : new Dictionary<string, string>();
		}

		public static void Write(string path, Dictionary<string, string> values)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Kept as key=value lines in PlayerPrefs.txt under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != File)
				{
					loadedFrom = File;
					values = KeyValueFile.Read(File);
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out var v) ? v : ""; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); Save(); }
		public static void Save() { KeyValueFile.Write(File, Values); }
	}

	public static class Application
	{
		public static string persistentDataPath = "save";
		public static string loadedLevelName = "";
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	}

	/// <summary>Missing art: each load gives a blank texture of that name.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type type) { return new Texture { name = path }; }
		public static void UnloadUnusedAssets() { }
	}

	public static class Random
	{
		public static System.Random source = new System.Random();
		public static int Range(int min, int max) { return source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Only the namespace is named by the game.</summary>
	public class Text : UnityEngine.Behaviour { }
}
