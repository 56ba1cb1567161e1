/*
 * Drives the environment-selection screen. It shows each environment's next level number and draws
 * the chosen environment's button at scale 1, with the others at 0.8. It keeps the selection,
 * unlock flags and coin total in PlayerPrefs. A locked environment opens a purchase dialog through
 * SkyScrapers, LakeSide or a ClickOn…Lock handler, which store price and environment in fields;
 * UnLock then reads those fields, so one of those handlers must run first. GamePlay hands the
 * level picked by OpenLevels to LevelManager.Instance and loads scene 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelController : MonoBehaviour
{
	public GameObject cost2500;
	public GameObject cost3500;

	public GameObject next;

	public GameObject SkyLevelNumber;
	public GameObject LakeLevelNumber;

	public Text ResidentialLevelNumberText;
	public Text SkyLevelNumberText;
	public Text LakeLevelNumberText;

	public GameObject Loading;
	public GameObject setting;
	public GameObject GetFreeCoinsBg;

	public GameObject EnoughCoinsUnLockBg;
	public GameObject DoNotEnoughCoinsUnLockBg;

	public GameObject residentail, skyscrapers, lakeside;

	public GameObject LockSkyScrapers,LockLakeSide;

	private int levelsLenght;

	/// <summary>
	/// Coin cost of the pending purchase, set by the lock-click handlers and subtracted by UnLock.
	/// </summary>
	private int price;

	/// <summary>
	/// Target of a pending purchase: in UnLock, 2 means lakeside and any other value means
	/// skyscrapers. This numbering differs from the stored Environment key, where 1 is lakeside and
	/// 2 is skyscrapers.
	/// </summary>
	private int environment;
	public LevelManager[] levels;
	public Text coins;
	public Text UnLockText;
	public Text PriceText;

	public AudioClip OnButtonClick;
	public new AudioSource audio;

	void Start ()
	{
		// Stored counters are shown plus one, so a stored 0 reads as Level : 1.
		int res = (PlayerPrefs.GetInt ("RNT") + 1);
		int sky = (PlayerPrefs.GetInt ("SNT") + 1);
		int lake = (PlayerPrefs.GetInt ("LNT") + 1);
		ResidentialLevelNumberText.text = "Level : " + res;
		SkyLevelNumberText.text = "Level : " + sky;
		LakeLevelNumberText.text = "Level : " + lake;
		// Selected agreeable Environment
		if (PlayerPrefs.GetInt ("Environment") == 0) {

			// Stored Environment 0, which is also what a missing key reads as, highlights
			// residential; 1 highlights lakeside; any other value highlights skyscrapers.
			residentail.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
			skyscrapers.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			lakeside.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);

		} else if (PlayerPrefs.GetInt ("Environment") == 1) {

			residentail.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			lakeside.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
			skyscrapers.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);

		} else {

			lakeside.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			residentail.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			skyscrapers.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
		}


		// Unlock Don't get confuse with Lock & Unlock
		if (PlayerPrefs.GetInt ("LakeSide") == 1) {
			
			// A stored flag of 1 means bought, so the level number is revealed and the lock
			// overlay hidden; otherwise both stay as placed in the scene.
			LakeLevelNumber.SetActive (true);
			LockLakeSide.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("SkyScapers") == 1) {

			SkyLevelNumber.SetActive (true);
			LockSkyScrapers.SetActive (false);
		}


		// OpenLevels is the index into levels used by GamePlay. A value of 0, including a missing
		// key, becomes 1. A value of 20 is replaced by a random index from 9 to 18, since the
		// integer Random.Range excludes its upper bound.
		if (PlayerPrefs.GetInt ("OpenLevels") == 0) {
			PlayerPrefs.SetInt ("OpenLevels", 1);
		} else if (PlayerPrefs.GetInt ("OpenLevels") == 20) {
			PlayerPrefs.SetInt ("OpenLevels", UnityEngine.Random.Range (9, 19));
		}


		levelsLenght = levels.Length;

	}

	void Update ()
	{
		// Redrawn every frame, so a deduction made by UnLock shows at once.
		coins.text = "" + PlayerPrefs.GetInt ("YourTotalScore");

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape goes back to the scene whose build index is one below the current one.
			Application.LoadLevel (Application.loadedLevel - 1);
		}

	}

	public void Vehicle ()
	{
		Application.LoadLevel (1);
	}

	public void GamePlay ()
	{
		// OpenLevels must be a valid index into levels; the same number is also passed on as
		// LevelNumber.
		LevelManager.Instance.currentLevel = levels [PlayerPrefs.GetInt ("OpenLevels")];
		LevelManager.Instance.LevelNumber = PlayerPrefs.GetInt ("OpenLevels");
		Loading.SetActive (true);
		Application.LoadLevel (3);


		Loading.SetActive (true);
	}

	public void Residential ()
	{
		// Residential is never locked, so it is saved, highlighted and started directly.
		PlayerPrefs.SetInt ("Environment", 0);
		residentail.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
		skyscrapers.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
		lakeside.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
		GamePlay ();
	}

	public void SkyScrapers ()
	{
		// Until the SkyScapers flag is 1, the click only opens a purchase dialog. Because price
		// was just set to 3500, cost3500 is the label shown in either dialog.
		if (PlayerPrefs.GetInt ("SkyScapers") != 1) {
			price = 3500;
			environment = 1;
			// The total only picks which dialog opens; no coins are taken until UnLock.
			if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
				EnoughCoinsUnLockBg.SetActive (true);
				if (price == 2500) {
					cost2500.SetActive (true);
				} else {
					cost3500.SetActive (true);
				}

			} else {
				DoNotEnoughCoinsUnLockBg.SetActive (true);
				if (price == 2500) {
					cost2500.SetActive (true);
				} else {
					cost3500.SetActive (true);
				}
			}
		} else {
			// Already owned: stores Environment 2, the value Start maps to skyscrapers, and starts
			// play.
			PlayerPrefs.SetInt ("Environment", 2);
			residentail.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			skyscrapers.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
			lakeside.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			GamePlay ();
		}
	}

	public void LakeSide ()
	{
		// Same flow as SkyScrapers, but at 2500 coins with the environment field set to 2, so
		// cost2500 is the label shown.
		if (PlayerPrefs.GetInt ("LakeSide") != 1) {
			price = 2500;
			environment = 2;
			if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
				EnoughCoinsUnLockBg.SetActive (true);
				if (price == 2500) {
					cost2500.SetActive (true);
				} else {
					cost3500.SetActive (true);
				}

			} else {
				DoNotEnoughCoinsUnLockBg.SetActive (true);
				if (price == 2500) {
					cost2500.SetActive (true);
				} else {
					cost3500.SetActive (true);
				}
			}
		} else {
			// Environment 1 is the stored value Start maps to lakeside.
			PlayerPrefs.SetInt ("Environment", 1);
			residentail.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			skyscrapers.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			lakeside.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
			GamePlay ();
		}
	}

	public void Setting ()
	{
		audio.PlayOneShot (OnButtonClick);
		setting.SetActive (true);
	}

	public void Steering ()
	{
		audio.PlayOneShot (OnButtonClick);
		PlayerPrefs.SetString ("setting", "Steering");
		// Steering stores 2, Accelerometer 1 and LeftRight 0 under the setting key, then hides the
		// object tagged Setting.
		PlayerPrefs.SetInt ("setting", 2);
		GameObject.FindWithTag ("Setting").SetActive (false);
	}

	public void Accelerometer ()
	{
		audio.PlayOneShot (OnButtonClick);
		PlayerPrefs.SetInt ("setting", 1);
		GameObject.FindWithTag ("Setting").SetActive (false);
	}

	public void LeftRight ()
	{
		audio.PlayOneShot (OnButtonClick);
		PlayerPrefs.SetInt ("setting", 0);
		GameObject.FindWithTag ("Setting").SetActive (false);
	}

	public void GetCoins ()
	{
		audio.PlayOneShot (OnButtonClick);
		GetFreeCoinsBg.SetActive (true);
	}

	public void GetFreeCoin ()
	{
		audio.PlayOneShot (OnButtonClick);
		GetFreeCoinsBg.SetActive (false);
	}

	public void UnLock ()
	{
		// Example: with 3000 coins and a pending lakeside purchase, price is 2500 and 500 coins
		// are left after the deduction.
		if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
			Debug.Log ("you have enough Coins to buy this");
			PlayerPrefs.SetInt ("YourTotalScore", PlayerPrefs.GetInt ("YourTotalScore") - price);
			// Environment is Lakeside
			if (environment == 2) {
				// Marks lakeside as owned and selected, then updates the buttons the same way
				// Start would on the next visit.
				PlayerPrefs.SetInt ("LakeSide", 1);
				PlayerPrefs.SetInt ("Environment", 1);
				LockLakeSide.SetActive (false);

				residentail.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
				skyscrapers.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
				lakeside.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
				LakeLevelNumber.SetActive (true);
			} else {
				// Any environment value other than 2 is treated as skyscrapers.
				PlayerPrefs.SetInt ("SkyScapers", 1);
				PlayerPrefs.SetInt ("Environment", 2);
				LockSkyScrapers.SetActive (false);
				residentail.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
				skyscrapers.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
				lakeside.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
				SkyLevelNumber.SetActive (true);
			}
			// The field value is also kept under the lower-case environment key, using the field's
			// own numbering.
			PlayerPrefs.SetInt ("environment", environment);
			EnoughCoinsUnLockBg.SetActive (false);
			cost2500.SetActive (false);
			cost3500.SetActive (false);
		} else {
			Debug.Log ("you have not enough Coins");
			// On failure every purchase dialog and price label is closed without spending.
			DoNotEnoughCoinsUnLockBg.SetActive (false);
			EnoughCoinsUnLockBg.SetActive (false);
			cost2500.SetActive (false);
			cost3500.SetActive (false);
		}
	}

	public void Cross ()
	{
		// Closes every popup and price label without changing any stored value.
		audio.PlayOneShot (OnButtonClick);
		GetFreeCoinsBg.SetActive (false);
		EnoughCoinsUnLockBg.SetActive (false);
		DoNotEnoughCoinsUnLockBg.SetActive (false);
		cost2500.SetActive (false);
		cost3500.SetActive (false);
	}

	public void ClickOnLakeSideLock ()
	{
		audio.PlayOneShot (OnButtonClick);
		// Opens the same purchase dialog as LakeSide but skips the owned-flag check.
		price = 2500;
		environment = 2;
		if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
			EnoughCoinsUnLockBg.SetActive (true);
			if (price == 2500) {
				cost2500.SetActive (true);
			} else {
				cost3500.SetActive (true);
			}

		} else {
			DoNotEnoughCoinsUnLockBg.SetActive (true);
			if (price == 2500) {
				cost2500.SetActive (true);
			} else {
				cost3500.SetActive (true);
			}
		}
	}

	public void ClickOnSkyScrapersLock ()
	{
		audio.PlayOneShot (OnButtonClick);
		// Opens the same purchase dialog as SkyScrapers but skips the owned-flag check.
		price = 3500;
		environment = 1;
		if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
			EnoughCoinsUnLockBg.SetActive (true);
			if (price == 2500) {
				cost2500.SetActive (true);
			} else {
				cost3500.SetActive (true);
			}

		} else {
			DoNotEnoughCoinsUnLockBg.SetActive (true);
			if (price == 2500) {
				cost2500.SetActive (true);
			} else {
				cost3500.SetActive (true);
			}
		}
	}
}
