/*
 * Runs one bedroom puzzle scene in which a bag item selected in m_bag is applied to a clickable
 * target. Each click handler checks the selected item, consumes it with UseItem(true) and plays a
 * DOTween sequence of image shows, hides and moves. That sequence either ends in OpenFailure or
 * leaves the next target clickable. Three flags carry state between handlers: m_isUseUmbrella, set
 * by OnClickMan, changes what OnClickScuttle does, while m_isOpenWindow and m_isPickUpMoney let
 * OnClickOpenWindow and PickUpMoney run in either order and still pick the same police shadow.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Mission4 : MissionBase
{
    public Image m_clockImage;
    public UGUISpriteAnimation m_frozenImage;

    public Image m_slipperImage;
    public Image m_oldshadowImage;
    /// <summary>
    /// Index 0 is the shadow shown while the window is closed and index 1 the one shown once it is
    /// open; PickUpMoney and OnClickOpenWindow keep exactly one of them visible.
    /// </summary>
    public Image[] policeshadowImage; 
    
    public Image m_openWindowImage;
    public Image m_oldsFaceImage;
    public Image m_stickOldManImage;
    public Image m_fightImage;

    public Image[] m_snowedUnderImage;
    public Image m_handImage;
    public Image m_righthandImage;
    public Image m_headUpImage;
    public Image[] m_useStickImage;

    public Image[] m_parasolImage;
    public Image m_parasolItemImage;
    /// <summary>
    /// Set only by the umbrella branch of OnClickMan and never cleared here; OnClickScuttle reads
    /// it to choose between the snow-down path and the buried-in-snow failure.
    /// </summary>
    private bool m_isUseUmbrella;
    public Image m_snowDownAnimImage;
    public Image m_snowDownImage;

    public Image[] m_snowImage;

    public Image m_sweaterImage;
    public Image m_lineImage;
    public Image m_openWindowTouchImage;
    /// <summary>
    /// Together with m_isPickUpMoney, this lets the window and the money be handled in either
    /// order.
    /// </summary>
    private  bool m_isOpenWindow;  

    /// <summary>
    /// Kept so a second rope click can kill the running sequence before a new one starts.
    /// </summary>
    private Sequence ropeSeq;

    private bool m_isPickUpMoney;
    public Image m_stoveImage;
    public Image m_libstoveImage;

    public Image[] m_policeImage;

    public Image m_manhandcuffsImage;
    public UGUISpriteAnimation m_bgImage;
    public Image[] m_stoveCollapseImage;

    public GameObject m_louverObject;
    public GameObject m_windowObject;
    public Image m_attackImage;

    public Image m_effectImage;

    public override void Init(MissionName Name)
    {
        // Calls the base Init first, then starts the clock animation and the bed setup in the
        // scene.
        base.Init(Name);
        ClockShake();
        InitVerticalBed();
        m_bedPlayerObject.m_slipperImage.SetActive(false);
    }

    void ClockShake()
    {
        // Rocks the clock to -5 then +5 degrees over 0.2 s each; SetLoops(-1) repeats this
        // forever, and the sequence isn't kept in a field, so this class can't stop it.
        Sequence seq = DOTween.Sequence();
        seq.Append(m_clockImage.transform.DORotate(new Vector3(0, 0, -5), 0.2f));
        seq.Append(m_clockImage.transform.DORotate(new Vector3(0, 0, 5), 0.2f));
        seq.SetLoops(-1);
    }

    public override void OnClickQuilt()
    {
        // With the umbrella or clothing selected, a quilt click counts as a click on the man; with
        // any other selection it plays the frozen effect, which ends in failure.
        if (m_bag.IsSelect("GetUpM4Umbrella"))
        {
            OnClickMan();
        }
        else if (m_bag.IsSelect("GetUpM4Clothing"))
        {
            OnClickMan();
        }
        else
        {
            // Makes the shared loading background a raycast target; no code in this class switches
            // it back.
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bedPlayerObject.m_openquiltImage.Visiable();
            m_bedPlayerObject.m_shiverImage.Hide();
            m_bedPlayerObject.m_quiltImage.Hide();
            m_parasolImage[0].Hide();
            m_parasolImage[1].Hide();
            m_headUpImage.Hide();
            m_bedPlayerObject.m_playerObject.FrozenEffectAction(FrozenAnimationOver);
        }
    }

    public void FrozenAnimationOver(PlayerObject.PlayerActionType type)
    {
        // Fails the mission after a 1.0 s delay argument, once the frozen animation reports it has
        // finished.
        OpenFailure(1.0f);
    }

    public void OnClickOpenWindow()
    {
        m_isOpenWindow = true;
        // If the money was picked up before the window opened, the shadow is switched here;
        // otherwise PickUpMoney will pick index 1 itself.
        if (m_isPickUpMoney)
        {
            policeshadowImage[1].Show();
            policeshadowImage[0].Hide();
        }
    }

    public void OnClickAttackMan()
    {
        if (m_bag.IsSelect("GetUpM4Stick"))
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem(true);
            // Timeline: stick fades in over 1 s, swings to -30 degrees over 0.5 s, the hit effect
            // appears, a 0.1 s nudge to -32 degrees follows, then a 1 s fade-out and a 1 s face
            // fade-in, so the fight starts at 3.6 s.
            Sequence seq = DOTween.Sequence();
            seq.Append(m_stickOldManImage.DOFade(1.0f, 1.0f));
            seq.Append(m_stickOldManImage.transform.DORotate(new Vector3(0, 0, -30f), 0.5f));
            seq.AppendCallback(() =>
                {
                    m_effectImage.Visiable();
                });
            seq.Append(m_stickOldManImage.transform.DORotate(new Vector3(0, 0, -32f), 0.1f));
            seq.Append(m_stickOldManImage.DOFade(0, 1f));
            seq.AppendCallback(() =>
                {
                    m_effectImage.Hide();
                });
            seq.Append(m_oldsFaceImage.DOFade(1.0f, 1.0f));
            seq.AppendCallback(() =>
                {
                    m_bedPlayerObject.OpenQuilt();
                    m_oldshadowImage.InVisiable();
                    m_oldsFaceImage.InVisiable();
                    m_fightImage.Visiable();
                    m_fightImage.GetComponent<UGUISpriteAnimation>().play();
                });


        }
        else if (m_bag.IsSelect("GetUpM4Money"))
        {
            m_bag.UseItem(true);
            GameDataManager.SaveOperationData("GetUpUseM4Money");
            Sequence seq = DOTween.Sequence();
            // Stops the attack target from taking further clicks, so the money can't be used on it
            // twice.
            m_attackImage.raycastTarget = false;
            // Runs at time 0 and clears the old man and the open-window police shadow; after 1 s
            // the parasol item becomes visible and clickable.
            seq.AppendCallback(() =>
                {
                    m_oldshadowImage.Hide();
                    m_oldsFaceImage.Hide();
                    m_stickOldManImage.Hide();
                    policeshadowImage[1].Hide();
                });

            seq.AppendInterval(1);
            seq.AppendCallback(() =>
                {
                    m_parasolItemImage.Show();
                    m_parasolItemImage.raycastTarget = true;
                });
        }

    }

    public void OnClickScuttle()
    {
        if (m_bag.IsSelect("GetUpM4Stick"))
        {
            m_bag.UseItem(true);
            GameDataManager.SaveOperationData("GetUpUseM4Stick");
            // Only the no-umbrella path ends in failure, so only that path turns on the loading
            // background raycast target.
            if (!m_isUseUmbrella)
            {
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            }
            for (int i = 0; i < m_useStickImage.Length; i++)
            {
                m_useStickImage[i].Show();
            }

            m_bedPlayerObject.m_playerObject.Hide();
            m_headUpImage.Show();
            m_handImage.Show();
            if (m_isUseUmbrella)
            {
                // A zero duration moves the parasol to its raised position at once.
                m_parasolImage[0].transform.DOLocalMove(new Vector3(-129, 271, 0), 0);
                m_parasolImage[1].Visiable();

                m_righthandImage.Show();
            }

            Sequence seq = DOTween.Sequence();
            // Both stick tweens start together at time 0 (0.5 s and 1 s long); the 1.5 s interval
            // waits past the longer one before the sticks are hidden. This needs at least three
            // stick images.
            seq.AppendCallback(() =>
                {
                    m_useStickImage[1].transform.DOLocalMove(new Vector3(-222, 460), 0.5f);
                    m_useStickImage[2].transform.DOLocalMove(new Vector3(-212, 580), 1f);
                });
            seq.AppendInterval(1.5f);
            seq.AppendCallback(() =>
                {
                    
                    for (int i = 0; i < m_useStickImage.Length; i++)
                    {
                        m_useStickImage[i].Hide();
                    }

                    if (m_isUseUmbrella)
                    {
                        m_snowDownAnimImage.Show();
                        // With the umbrella, snow falls on it instead of the player;
                        // SnowDownAnimOver restores the bed scene afterwards.
                        m_snowDownAnimImage.GetComponent<UGUISpriteAnimation>().playByDelayTime(1);
                    }
                });

            if (!m_isUseUmbrella)
            {
                // Swaps the three snowed-under frames every 0.5 s (at 1.5 s, 2.0 s and 2.5 s),
                // then fails at 4.0 s; m_snowedUnderImage needs at least three entries.
                seq.AppendCallback(() =>
                    {
                        m_snowedUnderImage[0].Show();
                        m_snowedUnderImage[0].transform.DOLocalMoveY(227f, 0.5f);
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

        }
    }

    public void OnClickMan()
    {
        // The umbrella branch doesn't make the loading background a raycast target, so the scene
        // stays playable for the stick step that follows.
        if (m_bag.IsSelect("GetUpM4Umbrella"))
        {
            GameDataManager.SaveOperationData("GetUpUseM4Umbrella");
            m_bag.UseItem(true);
            m_bedPlayerObject.m_playerObject.Hide();
            m_headUpImage.Show();
            m_parasolImage[0].Show();
            m_handImage.Show();
            m_isUseUmbrella = true;
        }
        else  if (m_bag.IsSelect("GetUpM4Clothing"))
        {
            GameDataManager.SaveOperationData("GetUpUseM4Clothing");
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem(true);
            // The clothing branch is the success route: the bed object handles the quilt result
            // and the slipper is removed.
            m_bedPlayerObject.OnClickQuiltSucceed();
            m_slipperImage.Hide();
        }
    }
     
    public void OnClickRope()
    {
        if (ropeSeq != null)
        {
            // Kill(false) stops the old sequence where it is, without jumping it to its end, so
            // repeated clicks restart the rope and snow from the top.
            ropeSeq.Kill(false);
        }
        for (int i = 0; i < m_snowImage.Length; i++)
        {
            m_snowImage[i].Show();
        }
        // Snaps the first snow image to y 778 with zero duration so each fall starts from the same
        // height.
        m_snowImage[0].transform.DOLocalMoveY(778f, 0);
        ropeSeq = DOTween.Sequence();
        ropeSeq.Append(m_lineImage.transform.DOLocalMoveY(430f, 0.3f));
        ropeSeq.Append(m_lineImage.transform.DOLocalMoveY(480f, 0.4f));
        ropeSeq.Append(m_lineImage.transform.DOLocalMoveY(440f, 0.3f));
        ropeSeq.Append(m_lineImage.transform.DOLocalMoveY(480f, 0.5f));
        // The line bobs for 0.3+0.4+0.3+0.5 = 1.5 s, then the snow falls for 2 s, ending at 3.5 s.
        ropeSeq.Append(m_snowImage[0].transform.DOLocalMoveY(-60, 2f).SetEase(Ease.InSine));
        // Inserted at 3.5 s, the moment the fall finishes, so all snow images hide as soon as they
        // land.
        ropeSeq.InsertCallback(3.5f, () =>
        {
            for (int i = 0; i < m_snowImage.Length; i++)
            {
                m_snowImage[i].Hide();
            }
        });
    }

    public void OnClickStove()
    {
        if (m_bag.IsSelect("GetUpM4Stick"))
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem(true);
            m_stoveImage.Hide();
            m_libstoveImage.Hide();
            for (int i = 0; i < m_stoveCollapseImage.Length; i++)
            {
                m_stoveCollapseImage[i].Show();
            }
            // The background animation starts after 1.5 s, before the 2 s callback changes the
            // player's face and turns off the window, louver and shadow objects.
            m_bgImage.playByDelayTime(1.5f);
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(2f);
            seq.AppendCallback(() =>
                {
                    m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceElectricity);
                    m_louverObject.SetActive(false);
                    m_windowObject.SetActive(false);
                        m_oldshadowImage.SetActive(false);
                        policeshadowImage[0].SetActive(false);
                        policeshadowImage[1].SetActive(false);
                });
        }
        else if (m_bag.IsSelect("GetUpM4Money"))
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem(true);
            Sequence seq = DOTween.Sequence();
            // Money on the stove: the stove slides to x -20 over 1 s and a police officer replaces
            // the shadows; 1.5 s later the handcuffs appear; failure follows 2 s after that, 4.5 s
            // after the click.
            seq.Append(m_libstoveImage.transform.DOLocalMoveX(-20, 1f));
            seq.AppendCallback(() =>{
                policeshadowImage[0].Hide();
                policeshadowImage[1].Hide();
                m_policeImage[0].Show();
            });
            seq.AppendInterval(1.5f);
            seq.AppendCallback(() =>
                {
                    policeshadowImage[0].Hide();
                    policeshadowImage[1].Hide();
                m_policeImage[0].Hide();
                m_policeImage[1].Show();
                m_manhandcuffsImage.Show();
                m_bedPlayerObject.OpenQuilt();
            });
            seq.AppendInterval(2f);
            seq.AppendCallback(() =>
                {
                    OpenFailure();
                });
        }
    }

    public void SnowDownAnimOver()
    {
        // Undoes the umbrella and stick poses by putting the player back under the quilt and
        // hiding the head, hands and both parasols.
        m_bedPlayerObject.m_playerObject.Show();
        m_bedPlayerObject.m_quiltImage.Show();
        m_bedPlayerObject.m_openquiltImage.Hide();
        m_headUpImage.Hide();
        m_parasolImage[0].Hide();
        m_parasolImage[1].Hide();
        m_handImage.Hide();
        m_righthandImage.Hide();
        m_snowDownAnimImage.InVisiable();
        m_snowDownImage.Show();
        m_sweaterImage.Show();
        // Leaves the snow lying on the floor and makes the sweater clickable.
        m_sweaterImage.raycastTarget = true;
    }

    public void PickUpMoney()
    {
        // Chooses the shadow from the window state so the result is the same whichever of the two
        // actions came first.
        if (m_isOpenWindow)
        {
            policeshadowImage[1].Show();
            policeshadowImage[0].Hide();
        }
        else
        {
            policeshadowImage[0].Show();
            policeshadowImage[1].Hide();
        }
        
        m_isPickUpMoney = true;
    }
}
