/*
 * Tests the tractor menu (scene 1), the area menu (scene 2) and the gameplay scene (3) by building
 * each one in a Host and sending it text commands: "click X", "key Escape", "wait seconds" and
 * "enter point tractor". State is shared through PlayerPrefs, static flags and
 * Application.loadedLevel, so the constructor resets them before every test. Each test seeds
 * PlayerPrefs before it constructs the Host, because the scenes read the stored values when they
 * open. Small helpers then find objects by name in host.scene and read their active flag, scale or
 * text.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, then the rules those rest on. The example's host builds
/// the scenes, and the scripts run as it runs them: buttons, keys, frames and trigger entries.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Twelve cargo names: each of the four sets with the suffixes "", "1" and "2", from "straws",
	/// "straws1", "straws2" up to "gate2".
	/// </summary>
	static readonly string[] cargo = (from set in new[] { "straws", "farmCarts", "strawBaleSquare", "gate" } from copy in new[] { "", "1", "2" } select set + copy).ToArray ();
	/// <summary>
	/// Each test assigns this before it calls any helper; without it every lookup below would fail
	/// on a null reference.
	/// </summary>
	Host host;

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test and clears the
	/// stored preferences and statics that an earlier test may have left.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		CustomController.isTrailerActive = false;
		GoogleMobileAdsDemoScript.OutputMessage = null;
		InterstitialAd.storePaid = false;
	}

	/// <summary>
	/// The cast throws for entries that are Text components, so those are read through Text
	/// instead.
	/// </summary>
	GameObject Get (string name)
	{
		return (GameObject)host.scene [name];
	}

	bool Shown (string name)
	{
		// activeSelf is the object's own flag, not whether its parents are active too.
		return Get (name).activeSelf;
	}

	float Scale (string name)
	{
		// Menus draw the chosen item at scale 1 and the others at 0.8, so the x axis alone tells
		// which one is chosen.
		return Get (name).transform.localScale.x;
	}

	string Text (string name)
	{
		return ((Text)host.scene [name]).text;
	}

	bool PopupShown ()
	{
		// Counts as a popup any active object whose name ends in "Bg", such as a dialog
		// background, or starts with "cost", such as a price badge.
		return host.scene.Values.OfType<GameObject> ().Any (o => o.activeSelf && (o.name.EndsWith ("Bg") || o.name.StartsWith ("cost")));
	}

	string[] ShownCargo ()
	{
		// Keeps the order of cargo, so a test that expects one load compares against a one-element
		// array.
		return cargo.Where (Shown).ToArray ();
	}

	[Fact]
	public void TractorMenuOpensOnTheStoredTractorWithBoughtLocksHiddenAndTheCoins ()
	{
		// vehicle 1 is the zero-based index of tractor2, and tractor2 is marked as bought, so
		// tractor2 is drawn at full scale and its lock is hidden while tractor3 stays locked.
		PlayerPrefs.SetInt ("vehicle", 1);
		PlayerPrefs.SetInt ("tractor2", 1);
		PlayerPrefs.SetInt ("YourTotalScore", 700);
		host = new Host ();
		Assert.Equal (new[] { 0.8f, 1f, 0.8f }, new[] { Scale ("tractor1"), Scale ("tractor2"), Scale ("tractor3") });
		Assert.False (Shown ("Locktractor2"));
		Assert.True (Shown ("Locktractor3"));
		Assert.Equal ("700", Text ("coins"));
		// The coins label follows the stored score on the next frame, not only when the scene
		// opens.
		PlayerPrefs.SetInt ("YourTotalScore", 800);
		host.Frame ();
		Assert.Equal ("800", Text ("coins"));
	}

	[Theory]
	[InlineData ("Tractor1", null, 0)]
	[InlineData ("Tractor3", "tractor3", 2)]
	public void PickingAnOpenTractorStoresItHighlightsItAndLoadsTheAreaMenu (string button, string bought, int vehicle)
	{
		// Tractor1 needs no purchase; Tractor3 is marked as bought first so that the click selects
		// it instead of opening the price dialog.
		if (bought != null)
			PlayerPrefs.SetInt (bought, 1);
		PlayerPrefs.SetInt ("vehicle", 1);
		host = new Host ();
		GameObject item = Get (button.ToLower ());
		host.Run ("click " + button);
		Assert.Equal (vehicle, PlayerPrefs.GetInt ("vehicle"));
		Assert.Equal (1f, item.transform.localScale.x);
		// Level 2 is the area menu.
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void ALockedTractorOpensThePriceDialog ()
	{
		// 5000 coins meet tractor2's price, so the Enough dialog shows its 5000 badge and the
		// scene stays on level 1.
		PlayerPrefs.SetInt ("YourTotalScore", 5000);
		host = new Host ();
		host.Run ("click Tractor2");
		Assert.True (Shown ("EnoughCoinsUnLockBg"));
		Assert.True (Shown ("cost5000"));
		Assert.False (Shown ("cost3000"));
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void BuyingATractorTakesItsPriceAndSelectsIt ()
	{
		PlayerPrefs.SetInt ("YourTotalScore", 6000);
		host = new Host ();
		host.Run ("click ClickOntractor2Lock");
		host.Run ("click UnLock");
		// 6000 coins minus the 5000 price leaves 1000.
		Assert.Equal ("1000", Text ("coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("tractor2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("vehicle"));
		Assert.False (Shown ("Locktractor2"));
		Assert.Equal (1f, Scale ("tractor2"));
		Assert.False (Shown ("EnoughCoinsUnLockBg"));
		Assert.False (Shown ("cost5000"));
	}

	/// <summary>
	/// From the tractor menu, Next goes forward to the area menu while Back or Escape goes to scene
	/// 0; from the area menu, both return to scene 1.
	/// </summary>
	[Theory]
	[InlineData (1, "click Next", 2)]
	[InlineData (1, "click Back", 0)]
	[InlineData (1, "key Escape", 0)]
	[InlineData (2, "click Vehicle", 1)]
	[InlineData (2, "key Escape", 1)]
	public void MenusNavigate (int menu, string command, int scene)
	{
		host = new Host (menu);
		host.Run (command);
		Assert.Equal (scene, Application.loadedLevel);
	}

	[Theory]
	[InlineData (1, "Steering", 2)]
	[InlineData (1, "Accelerometer", 1)]
	[InlineData (1, "LeftRight", 0)]
	[InlineData (2, "Steering", 2)]
	[InlineData (2, "Accelerometer", 1)]
	[InlineData (2, "LeftRight", 0)]
	public void ControlSettingsStoreTheChoiceAndCloseThePanel (int menu, string button, int setting)
	{
		// Starting from -1 shows that the click stored its own value: Steering 2, Accelerometer 1,
		// LeftRight 0.
		PlayerPrefs.SetInt ("setting", -1);
		host = new Host (menu);
		host.Run ("click Setting");
		Assert.True (Shown ("setting"));
		host.Run ("click " + button);
		Assert.Equal (setting, PlayerPrefs.GetInt ("setting"));
		Assert.False (Shown ("setting"));
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	public void FreeCoinsPanelOpensAndCloses (int menu)
	{
		host = new Host (menu);
		host.Run ("click GetCoins");
		Assert.True (Shown ("GetFreeCoinsBg"));
		host.Run ("click GetFreeCoin");
		Assert.False (Shown ("GetFreeCoinsBg"));
	}

	[Fact]
	public void AreaMenuOpensWithLevelNumbersTheStoredAreaBoughtAreasAndTheCoins ()
	{
		// Stored counts are zero-based, so RNT 4 shows "Level : 5" and SNT 2 shows "Level : 3";
		// with no lakeside key the lakeside label shows "Level : 1".
		PlayerPrefs.SetInt ("RNT", 4);
		PlayerPrefs.SetInt ("SNT", 2);
		// Environment 1 is lakeside, so lakeside is drawn full and the others at 0.8.
		PlayerPrefs.SetInt ("Environment", 1);
		PlayerPrefs.SetInt ("SkyScapers", 1);
		PlayerPrefs.SetInt ("YourTotalScore", 250);
		host = new Host (2);
		Assert.Equal (new[] { "Level : 5", "Level : 3", "Level : 1" }, new[] { Text ("ResidentialLevelNumberText"), Text ("SkyLevelNumberText"), Text ("LakeLevelNumberText") });
		Assert.Equal (new[] { 0.8f, 0.8f, 1f }, new[] { Scale ("residentail"), Scale ("skyscrapers"), Scale ("lakeside") });
		Assert.True (Shown ("SkyLevelNumber"));
		Assert.False (Shown ("LockSkyScrapers"));
		Assert.False (Shown ("LakeLevelNumber"));
		Assert.True (Shown ("LockLakeSide"));
		// With no OpenLevels stored, opening the area menu writes 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("OpenLevels"));
		Assert.Equal ("250", Text ("coins"));
	}

	[Theory]
	[InlineData ("Residential", null, "residentail", 0)]
	[InlineData ("SkyScrapers", "SkyScapers", "skyscrapers", 2)]
	[InlineData ("LakeSide", "LakeSide", "lakeside", 1)]
	public void PlayingAnOpenAreaHandsTheLevelToGameplay (string button, string bought, string item, int environment)
	{
		if (bought != null)
			PlayerPrefs.SetInt (bought, 1);
		// Environment 5 matches no area, so the click must overwrite it; OpenLevels 7 picks
		// levels[7] and level number 7.
		PlayerPrefs.SetInt ("Environment", 5);
		PlayerPrefs.SetInt ("OpenLevels", 7);
		host = new Host (2);
		// The level array is read before the click, while the area menu is still the active menu.
		LevelManager[] levels = ((LevelController)host.menu).levels;
		GameObject area = Get (item), loading = Get ("Loading");
		host.Run ("click " + button);
		Assert.Equal (environment, PlayerPrefs.GetInt ("Environment"));
		Assert.Equal (1f, area.transform.localScale.x);
		Assert.True (loading.activeSelf);
		Assert.Equal (3, Application.loadedLevel);
		Assert.Same (levels [7], LevelManager.Instance.currentLevel);
		Assert.Equal (7, LevelManager.Instance.LevelNumber);
		// The LevelManager object must be in PlayerLoop.objects, the list the gameplay scene runs.
		Assert.Contains (LevelManager.Instance.gameObject, PlayerLoop.objects);
	}

	[Fact]
	public void ALockedAreaOpensThePriceDialog ()
	{
		// With no coins stored the score reads as zero, so the Not Enough dialog opens with the
		// 3500 badge.
		host = new Host (2);
		host.Run ("click SkyScrapers");
		Assert.True (Shown ("DoNotEnoughCoinsUnLockBg"));
		Assert.True (Shown ("cost3500"));
		Assert.False (Shown ("cost2500"));
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void BuyingAnAreaTakesItsPriceSelectsItAndOpensIt ()
	{
		PlayerPrefs.SetInt ("YourTotalScore", 3000);
		host = new Host (2);
		host.Run ("click ClickOnLakeSideLock");
		host.Run ("click UnLock");
		// 3000 coins minus the 2500 lakeside price leaves 500.
		Assert.Equal ("500", Text ("coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LakeSide"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Environment"));
		Assert.Equal (1f, Scale ("lakeside"));
		Assert.True (Shown ("LakeLevelNumber"));
		Assert.False (Shown ("LockLakeSide"));
		Assert.False (Shown ("EnoughCoinsUnLockBg"));
		Assert.False (Shown ("cost2500"));
	}

	[Fact]
	public void ATractorEnteringAPickupPointLoadsItsTrailerAndMovesTheArrowToAnUnloadPoint ()
	{
		host = new Host (3);
		// At the start the arrow shares its position with a pickup point whose name begins with
		// "House".
		Assert.StartsWith ("House", PlayerLoop.objects.Find (o => o.transform.position.Equals (Get ("Arrow").transform.position) && o.name != "Arrow").name);
		host.Run ("enter House5Load Tractor_MD_Blue2");
		Assert.Equal (new[] { "farmCarts1" }, ShownCargo ());
		Assert.True (CustomController.isTrailerActive);
		Assert.False (Shown ("House5Load"));
		// RandomPos indexes UnLoadDestinationPoints, and the arrow must now sit on that point.
		int at = Get ("CustomControllerObject").GetComponent <CustomController> ().RandomPos;
		Assert.Equal (((GameObject[])host.scene ["UnLoadDestinationPoints"]) [at].transform.position, Get ("Arrow").transform.position);
	}

	[Fact]
	public void TheArrowPulsesToOnePointOneAndBackEachSecond ()
	{
		host = new Host (3);
		Transform arrow = Get ("Arrow").transform;
		// The pulse runs 1 at 0 s, 1.05 at 0.5 s and 1.1 at 1 s, then back down to 1 at 2 s, and
		// the same value holds on every axis.
		Assert.Equal (1f, arrow.localScale.x);
		host.Run ("wait 0.5");
		Assert.Equal (1.05f, arrow.localScale.y, 0.003f);
		host.Run ("wait 0.5");
		Assert.Equal (1.1f, arrow.localScale.z, 0.003f);
		host.Run ("wait 1");
		Assert.Equal (1f, arrow.localScale.x, 0.003f);
	}

	[Fact]
	public void APaidTestPurchaseIsFinishedAndCredited ()
	{
		// With the store set to paid, buying the test SKU returns a purchase marked finished and
		// sets the credit message.
		InterstitialAd.storePaid = true;
		host = new Host ();
		Assert.True (InterstitialAd.onScreen.Buy ("android.test.purchased").finished);
		Assert.Equal ("Purchase Succeeded! Credit user here.", GoogleMobileAdsDemoScript.OutputMessage);
	}

	[Theory]
	[InlineData ("other.sku", true)]
	[InlineData ("android.test.purchased", false)]
	public void AnotherSkuOrAnUnpaidStoreCreditsNothing (string sku, bool paid)
	{
		InterstitialAd.storePaid = paid;
		host = new Host ();
		// An unknown SKU, or an unpaid store, returns no purchase and leaves the message unset.
		Assert.Null (InterstitialAd.onScreen.Buy (sku));
		Assert.Null (GoogleMobileAdsDemoScript.OutputMessage);
	}

	[Theory]
	[InlineData (1, "ClickOnPickUpLock", "tractor3", "Locktractor3")]
	[InlineData (2, "ClickOnSkyScrapersLock", "SkyScapers", "LockSkyScrapers")]
	public void BuyingWithTooFewCoinsOnlyClosesTheDialogs (int menu, string button, string flag, string lockName)
	{
		// 100 coins is below both prices, so UnLock only closes the dialogs: the coins, the flag
		// and the lock stay as they were.
		PlayerPrefs.SetInt ("YourTotalScore", 100);
		host = new Host (menu);
		host.Run ("click " + button);
		Assert.True (Shown ("DoNotEnoughCoinsUnLockBg"));
		host.Run ("click UnLock");
		Assert.Equal ("100", Text ("coins"));
		Assert.Equal (0, PlayerPrefs.GetInt (flag));
		Assert.True (Shown (lockName));
		Assert.False (PopupShown ());
	}

	[Theory]
	[InlineData (1, "Tractor2", "Tractor3", "cost5000", "cost3000")]
	[InlineData (2, "SkyScrapers", "LakeSide", "cost3500", "cost2500")]
	public void CrossClosesEveryPopup (int menu, string poor, string rich, string firstBadge, string secondBadge)
	{
		host = new Host (menu);
		// The poor click opens the Not Enough dialog with 0 coins; after the score is raised to
		// 9000 the rich click opens the Enough dialog as well, so all three backgrounds and both
		// badges are shown when Cross is clicked.
		host.Run ("click GetCoins");
		host.Run ("click " + poor);
		PlayerPrefs.SetInt ("YourTotalScore", 9000);
		host.Run ("click " + rich);
		Assert.True (Shown ("GetFreeCoinsBg") && Shown ("DoNotEnoughCoinsUnLockBg") && Shown ("EnoughCoinsUnLockBg") && Shown (firstBadge) && Shown (secondBadge));
		host.Run ("click Cross");
		Assert.False (PopupShown ());
	}

	[Theory]
	[InlineData (1, "Tractor3", "cost3000", "cost5000", 3000, "tractor3", "Locktractor3")]
	[InlineData (1, "ClickOnPickUpLock", "cost3000", "cost5000", 3000, "tractor3", "Locktractor3")]
	[InlineData (2, "LakeSide", "cost2500", "cost3500", 2500, "LakeSide", "LockLakeSide")]
	[InlineData (2, "ClickOnSkyScrapersLock", "cost3500", "cost2500", 3500, "SkyScapers", "LockSkyScrapers")]
	public void EachLockHasItsPriceBadgeAndStoredFlag (int menu, string button, string badge, string otherBadge, int price, string flag, string lockName)
	{
		// One coin short opens the Not Enough dialog; an exact balance opens the Enough dialog
		// with the same badge, and buying then leaves 0 coins.
		PlayerPrefs.SetInt ("YourTotalScore", price - 1);
		host = new Host (menu);
		host.Run ("click " + button);
		Assert.True (Shown ("DoNotEnoughCoinsUnLockBg") && Shown (badge));
		host.Run ("click Cross");
		PlayerPrefs.SetInt ("YourTotalScore", price);
		host.Run ("click " + button);
		Assert.True (Shown ("EnoughCoinsUnLockBg") && Shown (badge));
		Assert.False (Shown ("DoNotEnoughCoinsUnLockBg") || Shown (otherBadge));
		host.Run ("click UnLock");
		Assert.Equal (0, PlayerPrefs.GetInt ("YourTotalScore"));
		Assert.Equal (1, PlayerPrefs.GetInt (flag));
		// A fresh Host opens the scene again from the stored prefs, so the lock stays hidden after
		// the purchase.
		host = new Host (menu);
		Assert.False (Shown (lockName));
	}

	[Theory]
	[InlineData (1, "vehicle", 0, "tractor1")]
	[InlineData (1, "vehicle", 2, "tractor3")]
	[InlineData (2, "Environment", 0, "residentail")]
	[InlineData (2, "Environment", 2, "skyscrapers")]
	public void TheStoredChoiceIsTheOnlyItemDrawnFull (int menu, string key, int value, string item)
	{
		PlayerPrefs.SetInt (key, value);
		host = new Host (menu);
		// Only UI objects with a RectTransform count here, and exactly one of them may have an x
		// scale of exactly 1.
		Assert.Equal (new[] { item }, host.scene.Values.OfType<GameObject> ().Where (o => o.transform is RectTransform && o.transform.localScale.x == 1).Select (o => o.name));
	}

	[Fact]
	public void OpenLevelsTwentyStartsAgainFromNineToEighteen ()
	{
		// OpenLevels at 20 is replaced by a value from 9 to 18 when the area menu opens.
		PlayerPrefs.SetInt ("OpenLevels", 20);
		host = new Host (2);
		Assert.InRange (PlayerPrefs.GetInt ("OpenLevels"), 9, 18);
	}

	[Theory]
	[InlineData ("House0Load", "Tractor_MD_Green1", "straws")]
	[InlineData ("House1Load", "Tractor_MD_Blue2", "gate1")]
	[InlineData ("House2Load", "Tractor_MD_Red3", "strawBaleSquare2")]
	[InlineData ("House3Load", "Tractor_MD_Green1", "gate")]
	[InlineData ("House4Load", "Tractor_MD_Blue2", "straws1")]
	[InlineData ("House6Load", "Tractor_MD_Red3", "strawBaleSquare2")]
	[InlineData ("House7Load", "Tractor_MD_Green1", "strawBaleSquare")]
	public void EachPickupPointLoadsItsCargoOnThatTractor (string point, string tractor, string load)
	{
		// Each point accepts only the tractor paired with it in the data, shows exactly that one
		// cargo and then hides itself.
		host = new Host (3);
		host.Run ("enter " + point + " " + tractor);
		Assert.Equal (new[] { load }, ShownCargo ());
		Assert.False (Shown (point));
	}

	[Theory]
	[InlineData ("Untagged", "Tractor_MD_Green1")]
	[InlineData ("Player", "Tractor_MD_Yellow4")]
	public void OtherCollidersAndOtherTractorsLoadNothing (string tag, string parent)
	{
		host = new Host (3);
		Vector3 arrow = Get ("Arrow").transform.position;
		// A hand-built collider hits the point directly: one has the right tractor name but no
		// Player tag, the other has the tag but a tractor name that is not in the list.
		Collider other = new GameObject ("Other").AddComponent <Collider> ();
		other.tag = tag;
		other.transform.parent = new GameObject (parent).transform;
		PlayerLoop.Trigger (Get ("House2Load"), other);
		Assert.Empty (ShownCargo ());
		Assert.True (Shown ("House2Load"));
		Assert.Equal (arrow, Get ("Arrow").transform.position);
	}

	[Fact]
	public void TheUnloadPointIsPickedAtRandomInsideTheArray ()
	{
		// Twenty fresh hosts each draw a position; all must be from 0 to 2, and at least two of
		// the draws must differ.
		int[] picks = Enumerable.Range (0, 20).Select (i => {
			host = new Host (3);
			return Get ("CustomControllerObject").GetComponent <CustomController> ().RandomPos;
		}).ToArray ();
		Assert.All (picks, pick => Assert.InRange (pick, 0, 2));
		Assert.True (picks.Distinct ().Count () > 1);
	}
}
