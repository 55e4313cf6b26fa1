// Stand-in for the Unity engine (UnityEngine, its UI and SceneManagement): only what the game's
// scripts and the example call. Nothing is drawn, played or simulated: objects keep their state,
// and Engine runs the frames, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Makes a scene's objects by build index, as the scene file would; the example hands it in.
		public static Action<int> BuildScene;
		public static List<GameObject> objects = new List<GameObject> ();
		public static int scene = -1;
		public static KeyCode key;
		public static bool quit;
		internal static AsyncOperation loading;
		static double time;
		static int pending = -1;
		static List<Routine> routines = new List<Routine> ();

		class Routine { public IEnumerator e; public double until; }

		public static void Print (object message) { Console.WriteLine (message); }

		// The old scene's objects and coroutines go; the new scene's behaviours start.
		public static void Open (int index)
		{
			objects.Clear ();
			routines.Clear ();
			loading = null;
			pending = -1;
			scene = index;
			Print ("scene " + index);
			BuildScene (index);
			Behaviours (false);
		}

		internal static void Load (int index) { pending = index; }

		internal static void Run (IEnumerator e)
		{
			Routine r = new Routine { e = e };
			if (Step (r))
				routines.Add (r);
		}

		static bool Step (Routine r)
		{
			if (!r.e.MoveNext ())
				return false;
			if (r.e.Current is WaitForSeconds)
				r.until = time + ((WaitForSeconds)r.e.Current).seconds - 1e-6;
			return true;
		}

		// One frame of 1/60 s: Start once and Update for each behaviour on a shown object, then the
		// coroutines whose wait is over; a scene asked for opens at the end.
		public static void Frame ()
		{
			// Every frame lasts a fixed timeScale/60 seconds here, where Unity measures the real
			// time between frames.
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			if (loading != null) {
				if (loading.progress >= 0.9f) {
					loading.isDone = true;
					pending = loading.scene;
				}
				loading.progress = Math.Min (0.9f, loading.progress + 0.3f);
			}
			Behaviours (true);
			foreach (Routine r in routines.ToArray ()) {
				object wait = r.e.Current;
				bool over = wait is WaitForSeconds ? time >= r.until : !(wait is AsyncOperation) || ((AsyncOperation)wait).isDone;
				if (over && !Step (r))
					routines.Remove (r);
			}
			if (pending >= 0)
				Open (pending);
		}

		static void Behaviours (bool update)
		{
			foreach (GameObject o in objects.ToArray ())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToArray ())
					if (o.activeSelf) {
						if (!b.started) {
							b.started = true;
							Call (b, "Start");
						}
						if (update)
							Call (b, "Update");
					}
		}

		/// <summary>
		/// Behaviours have no enabled flag here, so Start and Update run whenever the object is
		/// shown; Unity also skips disabled behaviours.
		/// </summary>
		static void Call (MonoBehaviour b, string name)
		{
			MethodInfo m = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (b, null);
		}
	}

	public class GameObject
	{
		public string name;
		/// <summary>
		/// Any tag string is accepted here, where Unity throws on a tag not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform = new Transform ();
		internal List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) { this.name = name; Engine.objects.Add (this); }
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new () { T c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public static GameObject Find (string name) { return Engine.objects.Find (o => o.activeSelf && o.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.objects.Find (o => o.activeSelf && o.tag == tag); }
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine (IEnumerator routine) { Engine.Run (routine); }
		public static void print (object message) { Engine.Print (message); }
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public enum RuntimePlatform { Android }
	public enum KeyCode { None, Escape }

	public static class Application
	{
		/// <summary>
		/// Fixed values here: never the editor, always Android.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate;
		public static void LoadLevel (int index) { Engine.Load (index); }
		public static AsyncOperation LoadLevelAsync (int index) { return Engine.loading = new AsyncOperation { scene = index }; }
		public static void Quit () { Engine.Print ("Quit"); Engine.quit = true; }
		public static void OpenURL (string url) { Engine.Print ("OpenURL " + url); }
	}

	// Its progress climbs from 0 to 0.9 over three frames, and its scene opens a frame later.
	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal int scene;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class AudioListener { public static bool pause; }

	public static class Input { public static bool GetKey (KeyCode key) { return key == Engine.key; } }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this process, where Unity writes PlayerPrefs to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) { int v; return ints.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public class WWW { public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode (s); } }

	public class AudioSource : Component
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop, as no clip ever ends here; in Unity it turns false when
		/// a clip finishes.
		/// </summary>
		public void Play () { isPlaying = true; Engine.Print ("sound " + gameObject.name); }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Component
	{
		public Dictionary<string, bool> parameters = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public void SetTrigger (string name) { parameters[name] = true; }
	}

	public class CharacterController : Component { public void Move (Vector3 motion) { transform.position += motion; } }
	public class Texture { public string name; }
	public class Material { public Texture mainTexture; }
	public class MeshRenderer : Component { public Material material = new Material (); }
	/// <summary>
	/// Stop has an empty body here, where Unity stops the system emitting.
	/// </summary>
	public class ParticleSystem : Component { public void Stop () {} }

	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) {} }
	public class SerializeField : Attribute {}
	public class HideInInspector : Attribute {}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { public static void LoadScene (int index) { Engine.Load (index); } }
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			Action calls = delegate {};
			public void AddListener (Action call) { calls += call; }
			public void Invoke () { calls (); }
		}
	}

	public class Slider : Component { public float value; }
	public class Text : Component { public string text; }

	public class Image : Component
	{
		float fill;
		public float fillAmount { get { return fill; } set { fill = Math.Max (0, Math.Min (1, value)); } }
	}
}
