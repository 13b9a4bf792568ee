/*
 * Runs one wake-up level's puzzle, built from a light switch, curtain, lightning, a falling ball,
 * a UFO that flies back and forth, and a thrown baseball. Init prepares the bed and starts an
 * endless UFO flight loop. The flags m_isSwitch, m_isOpenWindow and m_isShakeCurtain decide which
 * touch areas accept raycasts and which click handlers act. Using the UFO item on the player or
 * quilt ends in OnClickQuiltSucceed. The baseball, whether used from the bag or clicked, knocks
 * the player out and ends in OpenFailure.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//
//MainScene（起床第十二关，史上最难起床关）
//
public class Mission12 : MissionBase
{
    #region 成员变量
    public Image m_closetDoorImage;       //衣柜门
    public Image[] m_lightningImage;      //雷电
    public Image m_shadowImage;           //阴影
    public Image[] m_lightImage;          //灯光
    /// <summary>
    /// Set to true once in OnClickWindow and never cleared here. While it is true, OnClickSwitch
    /// changes nothing but the switch flag.
    /// </summary>
    private bool m_isOpenWindow;          //是否打开了窗帘
    public Image m_ballImage;             //球
    public Image m_touchBall;             //点击球的响应区域
    public Image m_touchSwitch;           //点击开关的响应区域
    public Image m_effectsImage;          //特效
    public Image m_attackBallImage;       //球攻击
    public Image m_touchUfo;              //点击UFO的响应区域
    public Image m_playerImage;           //人物
    public Image m_playerFaceImage;       //人物脸
    public Image m_baseballImage;         //棒球
    public Image m_bagImage;              //布包
    public Image m_faintImage;            //晕倒
    public RectMask2D m_UFO;              //UFO(整个动画都放在这个Mask2D里)
    /// <summary>
    /// Looping sequence created in UfoAnimation. OnClickUfo kills it so that no new flight starts.
    /// </summary>
    private Sequence ufoSeq;              //UFO动画
    public Image m_UFOImage;              //UFO
    /// <summary>
    /// Alternates 0 and 1. With 0 the UFO flies from x -160 to 130, and with 1 it flies back.
    /// </summary>
    private int m_ufoType;                //UFO类型
    /// <summary>
    /// Becomes true only at the end of the curtain sequence. After that, turning the light on also
    /// makes the ball clickable.
    /// </summary>
    private bool m_isShakeCurtain;        //窗帘是否摇动
    private Sequence shakeCurtainSeq;     //窗帘摇动动画
    public Image m_baseballPlayerImage;   //棒球手(远处的选手)
    #endregion

    #region 重写父类方法
    /// <summary>
    /// Starts true, meaning the light is on. OnClickAir and OnClickWindow only act once this has
    /// been toggled to false.
    /// </summary>
    private bool m_isSwitch = true;       //是否是开关
    /*
     * @brief 初始化
     */
    public override void Init(MissionName Name)
    {
        base.Init(Name);
        InitBed(BedObject.QuiltType.QuiltTypeNormal);
        // The UFO loop starts with the level and keeps running until OnClickUfo kills it.
        UfoAnimation();
    }

    /*
     * @brief 点击被子
     */
    public override void OnClickQuilt()
    {
        // When either item is selected, a quilt click takes the same path as clicking the player.
        // Any other quilt click plays the failure reaction.
        if (m_bag.IsSelect("GetUpM12_UFO"))
        {
            OnClickPlayer();        //可被子合并点击人物逻辑
        }
        else if (m_bag.IsSelect("GetUpM12_Baseball"))
        {
            OnClickPlayer();        //可被子合并点击人物逻辑
        }
        else
        {
            m_bedPlayerObject.OnClickQuiltFailure();
        }
    }
    #endregion

    #region 特殊的逻辑
    /*
     * @brief 移动衣柜门
     */
    public void MoveClosetDoor()
    {
        // Slides the door to local x -150 over 2 s. The switch touch area becomes clickable only
        // when the slide ends, so the switch can't be used earlier.
        m_closetDoorImage.transform.DOLocalMoveX(-150f, 2f).OnComplete(delegate {
            m_touchSwitch.raycastTarget = true;
        });
    }

    ////
    // 点击开关/雷电
    ////
    public void OnClickAir()
    {
        // Acts only in the dark. It turns on raycasts on the shared loading background, starts the
        // first lightning animation and kills any running ball-drop sequence.
        if (!m_isSwitch)
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_lightningImage[0].Visiable();
            m_lightningImage[0].GetComponent<UGUISpriteAnimation>().play();
            if (shakeCurtainSeq != null)
            {
                shakeCurtainSeq.Kill();
            }
        }
    }

    /*
     * @brief 雷电小人
     */
    public void ShowLightningMan()
    {
        // Swaps the first lightning image for the second, then flickers random bolts. Each of the
        // 8 loops shows bolts, waits 0.2 s and hides every image from index 2 up, about 1.6 s in
        // all.
        m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceElectricity, null);
        m_lightningImage[0].InVisiable();
        m_lightningImage[1].Visiable();
        m_lightningImage[1].GetComponent<UGUISpriteAnimation>().play();
        Sequence showLightningMan = DOTween.Sequence();
        showLightningMan.AppendCallback(delegate
        {
            RandShowLightning();
        });
        showLightningMan.AppendInterval(0.2f);
        showLightningMan.AppendCallback(delegate
        {
            for (int i = 2; i < m_lightningImage.Length; i++)
            {
                m_lightningImage[i].InVisiable();
            }
        });
        showLightningMan.SetLoops(8);
    }

    /*
     * @brief 随机显示某个闪电
     */
    private void RandShowLightning()
    {
        // Integer Random.Range excludes its maximum, so randShow is 0 or 1 and each bolt index is
        // 2, 3 or 4. The array therefore needs at least five images.
        int randShow = UnityEngine.Random.Range(0, 2);
        if (randShow == 0)
        {
            int randLight = UnityEngine.Random.Range(0, 3);
            m_lightningImage[2 + randLight].Show(0f);
        }
        else
        {
            int randLightOne = UnityEngine.Random.Range(0, 3);
            // The two draws can match, for example both 1, which shows index 3 twice, so the
            // two-bolt branch may light only one bolt.
            int randLightTwo = UnityEngine.Random.Range(0, 3);
            m_lightningImage[2 + randLightOne].Show(0f);
            m_lightningImage[2 + randLightTwo].Show(0f);
        }
    }

    /*
     * @brief 点击开关
     */
    public void OnClickSwitch()
    {
        // The flag is flipped first, and both branches test the new state. With the curtain open,
        // a toggle changes only the flag.
        m_isSwitch = !m_isSwitch;
        if (!m_isSwitch)
        {
            if (!m_isOpenWindow)
            {
                m_shadowImage.gameObject.SetActive(true);
                m_lightImage[1].raycastTarget = false;
                if (m_isOpenWindow)
                {
                    m_touchBall.raycastTarget = true;
                }
                else
                {
                    m_touchBall.raycastTarget = false;
                }
                // Recorded only when the light goes off while the curtain is still closed.
                GameDataManager.SaveOperationData("GetUpM12SetSwitch");
            }
        }
        else
        {
            if (!m_isOpenWindow)
            {
                m_shadowImage.gameObject.SetActive(false);
                m_lightImage[1].raycastTarget = true;
                // The ball becomes clickable with the light back on only after the curtain
                // sequence has set m_isShakeCurtain.
                m_touchBall.raycastTarget = m_isShakeCurtain;
            }
        }
    }

    /*
     * @brief 打开窗帘
     */
    public void OnClickWindow()
    {
        // The curtain opens only in the dark and only once, because m_isOpenWindow stays true
        // afterwards.
        if (!m_isSwitch && !m_isOpenWindow)
        {
            m_isOpenWindow = true;
            m_lightImage[1].GetComponent<UGUISpriteAnimation>().play();
        }
    }

    /*
     * @brief 窗帘动画播放完成
     */
    public void ShakeCurtainAnimationOver()
    {
        m_lightImage[3].InVisiable();
        // The rotation callback starts a 1.5 s spin of 180 degrees without being waited on, so it
        // overlaps the 3 s drop to y -215. The final callback restores the lit state the way
        // OnClickSwitch does and enables the ball's touch area.
        shakeCurtainSeq = DOTween.Sequence();
        shakeCurtainSeq.AppendCallback(delegate
        {
            m_ballImage.transform.DORotate(new Vector3(0, 0, 180), 1.5f);
        });
        shakeCurtainSeq.Append(m_ballImage.transform.DOLocalMoveY(-215f, 3f));
        shakeCurtainSeq.AppendCallback(delegate
        {
            m_isShakeCurtain = true;
            m_shadowImage.gameObject.SetActive(false);
            m_lightImage[1].raycastTarget = true;
            m_touchBall.raycastTarget = m_isShakeCurtain;
        });
    }

    /*
     * @brief UFO动画
     */
    private void UfoAnimation()
    {
        // Each loop pass starts one random flight and then waits 3 s.
        ufoSeq = DOTween.Sequence();
        ufoSeq.AppendCallback(delegate
        {
            RandomUfo();
        });
        ufoSeq.AppendInterval(3f);
        ufoSeq.SetLoops(-1);
    }

    /*
     * @brief 随机UFO
     */
    private void RandomUfo()
    {
        float left = -160f;
        float right = 130f;
        // Range(0, 120) gives 0..119, so y and endY fall in -60..59. time is 200..399 divided by
        // 100, which is 2.00 to 3.99 s, and can be longer than the 3 s interval.
        float y = UnityEngine.Random.Range(0, 120) - 60;
        float endY = UnityEngine.Random.Range(0, 120) - 60;
        float time = UnityEngine.Random.Range(200, 400) / 100f;
        m_UFOImage.rectTransform.anchoredPosition = new Vector2(m_ufoType == 0 ? left : right, y);
        m_UFOImage.rectTransform.DOLocalMove(new Vector3(m_ufoType == 0 ? right : left, endY, 0), time);
        // Flips 0 to 1 and 1 back to 0, so consecutive flights go in opposite directions.
        m_ufoType++;
        if (m_ufoType > 1)
        {
            m_ufoType = 0;
        }
    }

    /*
     * @brief 点击UFO
     */
    public void OnClickUfo()
    {
        GameDataManager.SaveOperationData("GetUpM12GetUFOImage");
        // Tweens on the UFO are paused and the loop is killed so the UFO stays where it was
        // clicked. The mask is disabled so the UFO is no longer clipped, and it is moved to last
        // sibling so it draws on top.
        m_UFOImage.rectTransform.DOPause();
        ufoSeq.Kill();
        m_UFOImage.rectTransform.DOPause();
        m_UFO.enabled = false;
        m_UFO.transform.SetAsLastSibling();
        Sequence ufoToBag = DOTween.Sequence();
        ufoToBag.AppendCallback(delegate
        {
            m_effectsImage.Hide();
            m_attackBallImage.Hide();
        });
        // After a 1 s wait the UFO rocks to +10, -10 and +10 degrees, 0.3 s each, then moves to
        // (-105, -200) over 1 s. Only then is m_touchUfo made clickable.
        ufoToBag.AppendInterval(1f);
        ufoToBag.Append(m_UFOImage.rectTransform.DORotate(new Vector3(0, 0, 10f), 0.3f));
        ufoToBag.Append(m_UFOImage.rectTransform.DORotate(new Vector3(0, 0, -10f), 0.3f));
        ufoToBag.Append(m_UFOImage.rectTransform.DORotate(new Vector3(0, 0, 10f), 0.3f));
        ufoToBag.Append(m_UFOImage.rectTransform.DOLocalMove(new Vector3(-105, -200f, 0), 1f));
        ufoToBag.AppendCallback(delegate
        {
            m_touchUfo.raycastTarget = true;
        });
    }

    /*
     * @brief 点击人物
     */
    public void OnClickPlayer()
    {
        if (m_bag.IsSelect("GetUpM12_UFO"))
        {
            // The UFO item is consumed. The player images show and the quilt opens, and after 1.5
            // s the images hide and the success path runs.
            GameDataManager.SaveOperationData("GetUpM12UseUFO");
            m_bag.UseItem(true);
            Sequence useUFO = DOTween.Sequence();
            useUFO.AppendCallback(delegate
            {
                m_playerImage.Show();
                m_playerFaceImage.Show();
                m_bedPlayerObject.OpenQuilt();
            });
            useUFO.AppendInterval(1.5f);
            useUFO.AppendCallback(delegate
            {
                m_playerImage.Hide();
                m_playerFaceImage.Hide();
                m_bedPlayerObject.OnClickQuiltSucceed();
            });
        }
        else if (m_bag.IsSelect("GetUpM12_Baseball"))
        {
            // The ball is placed at (10, -200) and hops to (240, 13), where the player faints. It
            // then makes three small bounces to (350, -30) before failure opens after 2 s.
            m_bag.UseItem(true);
            m_baseballImage.Visiable();
            m_baseballImage.rectTransform.localPosition = new Vector3(10, -200, 0);
            Sequence baseballSeq = DOTween.Sequence();
            baseballSeq.AppendCallback(delegate
            {
                m_baseballImage.rectTransform.DORotate(new Vector3(0.8f, 0.8f, 0.8f), 1f);
            });
            baseballSeq.Append(m_baseballImage.rectTransform.DOLocalJump(new Vector3(240, 13, 0), 40f, 1, 1f));
            baseballSeq.AppendCallback(delegate
            {
                m_bagImage.Show();
                m_faintImage.Show();
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceFaint, null);
            });
            baseballSeq.Append(m_baseballImage.rectTransform.DOLocalJump(new Vector3(350, -30, 0), 30f, 3, 1f));
            baseballSeq.AppendCallback(delegate
            {
                m_baseballImage.Hide();
                OpenFailure(2f);
            });
        }
    }

    /*
     * @brief 点击棒球
     */
    public void OnClickBaseball()
    {
        m_baseballImage.Show();
        Sequence baseballSeq = DOTween.Sequence();
        baseballSeq.AppendCallback(delegate
        {
            m_baseballImage.rectTransform.DORotate(new Vector3(0.5f, 0.5f, 0.5f), 1f);
        });
        // The callback inserted at 0.8 s falls inside the first 1 s jump, so the distant batter's
        // animation starts just before the ball reaches (-40, 210).
        baseballSeq.InsertCallback(0.8f, delegate
        {
            m_baseballPlayerImage.GetComponent<UGUISpriteAnimation>().play();
        });
        baseballSeq.Append(m_baseballImage.rectTransform.DOLocalJump(new Vector3(-40, 210, 0), 40f, 1, 1f));
        baseballSeq.AppendCallback(delegate
        {
            m_baseballImage.rectTransform.DORotate(Vector3.one, 1f);
        });
        // The second jump brings the ball to (210, -100), where the player faints. The last
        // bounces and the failure match the baseball-item path.
        baseballSeq.Append(m_baseballImage.rectTransform.DOLocalJump(new Vector3(210, -100f, 0), 40f, 1, 1f));
        baseballSeq.AppendCallback(delegate
        {
            m_bagImage.Show();
            m_faintImage.Show();
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceFaint, null);
        });
        baseballSeq.Append(m_baseballImage.rectTransform.DOLocalJump(new Vector3(350, -50, 0), 30f, 3, 1f));
        baseballSeq.AppendCallback(delegate
        {
            m_baseballImage.Hide();
            OpenFailure(2f);
        });
    }
    #endregion
}
