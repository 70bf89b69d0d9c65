// Stand-in for the Unity engine's object model and frame loop: objects, components, scripts, coroutines,
// invokes, messages, scene loading. Plain: no rendering, sound output or real physics. The start drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool na = !a, nb = !b;
			return na || nb ? na && nb : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>Destroyed at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }
		/// <summary>
		/// Only a GameObject can be passed: a component throws InvalidCastException here, unlike
		/// Unity, which clones the component's object and returns the copy's matching component.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Clone(); }
		public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).kept = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components) if (c && c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class { return components.Where(c => c).OfType<T>().ToArray(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.Created(m);
			if (c is Rigidbody r) Engine.bodies.Add(r);
			return c;
		}

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (var m in components.OfType<MonoBehaviour>().ToList())
				if (m && Engine.Call(m, method, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + method + " has no receiver on " + name);
		}

		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o && o.name == name); }

		internal GameObject Clone()
		{
			var copy = new GameObject(name + "(Clone)") { tag = tag };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			Engine.Loading(() =>
			{
				// Children are not copied, and every instance field, private ones included, is
				// copied by value. A field that points at one of the original's components still
				// points there, unlike Unity, which clones the whole hierarchy, copies serialized
				// fields and remaps such references to the copies.
				foreach (var c in components.Where(c => !(c is Transform)))
				{
					var n = copy.AddComponent(c.GetType());
					foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Object)) f.SetValue(n, f.GetValue(c));
				}
			});
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public virtual bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		bool _enabled = true;
		internal bool awoken, started;

		/// <summary>OnEnable and OnDisable follow a change once Awake has run.</summary>
		public override bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && !destroyed) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Engine.Invoke(this, method, null), method); }
		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		Coroutine StartCoroutine(IEnumerator routine, string name)
		{
			var r = new Coroutine { owner = this, name = name, routine = routine };
			Engine.routines.Add(r);
			Engine.Advance(r);
			return r;
		}
		public void StopCoroutine(string method) { foreach (var r in Engine.routines.Where(r => r.owner == this && r.name == method)) r.done = true; }

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == method); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal float wakeAt;
		internal int wakeFrame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	/// <summary>The frame loop the host runs: Start, FixedUpdate and physics, Update, invokes, coroutines, then
	/// end-of-frame destruction and scene loading.</summary>
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Action> posted = new List<Action>();
		static List<MonoBehaviour> pendingAwake;
		static string pendingLevel;
		public static int frame;
		/// <summary>Called with a level's name once its objects should be laid out.</summary>
		public static Action<string> layOut;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Runs the action with Awake held back until it ends, as a scene's objects are all made before
		/// any Awake.</summary>
		public static void Loading(Action build)
		{
			var outer = pendingAwake;
			pendingAwake = new List<MonoBehaviour>();
			var mine = pendingAwake;
			try { build(); }
			finally { pendingAwake = outer; }
			foreach (var m in mine) Wake(m);
		}

		internal static void Created(MonoBehaviour m)
		{
			behaviours.Add(m);
			if (pendingAwake != null) pendingAwake.Add(m); else Wake(m);
		}

		static void Wake(MonoBehaviour m)
		{
			if (!m) return;
			Call(m, "Awake", null);
			m.awoken = true;
			if (m.enabled && m) Call(m, "OnEnable", null);
		}

		public static void Step(float dt)
		{
			frame++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += dt;
			foreach (var m in Live()) if (!m.started && m.enabled) { m.started = true; Call(m, "Start", null); }
			// FixedUpdate and the bodies run once per step with the frame's delta, unlike Unity,
			// which runs them at a fixed timestep, zero or several times per frame.
			if (Time.deltaTime > 0)
			{
				foreach (var m in Live()) if (m.enabled && m.started) Call(m, "FixedUpdate", null);
				foreach (var b in bodies.ToList()) if (b) b.Step(Time.deltaTime);
			}
			foreach (var m in Live()) if (m.enabled && m.started) Call(m, "Update", null);
			Input.EndFrame();
			foreach (var i in invokes.ToList())
				if (invokes.Contains(i) && i.owner && Time.time >= i.at) { i.at += i.rate; Call(i.owner, i.method, null); }
			foreach (var r in routines.ToList())
				if (!r.done && frame >= r.wakeFrame && Time.time >= r.wakeAt) Advance(r);
			routines.RemoveAll(r => r.done);
			var due = posted.ToList();
			posted.Clear();
			foreach (var a in due) a();
			EndFrame();
		}

		static List<MonoBehaviour> Live() { behaviours.RemoveAll(m => !m); return behaviours.ToList(); }

		internal static void Advance(Coroutine r)
		{
			if (!r.owner || r.routine == null || !r.routine.MoveNext()) { r.done = true; return; }
			r.wakeFrame = frame + 1;
			// Only WaitForSeconds delays the routine. Any other yielded value, a nested
			// IEnumerator or Coroutine included, resumes it on the next frame, unlike Unity, which
			// waits for a yielded coroutine to finish.
			r.wakeAt = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		/// <summary>Destroys what was queued, then lays out the level asked for, keeping what DontDestroyOnLoad
		/// marked.</summary>
		public static void EndFrame()
		{
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (var o in list) Kill(o);
			}
			if (pendingLevel == null) return;
			var level = pendingLevel;
			pendingLevel = null;
			foreach (var o in objects.ToList()) if (o && !o.kept && (o.transform.parent == null || !o.transform.Root().gameObject.kept)) Kill(o);
			Application.loadedLevelName = level;
			layOut?.Invoke(level);
		}

		internal static void Kill(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
				foreach (var c in g.components.ToList()) Kill(c);
				g.destroyed = true;
				objects.Remove(g);
				g.transform.parent = null;
			}
			else if (o is Component c)
			{
				// A destroyed script gets OnDisable but no OnDestroy, unlike Unity, which calls
				// OnDestroy on a destroyed script that had awoken.
				if (c is MonoBehaviour m && m.awoken && m.enabled) Call(m, "OnDisable", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		/// <summary>Runs the action in the next frame, as a service's answer arrives.</summary>
		public static void Post(Action action) { posted.Add(action); }

		/// <summary>Clears every object, timer and static of the engine, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (var o in objects.ToList()) Kill(o);
			objects.Clear(); behaviours.Clear(); bodies.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); posted.Clear();
			pendingLevel = null; pendingAwake = null; frame = 0;
			Time.timeScale = 1; Time.time = 0; Time.unscaledTime = 0;
			AudioListener.pause = false; AudioListener.volume = 1;
			PlayerPrefs.Reload();
		}

		static MethodInfo Method(Type type, string name, object arg)
		{
			if (methods.TryGetValue((type, name + (arg == null ? "" : "/1")), out var found)) return found;
			MethodInfo best = null;
			for (var t = type; t != null && best == null; t = t.BaseType)
			{
				var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToList();
				best = all.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? all.FirstOrDefault(x => x.GetParameters().Length <= 1);
			}
			return methods[(type, name + (arg == null ? "" : "/1"))] = best;
		}

		/// <summary>Calls a method by name whatever its visibility; a method returning IEnumerator is started
		/// as a coroutine. False when the script has no such method.</summary>
		public static bool Call(MonoBehaviour target, string name, object arg)
		{
			var m = Method(target.GetType(), name, arg);
			if (m == null) return false;
			var result = Invoke(target, m, arg);
			if (result is IEnumerator e) target.StartCoroutine(e);
			return true;
		}

		internal static object Invoke(MonoBehaviour target, string name, object arg) { return Invoke(target, Method(target.GetType(), name, arg), arg); }

		static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
		{
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg is string s && ps[0].ParameterType != typeof(string) ? Convert.ChangeType(s, ps[0].ParameterType, CultureInfo.InvariantCulture) : arg is IConvertible && ps[0].ParameterType.IsPrimitive ? Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) : arg };
			// An exception thrown by a script passes out of Step and ends the frame there, unlike
			// Unity, which logs it and goes on calling the other scripts.
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
	}
}
