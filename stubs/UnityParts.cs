// Plain stand-in for the rest of the Unity engine that the scripts call: vectors and colours, a plain
// physics, a camera with a plain top-down mapping between screen and world, PlayerPrefs kept in a
// file, and components that keep what the scripts set and draw and sound nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity throws IndexOutOfRangeException
		/// for an index outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Only an exact zero length gives zero here, whereas Unity already returns zero for a
		/// length below 1e-5.
		/// </summary>
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		/// <summary>
		/// Components are compared exactly here, whereas Unity's == treats vectors as equal when
		/// the squared length of their difference is below about 1e-10.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var half = angle * Math.PI / 360;
			var v = axis.normalized * (float)Math.Sin(half);
			return new Quaternion { x = v.x, y = v.y, z = v.z, w = (float)Math.Cos(half) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator !=(Rect a, Rect b) => !(a == b);
		public override bool Equals(object o) => o is Rect r && r == this;
		public override int GetHashCode() => (x, y, width, height).GetHashCode();
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:0.00}, y:{1:0.00}, width:{2:0.00}, height:{3:0.00})", x, y, width, height);
	}

	public static class Mathf
	{
		public static float Sin(float f) => (float)Math.Sin(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	/// <summary>A box collider's size is in world units; the object's scale is not applied.</summary>
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center, size = Vector3.one;
		internal Vector3 Min(Vector3 at) => at + center - size * 0.5f;
		internal Vector3 Max(Vector3 at) => at + center + size * 0.5f;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		public int solverIterationCount = 6;

		/// <summary>A force applied over one physics step, as Unity's default ForceMode.Force.</summary>
		public void AddForce(Vector3 force)
		{
			// The velocity changes at the call and scales with Time.deltaTime, whereas Unity
			// applies the force at the next physics step using the fixed time step.
			if (!isKinematic) velocity += force * (Time.deltaTime / mass);
		}

		public void AddExplosionForce(float force, Vector3 position, float radius)
		{
			var away = transform.position - position;
			if (away.magnitude <= radius) AddForce(away.normalized * (force * (1 - away.magnitude / radius)));
		}
	}

	/// <summary>
	/// A plain physics: gravity moves bodies, a falling body comes to rest on top of a collider that it
	/// lands on, and OnCollisionEnter and OnTriggerEnter are sent when a body first meets a collider or
	/// a trigger. There is no other collision solving and no friction.
	/// </summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(), inside = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		static bool Overlap(Vector3 aMin, Vector3 aMax, Collider b, bool withY)
		{
			Vector3 bMin = b.Min(b.transform.position), bMax = b.Max(b.transform.position);
			return aMin.x < bMax.x && aMax.x > bMin.x && aMin.z < bMax.z && aMax.z > bMin.z && (!withY || aMin.y < bMax.y && aMax.y > bMin.y);
		}

		internal static void Step(float dt)
		{
			var all = Colliders();
			var nowTouching = new HashSet<(Collider, Collider)>();
			var nowInside = new HashSet<(Collider, Collider)>();
			foreach (var body in all.Where(c => c.rigidbody != null && !c.rigidbody.isKinematic))
			{
				var rb = body.rigidbody;
				if (rb.useGravity) rb.velocity += gravity * dt;
				var from = body.transform.position;
				var to = from + rb.velocity * dt;
				Vector3 min = body.Min(to), max = body.Max(to);
				float bottomFrom = body.Min(from).y, bottomTo = min.y, top = float.MinValue;
				Collider floor = null;
				foreach (var other in all.Where(c => c.gameObject != body.gameObject))
				{
					if (other.isTrigger || body.isTrigger)
					{
						if (Overlap(min, max, other, true)) nowInside.Add((body, other));
						continue;
					}
					float otherTop = other.Max(other.transform.position).y;
					if (rb.velocity.y <= 0 && bottomFrom >= otherTop - 0.01f && bottomTo < otherTop && otherTop > top && Overlap(min, max, other, false))
					{
						floor = other;
						top = otherTop;
					}
				}
				if (floor != null)
				{
					to.y = top - body.center.y + body.size.y * 0.5f;
					rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
					nowTouching.Add((body, floor));
				}
				body.transform.position = to;
			}
			foreach (var (a, b) in nowInside.Except(inside))
			{
				Engine.Send(b.gameObject, "OnTriggerEnter", a);
				Engine.Send(a.gameObject, "OnTriggerEnter", b);
			}
			foreach (var (a, b) in nowTouching.Except(touching))
			{
				Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
				Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
			inside = nowInside;
			touching = nowTouching;
		}

		/// <summary>
		/// A box that the ray starts inside is hit at the origin with distance 0 here, whereas
		/// Unity's Raycast does not report colliders the ray starts inside.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default;
			bool found = false;
			foreach (var c in Colliders())
			{
				Vector3 min = c.Min(c.transform.position), max = c.Max(c.transform.position);
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (Math.Abs(d) < 1e-9) { if (o < min[i] || o > max[i]) near = far + 1; continue; }
					float a = (min[i] - o) / d, b = (max[i] - o) / d;
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near > far) continue;
				hit = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
				distance = near;
				found = true;
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
		{
			Vector3 min = c.Min(c.transform.position), max = c.Max(c.transform.position);
			var closest = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
			return Vector3.Distance(closest, position) <= radius;
		}).ToArray();
	}

	/// <summary>
	/// Looks straight down the world's y axis: a screen point maps to x and z around the camera's
	/// position, orthographicSize world units from the screen's centre to its top.
	/// </summary>
	public class Camera : Behaviour
	{
		public float aspect = (float)Screen.width / Screen.height, orthographicSize = 5, far = 1000;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.camera;
		float UnitsPerPixel => 2 * orthographicSize / Screen.height;
		public Ray ScreenPointToRay(Vector3 point) => new Ray(ScreenToWorldPoint(new Vector3(point.x, point.y, 0)), new Vector3(0, -1, 0));
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y - p.z, c.z + (p.y - Screen.height / 2f) * UnitsPerPixel);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.z - c.z) / UnitsPerPixel + Screen.height / 2f, c.y - w.y);
		}
	}

	/// <summary>Kept in a file (PLAYERPREFS in the environment, else PlayerPrefs.txt in the working folder), written on each change.</summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
		static Dictionary<string, string> data;
		static string loadedFrom;

		static Dictionary<string, string> Data()
		{
			if (loadedFrom != path)
			{
				loadedFrom = path;
				data = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return data;
		}

		static string Get(string key, char type) => Data().TryGetValue(key, out var v) && v[0] == type ? v.Substring(2) : null;

		static void Set(string key, char type, string value)
		{
			Data()[key] = type + ":" + value;
			File.WriteAllLines(path, data.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey(string key) => Data().ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, 's', value);
	}

	public enum TextureFormat { RGB24 }

	/// <summary>Nothing is drawn, so a read frame is blank: EncodeToPNG gives its bytes, not a PNG file.</summary>
	public class Texture2D : Object
	{
		readonly int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG() => new byte[width * height * 3];
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set, with nothing to clear it, whereas in Unity it turns false
		/// when the clip finishes.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class AnimationState { public float normalizedSpeed = 1; }

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying;
		/// <summary>
		/// An unknown name gets a new state here, whereas Unity returns null for an animation the
		/// component does not hold.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
		/// <summary>
		/// isPlaying stays true from here on, whereas Unity's turns false when the animations stop.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class TextMesh : Component { public string text = string.Empty; }
	public class Light : Behaviour { }
	public class ParticleEmitter : Component { public bool emit = true; }

	public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
