// Stand-in for Unity's UnityEngine.dll (Unity is not on these machines): values, engine components
// and the static services the scripts call. Nothing is drawn or heard: the components keep their
// values, and sounds, links and quitting print a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
	}

	public sealed class Sprite : Object { }
	public sealed class AudioClip : Object { }
	public sealed class Material { public Color color = new Color { r = 1, g = 1, b = 1, a = 1 }; }

	public class Renderer : Component
	{
		public int sortingOrder;
		public Material material { get; } = new Material();
	}

	public sealed class SpriteRenderer : Renderer { public Sprite sprite; }
	public sealed class TextMesh : Component { public string text; }

	public sealed class AnimationState
	{
		public float time;
		public float speed = 1;
		public float length => 1;
	}

	// Every clip plays for its length, 1 s.
	public sealed class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string lastClip;
		float playedAt;
		public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();
		public bool Play(string clip)
		{
			lastClip = clip;
			playedAt = Time.time;
			return true;
		}
		public bool isPlaying => lastClip != null && Time.time - playedAt < this[lastClip].length;
	}

	public sealed class Animator : Component
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal string state;
		public void SetTrigger(string name) => values[name] = true;
		public void SetBool(string name, bool value) => values[name] = value;
		/// <summary>
		/// The layer and normalizedTime arguments are ignored and only the state name is kept,
		/// unlike Unity, which starts the state on that layer at that normalized time.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
	}

	public sealed class ParticleSystem : Component
	{
		public int maxParticles = 1000;
		public float duration = 1;
		internal int plays;
		public void Play() => plays++;
	}

	public sealed class AudioSource : Component
	{
		public float volume = 1;
		internal bool playing;
		public void Play() => playing = true;
		public void Stop() => playing = false;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) Engine.Print("[se] " + clip.name);
		}
	}

	public struct Ray
	{
		internal Vector3 screenPoint;
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public sealed class Camera : Component
	{
		/// <summary>
		/// The camera is found by the object name Main Camera, and a Camera component is added if
		/// there is none. Unity instead returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();
		public Ray ScreenPointToRay(Vector3 position) => new Ray { screenPoint = position };
	}

	public static class Physics
	{
		// Maps the tapped screen point back to the object the player tapped there.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			// Only screen points recorded by Engine.Hold hit, and they hit the tapped object
			// whatever the camera, unlike Unity, which casts the ray against colliders.
			if (!Engine.tapPoints.TryGetValue((ray.screenPoint.x, ray.screenPoint.y), out GameObject target) || target.destroyed) return false;
			hitInfo.transform = target.transform;
			return true;
		}
	}

	public enum TouchPhase { Began, Stationary }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static bool touching, buttonDown, buttonUp, escapeHeld, escapeUp;
		internal static TouchPhase touchPhase;
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touching ? 1 : 0;
		/// <summary>
		/// The index is ignored and the single finger is always returned, unlike Unity, which
		/// throws for an index at or past touchCount.
		/// </summary>
		public static Touch GetTouch(int index) => new Touch { position = new Vector2(mousePosition.x, mousePosition.y), phase = touchPhase };
		public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
		public static bool GetKey(KeyCode key) => key == KeyCode.Escape && escapeHeld;
		public static bool GetKeyUp(KeyCode key) => key == KeyCode.Escape && escapeUp;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		// This machine's network (none but loopback: NotReachable) unless a test sets it.
		public static NetworkReachability internetReachability { get; set; } = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
			? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static void OpenURL(string url) => Engine.Print("[url] " + url);
		public static void Quit()
		{
			if (!Engine.quit) Engine.Print("[quit]");
			Engine.quit = true;
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		public static int Range(int min, int max) => min >= max ? min : generator.Next(min, max);
	}

	public static class Mathf
	{
		public static float Ceil(float f) => MathF.Ceiling(f);
		public static float Abs(float f) => MathF.Abs(f);
		public static float SmoothStep(float from, float to, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}
}
