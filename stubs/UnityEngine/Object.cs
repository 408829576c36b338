// Stand-in for Unity's UnityEngine.dll (Unity is not on these machines): the scene objects,
// components, transforms and coroutines, with only the members this project's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }
		public override string ToString() => name;

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static Object Instantiate(Object original) => Engine.Instantiate(original, null);
		/// <summary>
		/// The rotation argument is ignored, unlike Unity, which gives the copy that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal string prefabPath;
		internal bool destroyed;
		public bool active = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}

		// The named object of the scene; a blank placeholder for one the unwritten scene file would
		// hold; null once that name was destroyed in this scene.
		public static GameObject Find(string name)
		{
			GameObject found = Engine.Lookup(name);
			if (found != null || Engine.destroyedNames.Contains(name)) return found;
			// A missing name gives a new placeholder object instead of null, and Lookup also finds
			// inactive objects. Unity's Find returns null for missing or inactive objects.
			return new GameObject(name);
		}

		internal Component Get(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public Component GetComponent(Type type)
		{
			Component c = Get(type);
			// A missing engine component is added on demand, unlike Unity, which returns null.
			if (c == null && Engine.engineTypes.Contains(type)) c = Engine.Add(this, type, null);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	// Position only: world = parent's world + local, no rotation or scale.
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Vector3 forward { get; set; } = new Vector3(0, 0, 1);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal int resumeFrame;
		internal float resumeTime;
		internal Coroutine awaited;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Resources
	{
		// A prefab that is not in the scene; Instantiate runs the builder registered for its path.
		public static Object Load(string path) => new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) { prefabPath = path };
	}
}
