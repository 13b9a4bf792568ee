/*
 * Plays this level's timed DOTween scenes and reacts to clicks on the quilt, rope, stove, stoat,
 * ice and axe, most of which first check which bag item is selected and use it up. Some clicks
 * unlock a next step, and others end in OpenFailure with different arguments. Each call to
 * SunAnimationOver moves m_sunType one stage on, and the last stage sets m_isGetup, after which
 * clicking the quilt succeeds. m_ropeCount builds up across rope pulls and sets off the
 * snowed-under failure on the third finished pull.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 第13个关卡
/// </summary>
public class Mission13 : MissionBase
{
    // 闹钟Image
    public Image m_clockImage;
    // 绳子关卡动画Seq
    private Sequence ropeSeq;
    // 绳子关卡雪Image
    public Image[] m_snowImage;
    // 绳子Image
    public Image m_lineImage;
    // 打开关卡窗户点击区域
    public Image m_openWindowTouchImage;
    // 判断是否打开了窗户
    private bool m_isOpenWindow = false;
    // 水
    public Image m_waterImage;
    // 放盐Image
    public Image m_putSaltImage;
    // 放盐点击区域
    public Image m_touchPutSalt;
    // 火Image
    public Image[] m_fireImage;
    // 蒸汽
    public Image m_steamImage;
    // 风扇
    public Image[] m_fanImage;
    // 冰Image
    public Image m_iceBreakImage;
    // 冰Image
    public Image m_iceImage;
    // 冰上扫帚Image
    public Image m_broomImage;
    // 扫帚破碎Image
    public Image m_broomBreakImage;
    // 冰点击区域
    public Image m_touchIce;
    // 鼬鼠上升Image
    public Image[] m_stoatUpImage;
    // 鼬鼠进入Image
    public Image[] m_stoatDownImage;
    // 太阳Image
    public Image m_sunImage;
    // 太阳动画
    public Sprite[] m_sunSprite;
    // 化冰Iamge
    public Image m_thawImage;
    // 斧头Image
    public Image m_axeImage;
    // 怪物Image
    public Image m_monsterImage;
    // 怪物会笑Image
    public Image m_monsterFaceImage;
    // 怪物谈话
    public Image m_speakImage;
    // 被大雪压住动画
    public Image[] m_snowedUnderImage;

    // 绳子大雪关卡点击的个数
    private int m_ropeCount;
    // 太阳类型
    private int m_sunType;
    // 是否起床成功
    private bool m_isGetup = false;

    // 初始化
    public override void Init(MissionName Name)
    {
        base.Init(Name);

        // The shake swings between -5 and +5 degrees, 0.4 s per cycle, and loops forever
        // (SetLoops(-1)); the sequence is not kept in a field.
        ClockShake();

        InitVerticalBed();
    }

    // 时钟震动
    private void ClockShake()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(m_clockImage.transform.DORotate(new Vector3(0f, 0f, -5f), 0.2f));
        seq.Append(m_clockImage.transform.DORotate(new Vector3(0f, 0f, 5f), 0.2f));
        seq.SetLoops(-1);
    }

    // 点击被子
    public override void OnClickQuilt()
    {
        // 如果无法通过被子可以通过其他方式起床
        if (m_isGetup)
        {
            // 起床成功
            m_bedPlayerObject.OnClickQuiltSucceed();
        }
        else
        {
            // 如果是电扇
            if (m_bag.IsSelect("GetUpM13_Fan"))
            {
                // 电扇吹向玩家
                FanForPlayer();
            }
            else
            {
                // Turns on raycasts for UIRoot's loading background before the frozen animation,
                // as the other failure paths here do before their scenes.
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                m_bedPlayerObject.m_openquiltImage.Visiable();
                m_bedPlayerObject.m_shiverImage.Hide();
                m_bedPlayerObject.m_quiltImage.Hide();
                // 起床失败
                m_bedPlayerObject.m_playerObject.FrozenEffectAction(FrozenAnimationOver);
            }
        }
    }

    // 起床失败
    public void FrozenAnimationOver(PlayerObject.PlayerActionType type)
    {
        // Failure argument 1 here; the awl path passes 2 and the snow path passes none.
        OpenFailure(1);
    }

    // 点击了绳子
    public void OnClickRope()
    {
        // Killing a running pull before its 3.5 s callback means that pull is never counted, and
        // the snow is not hidden by it either.
        if (ropeSeq != null)
        {
            ropeSeq.Kill();
        }
        for (int i = 0; i < m_snowImage.Length; i++)
        {
            m_snowImage[i].Show();
        }
        // Duration 0 snaps the first snow image to y 778 at once, so every pull starts its fall
        // from the top.
        m_snowImage[0].transform.DOLocalMoveY(778, 0, false);

        ropeSeq = DOTween.Sequence();
        ropeSeq.Append(m_lineImage.transform.DOLocalMoveY(530, 0.3f, false));
        ropeSeq.Append(m_lineImage.transform.DOLocalMoveY(540, 0.4f, false));
        ropeSeq.Append(m_lineImage.transform.DOLocalMoveY(520, 0.3f, false));
        ropeSeq.Append(m_lineImage.transform.DOLocalMoveY(540, 0.5f, false));
        // Starts after the 1.5 s of rope bounces (0.3 + 0.4 + 0.3 + 0.5) and falls from 778 to -60
        // in 2 s at a steady speed.
        ropeSeq.Append(m_snowImage[0].transform.DOLocalMoveY(-60, 2f, false).SetEase(Ease.Linear));
        // 3.5 s is 1.5 s of rope plus 2 s of falling, so this runs as the snow lands.
        ropeSeq.InsertCallback(3.5f, () =>
        {
            m_ropeCount++;
            // The count is never reset, so pulls 1 and 2 only hide the snow, and pull 3 and every
            // later pull start the snowed-under scene.
            if (m_ropeCount >= 3)
            {
                GirlDownAinmationOver();
            }

            for (int i = 0; i < m_snowImage.Length; i++)
            {
                m_snowImage[i].Hide();
            }
        });
    }

    // 绳子下落动画结束
    public void GirlDownAinmationOver()
    {
        // Three snowed-under frames take 0.5 s each, the player is hidden on the third, and
        // failure opens 1.5 s later, 2.5 s after the start.
        Sequence seq = DOTween.Sequence();
        seq.AppendCallback(() =>
        {
            m_snowedUnderImage[0].Show();
            // The first frame slides to y 80 over 0.5 s, the same length as the pause before it is
            // swapped.
            m_snowedUnderImage[0].transform.DOLocalMoveY(80, 0.5f, false);
        });
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            m_snowedUnderImage[0].Hide(0);
            m_snowedUnderImage[1].Show(0);
        });
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() =>
        {
            m_snowedUnderImage[1].Hide(0);
            m_snowedUnderImage[2].Show(0);
            m_bedPlayerObject.m_playerObject.Hide();
        });
        seq.AppendInterval(1.5f);
        seq.AppendCallback(() =>
        {
            OpenFailure();
        });
    }

    // 壁炉上使用Fan
    public void BoilerUseFan()
    {
        // With the fan selected, the fan shows at 0 s and the fire frames appear at 1.0, 1.3, 1.6
        // and 1.9 s. Steam replaces the fan at 2.2 s, the salt image shows after one more second,
        // and only then can the salt touch area be clicked.
        if (m_bag.IsSelect("GetUpM13_Fan"))
        {
            GameDataManager.SaveOperationData("GetUpM13UseFan");
            m_bag.UseItem(true);

            m_fanImage[0].Show();
            m_fanImage[0].GetComponent<UGUISpriteAnimation>().play();
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1.0f);
            seq.AppendCallback(() =>
            {
                m_fireImage[0].Show();
            });
            seq.AppendInterval(0.3f);
            seq.AppendCallback(() =>
            {
                m_fireImage[1].Show();
            });
            seq.AppendInterval(0.3f);
            seq.AppendCallback(() =>
            {
                m_fireImage[2].Show();
            });
            seq.AppendInterval(0.3f);
            seq.AppendCallback(() =>
            {
                m_fireImage[3].Show();
            });
            seq.AppendInterval(0.3f);
            seq.AppendCallback(() =>
            {
                m_steamImage.Visiable();
                m_steamImage.GetComponent<UGUISpriteAnimation>().play();
                m_fanImage[0].Hide();
            });
            seq.AppendInterval(1.0f);
            // Show() returns a tween here, so the salt image's appearance is a timed step in the
            // sequence and the touch area is enabled only after it ends.
            seq.Append(m_putSaltImage.Show());
            seq.AppendCallback(() =>
            {
                m_touchPutSalt.raycastTarget = true;
            });
        }
    }

    // 点击鼬鼠
    public void OnClickStoat()
    {
        // The broom hides the stoats and starts the sun animation one second later; the sun's
        // later stages come from SunAnimationOver.
        if (m_bag.IsSelect("GetUpM13_Broom"))
        {
            m_bag.UseItem(true);
            GameDataManager.SaveOperationData("GetUpM13UseBroom");

            for (int i = 0; i < m_stoatUpImage.Length; i++)
            {
                m_stoatUpImage[i].Hide();
            }

            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.AppendCallback(() =>
            {
                m_sunImage.GetComponent<UGUISpriteAnimation>().play();
            });
        }
    }

    // 点击打开窗户
    public void OnClickOpenWindow()
    {
    }

    // 太阳动画结束
    public void SunAnimationOver()
    {
        // Stage 0 shows sprite 2 alone for 4 loops at 5 fps. Stage 1 shows sprites 3 and 4. Stage
        // 2 plays sprites 5 to 7 once at 1 fps while the sun moves to y 323. Stage 3 loops sprites
        // 8 to 10. Once m_sunType reaches 4, further calls do nothing, and m_sunSprite needs at
        // least 11 entries.
        if (m_sunType == 0)
        {
            UGUISpriteAnimation anim = m_sunImage.GetComponent<UGUISpriteAnimation>();
            m_sunImage.sprite = m_sunSprite[2];
            anim.SpriteFrames = new Sprite[] { m_sunSprite[2] };
            anim.LoopTime = 4;
            anim.FPS = 5;
            anim.play();
            m_sunType++;
        }
        else if (m_sunType == 1)
        {
            UGUISpriteAnimation anim = m_sunImage.GetComponent<UGUISpriteAnimation>();
            m_sunImage.sprite = m_sunSprite[3];
            anim.SpriteFrames = new Sprite[] { m_sunSprite[3], m_sunSprite[4] };
            anim.LoopTime = 4;
            anim.FPS = 5;
            anim.play();
            m_sunType++;
        }
        else if (m_sunType == 2)
        {
            UGUISpriteAnimation anim = m_sunImage.GetComponent<UGUISpriteAnimation>();
            m_sunImage.sprite = m_sunSprite[5];
            anim.SpriteFrames = new Sprite[] { m_sunSprite[5], m_sunSprite[6], m_sunSprite[7] };
            anim.LoopTime = 1;
            anim.FPS = 1;
            anim.play();
            m_sunType++;
            m_sunImage.rectTransform.DOLocalMoveY(323, 2f);
        }
        else if (m_sunType == 3)
        {
            // Final stage: the stoats leave, the sun loops forever (LoopTime -1), the thaw image
            // shows, and m_isGetup lets the next quilt click succeed.
            for (int i = 0; i < m_stoatDownImage.Length; i++)
            {
                m_stoatDownImage[i].Hide();
            }
            UGUISpriteAnimation anim = m_sunImage.GetComponent<UGUISpriteAnimation>();
            m_sunImage.sprite = m_sunSprite[8];
            anim.SpriteFrames = new Sprite[] { m_sunSprite[8], m_sunSprite[9], m_sunSprite[10] };
            anim.LoopTime = -1;
            anim.FPS = 5;
            anim.play();
            m_sunType++;
            m_thawImage.Show();
            m_bedPlayerObject.Satisfaction();
            m_isGetup = true;
        }
    }

    // 点击冰
    public void OnClickIce()
    {
        // Salt removes the ice and turns off its touch area so it takes no more clicks. The awl
        // breaks the ice and broom and fails with 2. Any other item does nothing.
        if (m_bag.IsSelect("GetUpM13_Salt"))
        {
            m_bag.UseItem(true);

            m_iceImage.Hide();
            m_touchIce.raycastTarget = false;
            GameDataManager.SaveOperationData("GetUpM13UseSalt");
        }
        else if (m_bag.IsSelect("GetUpM13_Awl"))
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem(true);

            m_broomBreakImage.Show();
            m_iceBreakImage.Show();
            m_iceImage.Hide();
            m_broomImage.Hide();
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
            OpenFailure(2);
        }
    }

    // 点击斧头
    public void OnClickAxe()
    {
        // Over 1 s the axe turns to 180 and then to 360 degrees while it jumps 40 units high to
        // (-18, 291). On finishing it is set to that anchored position and its sprite animation
        // starts.
        Sequence seq = DOTween.Sequence();
        seq.InsertCallback(0, () =>
        {
            m_axeImage.rectTransform.DOLocalRotate(new Vector3(0, 0, 180), 0.5f, RotateMode.Fast);
        });
        seq.InsertCallback(0.5f, () =>
        {
            m_axeImage.rectTransform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.Fast);
        });
        seq.InsertCallback(0, () =>
        {
            m_axeImage.rectTransform.DOLocalJump(new Vector3(-18, 291, 0), 40, 1, 1f).OnComplete(() =>
            {
                m_axeImage.rectTransform.anchoredPosition = new Vector3(-18, 291, 0);
                m_axeImage.GetComponent<UGUISpriteAnimation>().play();
            });
        });
    }

    // 斧头动画结束
    public void AxeAinmationOver()
    {
        // The monster's face blinks with a 0.6 s period (0.3 s shown, 0.3 s hidden) for as long as
        // the scene runs, and the player looks unwilling.
        m_axeImage.Hide();
        m_monsterImage.Show();
        m_speakImage.Show();
        m_speakImage.GetComponent<UGUISpriteAnimation>().play();

        Sequence seq = DOTween.Sequence();
        seq.Append(m_monsterFaceImage.Show(0));
        seq.AppendInterval(0.3f);
        seq.Append(m_monsterFaceImage.Hide(0));
        seq.AppendInterval(0.3f);
        seq.SetLoops(-1);
        m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceUnwillingness);
    }

    // 电扇吹向玩家
    public void FanForPlayer()
    {
        // The fan is checked again because this method is public. The item is used up and the fan
        // shows for 1 s through CoroutineManager.
        if (m_bag.IsSelect("GetUpM13_Fan"))
        {
            m_bag.UseItem(true);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_fanImage[1].Show();
            m_fanImage[1].GetComponent<UGUISpriteAnimation>().play();

            CoroutineManager.Instance.DelayStart(1f, () =>
            {
                m_fanImage[1].Hide();
            });
        }
    }

    // 冰动画结束
    public void IceImageAinmationOver()
    {
        // Plays the ice sprite animation again after a 3 s pause.
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(3);
        seq.AppendCallback(() =>
        {
            m_iceImage.GetComponent<UGUISpriteAnimation>().play();
        });
    }
}
