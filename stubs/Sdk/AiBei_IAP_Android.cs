// Stand-in for the AiBei payment plugin's Android side (AiBei_IAP_Android). No payment service: init only logs,
// and every payment answers unpaid: startPayAiBeiIAP sends "onPayResultFail" to the "AiBeiIAP" object through
// SendMessage, as the plugin reports its results.
using UnityEngine;

public static class AiBei_IAP_Android
{
	const string ReceiverName = "AiBeiIAP";

	public static void init(string appId, string privateKey, string publicKey, string acid)
	{
		Debug.Log("[AiBei_IAP_Android] init " + appId);
	}

	public static void startPayAiBeiIAP(int productId)
	{
		Debug.Log("[AiBei_IAP_Android] startPayAiBeiIAP " + productId);
		GameObject receiver = GameObject.Find(ReceiverName);
		if (receiver == null)
		{
			Debug.LogWarning("[AiBei_IAP_Android] no \"" + ReceiverName + "\" object to report to");
			return;
		}
		receiver.SendMessage("onPayResultFail", "pay failed: payment service unavailable (product " + productId + ")");
	}
}
