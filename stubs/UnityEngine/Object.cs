// Stand-in for the Unity engine's objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain objects that Engine.cs runs. Nothing is drawn, no physics, no
// scene files; the host builds the objects a scene would hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Removes a component (it gets no more messages; its Invokes and coroutines end) or a whole
		/// object with its children. Null does nothing.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject go)
				go.DestroyTree ();
			else if (obj is Component component && !(obj is Transform) && !component.destroyed) {
				component.destroyed = true;
				component.gameObject.components.Remove (component);
			}
		}

		/// <summary>
		/// Keeps the object (or the component's object) through Application.LoadLevel.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target is Component component ? component.gameObject : target as GameObject;
			if (go != null)
				go.kept = true;
		}
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = new Transform ();
			transform.owner = this;
			components.Add (transform);
			all.Add (this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			active = value;
			Awaken ();
		}

		/// <summary>
		/// Adds a component, and first what its [RequireComponent] names; a behaviour wakes at once
		/// when the object is active.
		/// </summary>
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (components.All (c => !required.m_Type0.IsInstanceOfType (c)))
					AddComponent (required.m_Type0);
			var component = (Component)Activator.CreateInstance (type);
			component.owner = this;
			components.Add (component);
			Awaken ();
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// The first active object of that name.
		/// </summary>
		public static GameObject Find (string name) => all.FirstOrDefault (go => go.name == name && go.activeInHierarchy);

		/// <summary>
		/// Calls the method on every behaviour of this object, as the host's button click.
		/// </summary>
		public void SendMessage (string methodName) {
			if (!Send (methodName))
				Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Calls a method by name, public or private, on every behaviour of an active object.
		/// </summary>
		internal bool Send (string methodName, params object[] args) {
			bool received = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
					received |= !behaviour.destroyed && behaviour.Call (methodName, args) != MonoBehaviour.NoMethod;
			return received;
		}

		void Awaken () {
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToList ()) {
				behaviour.awoken = true;
				behaviour.Call ("Awake");
			}
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.Awaken ();
		}

		internal void DestroyTree () {
			if (destroyed)
				return;
			destroyed = true;
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.DestroyTree ();
			foreach (Component component in components)
				component.destroyed = true;
			transform.parent = null;
			all.Remove (this);
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public T GetComponent<T> () => owner.GetComponent<T> ();
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal static readonly object NoMethod = new object ();
		internal bool awoken, started;

		/// <summary>
		/// Calls the method of this name on this behaviour after time seconds.
		/// </summary>
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add (new Engine.Invocation { behaviour = this, method = methodName, due = Engine.time + time });
		}

		/// <summary>
		/// Runs the named coroutine up to its first yield; Engine.Frame resumes it.
		/// </summary>
		public Coroutine StartCoroutine (string methodName, object value) {
			var routine = (IEnumerator)Call (methodName, value);
			var coroutine = new Coroutine { behaviour = this, routine = routine };
			Engine.Resume (coroutine);
			return coroutine;
		}

		/// <summary>
		/// Calls a public or private method by name, with the arguments it takes; NoMethod when there
		/// is none.
		/// </summary>
		internal object Call (string methodName, params object[] args) {
			for (Type type = GetType (); type != typeof (MonoBehaviour); type = type.BaseType) {
				foreach (MethodInfo method in type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int count = method.GetParameters ().Length;
					if (method.Name == methodName && (count == 0 || count == args.Length))
						return method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : args, null);
				}
			}
			return NoMethod;
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		Vector3 worldPosition;
		internal readonly List<Transform> children = new List<Transform> ();

		/// <summary>
		/// The position in the world; the children move with it.
		/// </summary>
		public Vector3 position {
			get => worldPosition;
			set {
				Vector3 move = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children)
					child.position += move;
			}
		}

		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles { get; set; }
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
	}
}
