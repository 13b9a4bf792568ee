/*
 * The store window. Init fits the mask to the screen and hides the remove-ads product once it has
 * been bought. RefreshLanguage rebuilds the localised titles only when the language has changed.
 * Update runs a promotion countdown against the realtime clock while the promotion panel is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NorvarioPlugin;

public class Window_Store : WindowBase
{
    #region Inspector 参数
    public Text m_TitleText;
   
    /// <summary>
    /// 优惠时间
    /// </summary>
    public Text m_TimeText;
    /// <summary>
    /// 金币数量文字
    /// </summary>
    public Text m_GoldCount;
    /// <summary>
    /// 产品标题
    /// </summary>
    public Text m_BtnAppraiseText;
    /// <summary>
    /// 产品标题
    /// </summary>
    public Text m_BtnFreeGoldText;
    /// <summary>
    /// 产品标题
    /// </summary>
    public Text[] m_ProductTitleText;
    /// <summary>
    /// 金币价格
    /// </summary>
    public Text[] m_ProductPriceText;

    /// <summary>
    /// 遮罩RT
    /// </summary>
    public RectTransform m_MaskTrans;
    /// <summary>
    /// 去除广告
    /// </summary>
    public GameObject m_ProductRemoveAd;
    /// <summary>
    /// 优惠
    /// </summary>
    public GameObject m_ProductPromotion;
    /// <summary>
    /// 评价
    /// </summary>
    public GameObject m_AppraiseGo;
    #endregion


    #region 私有变量
    /// <summary>
    /// 标记当前语言
    /// </summary>
    private int m_NowLanguage;
    /// <summary>
    /// 产品id数组
    /// </summary>
    private string[] m_ProductIDs;

    /// <summary>
    /// 倒计时
    /// </summary>
    private float m_TimeLeft;
    #endregion
    private void Update()
    {
        if (m_ProductPromotion.activeInHierarchy)
        {
            // m_TimeLeft is a deadline on the realtime clock, and the seconds left are that
            // deadline minus the current time. The realtime clock keeps running when game time
            // scale is 0, so the countdown still advances while gameplay is paused.
            int secs = (int)(m_TimeLeft - Time.realtimeSinceStartup);
            if (secs > 0)
            {
                System.TimeSpan time = new System.TimeSpan(0, 0, 0, secs);
               
                m_TimeText.text = string.Format("{0:hh\\:mm\\:ss}", time);
            }
            else
            {
                m_ProductPromotion.SetActive(false);
            }
        }
    }


    #region 初始化方法
    public override void Init(WindowName Name)
    {
        base.Init(Name);

        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;

        //去旌告
        if (GameDataManager.IsBuyAd)
        {
            m_ProductRemoveAd.SetActive(false);
        }
    }
    #endregion

    public override void Open()
    {
    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    public void RefreshLanguage()
    {
        if (m_NowLanguage == GameDataManager.Language)
        {
            return;
        }
        //产品常量
        int[] products = (int[])Enum.GetValues(typeof(ProductName));
        //商品标题文本
        string strProductTitle = LanguageManager.Instance.GetText(((int)TextID.BtnBuyGold).ToString());
        //设置非金币商品的标题
        m_ProductTitleText[0].SetText(TextID.BtnRemoveAd);

        for (int i = 1; i < m_ProductTitleText.Length; i++)
        {
            // Each coin title is text BtnBuyGold with [num] replaced by the numeric value of the matching
            // ProductName. The enum must therefore have at least as many values as there are title
            // texts.
            m_ProductTitleText[i].text = strProductTitle.Replace("[num]", products[i].ToString());
        }

        m_TitleText.SetText(TextID.StoreTitle);
        m_BtnFreeGoldText.SetText(TextID.BtnFreeGold);
        m_BtnAppraiseText.SetText(TextID.BtnAppraise);
        //标记
        m_NowLanguage = GameDataManager.Language;
    }

    /// <summary>
    /// 刷新价格
    /// </summary>
    public void RefreshPrice()
    {
    }

    /// <summary>
    /// 去旌告按键事件
    /// </summary>
    public void Btn_BuyProduct(int Index)
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
    }

    public void Btn_FreeGold()
    {
    }

    public void Btn_Appraise()
    {
    }
}
