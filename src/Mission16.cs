/*
 * Runs a bedroom puzzle that ends in a successful quilt click once the player holds a photograph,
 * and the photograph is earned with a fan and then a camera. Using the fan on the woman ends in
 * OnClickUseFan, whose endless sequence flips the boyfriend between two poses and toggles
 * m_isPhotograph. The camera on the woman then either grants the photograph or calls
 * FingerBoyfriendAinmation, which stops the loop and starts a fight. Using the photograph on the
 * quilt or player runs OnClickPlayer's success animation. Several handlers make
 * UIRoot.Instance.m_LoadingBg catch raycasts while their sequences play.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
public class Mission16 : MissionBase
{
    //阻止玩家使用风扇
    private bool m_isGetFan = false;
    /// <summary>
    /// Becomes true once the fan is used on the woman; the camera branch of OnClickWoman reads it
    /// to choose between the fight and the photograph.
    /// </summary>
    private bool m_isUseFan = false;
    public Image m_fanLeafImage;
    public Image m_fanImage;
    //照片背景
    public Image[] m_photographbackImage;
    public Image m_blushImage;
    public Image m_cigaretteImage;
    public Image m_boyfriendImage;
    public Image m_womanImage;
    public Image[] m_npcImage;
    //打架图
    public Image m_fightimage;
    /// <summary>
    /// Toggled by boyfriendSeq: true for about 1.1 s and false for about 0.4 s of each 1.5 s loop;
    /// both camera handlers read it.
    /// </summary>
    private bool m_isPhotograph = false;
    /// <summary>
    /// Built and looped in OnClickUseFan; killed in FingerBoyfriendAinmation to stop the poses.
    /// </summary>
    Sequence boyfriendSeq;
    public Sprite m_fingerBoyfriend;
    public Image[] m_fireImage;
    public Image m_smallFanLeafImage;
    public Image m_smallFanImage;
    public Image[] m_flickerImage;//闪光

    public override void Init(MissionName Name)
    {
        base.Init(Name);
        InitBed(BedObject.QuiltType.QuiltTypeGreen);
    }

    public override void OnClickQuilt()
    {
        // With the photograph selected, the quilt click takes the same success path as clicking
        // the player.
        if(m_bag.IsSelect("GetUpM16_Photograph"))
        {
            OnClickPlayer();
        }
        else
        {
            m_bedPlayerObject.OnClickQuiltFailure();
        }
    }
    public void OnClickFanOn()
    {
        // Only an untaken fan reacts: its leaf spins, and 2 s later the quilt opens, the player
        // shows a toothache face and OpenFailure(2) runs.
        if(m_isGetFan == false)
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_fanLeafImage.GetComponent<UGUISpriteAnimation>().play();
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(2);
            seq.AppendCallback(() =>{
                m_bedPlayerObject.m_openquiltImage.Visiable();
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceToothAgue);
                OpenFailure(2);
            });
        }
    }

    public void OnClickFan()
    {
        m_isGetFan = true;
    }
    public void OnClickAir()
    {
        // The photograph is consumed here: photo 0 appears, the blush follows 1 s later, and the
        // cigarette animation starts at 2 s.
        if (m_bag.IsSelect("GetUpM16_Photograph"))
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem();
            Sequence seq = DOTween.Sequence();
            seq.Append(m_photographbackImage[0].Show());
            seq.AppendInterval(1);
            seq.AppendCallback(()=> {
                m_blushImage.Show();
            });
            seq.AppendInterval(1);
            seq.AppendCallback(() => {
                m_cigaretteImage.Visiable();
                m_cigaretteImage.GetComponent<UGUISpriteAnimation>().play();
            });
        }
    }
    /// <summary>
    /// Called from the last step of the fan sequence in OnClickWoman, after the small fan has spun
    /// for 1 s.
    /// </summary>
    public void OnClickUseFan()
    {
        m_womanImage.GetComponent<UGUISpriteAnimation>().play();
        // Set at once, so a camera click on the woman before the loop's first toggle leads to the
        // fight.
        m_isPhotograph = true;
        for (int i = 0; i < m_npcImage.Length; i++)
        {
            m_npcImage[i].Show();
        }
        m_boyfriendImage.Show();
        m_boyfriendImage.GetComponent<UGUISpriteAnimation>().play();
        // One cycle: pose A at (90,260) with scale 1 and a flash, 0.1 s, flag true, 1 s, mirrored
        // pose B at (130,278) with a flash, 0.1 s, flag false, 0.3 s, which is 1.5 s in all.
        boyfriendSeq = DOTween.Sequence();
        boyfriendSeq.AppendCallback(() =>
        {
            m_boyfriendImage.rectTransform.localScale = new Vector3(1, 1, 1);
            m_boyfriendImage.rectTransform.DOLocalMove(new Vector3(90, 260, 0), 0.1f);
            // Range with int arguments excludes the upper bound, so flickerType is 0, 1 or 2 and
            // m_flickerImage needs at least three entries.
            int flickerType = UnityEngine.Random.Range(0,3);
            m_flickerImage[flickerType].Show(0);
            m_flickerImage[flickerType].GetComponent<UGUISpriteAnimation>().play();
        });
        boyfriendSeq.AppendInterval(0.1f);
        boyfriendSeq.AppendCallback(() =>
        {
            m_isPhotograph = true;
        });
        boyfriendSeq.AppendInterval(1);
        boyfriendSeq.AppendCallback(() => {
            m_boyfriendImage.rectTransform.localScale = new Vector3(-1, 1, 1);
            m_boyfriendImage.rectTransform.DOLocalMove(new Vector3(130, 278, 0), 0.1f);
            int flickerType = UnityEngine.Random.Range(0, 3);
            m_flickerImage[flickerType].Show(0);
            m_flickerImage[flickerType].GetComponent<UGUISpriteAnimation>().play();
        });
        boyfriendSeq.AppendInterval(0.1f);
        boyfriendSeq.AppendCallback(() =>
        {
            m_isPhotograph = false;
        });
        boyfriendSeq.AppendInterval(0.3f);
        // -1 repeats the cycle until the sequence is killed.
        boyfriendSeq.SetLoops(-1);
    }
    public void FlickerAnimationOver(Image image)
    {
        // The zero duration hides the flash at once, without a fade.
        image.Hide(0);
    }
    public void OnClickPhotograph()
    {
        if (m_bag.IsSelect("GetUpM16_Camera"))
        {
            m_bag.UseItem();
            // The camera is spent either way; the photograph is granted only while the flag is
            // true.
            if (m_isPhotograph)
            {
                m_bag.GetItem(GameDataManager.GetItemInfo("GetUpM16_Photograph"));
            }
        }
    }
    /// <summary>
    /// Swaps the looping boyfriend for the finger sprite at pose A's spot, then after 1 s hides
    /// him, opens the quilt and plays the fight.
    /// </summary>
    private void FingerBoyfriendAinmation()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        // Kill(false) stops the loop where it stands without jumping to its end, so no further
        // flag toggles or flashes fire.
        boyfriendSeq.Kill(false);
        m_boyfriendImage.Show();
        m_boyfriendImage.sprite = m_fingerBoyfriend;
        // Resizes the rect to the finger sprite so it is not stretched to the previous pose's
        // size.
        m_boyfriendImage.SetNativeSize();
        m_boyfriendImage.rectTransform.anchoredPosition = new Vector2(90.0f, 260.0f);
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(1f);
        seq.AppendCallback(() => {
            m_fightimage.Show();
            m_boyfriendImage.Hide();
            m_bedPlayerObject.OpenQuilt();
            m_fightimage.GetComponent<UGUISpriteAnimation>().play();
        });
    }
    public void OnClickPlayer()
    {
        if (m_bag.IsSelect("GetUpM16_Photograph"))
        {
            m_bag.UseItem();
            GameDataManager.SaveOperationData("GetUpM16UsePhotograph");
            m_photographbackImage[1].Show();
            Sequence seq = DOTween.Sequence();
            // Four 0.5 s moves between y 130 and 135 bob the photo twice, 2 s in total, before the
            // fires appear.
            seq.Append(m_photographbackImage[1].transform.DOLocalMoveY(130, 0.5f));
            seq.Append(m_photographbackImage[1].transform.DOLocalMoveY(135, 0.5f));
            seq.Append(m_photographbackImage[1].transform.DOLocalMoveY(130, 0.5f));
            seq.Append(m_photographbackImage[1].transform.DOLocalMoveY(135, 0.5f));
            seq.AppendCallback(()=> {
                m_fireImage[0].Show();
                m_fireImage[1].Show();
            });
            seq.AppendInterval(1);
            // At 3 s the photo goes and the player is satisfied and glad; at 4 s the fires clear
            // and the quilt click succeeds.
            seq.AppendCallback(()=> {
                m_photographbackImage[1].Hide();
                m_bedPlayerObject.Satisfaction();
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceGlad);
            });
            seq.AppendInterval(1);
            seq.AppendCallback(() => {
                m_fireImage[0].Hide();
                m_fireImage[1].Hide();
                m_bedPlayerObject.OnClickQuiltSucceed();
            });
        }
    }
    public void OnClickWoman()
    {
        if (m_bag.IsSelect("GetUpM16_Fan"))
        {
            // The fan is consumed and m_isUseFan set before its 2 s spin-up finishes.
            GameDataManager.SaveOperationData("GetUpM16UseFan");
            m_isUseFan = true;
            m_bag.UseItem();
            Sequence seq = DOTween.Sequence();
            // The small fan appears, starts spinning 1 s later, and at 2 s OnClickUseFan begins
            // the boyfriend loop.
            seq.AppendCallback(() => {
                m_smallFanImage.Show();
                m_smallFanLeafImage.Show();
            });
            seq.AppendInterval(1);
            seq.AppendCallback(() => {
                m_smallFanLeafImage.GetComponent<UGUISpriteAnimation>().play();
            });
            seq.AppendInterval(1);
            seq.AppendCallback(()=> {
                OnClickUseFan();
            });
        }
        else if (m_bag.IsSelect("GetUpM16_Camera"))
        {
            m_bag.UseItem();
            // Without the fan the camera always leads to the fight; after it, the photograph comes
            // only while m_isPhotograph is false, which is the 0.4 s following each mirrored pose.
            if (m_isUseFan == false)
            {
                FingerBoyfriendAinmation();
            }
            else
            {
                if (m_isPhotograph == false)
                {
                    GameDataManager.SaveOperationData("GetUpM16GetPhotograph");
                    m_bag.GetItem(GameDataManager.GetItemInfo("GetUpM16_Photograph"));
                }
                else
                {
                    FingerBoyfriendAinmation();
                }
            }
        }
    }
}
