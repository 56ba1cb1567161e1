// Plays the engine's part for this project, since Unity is not here: builds the scenes the scripts
// load, fills their public fields as a scene file would, runs frames and takes typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	public const float Step = 0.02f;
	static readonly string[] hidden = { "EnoughCoinsUnLockBg", "DoNotEnoughCoinsUnLockBg", "GetFreeCoinsBg", "setting", "Loading", "cost2500", "cost3500", "cost3000", "cost5000", "SkyLevelNumber", "LakeLevelNumber" };
	static readonly string[] cargo = { "straws", "farmCarts", "strawBaleSquare", "gate" };
	static readonly string[] items = { "tractor1", "tractor2", "tractor3", "residentail", "skyscrapers", "lakeside" };
	static readonly string[] tractors = { "Tractor_MD_Green1", "Tractor_MD_Blue2", "Tractor_MD_Red3" };
	static GameObject ads;

	/// <summary>
	/// The current scene's objects by name: one for each script field, the scripts' own objects,
	/// and each tractor's Player collider under the tractor's name.
	/// </summary>
	public Dictionary<string, object> scene;
	/// <summary>
	/// The current menu's script, whose buttons click calls.
	/// </summary>
	public MonoBehaviour menu;
	int placed;

	public Host (int first = 1)
	{
		if (ads == null) {
			ads = new GameObject ("GoogleMobileAdsDemoScript");
			ads.AddComponent <GoogleMobileAdsDemoScript> ();
			UnityEngine.Object.DontDestroyOnLoad (ads);
		}
		Application.levelToLoad = first;
		Frame ();
	}

	public static void Main ()
	{
		Host host = new Host ();
		host.Print ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			host.Run (line);
			host.Print ();
		}
	}

	/// <summary>
	/// One frame; a scene that a script asked for then replaces the current one, and its Start runs.
	/// </summary>
	public void Frame ()
	{
		PlayerLoop.Frame (Step);
		if (Application.levelToLoad == null)
			return;
		Load (Application.levelToLoad.Value);
		Application.levelToLoad = null;
		Frame ();
	}

	void Load (int number)
	{
		PlayerLoop.Unload ();
		Application.loadedLevel = number;
		scene = new Dictionary<string, object> ();
		menu = null;
		if (number == 1) {
			menu = Make <VehicleSelection> ("VehicleSelection");
		} else if (number == 2) {
			menu = Make <LevelController> ("LevelController");
			((GameObject)scene ["setting"]).tag = "Setting";
		} else if (number == 3) {
			for (int i = 0; i < 8; i++)
				Make <LoadScript> ("House" + i + "Load").tag = "House" + i + "Load";
			Fill (((GameObject)scene ["CustomControllerObject"]).AddComponent <CustomController> ());
			((GameObject)scene ["Arrow"]).AddComponent <ScaleUpDown> ();
			foreach (string tractor in tractors) {
				Collider player = (Collider)New ("Player", typeof (Collider));
				player.tag = "Player";
				player.transform.parent = ((GameObject)New (tractor, typeof (GameObject))).transform;
				scene [tractor] = player;
			}
		} else {
			Console.WriteLine ("scene " + number + " (the title screen) is not in these files");
		}
	}

	T Make <T> (string name) where T : MonoBehaviour, new ()
	{
		T script = ((GameObject)Made (name, typeof (GameObject))).AddComponent <T> ();
		Fill (script);
		return script;
	}

	void Fill (MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (!field.FieldType.IsValueType)
				field.SetValue (script, Made (field.Name, field.FieldType));
		}
	}

	/// <summary>
	/// The scene's object for a field: made once, at its own position, and shared by every script
	/// with a field of that name.
	/// </summary>
	object Made (string name, Type type)
	{
		object value;
		if (scene.TryGetValue (name, out value))
			return value;
		if (type == typeof (AudioClip)) {
			value = new AudioClip { name = name };
		} else if (type.IsArray) {
			Array array = Array.CreateInstance (type.GetElementType (), type == typeof (LevelManager[]) ? 21 : 3);
			for (int i = 0; i < array.Length; i++)
				array.SetValue (New (name + i, type.GetElementType ()), i);
			value = array;
		} else {
			value = New (name, type);
		}
		scene [name] = value;
		return value;
	}

	object New (string name, Type type)
	{
		GameObject gameObject = new GameObject (name);
		gameObject.transform.position = new Vector3 (10 * placed++, 0, 0);
		if (items.Contains (name))
			gameObject.AddComponent <RectTransform> ();
		if (hidden.Contains (name) || cargo.Contains (name.TrimEnd ('1', '2')))
			gameObject.SetActive (false);
		if (type == typeof (GameObject))
			return gameObject;
		return typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (type).Invoke (gameObject, null);
	}

	/// <summary>
	/// Runs one command, then one frame (wait: frames for that many seconds). A command that the
	/// scene cannot take is reported.
	/// </summary>
	public void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words [0] : "";
		string argument = words.Length > 1 ? words [1] : "";
		object point = null, player = null;
		KeyCode key;
		float seconds;
		MethodInfo method = menu?.GetType ().GetMethod (argument, Type.EmptyTypes);
		try {
			if (command == "click" && method != null && method.DeclaringType == menu.GetType ())
				method.Invoke (menu, null);
			else if (command == "key" && Enum.TryParse (argument, out key))
				Input.Press (key);
			else if (command == "enter" && words.Length > 2 && scene.TryGetValue (argument, out point) && point is GameObject && scene.TryGetValue (words [2], out player) && player is Collider)
				PlayerLoop.Trigger ((GameObject)point, (Collider)player);
			else if (command == "wait" && float.TryParse (argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				for (int i = 1; i < Math.Round (seconds / Step); i++)
					Frame ();
			else if (command == "buy" && InterstitialAd.onScreen != null)
				InterstitialAd.onScreen.Buy (argument);
			else
				Console.WriteLine ("scene " + Application.loadedLevel + " cannot take: " + line);
		} catch (Exception e) {
			Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
		}
		Frame ();
	}

	/// <summary>
	/// What a player would see: the objects shown, the texts, the menu items' scales, the Arrow and
	/// the purchase message.
	/// </summary>
	public void Print ()
	{
		List<GameObject> objects = scene.Values.OfType<GameObject> ().ToList ();
		Console.WriteLine ("scene " + Application.loadedLevel);
		Console.WriteLine ("shown: " + string.Join (" ", objects.Where (o => o.activeSelf).Select (o => o.name)));
		foreach (Text text in scene.Values.OfType<Text> ())
			Console.WriteLine (text.name + ": " + text.text);
		foreach (GameObject item in objects.Where (o => o.transform is RectTransform))
			Console.WriteLine ("scale " + item.name + ": " + item.transform.localScale);
		object arrow;
		if (scene.TryGetValue ("Arrow", out arrow)) {
			Transform at = ((GameObject)arrow).transform;
			GameObject on = PlayerLoop.objects.Find (o => o != (GameObject)arrow && o.transform.position.Equals (at.position));
			Console.WriteLine ("Arrow: at " + on?.name + " " + at.position + ", scale " + at.localScale);
		}
		if (Application.loadedLevel == 3)
			Console.WriteLine ("LevelManager: LevelNumber " + LevelManager.Instance.LevelNumber + ", currentLevel " + LevelManager.Instance.currentLevel?.name);
		if (GoogleMobileAdsDemoScript.OutputMessage != null)
			Console.WriteLine ("OutputMessage: " + GoogleMobileAdsDemoScript.OutputMessage);
	}
}
