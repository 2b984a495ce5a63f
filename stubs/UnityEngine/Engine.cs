// Stand-in for the Unity engine's player loop and input devices: the host (the example, a test)
// runs the frames, presses, drags and releases the mouse on objects and presses keys. Time is the
// sum of the frames run.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		internal class Invocation {
			public MonoBehaviour behaviour;
			public string method;
			public double due;
		}

		const double Epsilon = 1e-6;
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static GameObject pressed;

		/// <summary>
		/// The length of a frame in seconds.
		/// </summary>
		public static float frameLength = 1f / 60f;
		public static double time { get; private set; }

		/// <summary>
		/// One frame: Start before a behaviour's first Update, the held mouse's OnMouseDrag, Update,
		/// the Invokes due, the coroutines due, then the tweens.
		/// </summary>
		public static void Frame () {
			time += frameLength;
			Input.NextFrame ();
			foreach (MonoBehaviour behaviour in Behaviours ().Where (b => !b.started)) {
				if (Running (behaviour)) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
			}
			pressed?.Send ("OnMouseDrag");
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (Running (behaviour))
					behaviour.Call ("Update");
			foreach (Invocation invocation in invokes.Where (i => i.due <= time + Epsilon).ToList ()) {
				invokes.Remove (invocation);
				if (!invocation.behaviour.destroyed)
					invocation.behaviour.Call (invocation.method);
			}
			foreach (Coroutine coroutine in coroutines.Where (c => c.due <= time + Epsilon).ToList ()) {
				coroutines.Remove (coroutine);
				Resume (coroutine);
			}
			iTween.Advance (frameLength);
		}

		/// <summary>
		/// Runs frames until that many seconds have passed.
		/// </summary>
		public static void RunFor (float seconds) {
			double end = time + seconds;
			while (time + Epsilon < end)
				Frame ();
		}

		/// <summary>
		/// Puts the mouse on the object and presses it: OnMouseDown, while the object is active and
		/// its collider enabled.
		/// </summary>
		public static void Press (GameObject target) {
			Input.mousePosition = target.transform.position;
			BoxCollider collider = target.GetComponent<BoxCollider> ();
			if (target.activeInHierarchy && collider != null && collider.enabled) {
				pressed = target;
				target.Send ("OnMouseDown");
			}
		}

		/// <summary>
		/// Moves the mouse in a straight line to the point, a frame for each step.
		/// </summary>
		public static void Drag (Vector3 to, int frames) {
			Vector3 from = Input.mousePosition;
			for (int i = 1; i <= frames; i++) {
				float part = (float)i / frames;
				Input.mousePosition = new Vector3 (from.x + (to.x - from.x) * part, from.y + (to.y - from.y) * part, 0);
				Frame ();
			}
		}

		/// <summary>
		/// Lets the mouse go: OnMouseUp on the object pressed.
		/// </summary>
		public static void Release () {
			pressed?.Send ("OnMouseUp");
			pressed = null;
		}

		/// <summary>
		/// The key reads as pressed during the next frame.
		/// </summary>
		public static void PressKey (KeyCode key) {
			Input.pending.Add (key);
		}

		/// <summary>
		/// An empty world at time 0: every object, Invoke, coroutine and tween gone; no scene loaded,
		/// no address opened, no quit, no pause.
		/// </summary>
		public static void Reset () {
			Application.loadedLevel = 0;
			Application.loadedLevelName = null;
			Application.openedURLs.Clear ();
			Application.quitRequested = AudioListener.pause = false;
			foreach (GameObject go in GameObject.all.ToList ())
				go.DestroyTree ();
			invokes.Clear ();
			coroutines.Clear ();
			iTween.tweens.Clear ();
			Input.pending.Clear ();
			Input.NextFrame ();
			pressed = null;
			time = 0;
		}

		internal static void Resume (Coroutine coroutine) {
			if (coroutine.behaviour.destroyed || !coroutine.routine.MoveNext ())
				return;
			coroutine.due = time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			coroutines.Add (coroutine);
		}

		static List<MonoBehaviour> Behaviours () => GameObject.all.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();

		static bool Running (MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
	}

	public sealed class Coroutine {
		internal MonoBehaviour behaviour;
		internal IEnumerator routine;
		internal double due;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
