/*
 * Runs this level's item checks on the quilt and the player: clothing succeeds, lipstick plays a
 * two-step girl scene ending in OpenFailure(2), and anything else gets the bed's standard quilt
 * failure. A hand-crank item drives a chained excavator sequence that hides the sweater and
 * finally makes m_excavatorImage[4] clickable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 第14个关卡
/// </summary>
public class Mission14 : MissionBase
{
    // 香烟Image
    public Image m_cigaretteImage;
    // 挖掘机Image
    public Image[] m_excavatorImage;
    // 垂直的挖掘机
    public Image m_verticalexcavatorImage;
    // 毛衣
    public Image m_sweaterImage;
    // 女孩Image
    public Image[] m_girlImage;

    // 初始化
    public override void Init(MissionName Name)
    {
        base.Init(Name);

        InitVerticalBed();

        // Puts the slipper at (-30, 70) once the vertical bed has been set up.
        m_bedPlayerObject.m_slipperImage.rectTransform.anchoredPosition = new Vector2(-30, 70);
    }

    // 点被子
    public override void OnClickQuilt()
    {
        // 如果手里的道具是 衣服 玩家可以通过被子
        if (m_bag.IsSelect("GetUpM14_Clothing"))
        {
            // Both items are handed to OnClickPlayer, so quilt and player clicks share one place
            // that uses up the item.
            OnClickPlayer();
        }
        // 如果手里的道具是 唇膏 玩家可以通过被子
        else if (m_bag.IsSelect("GetUpM14_Lipstick"))
        {
            OnClickPlayer();
        }
        else
        {
            // Reached with no item or any other item selected.
            m_bedPlayerObject.OnClickQuiltFailure();
        }
    }

    // 挖掘机动画 使用摇把
    public void ExcavatorAnimation()
    {
        // Steps: the upright excavator drops to y -140 in 1.5 s, then the normal one comes back
        // mirrored at (-66, -150) and drives to x 370 in 2 s. Its parts are flipped and set in
        // place and part 4 shows. It then moves to x 214 in 1 s, hides the sweater, backs up to x
        // -153 in 2 s, and part 4 becomes clickable.
        if (m_bag.IsSelect("GetUpM14_HandShank"))
        {
            m_bag.UseItem(true);

            Sequence seq = DOTween.Sequence();

            seq.AppendCallback(() =>
            {
                m_excavatorImage[0].SetActive(false);
                m_verticalexcavatorImage.SetActive(true);
            });
            seq.Append(m_verticalexcavatorImage.transform.DOLocalMoveY(-140, 1.5f, false));
            seq.AppendCallback(() =>
            {
                m_excavatorImage[0].SetActive(true);
                m_excavatorImage[0].rectTransform.anchoredPosition = new Vector2(-66, -150);
                m_excavatorImage[0].rectTransform.localScale = new Vector3(-1, 1, 1);
                m_verticalexcavatorImage.SetActive(false);
            });
            seq.Append(m_excavatorImage[0].transform.DOLocalMoveX(370, 2f, false));
            seq.AppendCallback(() =>
            {
                m_excavatorImage[0].rectTransform.localScale = new Vector3(1, 1, 1);
                m_excavatorImage[2].rectTransform.localScale = new Vector3(-1, 1, 1);
                m_excavatorImage[2].rectTransform.anchoredPosition = new Vector2(55, 25);
                m_excavatorImage[1].rectTransform.localScale = new Vector3(-1, 1, 1);
                // Rotate adds 45 degrees to the current rotation; it does not set an absolute
                // angle.
                m_excavatorImage[1].rectTransform.Rotate(new Vector3(0, 0, 45));
                m_excavatorImage[1].rectTransform.anchoredPosition = new Vector2(90, 36);
                m_excavatorImage[4].Visiable();
            });
            seq.Append(m_excavatorImage[0].transform.DOLocalMoveX(214, 1f, false).SetEase(Ease.Linear));
            seq.AppendCallback(() =>
            {
                m_sweaterImage.Hide(0);
            });
            seq.Append(m_excavatorImage[0].transform.DOLocalMoveX(-153, 2, false));
            seq.AppendCallback(() =>
            {
                m_excavatorImage[4].raycastTarget = true;
            });
        }
    }

    // 点击玩家
    public void OnClickPlayer()
    {
        // 如果手里的道具是 衣服 玩家可以通过被子
        if (m_bag.IsSelect("GetUpM14_Clothing"))
        {
            m_bag.UseItem(true);
            m_bedPlayerObject.OnClickQuiltSucceed();
        }
        // 如果手里的道具是 唇膏 玩家可以通过被子
        else if (m_bag.IsSelect("GetUpM14_Lipstick"))
        {
            m_bag.UseItem(true);
            // Lipstick face at once, the first girl image at 1 s, then at 2 s the second girl, an
            // amazed face and failure 2.
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceLipstick);

            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.AppendCallback(() =>
            {
                m_girlImage[0].Show();
            });
            seq.AppendInterval(1);
            seq.AppendCallback(() =>
            {
                m_girlImage[0].Hide();
                m_girlImage[1].Show();
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
                OpenFailure(2);
            });
        }
    }
}
