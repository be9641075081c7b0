// Stand-in for the engine's player loop, called only by the example: it holds the scene's
// objects and the running coroutines, and passes time. No threads and no wall clock.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		class Routine {
			public MonoBehaviour Owner;
			public string Name;
			public IEnumerator Body;
			public decimal Wake;
			public long Order;
		}

		public static readonly List<GameObject> Scene = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static long order;

		/// <summary>
		/// Scaled time, in seconds since Reset.
		/// </summary>
		public static decimal Now { get; private set; }

		/// <summary>
		/// Starts afresh, as a new process would: no objects, coroutines or saved keys, time 0.
		/// </summary>
		public static void Reset () {
			Scene.Clear ();
			routines.Clear ();
			PlayerPrefs.values.Clear ();
			Now = 0;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
		}

		/// <summary>
		/// Passes real seconds: scaled time moves by seconds x Time.timeScale, the scale read
		/// afresh after each resume, and each waiting coroutine resumes when its wait is over.
		/// </summary>
		public static void Advance (decimal seconds) {
			while (true) {
				Routine next = null;
				foreach (var routine in routines) {
					if (next == null || routine.Wake < next.Wake || routine.Wake == next.Wake && routine.Order < next.Order) {
						next = routine;
					}
				}
				var scale = (decimal)Time.timeScale;
				if (next == null || next.Wake - Now > seconds * scale) {
					Now += seconds * scale;
					return;
				}
				seconds -= (next.Wake - Now) / scale;
				Now = next.Wake;
				Step (next);
			}
		}

		internal static void Start (MonoBehaviour owner, string name, IEnumerator body) {
			var routine = new Routine { Owner = owner, Name = name, Body = body };
			routines.Add (routine);
			Step (routine);
		}

		/// <summary>
		/// Stops the owner's coroutines that were started by this name, the running one too.
		/// </summary>
		internal static void Stop (MonoBehaviour owner, string name) {
			routines.RemoveAll (routine => routine.Owner == owner && routine.Name == name);
		}

		// Runs the coroutine up to its next yield; one that ends or was stopped on the way leaves.
		static void Step (Routine routine) {
			if (routine.Body.MoveNext () && routines.Contains (routine)) {
				routine.Wake = Now + ((WaitForSeconds)routine.Body.Current).seconds;
				routine.Order = order++;
			} else {
				routines.Remove (routine);
			}
		}
	}
}
