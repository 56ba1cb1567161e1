#if (!UNITY_IPHONE && !UNITY_ANDROID) || UNITY_EDITOR

using GoogleMobileAds.Api;

using UnityEngine;

public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
    public string AndroidPublicKey { get { return null; } }

    private readonly string[] validSkus = { "android.test.purchased" };

    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        result.FinishPurchase();
        GoogleMobileAdsDemoScript.OutputMessage = "Purchase Succeeded! Credit user here.";
    }

    public bool IsValidPurchase(string sku)
    {
        foreach (string validSku in validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }
        return false;
    }
}
#endif
