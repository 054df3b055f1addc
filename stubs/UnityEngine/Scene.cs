// Stand-in for the Unity engine (UnityEngine), which can't run here: a plain scene of GameObjects
// and components, and the host's frame loop (Engine), which calls the scripts as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects)
			{
				T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// Only null gives false here; Unity also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable runs here; Unity calls them as a component is added to an
			// active object.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>
		/// A message that no component takes is dropped silently here, while Unity's default option
		/// logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(methodName, Engine.Flags) : null;
				if (m != null) m.Invoke(c, new[] { value });
			}
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/', 2);
			foreach (GameObject go in Engine.objects)
			{
				if (go.name != path[0] || !go.activeInHierarchy || (path.Length > 1 && go.transform.parent != null)) continue;
				GameObject found = path.Length == 1 ? go : go.transform.Find(path[1])?.gameObject;
				if (found != null && found.activeInHierarchy) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = GetType().GetMethod(methodName, Engine.Flags);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			Engine.Run(this, methodName, (IEnumerator)m.Invoke(this, args));
		}

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, null, routine); }

		public void StopCoroutine(string methodName)
		{
			foreach (Engine.Routine r in Engine.routines)
				if (r.owner == this && r.name == methodName) r.stopped = true;
			Engine.routines.RemoveAll(r => r.stopped);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.children.Find(c => c.name == part)) == null) return null;
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	// The host's part: Unity loads a scene and runs frames; here a program or a test calls Frame.
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		static int frameCount;

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public int frame;
			public double until;
			public bool stopped;
		}

		public static void NewScene()
		{
			objects.Clear();
			routines.Clear();
		}

		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds;
			Time.now += seconds;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs once per Frame whatever its length; Unity runs it once per fixed
			// step, so a one-second frame there gives many calls.
			foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.stopped && frameCount > r.frame && Time.now + 0.00001 >= r.until) Step(r);
			foreach (MonoBehaviour b in Behaviours()) Call(b, "LateUpdate");
		}

		// A snapshot of the scene's behaviours; each is checked again when its turn comes, since an
		// earlier callback may switch it off.
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) found.Add(b);
			return found;
		}

		static bool Live(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, Flags, Type.EmptyTypes);
			if (m == null || !Live(b)) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, name = name, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more = false;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Console.WriteLine(e); }
			if (!more || r.stopped) { routines.Remove(r); return; }
			r.frame = frameCount;
			// Only WaitForSeconds waits; any other yielded value, WaitForEndOfFrame included,
			// resumes on the next frame after Update, while Unity resumes WaitForEndOfFrame at the
			// end of the same frame.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0.0 : Time.now + wait.seconds;
		}
	}
}
