// A stand-in for the Unity engine, not Unity: the values, components, physics queries, saved settings and
// scene loading that the game's scripts and its host code call. No physics steps, rendering, input or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Any index but 0 or 1 gives z here; Unity throws for one outside 0 to 2.
		/// </summary>
		public float this [int index] { get { return index == 0 ? x : index == 1 ? y : z; } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		// The nearest hit on an active BoxCollider: a box centred on its transform, localScale in size
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit ();
			foreach (GameObject g in GameObject.scene) {
				BoxCollider box = g.GetComponent<BoxCollider> ();
				if (box == null || !g.activeInHierarchy || (layerMask & 1 << g.layer) == 0) {
					continue;
				}
				Vector3 centre = g.transform.position, size = g.transform.localScale;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float low = centre [i] - size [i] / 2, high = low + size [i];
					if (direction [i] == 0) {
						far = origin [i] < low || origin [i] > high ? -1 : far;
					} else {
						float t1 = (low - origin [i]) / direction [i], t2 = (high - origin [i]) / direction [i];
						near = Math.Max (near, Math.Min (t1, t2));
						far = Math.Min (far, Math.Max (t1, t2));
					}
				}
				// A ray that starts inside a box does not hit it
				if (near > 0 && near <= far) {
					maxDistance = near;
					hitInfo = new RaycastHit { collider = box, point = origin + direction * near };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only for this process, where Unity writes them to disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static void SetFloat (string key, float value) { prefs [key] = value; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static float GetFloat (string key) { object v; return prefs.TryGetValue (key, out v) && v is float ? (float)v : 0; }
		public static int GetInt (string key) { object v; return prefs.TryGetValue (key, out v) && v is int ? (int)v : 0; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static int Max (int a, int b) { return Math.Max (a, b); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
	}

	public class Animation : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Sprite : Object
	{
	}
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite overrideSprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Empties the scene and restarts the level's clock; PlayerPrefs stay
		public static void LoadScene (string sceneName)
		{
			// Loads at once here; Unity completes the load in the next frame.
			GameObject.scene.Clear ();
			MonoBehaviour.Clear ();
			Application.loadedLevelName = sceneName;
			Time.LevelLoaded ();
		}
	}
}
