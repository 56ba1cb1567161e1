using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Makes the in-app purchase ad and hands it the purchase handler, which reports through
/// OutputMessage.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static string OutputMessage;

	void Start ()
	{
		InterstitialAd interstitial = new InterstitialAd ();
		interstitial.SetInAppPurchaseHandler (new GoogleMobileAdsDemoHandler ());
	}
}
