/*
 * Plays the level banner. It picks a background and label sprite pair by mission group, builds a
 * one- or two-digit level number, shows the mission's bomb image, and slides the pieces in and out
 * with one DOTween sequence. While the sequence runs, the current mission is held in its
 * touch-lose state, and the final callback releases it.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 提示UI
/// </summary>
public class Window_Hint : WindowBase {
    //提示全物体
    public GameObject m_hintObject;
    //炸弹图
    public Sprite[] m_bombSprite;
    public Image m_bombImage;
    //领带底图
    public Image m_necktieBgImage;
    //领带数字图
    public Image m_necktieImage;
    //数字部分
    public Image[] m_numberImage;
    //数字图阵列
    public Sprite[] m_numberSprite;
    //领带底图阵列
    public Sprite[] m_necktieBgSprite;
    //领带数字阵列
    public Sprite[] m_necktieSprite;
    /// <summary>
    /// 播放动画方法
    /// </summary>
    /// <param name="name"></param>
    public void runTextAnimation(MissionName name)
    {
        AdManager.Instance.ShowBannerAd(false);
        // The mission is read once here, so the end callback releases that same mission even if
        // another one has started.
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        // The level number shown is the enum value plus one; for example, value 11 gives index 12.
        int index = (int)name + 1;
        //领带/染色
        if (name == MissionName.Mission3 || name == MissionName.Mission14) { 
             m_necktieBgImage.sprite = m_necktieBgSprite[1]; 
             m_necktieImage.sprite = m_necktieSprite[1];
        }
        //交叉/尖嘴
        else if (name == MissionName.Mission4 || name == MissionName.Mission8 || name == MissionName.Mission13) { 
             m_necktieBgImage.sprite = m_necktieBgSprite[2];
             m_necktieImage.sprite = m_necktieSprite[2];
        }
        //仰卧/X字
        else if (name == MissionName.Mission6 || name == MissionName.Mission11) { 
             m_necktieBgImage.sprite = m_necktieBgSprite[3];
             m_necktieImage.sprite = m_necktieSprite[3];
        }
        //圆弧/缺两个
        else if (name == MissionName.Mission7 || name == MissionName.Mission16) {
             m_necktieBgImage.sprite = m_necktieBgSprite[4];
             m_necktieImage.sprite = m_necktieSprite[4];
        }
        //欢迎/祝你成功...
        else {          
             m_necktieBgImage.sprite = m_necktieBgSprite[0];
             m_necktieImage.sprite = m_necktieSprite[0];
        }

        //是否为双数字
        if ((int)name < 9) {
             m_numberImage[0].sprite = m_numberSprite[index];
             ExtendClass.SetActive (m_numberImage[1], false);
             m_numberImage [0].SetNativeSize ();
        } 
        else {
             m_numberImage[0].sprite = m_numberSprite[1];
             m_numberImage[1].sprite = m_numberSprite[index%10];
             ExtendClass.SetActive (m_numberImage[1], true);
             m_numberImage [0].SetNativeSize ();
             m_numberImage [1].SetNativeSize ();
        }
        //判断当前关卡，是否设置该动画为touchlose状态
        if (mission) {
            mission.setTouchLose (true);
        }
             
        //激活当前对象
        m_necktieBgImage.gameObject.SetActive(true);
        int bombImageIndex = (int)name;
        m_bombImage.sprite = m_bombSprite[bombImageIndex];
        // The sequence lasts 3.2 seconds: 0.3 s background in, 0.8 s label in, 1 s hold, 0.8 s
        // label out, 0.3 s background out.
        var seq = DOTween.Sequence();
        seq.Append(m_necktieBgImage.transform.DOLocalMoveX(244, 0.3f).SetEase(Ease.Linear));
        seq.Append(m_necktieImage.transform.DOLocalMoveX(-128, 0.8f));
        seq.AppendInterval(1f);
        seq.Append(m_necktieImage.transform.DOLocalMoveX(222, 0.8f).SetEase(Ease.Linear));
        seq.Append(m_necktieBgImage.transform.DOLocalMoveX(430, 0.3f));
        seq.AppendCallback(() =>
        {
             m_necktieBgImage.gameObject.SetActive(false);
            //判断当前关卡，是否设置该动画为touchlose状态
            if (mission) {
                mission.setTouchLose (false);
            }
        });
    }
}
