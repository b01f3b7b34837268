// Plain stand-in for the Unity engine, which is not rebuilt: the objects, components, messages,
// frame loop, time and input that the scripts in src/ call, run the way Unity runs them. The host
// (example/) builds the scenes and drives the frames through Engine. Physics, storage and the
// other engine parts are in UnityParts.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName;
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
		public static void Destroy(Object o)
		{
			if (o is GameObject || o is Component) Engine.doomed.Add(Engine.Owner(o));
			else o.destroyed = true;
		}
		public static void DontDestroyOnLoad(Object o) => Engine.Owner(o).kept = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public GameObject(string name = "New Game Object") { this.name = name; Add(new Transform()); Engine.objects.Add(this); }
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		internal T Add<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }
		public T AddComponent<T>() where T : Component, new()
		{
			var c = Add(new T());
			if (!Engine.loading && activeInHierarchy) Engine.Enable(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			var own = GetComponent<T>();
			return own != null ? own : transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Engine.Activate(this, !was);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (var t in transform.children.ToArray()) t.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}
		public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform is null ? value : value - parentTransform.position;
		}
		public int childCount => children.Count;
		public int GetChildCount() => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		public void CancelInvoke(string methodName) => Engine.Cancel(Engine.timers, t => t.owner == this && t.method == methodName);
		public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Timer { owner = this, body = routine });
		public void StopAllCoroutines() => Engine.Cancel(Engine.routines, r => r.owner == this);
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
	}

	/// <summary>Set by the host: the pointer's screen position and whether button 0 is held.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonHeld;
		public static bool GetMouseButton(int button) => button == 0 && buttonHeld;
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.assets.TryGetValue(path, out var asset) ? asset : null;
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>
	/// What the host does in Unity's place: registers scenes and assets, loads levels, and runs
	/// frames: Start, physics, Invoke timers, Update, coroutines, LateUpdate, end-of-frame coroutines,
	/// then the objects destroyed in the frame go.
	/// </summary>
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator body;
			public float at, rate;
			public bool endOfFrame, dead;
		}

		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>(), routines = new List<Timer>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<FieldInfo, object> initialStatics;
		internal static bool loading;
		internal static string pendingLevel;
		static long frame;

		/// <summary>A new start of the program: every static value as a new process has it, no objects.</summary>
		public static void Restart()
		{
			var fields = typeof(Engine).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly && f.DeclaringType != typeof(Engine));
			if (initialStatics == null) initialStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
			foreach (var f in initialStatics) f.Key.SetValue(null, f.Value);
			objects.Clear(); timers.Clear(); routines.Clear(); doomed.Clear();
			frame = 0; pendingLevel = null;
		}

		/// <summary>Builds an object outside the scene and keeps it as the asset that Resources.Load finds.</summary>
		public static void AddAsset(string path, Func<GameObject> build)
		{
			loading = true;
			var asset = build();
			loading = false;
			foreach (var g in Tree(asset)) objects.Remove(g);
			assets[path] = asset;
		}

		public static IReadOnlyList<GameObject> Objects => objects;

		public static void Load(string level)
		{
			foreach (var g in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) DestroyNow(g);
			Application.loadedLevelName = level;
			var before = new HashSet<GameObject>(objects);
			loading = true;
			scenes[level]();
			loading = false;
			foreach (var g in objects.Where(g => !before.Contains(g) && g.transform.parent is null && g.activeSelf).ToList()) Activate(g, true);
		}

		public static void Frame()
		{
			if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; Load(level); }
			frame++;
			Time.time = (float)(frame * (double)Time.deltaTime);
			foreach (var b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			Physics.Step(Time.deltaTime);
			foreach (var t in timers.Where(t => t.at <= Time.time + 0.0001f).OrderBy(t => t.at).ToList())
			{
				if (t.dead) continue;
				if (t.rate < 0) t.dead = true; else t.at += t.rate;
				if (t.owner.destroyed) t.dead = true; else Call(t.owner, t.method);
			}
			timers.RemoveAll(t => t.dead);
			foreach (var b in Behaviours().Where(b => b.started)) Call(b, "Update");
			RunRoutines(false);
			foreach (var b in Behaviours().Where(b => b.started)) Call(b, "LateUpdate");
			RunRoutines(true);
			foreach (var g in doomed.ToList()) DestroyNow(g);
			doomed.Clear();
			objects.RemoveAll(g => g.destroyed);
		}

		public static void Run(float seconds)
		{
			for (long end = frame + (long)Math.Round(seconds / Time.deltaTime); frame < end;) Frame();
		}

		public static void Pause(bool paused)
		{
			foreach (var b in Behaviours()) Call(b, "OnApplicationPause", paused);
		}

		public static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

		static List<MonoBehaviour> Behaviours() =>
			Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

		internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

		internal static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));

		internal static void Cancel(List<Timer> list, Predicate<Timer> match)
		{
			foreach (var t in list.Where(t => match(t))) t.dead = true;
			list.RemoveAll(match);
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (var r in routines.Where(r => r.endOfFrame == endOfFrame && r.at <= Time.time + 0.0001f).ToList())
			{
				routines.Remove(r);
				if (!r.dead && r.owner.gameObject.activeInHierarchy) Step(r);
			}
		}

		internal static void Step(Timer routine)
		{
			try
			{
				if (!routine.body.MoveNext()) return;
			}
			catch (Exception e) { Console.Error.WriteLine(e); return; }
			var wait = routine.body.Current;
			routine.endOfFrame = wait is WaitForEndOfFrame;
			routine.at = Time.time + (wait is WaitForSeconds w ? w.seconds : routine.endOfFrame ? 0 : Time.deltaTime);
			routines.Add(routine);
		}

		internal static void Send(GameObject g, string method, object value)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, method, value);
		}

		internal static void Call(Component c, string name, object value = null)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = key.Item1; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}

		internal static void Enable(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled) Call(b, "OnEnable");
		}

		internal static void Activate(GameObject g, bool on)
		{
			foreach (var c in g.components.ToList())
			{
				if (on) Enable(c);
				else if (c is MonoBehaviour b && b.awoken && b.enabled) Call(b, "OnDisable");
			}
			foreach (var t in g.transform.children.ToList())
				if (t.gameObject.activeSelf) Activate(t.gameObject, on);
		}

		static void DestroyNow(GameObject g)
		{
			if (g.destroyed) return;
			if (g.activeInHierarchy) Activate(g, false);
			g.transform.parent?.children.Remove(g.transform);
			foreach (var x in Tree(g)) { x.destroyed = true; x.components.ForEach(c => c.destroyed = true); }
		}

		/// <summary>Instantiate: copies the object with its children and components, references inside the copy pointing into it.</summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var value = f.GetValue(c);
						if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
						else if (value is Object[] array && array.Any(e => !(e is null) && map.ContainsKey(e)))
						{
							var remapped = (Object[])array.Clone();
							for (int i = 0; i < remapped.Length; i++)
								if (!(remapped[i] is null) && map.TryGetValue(remapped[i], out var m)) remapped[i] = m;
							f.SetValue(c, remapped);
						}
					}
			if (!loading && copy.activeInHierarchy) Activate(copy, true);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			foreach (var c in original.components.Skip(1))
			{
				var k = c.Copy();
				k.awoken = k.started = false;
				map[c] = g.Add(k);
			}
			foreach (var t in original.transform.children) Copy(t.gameObject, g.transform, map);
			return g;
		}
	}
}
