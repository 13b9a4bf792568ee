/*
 * Runs one mission's puzzle logic, where each public handler responds to a click on a scene
 * element. Most handlers check which bag item is selected, and then either advance the puzzle with
 * DOTween sequences and saved operations or play a failure animation and call OpenFailure. The
 * flags tie the steps together. Cutting the wire with scissors blocks the shock path, and using
 * the hot wheel enables the fan. The fan then sets m_isGetUp, and that is what makes a later quilt
 * click succeed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Random = UnityEngine.Random;

public class Mission9 : MissionBase {
    //0上午金箍棒
    public Image m_goldenCudgelImage;//金箍棒
    public Image m_sunWukong;//孙悟空
    public Image m_sunWukongBodyImage;//孙悟空身体
    public Image m_sunWukongHandimage;//孙悟空手
    public Image m_spearImage;//长枪
    //1下午电线
    public Image m_wireImage;
    public Image m_insertWireImage;
    public Image m_bombImage;//插着电线的炸弹
    public Image m_hot_waterImage;//插着电线的开水炸弹
    public Image[] m_electricityImage;
    public GameObject m_nezhaObject;//哪吒
    //2楼上风扇
    public Image m_leafImage;//燃叶子
    public Image m_redLeafImage;//燃叶子变红
    public Image[] m_flyImage;//梦中飞虫
    private int[] m_flyType;//飞虫子类型，1朝右，-1朝左
    public float[] m_rightFlyPoint;//右边飞虫子的位置点
    public float[] m_leftFlyPoint;//左边飞虫子的位置点
    public Image m_hotwheelImage;//风火轮
    public GameObject m_strongMagnetImage;//强磁铁
    //给哪吒炼枪
    public Image m_swellImage;//膨胀液
    public Image m_magnetImage;//红色烧红的炼枪炉子拆开
    public Image m_nezhaImage;
    private bool m_isHotFan;
    //3.5早上风火轮
    public Image m_fireImage;
    private bool m_isGetUp;
    private bool m_isUseScissor;
    /// <summary>
    /// Sets up the bed, starts the fly movement, and starts the endless fight loop.
    /// </summary>
    public override void Init(MissionName Name) {
        base.Init(Name);
        InitBed(BedObject.QuiltType.QuiltTypeNormal);
        FlyFlying();
        Contest();
    }

    /// <summary>
    /// Success needs m_isGetUp from the fan step. Using the hot wheel directly on the quilt counts
    /// as a failure.
    /// </summary>
    public override void OnClickQuilt() {
        if (m_isGetUp) {
            m_bedPlayerObject.OnClickQuiltSucceed();
        } else if (m_bag.IsSelect("GetUpM9HotWheel")) {
            // Makes the loading background a raycast target while the failure plays out.
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem();
            m_fireImage.Show();
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
            OpenFailure(3);
        } else {
            m_bedPlayerObject.OnClickQuiltFailure();
        }
    }

    public void OnClickTrash() {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
        OpenFailure(2);
    }

    /// <summary>
    /// Kept in a field so that OnClickPlayer can kill the endless loop once either fighter is
    /// targeted.
    /// </summary>
    Sequence contestseq;
    /// <summary>
    /// Each half turns both weapons over 1 second and then waits 1 second, so one swing cycle takes
    /// 2 seconds.
    /// </summary>
    private void Contest() {
        contestseq = DOTween.Sequence();
        contestseq.AppendCallback(() => {
            m_goldenCudgelImage.rectTransform.DOLocalRotate(new Vector3(0, 0, -10), 1);
            m_spearImage.rectTransform.DOLocalRotate(new Vector3(0, 0, 30), 1);
        });
        contestseq.AppendInterval(1);
        contestseq.AppendCallback(() => {
            m_goldenCudgelImage.rectTransform.DOLocalRotate(new Vector3(0, 0, 0), 1);
            m_spearImage.rectTransform.DOLocalRotate(new Vector3(0, 0, -20), 1);
        });
        contestseq.AppendInterval(1);
        // A loop count of -1 repeats forever, until Kill is called.
        contestseq.SetLoops(-1);
    }

    #region 两人争吵danceTitle0

    /// <summary>
    /// 两人争吵danceTitle0
    /// </summary>
    public void OnClickWire() {
        // With the scissors selected, the wire is cut and added to the bag as an item. This also
        // sets a flag that disables the shock branch for the rest of the mission.
        if (m_bag.IsSelect("GetUpM9Scissor")) {
            m_isUseScissor = true;
            m_bag.UseItem();
            m_wireImage.Hide();
            m_bag.GetItem(GameDataManager.GetItemInfo("GetUpM9Wire"), true, false);
            GameDataManager.SaveOperationData("GetUpM9GetM9Wire");
        } else if (!m_isUseScissor) {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_wireImage.Hide();
            m_insertWireImage.Show();
            Sequence seq = DOTween.Sequence();
            seq.Append(m_insertWireImage.DOFade(1, 1));
            seq.AppendCallback(() => {
                m_hot_waterImage.Visiable();
                m_hot_waterImage.GetComponent<UGUISpriteAnimation>().play();
            });
        }
    }

    //开水炸完炸炸弹
    public void HotWaterAnimationOver() {
        m_hot_waterImage.Hide();
        m_bombImage.Visiable();
        m_bombImage.GetComponent<UGUISpriteAnimation>().play();
        m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceElectricity);
    }
    //插上插座动画9.4
    public void OnClickSocketAinmaiton() {
        // After a 1 second wait, shows every electricity image and makes m_magnetImage clickable.
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(1);
        seq.AppendCallback(() => {
            for (int i = 0; i < m_electricityImage.Length; i++) {
                m_electricityImage[i].Show();
            }
            m_magnetImage.raycastTarget = true;
        });
    }
    #endregion

    #region 给哪吒炼枪

    /// <summary>
    /// Index 1 is the success path. It gives the hot wheel and saves GetUpM9GetHotWheel. Any other
    /// index plays the failure path.
    /// </summary>
    public void OnClickPlayer(int index) {
        if (m_bag.IsSelect("GetUpM9ReinforceMagnet")) {
            m_bag.UseItem();
            contestseq.Kill();
            Sequence seq = DOTween.Sequence();
            if (index == 1) {
                GameDataManager.SaveOperationData("GetUpM9GetHotWheel");
                seq.AppendCallback(() => {
                    m_strongMagnetImage.SetActive(true);
                });
                seq.AppendInterval(1);
                // The magnet stays visible for 1 second, then the wheel drops to local y -67 over
                // 1 second, and after one more second it moves into the bag.
                seq.Append(m_hotwheelImage.transform.DOLocalMoveY(-67, 1));
                seq.AppendInterval(1);
                seq.AppendCallback(() => {
                    m_strongMagnetImage.SetActive(false);
                    m_hotwheelImage.InVisiable();
                    m_bag.GetItem(GameDataManager.GetItemInfo("GetUpM9HotWheel"), true, false);
                });
                seq.Append(m_nezhaObject.transform.DOLocalMoveY(-150, 1));
                seq.AppendCallback(() => {
                    m_sunWukong.Show();
                    m_goldenCudgelImage.Hide();
                    m_sunWukongHandimage.Hide();
                    m_sunWukongBodyImage.Hide();
                });
            } else {
                // OpenFailure is called here straight away, while the tweens started above are
                // still running.
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                m_spearImage.transform.DOLocalRotate(new Vector3(0, 0, 30), 1);
                m_goldenCudgelImage.DOFade(0, 1);
                seq.Append(m_goldenCudgelImage.DOFade(0, 1));
                seq.Append(m_nezhaObject.transform.DOLocalMoveX(-20, 1));
                seq.AppendCallback(() => {
                    m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
                });
                OpenFailure(3);
            }
        } else if (m_bag.IsSelect("GetUpM9Slingshot")) {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bag.UseItem();
            contestseq.Kill();
            Sequence seq = DOTween.Sequence();
            seq.Append(m_swellImage.DOFade(1, 1));
            seq.AppendInterval(1);
            seq.Append(m_nezhaObject.transform.DOLocalMoveX(100, 1));
            seq.Append(m_nezhaImage.transform.DOLocalMoveX(0, 1));
            seq.AppendCallback(() => {
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
                OpenFailure(2);
            });
        }
    }
    #endregion

    #region 2楼上风扇8页

    /// <summary>
    /// Only sets the flag. The fan reads it later.
    /// </summary>
    public void UseGetUpM9HotWheel() {
        m_isHotFan = true;
    }

    //烟燃烧，风扇开
    public void OnClickFanOn() {
        // With the flag set, the fan click completes the puzzle. Without it, the leaf burns and
        // failure follows after 2 seconds.
        if (m_isHotFan) {
            m_redLeafImage.GetComponent<UGUISpriteAnimation>().play();
            m_isGetUp = true;
            m_bedPlayerObject.Satisfaction();
            GameDataManager.SaveOperationData("GetUpM9FanOn");
        } else {
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_leafImage.GetComponent<UGUISpriteAnimation>().play();
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(2);
            seq.AppendCallback(() => {
                m_bedPlayerObject.m_openquiltImage.Visiable();
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceToothAgue);
                OpenFailure(2);
            });
        }
    }

    //飞虫子飞
    private void FlyFlying() {
        // Starts one sequence per fly, and each sequence runs once.
        m_flyType = new int[m_flyImage.Length];
        for (int i = 0; i < m_flyImage.Length; i++) {
            // A per-iteration copy, so that each closure targets its own fly and not the final
            // value of the shared loop counter.
            int index = i;
            // The upper bound is exclusive, so time falls in 100 to 199 and the duration in 1.00
            // to 1.99 s. For example, 150 gives 1.5 s.
            int time = Random.Range(100, 200);
            float timeSencond = time / 100f;
            Sequence seq = DOTween.Sequence();
            seq.AppendCallback(() => {
                // Gives 0 or 1. A zero-duration scale on x faces the fly left (-1) or right (1)
                // instantly.
                int direction = Random.Range(0, 2);
                if (direction == 0) {
                    m_flyImage[index].transform.DOScaleX(-1, 0);
                } else {
                    m_flyImage[index].transform.DOScaleX(1, 0);

                }
            });
            seq.AppendCallback(() => {
                // The target is always below and to the left: x from -159 to -110 and y from -99
                // to -50.
                int x = Random.Range(110, 160);
                int y = Random.Range(50, 100);
                m_flyImage[index].transform.DOLocalMove(new Vector3(-x, -y, 0), timeSencond);
            });
        }
    }
    #endregion
}
