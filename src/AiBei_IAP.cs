/*
 * Bridges in-app purchases to an Android payment service. A static constructor creates one
 * persistent GameObject carrying this component, and that object hosts the result handlers.
 * BuyProduct remembers the product and callback, then starts the Android payment. Either result
 * handler reports back to the single stored callback.
 */
using System;

using UnityEngine;

public class AiBei_IAP : MonoBehaviour
{
    private static Action<bool, string> onPaySuccess;
    private static int m_productID = -1;

    /// <summary>
    /// Runs once, on first use of the type, and DontDestroyOnLoad keeps the object alive across
    /// scene loads.
    /// </summary>
    static AiBei_IAP()
    {
        try
        {
            GameObject obj = new GameObject("AiBeiIAP");
            obj.AddComponent<AiBei_IAP>();
            UnityEngine.Object.DontDestroyOnLoad(obj);
        }
        catch (UnityException)
        {
            Debug.LogWarning("It looks like you have the AiBeiIAP on a GameObject in your scene. Please remove the script from your scene.");
        }
    }

    public static void init(string appId, string privateKey, string publicKey, string acid = "")
    {
        AiBei_IAP_Android.init(appId, privateKey, publicKey, acid);
    }

    /// <summary>
    /// Passes true plus the raw result text to the stored callback, if one is set.
    /// </summary>
    private void onPayResultSuccess(string resultInfo)
    {
        if (onPaySuccess != null)
        {
            onPaySuccess(true, resultInfo);
        }
        Debug.Log(resultInfo);
    }

    private void onPayResultFail(string resultInfo)
    {
        if (onPaySuccess != null)
        {
            onPaySuccess(false, resultInfo);
        }
        Debug.Log(resultInfo);
    }

    public static void BuyProduct(int productID, Action<bool, string> paySuccess)
    {
        m_productID = productID;
        // Only one purchase callback is kept, so a second BuyProduct before a result arrives
        // replaces the first caller's callback.
        onPaySuccess = paySuccess;
        AiBei_IAP_Android.startPayAiBeiIAP(productID);
    }
}
