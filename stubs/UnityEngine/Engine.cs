// A stand-in for the Unity engine, not Unity: a plain scene of GameObjects, the clock and the frame loop
// that a host drives with Time.Step, with only what the game's scripts and its host code call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Copies a GameObject with its components and children; a component in gives the copy's own back
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : (GameObject)original;
			GameObject copy = Copy (source, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return part != null ? copy.components [source.components.IndexOf (part)] : copy;
		}

		static GameObject Copy (GameObject source, Transform parent)
		{
			GameObject copy = new GameObject (source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive (source.activeSelf);
			// Components are copied with MemberwiseClone, a shallow copy, so reference fields of a
			// copy still point at the original's objects. Unity remaps references inside the
			// copied hierarchy and calls Awake on the copy; neither happens here.
			copy.components = source.components.Select (part => {
				Component clone = (Component)part.MemberwiseClone ();
				clone.go = copy;
				return clone;
			}).ToList ();
			copy.transform.children = new List<Transform> ();
			copy.transform.Attach (parent);
			foreach (Transform child in source.transform.children) {
				Copy (child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Removal happens at once here, while Unity destroys the object at the end of the current
		/// frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			Component part = obj as Component;
			GameObject gone = obj as GameObject;
			if (part != null) {
				part.gameObject.components.Remove (part);
			} else if (gone != null) {
				gone.transform.Attach (null);
				GameObject.scene.RemoveAll (g => g.transform.root == gone.transform);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component
		{
			return go.GetComponent<T> ();
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			components.Add (new Transform { go = this });
			scene.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes here. Unity also calls OnEnable or OnDisable, and stops the
		/// object's coroutines when it is deactivated.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T part = new T { go = this };
			components.Add (part);
			return part;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)components.Find (part => part is T);
		}

		public static GameObject Find (string name)
		{
			return scene.Find (g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return scene.Where (g => g.activeInHierarchy && g.tag == tag).ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		// Calls that method, private or not, on each script of this object: the host's trigger messages
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ()) {
				script.Call (methodName, value);
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		Vector3 offset, angles;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent { get { return parentTransform; } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Parent rotation and scale are ignored: the world position is the parent's plus an
		/// offset, where Unity applies the parent's full transform.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? offset : parentTransform.position + offset; }
			set { offset = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {
			get { return new Vector3 ((angles.x % 360 + 360) % 360, (angles.y % 360 + 360) % 360, (angles.z % 360 + 360) % 360); }
			set { angles = value; }
		}

		public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } set { angles = value.eulerAngles; } }

		public Vector3 forward {
			get {
				double x = angles.x * Math.PI / 180, y = angles.y * Math.PI / 180;
				return new Vector3 ((float)(Math.Cos (x) * Math.Sin (y)), (float)-Math.Sin (x), (float)(Math.Cos (x) * Math.Cos (y)));
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetParent (Transform parent)
		{
			Vector3 world = position;
			Attach (parent);
			position = world;
		}

		internal void Attach (Transform parent)
		{
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = parent;
			if (parent != null) {
				parent.children.Add (this);
			}
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			angles = new Vector3 ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class MonoBehaviour : Component
	{
		class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float at;
		}

		static List<Pending> pending = new List<Pending> ();
		internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

		public void Invoke (string methodName, float time)
		{
			pending.Add (new Pending { owner = this, method = methodName, at = Time.time + time });
		}

		public void CancelInvoke (string methodName)
		{
			pending.RemoveAll (p => p.owner == this && p.method == methodName);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Resume (new Pending { owner = this, routine = routine });
		}

		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		static void Resume (Pending p)
		{
			if (p.routine.MoveNext ()) {
				// Only WaitForSeconds may be yielded here, since any other value fails the cast.
				// Unity also accepts null and other yield instructions.
				p.at = Time.time + ((WaitForSeconds)p.routine.Current).seconds;
				pending.Add (p);
			}
		}

		internal static void RunDue ()
		{
			foreach (Pending p in pending.ToArray ()) {
				if (p.at <= Time.time && pending.Remove (p)) {
					if (p.routine != null) {
						Resume (p);
					} else {
						p.owner.Call (p.method, null);
					}
				}
			}
		}

		internal static void Clear ()
		{
			pending.Clear ();
			started.Clear ();
		}

		internal object Call (string method, object value)
		{
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public static class Time
	{
		static float now, levelStart;

		public static float time { get { return now; } }
		public static float timeSinceLevelLoad { get { return now - levelStart; } }

		internal static void LevelLoaded ()
		{
			levelStart = now;
		}

		// The host's frame: moves the clock on, then Start (once), Update, due Invokes and coroutines, LateUpdate
		public static void Step (float seconds)
		{
			now += seconds;
			Each ("Start");
			Each ("Update");
			MonoBehaviour.RunDue ();
			Each ("LateUpdate");
		}

		static void Each (string method)
		{
			foreach (MonoBehaviour script in GameObject.scene.ToArray ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ()) {
				if (script.gameObject.activeInHierarchy && (method == "Start" ? MonoBehaviour.started.Add (script) : MonoBehaviour.started.Contains (script))) {
					IEnumerator routine = script.Call (method, null) as IEnumerator;
					if (routine != null) {
						script.StartCoroutine (routine);
					}
				}
			}
		}
	}
}
