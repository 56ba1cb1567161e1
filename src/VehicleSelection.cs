/*
 * Runs the vehicle-selection screen for three tractors. The stored vehicle index 0, 1 or 2 decides
 * which button is drawn at scale 1, and tractor2 and tractor3 must be bought with coins before
 * they can be chosen. Buying takes two steps: Tractor2, Tractor3 or a ClickOn…Lock handler sets
 * price and vehicle and opens a dialog, then UnLock spends the coins and records ownership from
 * those fields. Choosing an owned tractor saves it and loads scene 2, while Escape and Back go to
 * scene 0. The control-scheme buttons store a value under setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{

	public GameObject cost5000;
	public GameObject cost3000;
	public GameObject setting;
	public GameObject GetFreeCoinsBg;

	public GameObject EnoughCoinsUnLockBg;
	public GameObject DoNotEnoughCoinsUnLockBg;
	public GameObject tractor2, tractor1, tractor3;
	public GameObject Locktractor2,Locktractor3;
	public Text coins;
	public Text UnLockText;
	public Text PriceText;
	/// <summary>
	/// Index of the tractor being bought: 1 for tractor2 and 2 for tractor3, matching the stored
	/// vehicle key.
	/// </summary>
	private int vehicle;
	/// <summary>
	/// Cost of the pending purchase; UnLock subtracts it from the total.
	/// </summary>
	private int price;

	public AudioClip OnButtonClick;
	public new AudioSource audio;

	void Start ()
	{
		// A missing vehicle key reads as 0, so tractor1 is highlighted by default; any value other
		// than 0 or 1 highlights tractor3.
		if (PlayerPrefs.GetInt ("vehicle") == 0) {
			tractor1.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tractor2.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			tractor3.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);

		} else if (PlayerPrefs.GetInt ("vehicle") == 1) {

			tractor1.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			tractor2.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tractor3.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
		} else {

			tractor1.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			tractor2.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			tractor3.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
		}

		// Only a flag of 1 counts as bought; otherwise the lock overlays stay as placed in the
		// scene.
		if (PlayerPrefs.GetInt ("tractor2") == 1) {
			Locktractor2.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("tractor3") == 1) {
			Locktractor3.SetActive (false);
		}

	}

	void Update ()
	{
		// The coin total is redrawn every frame, so a purchase shows immediately.
		coins.text = "" + PlayerPrefs.GetInt ("YourTotalScore");

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (0);
		}
	}

	public void Tractor1 ()
	{
		// tractor1 needs no purchase, so it is saved and play moves on to scene 2.
		PlayerPrefs.SetInt ("vehicle", 0);
		tractor1.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
		tractor2.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
		tractor3.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
		Application.LoadLevel (2);
	}

	public void Tractor2 ()
	{
		// Not yet owned, so a 5000-coin purchase is set up; with price at 5000, cost5000 is the
		// label shown in either dialog.
		if (PlayerPrefs.GetInt ("tractor2") != 1) {
			price = 5000;
			vehicle = 1;
			// Which dialog opens depends only on the current total; nothing is spent until UnLock.
			if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
				EnoughCoinsUnLockBg.SetActive (true);
				if (price == 5000) {
					cost5000.SetActive (true);
				} else {
					cost3000.SetActive (true);
				}

			} else {
				DoNotEnoughCoinsUnLockBg.SetActive (true);
				if (price == 5000) {
					cost5000.SetActive (true);
				} else {
					cost3000.SetActive (true);
				}
			}
		} else {
			PlayerPrefs.SetInt ("vehicle", 1);
			tractor1.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			tractor2.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tractor3.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			Application.LoadLevel (2);
		}
	}

	public void Tractor3 ()
	{
		if (PlayerPrefs.GetInt ("tractor3") != 1) {
			// tractor3 costs 3000, so cost3000 is the label shown.
			price = 3000;
			vehicle = 2;
			if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
				EnoughCoinsUnLockBg.SetActive (true);
				if (price == 5000) {
					cost5000.SetActive (true);
				} else {
					cost3000.SetActive (true);
				}

			} else {
				DoNotEnoughCoinsUnLockBg.SetActive (true);
				if (price == 5000) {
					cost5000.SetActive (true);
				} else {
					cost3000.SetActive (true);
				}
			}
		} else {
			PlayerPrefs.SetInt ("vehicle", 2);
			tractor1.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			tractor2.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
			tractor3.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
			Application.LoadLevel (2);
		}
	}

	public void Next ()
	{
		audio.PlayOneShot (OnButtonClick);
		Application.LoadLevel (2);
	}

	public void Back ()
	{
		audio.PlayOneShot (OnButtonClick);
		Application.LoadLevel (0);
	}

	public void Setting ()
	{
		audio.PlayOneShot (OnButtonClick);
		setting.SetActive (true);
	}

	public void GetCoins ()
	{
		audio.PlayOneShot (OnButtonClick);
		GetFreeCoinsBg.SetActive (true);
	}

	public void UnLock ()
	{
		audio.PlayOneShot (OnButtonClick);
		// Example: 6000 coins buying tractor2 at 5000 leaves 1000. With 4000 coins, the else
		// branch closes the dialogs and spends nothing.
		if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
			Debug.Log ("you have enough Coins to buy this");
			PlayerPrefs.SetInt ("YourTotalScore", PlayerPrefs.GetInt ("YourTotalScore") - price);
			// vehicle 2 unlocks tractor3; any other value unlocks tractor2.
			if (vehicle == 2) {
				PlayerPrefs.SetInt ("tractor3", 1);
				Locktractor3.SetActive (false);
				tractor1.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
				tractor2.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
				tractor3.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
				
			} else {
				PlayerPrefs.SetInt ("tractor2", 1);
				Locktractor2.SetActive (false);
				tractor1.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);
				tractor2.GetComponent <RectTransform> ().localScale = new Vector3 (1, 1, 1);
				tractor3.GetComponent <RectTransform> ().localScale = new Vector3 (0.8f, 0.8f, 1);

			}
			// The bought tractor also becomes the selected one, but scene 2 is not loaded.
			PlayerPrefs.SetInt ("vehicle", vehicle);
			EnoughCoinsUnLockBg.SetActive (false);
			cost5000.SetActive (false);
			cost3000.SetActive (false);
		} else {
			Debug.Log ("you have not enough Coins");
			EnoughCoinsUnLockBg.SetActive (false);
			DoNotEnoughCoinsUnLockBg.SetActive (false);
			cost5000.SetActive (false);
			cost3000.SetActive (false);
		}
	}

	public void Cross ()
	{
		audio.PlayOneShot (OnButtonClick);
		GetFreeCoinsBg.SetActive (false);
		EnoughCoinsUnLockBg.SetActive (false);
		DoNotEnoughCoinsUnLockBg.SetActive (false);
		cost5000.SetActive (false);
		cost3000.SetActive (false);
	}

	public void ClickOnPickUpLock ()
	{
		audio.PlayOneShot (OnButtonClick);
		// Sets up the tractor3 purchase with the same values as Tractor3, but skips the owned-flag
		// check.
		price = 3000;
		vehicle = 2;
		if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
			EnoughCoinsUnLockBg.SetActive (true);
			if (price == 5000) {
				cost5000.SetActive (true);
			} else {
				cost3000.SetActive (true);
			}

		} else {
			DoNotEnoughCoinsUnLockBg.SetActive (true);
			if (price == 5000) {
				cost5000.SetActive (true);
			} else {
				cost3000.SetActive (true);
			}
		}
	}

	public void ClickOntractor2Lock ()
	{
		audio.PlayOneShot (OnButtonClick);
		// Sets up the tractor2 purchase at 5000 coins, skipping the owned-flag check.
		price = 5000;
		vehicle = 1;
		if (PlayerPrefs.GetInt ("YourTotalScore") >= price) {
			EnoughCoinsUnLockBg.SetActive (true);
			if (price == 5000) {
				cost5000.SetActive (true);
			} else {
				cost3000.SetActive (true);
			}

		} else {
			DoNotEnoughCoinsUnLockBg.SetActive (true);
			if (price == 5000) {
				cost5000.SetActive (true);
			} else {
				cost3000.SetActive (true);
			}
		}
	}

	public void GetFreeCoin ()
	{
		audio.PlayOneShot (OnButtonClick);
		GetFreeCoinsBg.SetActive (false);
	}

	public void Steering ()
	{
		audio.PlayOneShot (OnButtonClick);
		// Steering stores 2, Accelerometer 1 and LeftRight 0 under setting, then closes the
		// settings panel.
		PlayerPrefs.SetInt ("setting", 2);
		setting.SetActive (false);
	}

	public void Accelerometer ()
	{
		audio.PlayOneShot (OnButtonClick);
		PlayerPrefs.SetInt ("setting", 1);
		setting.SetActive (false);
	}

	public void LeftRight ()
	{
		audio.PlayOneShot (OnButtonClick);
		PlayerPrefs.SetInt ("setting", 0);
		setting.SetActive (false);
	}


}
