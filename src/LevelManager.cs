using UnityEngine;

/// <summary>
/// Holds the level chosen in the area menu for gameplay. Instance is made on first use and kept
/// across scene loads.
/// </summary>
public class LevelManager : MonoBehaviour
{
	private static LevelManager instance;

	public LevelManager currentLevel;
	public int LevelNumber;

	public static LevelManager Instance {
		get {
			if (instance == null) {
				GameObject manager = new GameObject ("LevelManager");
				instance = manager.AddComponent <LevelManager> ();
				DontDestroyOnLoad (manager);
			}
			return instance;
		}
	}
}
