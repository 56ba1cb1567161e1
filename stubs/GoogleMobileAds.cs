// Stand-in for the Google Mobile Ads SDK, an ad and billing service that is not rebuilt, written
// for this project: one ad that takes an in-app purchase handler, and its buy button. The
// stand-in store never charges unless a test's own call sets storePaid.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseHandler
	{
		string AndroidPublicKey { get; }

		bool IsValidPurchase (string sku);

		void OnInAppPurchaseFinished (IInAppPurchaseResult result);
	}

	public interface IInAppPurchaseResult
	{
		void FinishPurchase ();
	}

	public class InAppPurchaseResult : IInAppPurchaseResult
	{
		public bool finished;

		public void FinishPurchase ()
		{
			finished = true;
		}
	}

	public class InterstitialAd
	{
		/// <summary>
		/// Set only by a test's own call; the store answers unpaid otherwise.
		/// </summary>
		public static bool storePaid;
		/// <summary>
		/// The ad last made, whose buy button the host presses.
		/// </summary>
		public static InterstitialAd onScreen;
		private IInAppPurchaseHandler handler;

		public InterstitialAd ()
		{
			onScreen = this;
		}

		public void SetInAppPurchaseHandler (IInAppPurchaseHandler handler)
		{
			this.handler = handler;
		}

		/// <summary>
		/// The buy button: returns the result handed to the handler, or null when the sku is not
		/// valid or the store did not charge.
		/// </summary>
		public InAppPurchaseResult Buy (string sku)
		{
			if (!handler.IsValidPurchase (sku)) {
				Debug.Log ("purchase of " + sku + ": not a valid purchase");
				return null;
			}
			if (!storePaid) {
				Debug.Log ("purchase of " + sku + ": the store did not charge, unpaid");
				return null;
			}
			Debug.Log ("purchase of " + sku + ": paid");
			InAppPurchaseResult result = new InAppPurchaseResult ();
			handler.OnInAppPurchaseFinished (result);
			return result;
		}
	}
}
