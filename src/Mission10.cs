/*
 * Mission built around a bed scene with several item reactions. Init starts two endless ambient
 * loops, the fly pacing and the lightning fade, and creates the bed. On the air unit, the remote
 * item only plays a counting display and a cigarette animation, while the GetUpM10_Nabobess item
 * turns on real heating; updateTime raises it by 3 per tick until OnClickQuilt can succeed at 22.
 * The same item on the quilt plays the foam reaction instead. On the nabobess image, money ends
 * the mission in failure and steel wool starts up to four kiss rounds, which a click on the kiss
 * interrupts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission10 : MissionBase {

    public Image m_redAirImage;
    /// <summary>
    /// Toggles between 0 and 1 on each fly cycle to pick the next facing and target.
    /// </summary>
    int m_flyType = 0;
    public Image m_flyImage;

    const int m_temperatureOK = 22;

    bool m_isOnAir = false;
    int m_airTemperature = 7;
    public Image[] m_photographbackImage;
    public Text m_airText;
    public Image m_cigaretteImage;                     // 拿出烟
    public Image m_airImage;
    public Image m_electricityImage;                    // 闪电
    public Image m_closetDoorImage;
    public Image m_openWindowImage;
    public Image[] m_nabobessImage;
    public Image m_kissFaceImage;
    public Image m_kissImage;
    /// <summary>
    /// Counts completed kiss rounds across the whole recursive KissAction chain.
    /// </summary>
    int kissCount = 0;
    /// <summary>
    /// Holds only the current kiss round, since each round builds a new sequence. Killing it stops
    /// the chain, because the next round is created by its final callback.
    /// </summary>
    Sequence kissSeq;
    public Image m_photographImage;
    public Image m_touchNabobess;
    public Image m_blushImage;
    public Image m_goldBrickImage;
    public Sprite m_goldBrickSprite;
    public Image m_effectsImage;
    public Image m_indignationImage;
    public Image m_handImage;
    public Image m_foamImage;

    public override void Init(MissionName Name)
    {
        base.Init(Name);
        FlyFlying();
       InitBed();
       ElectricityAction();
    }

    void FlyFlying()
    {
        // Endless 2 s loop: wait 1 s, flip the fly and start a 1 s move, then wait 1 s while that
        // move runs.
        Sequence moveSequence = DOTween.Sequence();
        moveSequence.AppendInterval(1);
        moveSequence.AppendCallback(delegate ()
        {
            if (m_flyType == 1)
            {
                m_flyImage.transform.DOScaleX(-1, 0);
                m_flyImage.transform.DOLocalMove(new Vector3(-215, -15, 0), 1);
                m_flyType = 0;
            }
            else
            {
                m_flyImage.transform.DOScaleX(1, 0);
                m_flyImage.transform.DOLocalMove(new Vector3(-254, -15, 0), 1);
                m_flyType = 1;
            }
        });
        moveSequence.AppendInterval(1);

        moveSequence.SetLoops(-1);
    }

    public override void OnClickQuilt()
    {
        // The selected item takes priority over the temperature check, so with this item selected
        // neither success nor failure is reached here.
        if (m_bag.IsSelect("GetUpM10_Nabobess"))
        {
            m_bag.UseItem(true);
            SpitFoam();
        }
        else if (m_airTemperature >= m_temperatureOK)
        {
            m_bedPlayerObject.OnClickQuiltSucceed();
        }
        else
        {
            m_bedPlayerObject.OnClickQuiltFailure();
        }
    }

    /// <summary>
    /// Same heating step as Mission1: from 7 in steps of 3 it hits 22 exactly on the fifth tick,
    /// then clamps at 30. Only the Nabobess branch of OnClickAir turns heating on.
    /// </summary>
    public override void updateTime()
    {
        if (m_isOnAir)
        {
            m_airTemperature += 3;
            if (m_airTemperature > 30)
            {
                m_airTemperature = 30;
            }

            if (m_airTemperature == m_temperatureOK)
            {
                m_bedPlayerObject.Satisfaction();
            }
            m_airText.text = m_airTemperature.ToString();
        }
    }

    public void OnClickAir()
    {
        if (m_bag.IsSelect("GetUpM1Remote"))
        {
            // Turns on raycasts for the loading background so it catches pointer input during the
            // count-up.
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem(true);
            m_airText.Show();
            Sequence moveSequence = DOTween.Sequence();
            // Captured by every callback below, so the count continues across them. 34 callbacks
            // 0.1 s apart show 7 through 40 over about 3.4 s, and the red air image appears on the
            // 24th, when 30 is shown.
            int temperature = 7;
            for (int i = 0; i < 34; i++)
            {
                moveSequence.AppendCallback(delegate ()
                {
                    if (temperature == 30)
                    {
                        m_redAirImage.Show();
                    }
                    if (temperature > 40)
                    {
                        temperature = 40;
                    }
                    m_airText.text = temperature.ToString();
                    temperature++;
                });
                moveSequence.AppendInterval(0.1f);
            }
            // This branch changes only the display. m_airTemperature and m_isOnAir stay as they
            // were, so the quilt check still compares against the unheated value.
            moveSequence.AppendCallback(delegate ()
            {
                m_cigaretteImage.Visiable();
                m_cigaretteImage.GetComponent<UGUISpriteAnimation>().play();
                
            });
        }
        else if (m_bag.IsSelect("GetUpM10_Nabobess"))
        {
            m_bag.UseItem(true);
            GameDataManager.SaveOperationData("GetUpM10UseNabobess");
            Sequence moveSequence = DOTween.Sequence();
            // The back photograph's show tween plays first. Heating starts after a further 1 s,
            // and updateTime picks it up on its next tick.
            moveSequence.Append(m_photographbackImage[0].Show());
            moveSequence.AppendInterval(1);
            moveSequence.AppendCallback(delegate ()
            {
                m_airText.Visiable();
                m_isOnAir = true;
                m_blushImage.Show();
            });
        }
    }

    public void ElectricityAction()
    {
        Sequence moveSequence = DOTween.Sequence();
        // Endless 4 s cycle: fade out over 1 s, hold 1 s, fade in over 1 s, hold 1 s.
        moveSequence.Append(m_electricityImage.DOFade(0,1));
        moveSequence.AppendInterval(1);
        moveSequence.Append(m_electricityImage.DOFade(1, 1));
        moveSequence.AppendInterval(1);
        moveSequence.SetLoops(-1);
    }

    public void MoveClosetDoor()
    {
        m_closetDoorImage.transform.DOLocalMoveX(-178, 2);

    }

    public void KissAction()
    {
        // Each call builds one kiss round. Its last callback either starts the next round or ends
        // the chain, so the sequence itself has no loop count.
        kissSeq = DOTween.Sequence();
        kissSeq.AppendCallback(delegate ()
         {
             m_nabobessImage[0].DOFade(1,1);
             m_kissFaceImage.DOFade(1, 0);
         });
        kissSeq.AppendInterval(0.5f);
        kissSeq.AppendCallback(delegate ()
        {
            m_kissFaceImage.Hide();
            m_kissImage.Show();
            m_kissImage.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            // This 3 s growth is started outside the sequence, so it is still running when the 2 s
            // jump ends and the image is hidden.
            m_kissImage.rectTransform.DOScale(new Vector3(1f,1f,1f), 3f);
        });
        kissSeq.Append(m_kissImage.rectTransform.DOLocalJump(new Vector3(108,-140,0),50,1,2f));
        kissSeq.Append(m_kissImage.Hide(0));
        kissSeq.AppendCallback(delegate ()
        {
            m_kissImage.rectTransform.localPosition = new Vector3(-12, -22, 0);
            // Rounds are counted after they finish. Counts 1 to 3 start another round; the fourth
            // completed round hides the nabobess, makes the photograph clickable and stops clicks
            // on the nabobess touch area.
            kissCount++;
            if (kissCount > 3)
            {
                m_nabobessImage[0].Hide();
                m_photographImage.Show();
                m_photographImage.raycastTarget = true;
                m_touchNabobess.raycastTarget = false;
            }
            else
            {
                KissAction();
            }
        });
    }

    public void OnClickKiss()
    {
        // Killing without completing skips the round's remaining callbacks, so no further round
        // starts and the count is not increased.
        kissSeq.Kill(false);
        m_kissImage.GetComponent<UGUISpriteAnimation>().play();
    }

    public void KissAinmationOver()
    {
        // Both callbacks run as soon as the sequence starts, and the failure window opens 2 s
        // later through the delayed OpenFailure.
        Sequence moveSequence = DOTween.Sequence();
        moveSequence.AppendCallback(delegate ()
        {
            m_nabobessImage[0].Hide();
            m_nabobessImage[1].Show();
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
        });
        moveSequence.AppendCallback(delegate ()
         {
             OpenFailure(2);
         });
        
    }

    public void OnClickNabobess()
    {
        if (m_bag.IsSelect("GetUpM4Money"))
        {
            m_bag.UseItem(true);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            // Stops any kiss round in progress so it cannot restart itself during this ending.
            kissSeq.Kill(false);
            m_kissImage.InVisiable();
            Sequence moveSequence = DOTween.Sequence();
            moveSequence.Append(m_indignationImage.DOFade(1,1));
            moveSequence.AppendCallback(delegate ()
            {
                m_handImage.Visiable();
                m_handImage.GetComponent<UGUISpriteAnimation>().play();
            });
            moveSequence.AppendInterval(0.5f);
            moveSequence.AppendCallback(delegate ()
            {
                m_goldBrickImage.Show();
            });
            // The 1 s scale is started from a callback, so it runs alongside the following 1.5 s
            // jump rather than before it.
            moveSequence.AppendCallback(delegate ()
            {
                m_goldBrickImage.transform.DOScale(new Vector3(1,1,1),1);
            });
            moveSequence.Append(m_goldBrickImage.transform.DOLocalJump(new Vector3(135f, -182f), 40, 1, 1.5f));
            moveSequence.AppendCallback(delegate ()
            {
                m_effectsImage.Show();
                m_goldBrickImage.sprite = m_goldBrickSprite;
                m_goldBrickImage.transform.DOLocalMove(new Vector3(128,-162,0),0.5f);
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
                // The failure window follows 2.5 s after the brick lands.
                OpenFailure(2.5f);
            });
        }
        else if (m_bag.IsSelect("GetUpM10_SteelWool"))
        {
            GameDataManager.SaveOperationData("GetUpM10UseSteelWool");
            m_bag.UseItem(true);
            KissAction();
        }
    }

    public void SpitFoam()
    {
        // Blocks input through the loading background. The sequence bobs the photograph between y
        // 30 and 35 four times, taking 2 s, before the faint face and foam animation.
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        m_photographbackImage[1].Show();
        Sequence moveSequence = DOTween.Sequence();
        moveSequence.Append(m_photographbackImage[1].transform.DOLocalMoveY(30, 0.5f));
        moveSequence.Append(m_photographbackImage[1].transform.DOLocalMoveY(35, 0.5f));
        moveSequence.Append(m_photographbackImage[1].transform.DOLocalMoveY(30, 0.5f));
        moveSequence.Append(m_photographbackImage[1].transform.DOLocalMoveY(35, 0.5f));
        moveSequence.AppendCallback(delegate ()
       {
           m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceFaint);
           m_foamImage.Visiable();
           m_foamImage.GetComponent<UGUISpriteAnimation>().play();
       });

    }

}
