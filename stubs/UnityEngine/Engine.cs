// Stand-in for the Unity player loop (Unity is not on these machines): scenes built by registered
// builders, the frame loop (Awake, Start, Update, coroutines), a finger's taps, and the list of
// exceptions the loop caught. The console player (stubs/Player) and the tests drive it the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const float frameSeconds = 1f / 60;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<string> destroyedNames = new HashSet<string>();
		internal static readonly HashSet<Type> engineTypes = new HashSet<Type> {
			typeof(Animation), typeof(Animator), typeof(Renderer), typeof(SpriteRenderer), typeof(ParticleSystem),
			typeof(AudioSource), typeof(TextMesh), typeof(Camera) };
		internal static readonly Dictionary<(float, float), GameObject> tapPoints = new Dictionary<(float, float), GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> destroyLater = new List<(Object, float)>();
		static int frame;
		internal static string pendingLevel;
		internal static bool quit;

		public static readonly List<Exception> Errors = new List<Exception>();
		public static readonly List<string> Lines = new List<string>();
		public static bool QuitRequested => quit;

		public static void Print(string line)
		{
			Lines.Add(line);
			Console.WriteLine(line);
		}

		public static void Register(string scene, Action build) => scenes[scene] = build;
		public static void RegisterPrefab(string path, Action<GameObject> build) => prefabs[path] = build;

		// A fresh start: no scene, no PlayerPrefs, time 0.
		public static void Reset()
		{
			Clear();
			PlayerPrefs.values.Clear();
			Errors.Clear();
			Lines.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Input.multiTouchEnabled = true;
			quit = false;
		}

		static void Clear()
		{
			foreach (GameObject o in objects.ToList()) Destroy(o, 0);
			objects.Clear();
			destroyedNames.Clear();
			behaviours.Clear();
			started.Clear();
			coroutines.Clear();
			destroyLater.Clear();
			tapPoints.Clear();
			pendingLevel = null;
		}

		public static void Load(string scene)
		{
			Clear();
			Application.loadedLevelName = scene;
			Print("[scene] " + scene);
			if (scenes.TryGetValue(scene, out Action build)) build();
		}

		// Adds a script or engine component: the inspector's values first, then blank art in its
		// empty Sprite and AudioClip fields, then Awake.
		public static T Add<T>(GameObject go, Action<T> inspector = null) where T : Component
			=> (T)Add(go, typeof(T), c => inspector?.Invoke((T)c));

		internal static Component Add(GameObject go, Type type, Action<Component> inspector)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			inspector?.Invoke(c);
			FillArt(c);
			go.components.Add(c);
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				// Awake runs here even when the object is inactive, unlike Unity, which calls
				// Awake only once the object is active.
				Send(b, "Awake");
			}
			return c;
		}

		static void FillArt(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if ((f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip)) && f.GetValue(c) == null)
					f.SetValue(c, Blank(f.FieldType, f.Name));
				else if (f.GetValue(c) is Object[] art && (f.FieldType == typeof(Sprite[]) || f.FieldType == typeof(AudioClip[])))
					for (int i = 0; i < art.Length; i++) art[i] ??= Blank(f.FieldType.GetElementType(), f.Name + i);
			}
		}

		static Object Blank(Type type, string name)
		{
			Object art = (Object)Activator.CreateInstance(type);
			art.name = name;
			return art;
		}

		internal static Object Instantiate(Object original, Vector3? position)
		{
			if (original is Transform t) return ((GameObject)Instantiate(t.gameObject, position)).transform;
			GameObject source = (GameObject)original;
			// A copy of a scene object gets only a new name, position and scale, without its
			// components or children. Unity instead clones the whole object.
			GameObject copy = new GameObject(source.name + "(Clone)");
			if (source.prefabPath != null)
			{
				if (prefabs.TryGetValue(source.prefabPath, out Action<GameObject> build)) build(copy);
			}
			else
			{
				copy.transform.position = source.transform.position;
				copy.transform.localScale = source.transform.localScale;
			}
			if (position.HasValue) copy.transform.position = position.Value;
			return copy;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (delay > 0)
			{
				destroyLater.Add((obj, Time.time + delay));
				return;
			}
			// Removal takes effect at once, so scripts later in the same frame no longer see it.
			// Unity instead delays every Destroy until after the current Update loop.
			if (obj is Component c && !(obj is Transform))
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour b) behaviours.Remove(b);
			}
			else if (obj is GameObject go && !go.destroyed)
			{
				go.destroyed = true;
				objects.Remove(go);
				destroyedNames.Add(go.name);
				foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject, 0);
				go.transform.parent = null;
				foreach (Component gc in go.components) if (gc is MonoBehaviour b) behaviours.Remove(b);
			}
		}

		internal static MethodInfo Method(Type type, string name)
			=> type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);

		// Calls a message such as Start or OnMouseDown; one that returns IEnumerator runs as a coroutine.
		static void Send(MonoBehaviour b, string message)
		{
			MethodInfo m = Method(b.GetType(), message);
			if (m == null) return;
			try
			{
				if (m.Invoke(b, null) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException);
			}
		}

		static void Error(Exception e)
		{
			Errors.Add(e);
			Print("[error] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Error(e);
				return;
			}
			object yielded = c.routine.Current;
			c.resumeFrame = frame + 1;
			c.resumeTime = yielded is WaitForSeconds w ? Time.time + w.seconds : 0;
			c.awaited = yielded as Coroutine;
		}

		static bool Ready(Coroutine c)
			=> frame >= c.resumeFrame && Time.time + 0.0001f >= c.resumeTime && (c.awaited == null || c.awaited.done);

		// One frame of 1/60 s: input, Start, Update, coroutines, delayed destroys, then the level load.
		public static void Frame(Action input = null)
		{
			frame++;
			// deltaTime is a fixed 1/60 s scaled by timeScale, unlike Unity, where it is the
			// measured length of the last frame. At timeScale 1, Wait(1) always runs 60 frames and
			// advances Time.time by about 1 s.
			Time.deltaTime = frameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.touching = Input.buttonDown = Input.buttonUp = Input.escapeHeld = Input.escapeUp = false;
			input?.Invoke();
			List<MonoBehaviour> now = behaviours.Where(b => b.gameObject.active).ToList();
			foreach (MonoBehaviour b in now)
				if (started.Add(b) && behaviours.Contains(b)) Send(b, "Start");
			foreach (MonoBehaviour b in now)
				if (behaviours.Contains(b) && !quit) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				// A coroutine keeps stepping while its object is inactive, unlike Unity, which
				// stops a behaviour's coroutines when its object is deactivated.
				if (c.owner.gameObject.destroyed || !behaviours.Contains(c.owner)) c.done = true;
				else if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach ((Object obj, float at) in destroyLater.Where(d => Time.time >= d.at).ToList())
			{
				destroyLater.Remove((obj, at));
				Destroy(obj, 0);
			}
			if (pendingLevel != null) Load(pendingLevel);
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++) Frame();
		}

		// A finger on the named object: one frame down (a single touch that begins and the mouse
		// button, and OnMouseDown), held frames (the touch stays), then one frame up (OnMouseUp).
		public static void Tap(string name) => Hold(name, 0);

		public static void Hold(string name, float seconds)
		{
			GameObject target = GameObject.Find(name);
			if (target == null)
			{
				Print("[player] " + name + " is not in the scene");
				return;
			}
			Vector3 point = new Vector3(1000 + tapPoints.Count * 10, 500, 0);
			tapPoints[(point.x, point.y)] = target;
			Input.mousePosition = point;
			Frame(() => { Input.touching = Input.buttonDown = true; Input.touchPhase = TouchPhase.Began; SendAll(target, "OnMouseDown"); });
			for (int i = 1; i < Math.Round(seconds * 60) && !quit; i++) Frame(() => { Input.touching = true; Input.touchPhase = TouchPhase.Stationary; });
			Frame(() => { Input.buttonUp = true; SendAll(target, "OnMouseUp"); });
		}

		static void SendAll(GameObject target, string message)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Send(b, message);
		}

		// The mouse button down, moved by pixels along x over ten frames, then up.
		public static void Drag(float pixels)
		{
			Input.mousePosition = new Vector3(480, 320, 0);
			Frame(() => Input.buttonDown = true);
			for (int i = 0; i < 10; i++) Frame(() => Input.mousePosition += new Vector3(pixels / 10, 0, 0));
			Frame(() => Input.buttonUp = true);
		}

		// The back key: held on one frame (or for that many seconds), released on the next.
		public static void Back(float seconds = 0)
		{
			for (int i = 0; i < Math.Max(1, Math.Round(seconds * 60)) && !quit; i++) Frame(() => Input.escapeHeld = true);
			Frame(() => Input.escapeUp = true);
		}

		// The object of that name in the scene, or null; never a placeholder.
		public static GameObject Lookup(string name) => objects.FirstOrDefault(o => o.name == name);

		public static string Describe(string name)
		{
			GameObject go = Lookup(name);
			if (go == null) return name + (destroyedNames.Contains(name) ? ": removed" : ": untouched");
			Transform t = go.transform;
			string line = $"{name}: position {t.position} local {t.localPosition} scale {t.localScale} active {go.active}";
			if (go.Get(typeof(SpriteRenderer)) is SpriteRenderer sr) line += " sprite " + (sr.sprite?.name ?? "none");
			if (go.Get(typeof(TextMesh)) is TextMesh tm) line += " text \"" + tm.text + "\"";
			if (go.Get(typeof(Animation)) is Animation a && a.lastClip != null) line += " animation " + a.lastClip;
			return line;
		}

		public static void LoadPrefs(string path)
		{
			if (!File.Exists(path)) return;
			foreach (string row in File.ReadAllLines(path))
			{
				string[] cells = row.Split('\t');
				if (cells.Length != 3) continue;
				if (cells[1] == "int") PlayerPrefs.SetInt(cells[0], int.Parse(cells[2], CultureInfo.InvariantCulture));
				else PlayerPrefs.SetString(cells[0], cells[2]);
			}
		}

		public static void SavePrefs(string path)
			=> File.WriteAllLines(path, PlayerPrefs.values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
	}
}
