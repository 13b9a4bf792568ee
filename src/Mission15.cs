/*
 * Runs this level's thermostat display, light switch and bulb. The remote on the air conditioner
 * counts the display down to -10 and ends in a frozen failure. Green pepper on it makes the
 * display flicker and fails, while green pepper on the quilt or mouth plays the eating face and
 * succeeds. A tie-bar on the bulb swaps the exclamation hint for a question mark, and that decides
 * which pop-up later bulb clicks open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 第15个关卡
/// </summary>
public class Mission15 : MissionBase
{
    // 亮Image
    public Image m_lightImage;
    // 温度
    private int m_airTemperature = 10;
    // 判断是否取走灯泡
    private bool m_isGetBulb = false;
    // 判断电灯是否点亮
    private bool m_isLight = false;
    // 温度
    public Text m_airText;
    // 谜语
    public bool m_isQuestion;
    // 感叹号
    public Image m_exclamationImage;
    // 问号
    public Image m_questionImage;
    // 显示绿辣椒评论
    public BagPopBase m_ShowGreenPepperPop;
    // 显示远程遥控器信息
    public BagPopBase m_ShowRemotePop;
    // 辣椒
    public Image m_chiliGoodsImage;
    /// <summary>
    /// 变化的次数
    /// </summary>
    private int m_count = 0;

    // 初始化
    public override void Init(MissionName Name)
    {
        base.Init(Name);

        InitBed(BedObject.QuiltType.QuiltTypeNormal);

        m_airText.text = m_airTemperature.ToString();
    }

    // 点击开关
    public void OnClickSwitch()
    {
        // m_isLight flips on every click, even after the bulb is taken; the light image follows it
        // only while the bulb is still in place.
        m_isLight = !m_isLight;
        if (!m_isGetBulb)
        {
            if (m_isLight)
            {
                m_lightImage.Show();
            }
            else
            {
                m_lightImage.Hide();
            }
        }
    }

    // 重写点击被子方法
    public override void OnClickQuilt()
    {
        // 如果手里的道具是 绿辣椒 玩家可以通过被子
        if (m_bag.IsSelect("GetUpM15_GgreenPepper"))
        {
            // 点击嘴巴
            OnClickMouth();
        }
        else
        {
            m_bedPlayerObject.OnClickQuiltFailure();
        }
    }

    // 点击嘴巴
    public void OnClickMouth()
    {
        if (m_bag.IsSelect("GetUpM15_GgreenPepper"))
        {
            GameDataManager.SaveOperationData("GetUpM15UseGgreenPepper");
            m_bag.UseItem(true);
            // ChewAnimationOver runs when the eating face ends and completes the get-up; input
            // stays blocked until then.
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceEat, ChewAnimationOver);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        }
    }

    // 咀嚼动画结束
    public void ChewAnimationOver(PlayerObject.PlayerFaceType type)
    {
        m_bedPlayerObject.Satisfaction();
        m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceGlad);
        m_bedPlayerObject.OnClickQuiltSucceed();
    }

    // 点击空调
    public void OnClickAir()
    {
        // 如果手里的道具是 遥控器
        if (m_bag.IsSelect("GetUpM1Remote"))
        {
            // The item key is used as it stands. 21 callbacks 0.1 s apart show 10, 9, … down to
            // -10, and then the frozen animation leads to FrozenAnimationOver and failure 1.
            m_bag.UseItem(true);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_airText.Show();
            m_airText.text = m_airTemperature.ToString();
            Sequence seq = DOTween.Sequence();
            // All the callbacks share this one captured local, so each one carries on from the
            // value the last one left.
            int temperature = 10;
            for (int i = 0; i < 10 * 2 + 1; i++)
            {
                seq.AppendCallback(() =>
                {
                    if (temperature < -10)
                    {
                        temperature = -10;
                    }
                    m_airText.text = temperature.ToString();
                    temperature--;
                });
                seq.AppendInterval(0.1f);
            }
            seq.AppendCallback(() =>
            {
                m_bedPlayerObject.m_shiverImage.Hide();
                m_bedPlayerObject.m_playerObject.FrozenEffectAction(FrozenAnimationOver);
            });
        }
        // 如果手里的道具是 绿辣椒
        else if (m_bag.IsSelect("GetUpM15_GgreenPepper"))
        {
            m_bag.UseItem(true);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_chiliGoodsImage.Show();
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(1);
            seq.Append(m_chiliGoodsImage.transform.DOLocalMove(new Vector3(160, 400, 0), 1f));
            // After a 1 s wait and the 1 s pepper move, eight steps 0.5 s apart switch the display
            // between 15 and 12 by the parity of m_count, starting with 15. Failure 1 comes after
            // 4 s.
            for (int i = 0; i < 8; i++)
            {
                seq.AppendCallback(() =>
                {
                    if (m_count % 2 == 0)
                    {
                        m_airText.text = "15";
                    }
                    else
                    {
                        m_airText.text = "12";
                    }
                    m_count++;
                });
                seq.AppendInterval(0.5f);
            }
            seq.AppendCallback(() =>
            {
                OpenFailure(1);
            });
        }
    }

    /// <summary>
    /// 冻结动画结束
    /// </summary>
    /// <param name="type">Type.</param>
    public void FrozenAnimationOver(PlayerObject.PlayerActionType type)
    {
        OpenFailure(1);
    }

    // 用灯泡
    public void OnClickUseBulb()
    {
        // Once the bulb is taken, the light stays hidden whatever state the switch is in.
        m_isGetBulb = true;
        m_lightImage.Hide();
    }

    // 点击灯泡
    public void OnClickBulb()
    {
        // The tie-bar sets m_isQuestion, so later bulb clicks with other items open the
        // green-pepper pop-up instead of the remote pop-up.
        if (m_bag.IsSelect("GetUpM15_TieBar"))
        {
            GameDataManager.SaveOperationData("GetUpM15UseTieBar");
            m_bag.UseItem(true);
            m_isQuestion = true;
            m_exclamationImage.Hide();
            m_questionImage.Show();
        }
        else
        {
            if (m_isQuestion)
            {
                m_ShowGreenPepperPop.Btn_Open();
            }
            else
            {
                m_ShowRemotePop.Btn_Open();
            }
        }
    }
}
