// Stand-in for the Unity engine types that src/PlayerController.cs and the example call; it is not
// the engine. It keeps only the engine rules the script rests on: objects that are active or not,
// their components, messages sent by name, and coroutines run in scaled time by Engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// The object leaves the scene.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.Scene.Remove (obj as GameObject);
		}
	}

	public class GameObject : Object {
		public string tag;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Scene.Add (this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Calls the method of that name, private too, on each MonoBehaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				var method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke (behaviour, method.GetParameters ().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Quaternion rotation;
		readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		/// <summary>
		/// A direct child by name, or null.
		/// </summary>
		public Transform Find (string name) {
			return children.FirstOrDefault (child => child.gameObject.name == name);
		}

		public Transform FindChild (string name) {
			return Find (name);
		}

		public IEnumerator GetEnumerator () {
			return children.GetEnumerator ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// A coroutine started by a string can be stopped by that string; one started from an
	/// IEnumerator cannot.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (string methodName) {
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Engine.Start (this, methodName, (IEnumerator)method.Invoke (this, null));
		}

		public void StartCoroutine (IEnumerator routine) {
			Engine.Start (this, null, routine);
		}

		public void StopCoroutine (string methodName) {
			Engine.Stop (this, methodName);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class AudioSource : Behaviour {
	}

	public class AudioClip : Object {
	}

	public enum RigidbodyConstraints {
		None,
		FreezeAll
	}

	public class Rigidbody : Component {
		public RigidbodyConstraints constraints;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	/// <summary>
	/// Waits in scaled time, Time.timeScale.
	/// </summary>
	public class WaitForSeconds {
		internal readonly decimal seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = (decimal)seconds;
		}
	}

	public static class Time {
		public static float timeScale = 1f;
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public static class Mathf {
		public static float Floor (float f) {
			return (float)System.Math.Floor (f);
		}
	}

	/// <summary>
	/// Saved integers, kept in memory; an unset key reads 0.
	/// </summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			values.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	// The script names this namespace in a using and calls nothing in it.
	public static class SceneManager {
	}
}
