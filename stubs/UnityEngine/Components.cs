// Stand-in for the Unity engine's built-in components that the scripts use: they hold their state;
// nothing is drawn, animated or heard.
using System;

namespace UnityEngine {

	/// <summary>
	/// A box centred on the object, its size times the object's scale.
	/// </summary>
	public class BoxCollider : Behaviour {
		public Vector3 size = new Vector3 (1, 1, 1);

		public Bounds bounds {
			get {
				Vector3 scale = transform.localScale;
				return new Bounds (transform.position, new Vector3 (size.x * Math.Abs (scale.x), size.y * Math.Abs (scale.y), size.z * Math.Abs (scale.z)));
			}
		}
	}

	public class MeshRenderer : Behaviour {
	}

	public class Animator : Behaviour {
	}

	public class AudioSource : Behaviour {
		public bool mute;

		/// <summary>
		/// A source plays while it is enabled on an active object.
		/// </summary>
		public bool isPlaying => enabled && !destroyed && gameObject.activeInHierarchy;
	}

	public class AudioListener : Behaviour {
		public static bool pause;
	}

	/// <summary>
	/// An orthographic camera whose screen points are its world points.
	/// </summary>
	public class Camera : Behaviour {
		public static Camera main { get; } = new Camera ();

		public Vector3 WorldToScreenPoint (Vector3 position) => position;
		public Vector3 ScreenToWorldPoint (Vector3 position) => position;
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;

		public RequireComponent (Type requiredComponent) {
			m_Type0 = requiredComponent;
		}
	}
}
