// Stand-in for the Unity engine (UnityEngine): a plain host that holds the scene's objects, calls the
// scripts' Awake/OnEnable/Start/Update/OnDisable by reflection, runs frames, Invoke and coroutines,
// delivers messages and input, and loads scenes that the host registers. Only what the scripts call,
// plus the Engine class that the host (example/, tests/) drives it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Audio { class Placeholder {} }

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;
		public virtual string name { get { return ownName; } set { ownName = value; } }
		internal virtual bool dead { get { return destroyed; } }
		public static implicit operator bool(Object o) { return o != null && !o.dead; }
		/// <summary>
		/// Only GameObjects can be copied here. A component throws InvalidCastException, while
		/// Unity copies the component's object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy((GameObject)original, g => { g.transform.position = position; g.transform.rotation = rotation; });
		}
		/// <summary>
		/// Destruction happens at once, where Unity waits for the end of the frame. Only
		/// GameObjects are accepted, and no OnDestroy is ever sent.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Kill((GameObject)obj); }
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, inScene;
		/// <summary>
		/// Any string is accepted, while Unity throws for a tag not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }

		/// <summary>
		/// Components given here get no Awake or OnEnable until a later Refresh (AddComponent,
		/// SetActive, SetParent or the end of a scene load). In Unity they wake in the constructor.
		/// </summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)Add(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) Add(t);
			inScene = true;
			Engine.objects.Add(this);
		}

		Component Add(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { T c = (T)Add(typeof(T)); Engine.Refresh(this); return c; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; Engine.Refresh(this); }

		public void SendMessage(string methodName) { Send(methodName, new object[0], true); }
		public void SendMessage(string methodName, object value) { Send(methodName, new[] { value }, true); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, new object[0], options == SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, new[] { value }, options == SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName)
		{
			bool any = false;
			foreach (GameObject g in Tree().ToList()) any |= g.Send(methodName, new object[0], false);
			if (!any) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Send(string methodName, object[] args, bool require)
		{
			bool any = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) any |= Engine.Call(b, methodName, args);
			if (!any && require) Debug.LogError("SendMessage " + methodName + " has no receiver!");
			return any;
		}

		internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal override bool dead { get { return gameObject.destroyed; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledNow, started;
		public void Invoke(string methodName, float time) { Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Engine.time + time }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get { return parentTransform; } }
		public Vector3 position
		{
			// Adds the parent's position only. Unlike in Unity, parent rotation and scale are
			// ignored.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}
		public Quaternion rotation { get { return new Quaternion { euler = eulerAngles }; } set { eulerAngles = value.euler; } }

		// Keeps the local values, as SetParent(parent, false) does.
		public void SetParent(Transform p)
		{
			if (parent) parent.children.Remove(this);
			parentTransform = p;
			if (p) p.children.Add(this);
			Engine.Refresh(gameObject);
		}

		// Moves along the local axes (rotation about z only: the game is 2D).
		public void Translate(Vector3 translation)
		{
			double a = eulerAngles.z * Math.PI / 180;
			float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			localPosition += new Vector3(translation.x * c - translation.y * s, translation.x * s + translation.y * c, translation.z);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, anchoredPosition, sizeDelta, pivot = new Vector2(0.5f, 0.5f);
		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); }
			set { anchoredPosition = value; localPosition.z = value.z; }
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, new Vector2(1, 1) - pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, new Vector2(1, 1) - pivot); }
			set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
		}
		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta;
				RectTransform p = parent as RectTransform;
				if (p)
				{
					Rect area = p.rect;
					size += Vector2.Scale(new Vector2(area.width, area.height), anchorMax - anchorMin);
				}
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		internal static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }

		// A critically damped spring that reaches target in about smoothTime, never overshooting it.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float dt = Time.deltaTime, omega = 2 / Math.Max(0.0001f, smoothTime), k = omega * dt;
			float decay = 1 / (1 + k + 0.48f * k * k + 0.235f * k * k * k);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + change * omega) * dt;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			Vector3 output = target + (change + temp) * decay;
			Vector3 before = target - current, after = output - target;
			if (before.x * after.x + before.y * after.y + before.z * after.z > 0)
			{
				output = target;
				currentVelocity = zero;
			}
			return output;
		}
	}

	public struct Quaternion
	{
		internal Vector3 euler;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message + ""); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.pending = Engine.scenes[index].Key; }
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }
		public static void Quit() { Engine.Print("Quit"); Engine.quit = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and cleared by Engine.Reset. Unity saves prefs to disk.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public enum KeyCode { Escape = 27 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Input
	{
		internal static bool held, down, up;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return down; }
		/// <summary>
		/// The button number is ignored: every button reads the one host pointer.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Time { public static float deltaTime { get; internal set; } }
	/// <summary>
	/// Fixed and writable here. In Unity these come from the device and are read-only.
	/// </summary>
	public static class Screen { public static int width = 800, height = 480; }

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// max is never returned here, while Unity's float Range can return it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	// An orthographic camera looking along +z, unrotated.
	public class Camera : Component
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Throws NullReferenceException when no active object is tagged MainCamera. Unity's
		/// Camera.main gives null instead.
		/// </summary>
		public static Camera main { get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); } }
		Vector3 Half { get { return new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1); } }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / Half.x / 2 + 0.5f, d.y / Half.y / 2 + 0.5f, d.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			return transform.position + new Vector3((v.x - 0.5f) * 2 * Half.x, (v.y - 0.5f) * 2 * Half.y, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
	}

	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class SpriteRenderer : Component { public Sprite sprite; public Color color = new Color(1, 1, 1); }
	public class TextMesh : Component { public string text = ""; public Color color = new Color(1, 1, 1); }
	public class Rigidbody2D : Component { public Vector2 velocity; }
	public class Collider2D : Component {}
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1), offset; }

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			// Only box colliders count, scaled but never rotated, and the first hit in creation
			// order wins.
			return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider2D>()).FirstOrDefault(b =>
			{
				if (b == null) return false;
				Vector2 d = point - ((Vector2)b.transform.position + b.offset);
				return Math.Abs(d.x) * 2 <= b.size.x * b.transform.localScale.x && Math.Abs(d.y) * 2 <= b.size.y * b.transform.localScale.y;
			});
		}
	}

	// A sound device: what it plays is printed.
	public class AudioSource : Component
	{
		float level = 1;
		public AudioClip clip;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public float volume { get { return level; } set { level = Math.Clamp(value, 0, 1); } }
		public void Play() { isPlaying = true; Engine.Print("sound: play " + clip.name + (loop ? " (loop)" : "")); }
		public void Stop() { if (isPlaying) Engine.Print("sound: stop " + clip.name); isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Engine.Print("sound: once " + clip.name + " at volume " + volume); }
	}

	public struct Ray {}
	public struct RaycastHit {}
	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class HideInInspector : Attribute {}

	// The host's side: scenes, frames, input, and what the game printed.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> printed = new List<string>();
		public static bool quit;
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Action> later = new List<Action>();
		internal static string pending;
		internal static double time;
		static bool loading;

		internal class Timer { public MonoBehaviour owner; public double at; public string method; public IEnumerator routine; }

		public static void Print(string line) { printed.Add(line); Console.WriteLine(line); }
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		// Takes an object out of the scene, as a prefab asset that only Instantiate copies.
		public static GameObject Prefab(GameObject g)
		{
			foreach (GameObject o in g.Tree()) { o.inScene = false; objects.Remove(o); }
			return g;
		}

		public static void Load(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject g in objects.ToList()) if (!Root(g).keep) Kill(g);
			Application.loadedLevel = index;
			Print("scene " + name);
			loading = true;
			scenes[index].Value();
			loading = false;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Refresh(g);
		}

		static GameObject Root(GameObject g) { return g.transform.parent ? Root(g.transform.parent.gameObject) : g; }

		public static void Step(float dt)
		{
			Time.deltaTime = dt;
			time += dt;
			foreach (Action a in later.ToList()) { later.Remove(a); a(); }
			List<MonoBehaviour> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live) if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start", new object[0]); }
			foreach (MonoBehaviour b in live) if (b && b.gameObject.activeInHierarchy) Call(b, "Update", new object[0]);
			foreach (Timer t in timers.Where(t => t.at <= time + 1e-6).ToList())
			{
				timers.Remove(t);
				if (!t.owner) continue;
				if (t.method != null) Call(t.owner, t.method, new object[0]);
				else Run(t.owner, t.routine);
			}
			Input.down = Input.up = false;
			Input.keys.Clear();
			if (pending != null) { string s = pending; pending = null; Load(s); }
		}

		public static void Press(Vector3 screen) { Input.mousePosition = screen; Input.held = Input.down = true; }
		public static void Move(Vector3 screen) { Input.mousePosition = screen; }
		public static void Release() { Input.held = false; Input.up = true; }
		public static void Key(KeyCode key) { Input.keys.Add(key); }

		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Kill(g);
			scenes.Clear(); timers.Clear(); later.Clear(); printed.Clear(); PlayerPrefs.values.Clear(); Input.keys.Clear();
			Input.held = Input.down = Input.up = quit = false;
			pending = null;
			AppLovin.Reset();
			GoogleIAB.pays = AmazonIAP.pays = false;
			GoogleIAB.owned.Clear();
		}

		// Calls the first method of that name that takes no more arguments than given, as a message
		// does; one that returns IEnumerator runs as a coroutine. An exception is printed, as Unity's
		// console shows it, and the frame goes on.
		internal static bool Call(MonoBehaviour b, string name, object[] args)
		{
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= args.Length);
			if (m == null) return false;
			try
			{
				IEnumerator routine = m.Invoke(b, args.Take(m.GetParameters().Length).ToArray()) as IEnumerator;
				if (routine != null) Run(b, routine);
			}
			catch (TargetInvocationException e) { Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
			return true;
		}

		static void Run(MonoBehaviour b, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// A yield of anything but WaitForSeconds resumes at the current time. Step collects
			// due timers after Update, so a coroutine that yields null from Start or Update
			// resumes in that same Step, not on the next frame as in Unity.
			timers.Add(new Timer { owner = b, routine = routine, at = time + (wait != null ? wait.seconds : 0) });
		}

		// Awake (once) and OnEnable for the behaviours that have become active, OnDisable for those
		// that no longer are, through the object's children.
		internal static void Refresh(GameObject g)
		{
			if (loading || !g.inScene) return;
			bool on = g.activeInHierarchy;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (on && !b.enabledNow)
				{
					b.enabledNow = true;
					if (!b.awoken) { b.awoken = true; Call(b, "Awake", new object[0]); }
					Call(b, "OnEnable", new object[0]);
				}
				else if (!on && b.enabledNow)
				{
					b.enabledNow = false;
					Call(b, "OnDisable", new object[0]);
				}
			}
			foreach (Transform c in g.transform.children.ToList()) Refresh(c.gameObject);
		}

		internal static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform c in g.transform.children.ToList()) Kill(c.gameObject);
			g.activeSelf = false;
			Refresh(g);
			g.destroyed = true;
			g.inScene = false;
			objects.Remove(g);
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
		}

		// Copies the object with its children and its components' field values; a reference to
		// anything inside the original points to the same thing inside the copy.
		internal static GameObject Copy(GameObject original, Action<GameObject> place)
		{
			// Every component field is copied, private and unserialized ones included. Unity's
			// Instantiate copies serialized state only.
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Clone(original, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
			{
				if (!(pair.Key is Component)) continue;
				for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
			}
			copy.name = original.name + "(Clone)";
			copy.transform.parentTransform = null;
			if (place != null) place(copy);
			Refresh(copy);
			return copy;
		}

		static GameObject Clone(GameObject original, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(original.name, original.components.Select(c => c.GetType()).ToArray());
			g.tag = original.tag;
			g.activeSelf = original.activeSelf;
			map[original] = g;
			for (int i = 0; i < g.components.Count; i++) map[original.components[i]] = g.components[i];
			foreach (Transform c in original.transform.children) Clone(c.gameObject, map);
			return g;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			if (v is Array)
			{
				Array copy = (Array)((Array)v).Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			object n = Activator.CreateInstance(v.GetType());
			if (v is IList)
				foreach (object o in (IList)v) ((IList)n).Add(CopyValue(o, map));
			else
				foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(n, CopyValue(f.GetValue(v), map));
			return n;
		}
	}
}
