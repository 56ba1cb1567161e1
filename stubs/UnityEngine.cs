// Stand-in for the Unity engine's UnityEngine and UnityEngine.UI, written for this project: Unity
// is not on these machines. It holds the members that src/ calls and what the host in example/
// needs to play the engine's part (PlayerLoop, Input.Press, Application.levelToLoad).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// The object's GameObject outlives the scene loads that drop the rest.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent <Transform> ();
			PlayerLoop.objects.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent <T> () where T : Component
		{
			foreach (Component component in components) {
				if (component is T)
					return (T)component;
			}
			return null;
		}

		/// <summary>
		/// A Transform, such as a RectTransform, takes the place of the one the object had.
		/// </summary>
		public T AddComponent <T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			if (component is Transform) {
				components.Remove (transform);
				transform = component as Transform;
			}
			components.Add (component);
			return component;
		}

		/// <summary>
		/// Finds active objects only.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			return PlayerLoop.objects.Find (o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent <T> () where T : Component
		{
			return gameObject.GetComponent <T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;
	}

	public class RectTransform : Transform
	{
	}

	public class Collider : Component
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// A device: it plays nothing here.
	/// </summary>
	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");
		}
	}

	/// <summary>
	/// One value per key, kept in a plain text file in the working directory: read at first use,
	/// written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object> ();
					if (File.Exists (path)) {
						foreach (string line in File.ReadAllLines (path)) {
							string[] parts = line.Split ('\t');
							values [parts [0]] = parts [1] == "int" ? int.Parse (parts [2]) : parts [2];
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key)
		{
			object value;
			return Values.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
			Save ();
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}

		static void Save ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add (pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + pair.Value);
			File.WriteAllLines (path, lines);
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		static KeyCode? pressed;

		public static bool GetKeyDown (KeyCode key)
		{
			return pressed == key;
		}

		/// <summary>
		/// The host presses a key; it is down during the next frame only.
		/// </summary>
		public static void Press (KeyCode key)
		{
			pressed = key;
		}

		internal static void Release ()
		{
			pressed = null;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>
		/// The scene asked for, which the host builds after the current frame.
		/// </summary>
		public static int? levelToLoad;

		public static void LoadLevel (int index)
		{
			levelToLoad = index;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// The frame loop the host runs: Start once before an object's first Update, Update each frame
	/// for active objects, and OnTriggerEnter for a trigger's scripts, called by name as Unity does.
	/// </summary>
	public static class PlayerLoop
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject gameObject in objects.ToArray ()) {
				if (gameObject.activeSelf)
					behaviours.AddRange (gameObject.components.FindAll (c => c is MonoBehaviour).ConvertAll (c => (MonoBehaviour)c));
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.gameObject.activeSelf)
					Call (behaviour, "Update");
			}
			Input.Release ();
		}

		/// <summary>
		/// The collider enters the trigger object; an inactive trigger takes nothing.
		/// </summary>
		public static void Trigger (GameObject trigger, Collider other)
		{
			if (!trigger.activeSelf)
				return;
			foreach (Component component in trigger.components.ToArray ()) {
				if (component is MonoBehaviour)
					Call (component, "OnTriggerEnter", other);
			}
		}

		/// <summary>
		/// A scene load drops the old scene's objects, except those passed to DontDestroyOnLoad.
		/// </summary>
		public static void Unload ()
		{
			objects.RemoveAll (o => !o.kept);
		}

		static void Call (Component target, string method, params object[] args)
		{
			MethodInfo info = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				info?.Invoke (target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
