/*
 * Runs a puzzle scene built from tweened sequences of images. Clicking rocks and crack spots fills
 * the player's bag and reveals a woman and a phone, while using bag items on the man or on the
 * quilt starts scripted reactions that end in success or failure. The counters rockCount and
 * m_crackleCount and the flag m_isAnimation are shared between the click handlers and the
 * sequences they start. Several sequences set the loading background as a raycast target while
 * they play.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission11 : MissionBase {

    bool m_isBarbecueOk;

    /// <summary>
    /// Set while a rock throw or phone sequence is playing so that a second use of either item does
    /// nothing; only the phone sequence clears it.
    /// </summary>
    public bool m_isAnimation;
    private int m_attackCount;
    public Image m_smallRockImage;
    /// <summary>
    /// Pickups left. OnClickRock takes one and each rock throw gives one back, so after four
    /// pickups and one throw a fifth pickup succeeds.
    /// </summary>
    int rockCount = 4;
    public Image m_collideImage;
    public Image[] m_angerFaceImage;
    public Image m_primitiveManImage;
    public Image m_fireImage;

    public Sprite[] m_primitiveSpirte;

    public Image[] m_grabImage;

    public Image[] m_crackleImage;
    public Image[] m_touchCrackleImage;
    /// <summary>
    /// One click counter per crack that can change: slot 0 is crack index 1 and slot 1 is crack
    /// index 4. It is allocated in Init, so OnClickCrackle must not run before Init.
    /// </summary>
    int[] m_crackleCount;
    public Sprite[] m_crackleSprite2;
    public Sprite[] m_crackleSprite5;
    public Image[] m_womanImage;
    public Image m_phoneImage;

    public Image m_attackImage;
    public Image m_coldImage;
    public Image m_coldFaceImage;
    public Image m_bedSheetImage;
    public Image m_takeOutManImage;
    public Image m_takeOutImage;

    public Image m_eatNoodlesPlayerImage;
    public Image m_collywobblesImage;
    public Image m_leftHandImage;
    public Image m_cupnoodlesImage;
    public Image m_rightHandImage;
    public Image m_gladfaceImage;
    public Image m_eatFaceImage;

    public Image m_smallBarbecueImage;

    public Image m_loveImage;
    public Image m_rockFallImage;

    public override void Init(MissionName Name)
    {
        base.Init(Name);
        
        InitBed(BedObject.QuiltType.QuiltTypeOriginal);
        m_crackleCount = new int[2];
    }

    /// <summary>
    /// Adds a rock to the bag only while pickups remain; clicks at zero are ignored.
    /// </summary>
    public void OnClickRock()
    {
        if (rockCount > 0) {
            m_bag.GetItem(GameDataManager.GetItemInfo("GetUpM6Rock"), true, false);
            rockCount--;
        }
    }

    public override void OnClickQuilt()
    {
        // Any of the three feedable items sends the click to OnClickFeed; with anything else or
        // nothing selected, the quilt click fails.
        if (m_bag.IsSelect("GetUpM11_Barbecue")||m_bag.IsSelect("GetUpM5_Cellphone")||m_bag.IsSelect("GetUpM11_TakeOut")) {
            OnClickFeed();
        } else {
            m_bedPlayerObject.OnClickQuiltFailure();
        }
    }

    /// <summary>
    /// Reacts to the selected bag item in a fixed priority order: rock, then cellphone, then
    /// take-out.
    /// </summary>
    public void RockAttack() {
        if (m_bag.IsSelect("GetUpM6Rock")) {
            if (!m_isAnimation)
            {
                // A zero-duration move snaps the rock to its launch point, so every throw starts
                // from the same place.
                m_smallRockImage.transform.DOLocalMove(new Vector3(-104, 371, 0), 0, false);
                m_bag.UseItem(true);
                m_attackCount++;
                rockCount++;

                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                m_isAnimation = true;
                m_smallRockImage.Visiable();
                var sequnce = DOTween.Sequence();
                // One hop to the target with jump power 40 over 0.5 seconds; OutBack slightly
                // overshoots before settling.
                sequnce.Append(m_smallRockImage.transform.DOLocalJump(new Vector3(-190, 351, 0), 40, 1, 0.5f, false).SetEase(Ease.OutBack));
                sequnce.AppendCallback(() => {
                    m_angerFaceImage[0].Show();
                    m_collideImage.Show();
                    m_smallRockImage.Hide();
                });
                // The anger face and impact image stay up for one second before the grab starts.
                sequnce.AppendInterval(1.0f);
                sequnce.AppendCallback(() => {
                    m_angerFaceImage[0].Hide();
                    m_angerFaceImage[1].Hide();
                    m_collideImage.Hide();

                    GrabManAnimation();

                });
            }
        }else if (m_bag.IsSelect("GetUpM5_Cellphone")) {
            if (!m_isAnimation)
            {
                m_isAnimation = true;
                m_bag.UseItem(true);

                var sequnce = DOTween.Sequence();
                // The man's sprite goes 1 at 0s, 2 at 1.5s and back to 0 at 3.5s. The take-out
                // then appears and becomes clickable at 4.5s.
                sequnce.AppendCallback(() => {
                    m_primitiveManImage.sprite = m_primitiveSpirte[1];
                });
                sequnce.AppendInterval(1.5f);
                sequnce.AppendCallback(() => {
                    m_primitiveManImage.sprite = m_primitiveSpirte[2];
                });
                sequnce.AppendInterval(2.0f);
                sequnce.AppendCallback(() => {
                    m_primitiveManImage.sprite = m_primitiveSpirte[0];
                });
                sequnce.AppendCallback(() => {
                    m_takeOutManImage.Show();
                    m_takeOutImage.Show();
                });
                sequnce.AppendInterval(1.0f);
                sequnce.AppendCallback(() => {
                    m_takeOutImage.raycastTarget = true;
                    m_isAnimation = false;
                });
            }

        }else if (m_bag.IsSelect("GetUpM11_TakeOut")) {
            // Unlike the other two branches, the take-out branch does not check or set
            // m_isAnimation.
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem(true);
            m_angerFaceImage[1].Show();
            m_fireImage.Show();
            m_fireImage.GetComponent<UGUISpriteAnimation>().play();
        }
    }

    /// <summary>
    /// Hides the man and the player and shows both grab images. It shakes the second one for two
    /// seconds (strength 5 on x, vibrato 30, randomness 90) and then opens the failure screen.
    /// </summary>
    public void GrabManAnimation() {
        m_primitiveManImage.Hide();
        m_bedPlayerObject.m_playerObject.Hide();

        m_grabImage[0].Show();
        m_grabImage[1].Show();

        var sequnce = DOTween.Sequence();
        sequnce.Append(m_grabImage[1].transform.DOShakePosition(2, new Vector3(5, 0, 0), 30, 90, false, true));
        sequnce.AppendCallback(() => {
            OpenFailure();
        });
    }

    /// <summary>
    /// For crack index 1, clicks one to three set sprites 0, 1 and 2, and the third click also
    /// shows the woman. A fourth click starts PrimitiveManHeiXiu and disables the touch area. Crack
    /// 4 works the same way with the phone, and its fourth click gives the cellphone.
    /// </summary>
    public void OnClickCrackle(int index) {
        // Every index plays the rock fall, including 0, 2 and 3, which change nothing else.
        ShowRockFall(index);
        if (index == 1) {
            if (m_crackleCount[0]<3) {
                m_crackleImage[index].sprite = m_crackleSprite2[m_crackleCount[0]];
                m_crackleCount[0]++;
                if (m_crackleCount[0]==3) {
                    m_womanImage[0].Show();
                }
            }
            else {
                PrimitiveManHeiXiu();
                m_touchCrackleImage[index].raycastTarget = false;
            }
        }else if (index == 4) {
            if (m_crackleCount[1]<3) {
                m_crackleImage[index].sprite = m_crackleSprite5[m_crackleCount[1]];
                m_crackleCount[1]++;
                if (m_crackleCount[1]==3) {
                    m_phoneImage.Show();
                }
            }
            else {
                m_phoneImage.Hide();
                m_bag.GetItem(GameDataManager.GetItemInfo("GetUpM5_Cellphone"), true, false);

                // Records the cellphone pickup as saved operation data.
                GameDataManager.SaveOperationData("GetUpM11GetCellphone");
                m_touchCrackleImage[index].raycastTarget = false;
            }
        }
    }

    /// <summary>
    /// Not called within this class. It swaps the attack image for a shivering cold image that
    /// shakes for 10 seconds, and one second later starts the bed sheet and love animations.
    /// </summary>
    public void AttackAnimationOver() {
        var sequnce = DOTween.Sequence();
        sequnce.AppendCallback(() => {
            m_attackImage.Hide();
            m_coldImage.Show();
            m_coldImage.transform.DOShakePosition(10, new Vector3(5, 0, 0), 30, 90, false, true);
            m_coldFaceImage.Show();
        });
        sequnce.AppendInterval(1.0f);
        sequnce.AppendCallback(() => {
            m_bedSheetImage.Visiable();
            m_bedSheetImage.GetComponent<UGUISpriteAnimation>().play();

            m_loveImage.Visiable();
            m_loveImage.GetComponent<UGUISpriteAnimation>().play();
        });
    }

    /// <summary>
    /// Replaces the woman image, plays the man's anger animation for two seconds, and then removes
    /// both figures, starts the attack animation and opens the quilt.
    /// </summary>
    void PrimitiveManHeiXiu() {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        var sequnce = DOTween.Sequence();
        // The results of Hide and Show are appended to the sequence, so these calls return tweens.
        sequnce.Append(m_womanImage[0].Hide());
        sequnce.Append(m_womanImage[1].Show());
        sequnce.AppendCallback(() => {
            m_angerFaceImage[2].Visiable();
            m_angerFaceImage[2].GetComponent<UGUISpriteAnimation>().play();
        });
        sequnce.AppendInterval(2.0f);
        sequnce.AppendCallback(() => {
            m_angerFaceImage[2].Hide();
            m_primitiveManImage.Hide();
            m_womanImage[1].InVisiable();
            m_attackImage.Visiable();
            m_attackImage.GetComponent<UGUISpriteAnimation>().play();
            m_bedPlayerObject.OpenQuilt();
        });
    }

    /// <summary>
    /// Swaps the quilted player for the noodle-eating figure while the quilt fades out over one
    /// second. The eating face starts 1.5 seconds later.
    /// </summary>
    public void EatTakeOut() {
        var sequnce = DOTween.Sequence();
        sequnce.AppendCallback(() => {
            m_bedPlayerObject.m_playerObject.Hide();
            m_bedPlayerObject.m_shiverImage.Hide();
            m_bedPlayerObject.m_openquiltImage.Visiable();
            m_bedPlayerObject.m_quiltImage.DOFade(0, 1.0f);
            m_eatNoodlesPlayerImage.Show();

            m_rightHandImage.Show();
            m_cupnoodlesImage.Show();
            m_leftHandImage.Show();
        });
        sequnce.AppendInterval(1.5f);
        sequnce.AppendCallback(() => {
            m_eatFaceImage.Visiable();
            m_eatFaceImage.GetComponent<UGUISpriteAnimation>().play();
        });
    }

    /// <summary>
    /// The only path in this class that ends with the quilt succeeding: the glad face shows for 1.5
    /// seconds, then the eating images are hidden.
    /// </summary>
    public void EatOver() {
        var sequnce = DOTween.Sequence();
        sequnce.AppendCallback(() => {
            m_eatFaceImage.Hide();
            m_gladfaceImage.Show();
        });
        sequnce.AppendInterval(1.5f);
        sequnce.AppendCallback(() => {
            m_rightHandImage.Hide();
            m_cupnoodlesImage.Hide();
            m_leftHandImage.Hide();
            m_eatNoodlesPlayerImage.Hide();
            m_gladfaceImage.Hide();
            m_bedPlayerObject.OnClickQuiltSucceed();
        });
    }

    /// <summary>
    /// Consumes the selected item. Barbecue leads to a stomach-ache failure, the cellphone to a
    /// failure after two seconds, and the take-out to the eating sequence.
    /// </summary>
    public void OnClickFeed()
    {
        if (m_bag.IsSelect("GetUpM11_Barbecue"))
        {
            m_bag.UseItem(true);

            var sequnce = DOTween.Sequence();
            sequnce.Append(m_smallBarbecueImage.Show());
            sequnce.AppendInterval(1.0f);
            sequnce.AppendCallback(() => {
                m_smallBarbecueImage.Hide();
                // SetFace is given EatAnimationOver as the callback for when the eating face
                // finishes.
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceEat, EatAnimationOver);

            });
        }
        else if (m_bag.IsSelect("GetUpM5_Cellphone"))
        {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem(true);
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFacePlayGame, null);
            OpenFailure(2.0f);
        }
        else if (m_bag.IsSelect("GetUpM11_TakeOut"))
        {
            m_bag.UseItem(true);
            EatTakeOut();
            GameDataManager.SaveOperationData("GetUpM11UseTakeOut");
        }
    }

    /// <summary>
    /// Repeats the quilt-opening steps of EatTakeOut but shows the stomach-ache image and opens the
    /// failure screen after two seconds. The face type argument is not used.
    /// </summary>
    public void EatAnimationOver(PlayerObject.PlayerFaceType type)
    {
        m_bedPlayerObject.m_playerObject.Hide();
        m_bedPlayerObject.m_shiverImage.Hide();
        m_bedPlayerObject.m_openquiltImage.Visiable();
        m_bedPlayerObject.m_quiltImage.DOFade(0, 1.0f);
        m_collywobblesImage.Show();
        OpenFailure(2.0f);
    }

    /// <summary>
    /// Places the rock fall over one of five crack spots. An index outside 0 to 4 keeps the last
    /// position but still plays the animation.
    /// </summary>
    public void ShowRockFall(int index) {
        m_rockFallImage.Show();
        if (index==0) {
            m_rockFallImage.rectTransform.anchoredPosition = new Vector2(-235, 441);
        }
        else if (index == 1) {
            m_rockFallImage.rectTransform.anchoredPosition = new Vector2(-108, 365);
        }
        else if (index == 2) {
            m_rockFallImage.rectTransform.anchoredPosition = new Vector2(24, 427);
        }
        else if (index == 3) {
            m_rockFallImage.rectTransform.anchoredPosition = new Vector2(120, 332);
        }
        else if (index == 4) {
            m_rockFallImage.rectTransform.anchoredPosition = new Vector2(242, 381);
        }
        m_rockFallImage.GetComponent<UGUISpriteAnimation>().play();
    }

    /// <summary>
    /// Not called within this class. It hides the rock fall image once its animation has played.
    /// </summary>
    public void RockFallAinmationOver() {
        m_rockFallImage.InVisiable();
    }
}
