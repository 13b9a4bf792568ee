/*
 * A serializable settings object that holds the per-platform identifiers for several ad networks,
 * all empty by default, plus an ad cooldown value. Being [Serializable] lets Unity store and edit
 * an instance as a field of another object.
 */
using UnityEngine;

[System.Serializable]
public class AdConfigData
{

	/// <summary>
	/// 4 * 60 gives 240.
	/// </summary>
	public int NormalAdCD 		= 4 * 60;
    //IOS配置
    public string APP_ID 		= "";
	/// <summary>
	/// The iOS keys come first and are grouped by network, then the Android ones follow in the same
	/// network order.
	/// </summary>
	public string APPV_KEY 		= "";
	public string PLATP_KEY 	= "";
    //unity    
    public string UnityAdId_Ios			= "";         //UnityAdSDK
    //Mob
    public string AdMobAppId_Ios		= "";
	public string MobBannderId_Ios		= "";
	public string MobRectBannderId_Ios	= "";
	public string MobInterstitialId_Ios = "";
	public string MobRewardAdId_Ios		= "" ;
    //Vungle 
    public string VungleId_Ios 			= "";  
	/// <summary>
	/// Two entries per platform; the Android array below has the same fixed size.
	/// </summary>
	public string[] VungleAdIds_Ios 	= new string[2] { "", "" };
    //TT
    public string TT_AdId_Ios 				= "";
    public string TT_AppName_Ios				= "";
    public string TT_BannerCodeID_Ios           = "";
    public string TT_CubeCodeID_Ios             = "";
    public string TT_InterteristalCodeID_Ios    = "";
    public string TT_FullScreenVideoCodeID_Ios  = "";
    public string TT_RewardVideoCodeID_Ios      = "";
    
    //安卓配置
    //Unity
    public string UnityAdId_Android 	= "";
	//Mob
	public string AdMobAppId_Android 	= "";
	public string MobBannderId_Android 	= "";
	public string MobRectBannderId_Android 		= "";
	public string MobInterstitialId_Android 	= "";
	public string MobRewardAdId_Android 		= "";
    //Vungle
    public string VungleId_Android 			= "";
	public string[] VungleAdIds_Android 	= new string[2] { "", "" };
    //TT
    public string TT_AdId_Android                 = "";
    public string TT_AppName_Android              = "";
    public string TT_BannerCodeID_Android         = "";
    public string TT_CubeCodeID_Android           = "";
    public string TT_InterteristalCodeID_Android  = "";
    public string TT_FullScreenVideoCodeID_Android= "";
    public string TT_RewardVideoCodeID_Android    = "";
}
