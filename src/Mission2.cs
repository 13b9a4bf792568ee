/*
 * Runs a puzzle where the air conditioner must reach m_temperatureOK for the quilt click to
 * succeed. The remote item switches the unit on after 1 s, and dropping the chili into it sets
 * m_isUseChili; from then on each updateTime call raises the reading by 3. Eating the chili
 * instead, from the mouth or the quilt, plays a chewing face whose end callback leads to failure.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Mission2 : MissionBase
{
    public Image m_musicImage;
    public Image m_airImage;
    public Image m_redAirImage;
    //辣椒的火
    public Image m_faceFireImage;
    //红色风口的火
    public Image m_airFireImage;
    public Text m_airText;
    //?元空调温度;
    private const int m_temperatureOK = 22;
    private bool m_isOnAir = false;
    private bool m_isUseChili = false;
    public Image m_chiliGoodsImage;
    /// <summary>
    /// Starts at 10: with +3 per tick it goes 13, 16, 19 and reaches 22 on the fourth tick, then
    /// 25, 28 and a clamped 30.
    /// </summary>
    private int m_airTemperature = 10;
    public override void Init(MissionName Name)
    {
        base.Init(Name);
        InitBed(BedObject.QuiltType.QuiltTypeNormal);
    }

    public override void updateTime()
    {
        if (m_isOnAir && m_isUseChili)
        {
            m_airTemperature += 3;
            if (m_airTemperature > 30)
            {
                m_airTemperature = 30;
            }
            // Satisfaction fires only on an exact match; a start or step that skipped 22 would
            // never trigger it.
            if (m_airTemperature == m_temperatureOK)
            {
                m_bedPlayerObject.Satisfaction();
            }
            m_airText.text = m_airTemperature.ToString();
        }
    }
    public void MusicMove()
    {
        // Completes any tweens still running on the note, so a repeated call restarts from the
        // reset position.
        m_musicImage.DOComplete();
        Sequence s = DOTween.Sequence();
        m_musicImage.rectTransform.localPosition = new Vector2(-10, 10);
        m_musicImage.DOFade(1, 0f);
        // Three 0.5 s rises; the 1 s fade to transparent starts after the first and spans the
        // other two.
        s.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(-20, 50, 0), 0.5f));
        s.AppendCallback(() => {
            m_musicImage.DOFade(0, 1);
        });
        s.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(0, 90, 0), 0.5f));
        s.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(-20, 130, 0), 0.5f));
    }
    public override void OnClickQuilt()
    {
        // A selected chili is eaten rather than tested against the temperature.
        if(m_bag.IsSelect("GetUpM2Chili"))
        {
            OnClickMouth();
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
    public void OnClickAir()
    {
        if (m_isOnAir)
        {
            if (m_bag.IsSelect("GetUpM2Chili"))
            {
               GameDataManager.SaveOperationData("UseGetUpM2Chili");
                m_bag.UseItem();
                m_chiliGoodsImage.Show();
                Sequence s = DOTween.Sequence();
                s.AppendInterval(1);
                s.Append(m_chiliGoodsImage.transform.DOLocalMove(new Vector3(-22, -10, 0), 1));
                // Heating and the red vent start only after the 1 s wait and 1 s move, so
                // updateTime ignores earlier ticks.
                s.AppendCallback(() => {
                    m_isUseChili = true;
                    m_airFireImage.Show();
                    m_redAirImage.Show();
                });
            }
        }
        else
        {
            // The unit is switched on with the remote item; m_isOnAir flips 1 s later, so a click
            // within that second still takes this branch.
            if (m_bag.IsSelect("GetUpM1Remote"))
            {
                GameDataManager.SaveOperationData("GetUpUseGetUpM2Remote");
                m_bag.UseItem();
                m_airImage.Show();
                m_airText.Show();
                m_airText.text = m_airTemperature.ToString();
                Sequence s = DOTween.Sequence();
                s.InsertCallback(1, () =>
                {
                    m_isOnAir = true;
                });
            }
        }
    }
    public void OnClickMouth()
    {
        if(m_bag.IsSelect("GetUpM2Chili"))
        {
            m_bag.UseItem();
            // ChewAnimationOver runs when the eating face finishes.
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceEat,ChewAnimationOver);
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        }
    }
    public override void BombDismantle()
    {
        Debug.Log("BombDismantle");
        // Dismantling the bomb goes straight to success.
        OpenSucceed();
    }
    public void ChewAnimationOver(PlayerObject.PlayerFaceType type)
    {
        m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFacePeppery);
        m_faceFireImage.Show();
        Sequence s = DOTween.Sequence();
        // OpenFailure runs 2 s after the peppery face and fire appear.
        s.InsertCallback(2, () =>
        {
            OpenFailure();
        });
    }
}
