/*
 * Holds app-wide static settings for ads and for outbound links. The two link properties pick
 * their URL from the SDK's current in-app purchase type each time they are read.
 */
using UnityEngine;

/// <summary>
/// 常量
/// </summary>
public class AppConst : MonoBehaviour {

    /// <summary>  
    /// 测试模式，为了达审，true为打开逻辑测试功能  
    /// </summary>  
    public static readonly bool AdTestMode = false;

    /// <summary>    
    /// 广告普通cd
    /// </summary>    
    public static readonly int NormalAdCd = 180;

    /// <summary>    
    /// 国内广告
    /// </summary>    
    public static readonly string AdUrlCN = "http://api.cn.example/littlegame.php?gameid=78";

    /// <summary>    
    /// 国外
    /// </summary>    
    public static readonly string AdUrl = "http://api.global.example/littlegame.php?gameid=78";

    /// <summary>    
    /// 广告 PlacementID
    /// </summary>    
    public static readonly string UnityRewardPlaceId = "rewardedVideo";

    /// <summary>    
    /// 微博ID
    /// </summary>    
    public static readonly string weiboUrl = "https://weibo.com/1000000001/";

    /// <summary>    
    /// 跳转太太平台的地址
    /// </summary>    
    public static readonly string TaptapUrl = "https://www.taptap.com/developer/10002/review";

    /// <summary>
    /// Evaluated on every read rather than cached, so the result follows m_IAPtype at the moment of
    /// the call. AiBei selects the first URL, and any other type selects the second.
    /// </summary>
    public static string LikeUrl {
        get {
            if (NorvarioSDK.Instance.m_IAPtype == IAPTYPE.AiBei)
                return "https://www.taptap.com/app/10001";
            return "https://play.google.com/store/apps/details?id=com.example.wakeup";
        }
    }

    /// <summary>
    /// Chooses between two developer pages in the same way as LikeUrl.
    /// </summary>
    public static string MoreGameUrl {
        get {
            if (NorvarioSDK.Instance.m_IAPtype == IAPTYPE.AiBei)
                return "https://www.taptap.com/developer/10003";
            return "https://play.google.com/store/apps/developer?id=Example%20Studio";
        } 
    }
}
