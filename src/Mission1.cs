/*
 * Bedroom mission won by warming the room before pulling the quilt. Using the selected remote item
 * on the air unit starts heating one second later. After that, each per-second updateTime tick
 * from MissionBase raises the shown temperature by 3, and OnClickQuilt succeeds only once it has
 * reached 22. A bomb-dismantle event ends the mission as a success.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Mission1 : MissionBase {

    public Image m_musicImage;
    public Image m_airImage;
    public Image m_quiltImage;
    public Image m_headImage;
    public Image m_openquiltImage;
    public Image m_endshieldImage;
    public Image m_delightfulnessfaceImage;
    public Image m_slipperImage;
    public Image m_starImage;
    public Text m_airText;
    public Image m_shiverImage;
    public Image m_nudemanImage;
    public Image m_manImage;

    public Image m_coldImage;

    /// <summary>
    /// Threshold shared by the one-off satisfaction reaction and the quilt check.
    /// </summary>
    const int m_temperatureOK = 22;

    bool m_isOnAir = false;
    /// <summary>
    /// Starts at 7. Steps of 3 give 10, 13, 16, 19 and then 22, where satisfaction fires on the
    /// fifth heating tick; after that come 25, 28 and 30, where the clamp holds it.
    /// </summary>
    int m_airTemperature = 7;

    public override void Init(MissionName Name)
    {
        base.Init(Name);

        InitBed();

    }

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
    public void MusicMove()
    {
        // Finishes any tweens still running on the note, so a repeated call restarts from a clean
        // state. The 1 s fade queued after the first 0.5 s move overlaps the last two moves, so
        // the note vanishes as it reaches its top.
        m_musicImage.DOComplete();

        Sequence moveSequence = DOTween.Sequence();
        m_musicImage.rectTransform.localPosition = new Vector2(-10, 10);
        m_musicImage.DOFade(1, 0);
        moveSequence.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(-20, 50, 0), 0.5f));
        moveSequence.AppendCallback(delegate ()
        {
            m_musicImage.DOFade(0, 1);

        });
        moveSequence.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(0, 90, 0), 0.5f));
        moveSequence.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(-20, 130, 0), 0.5f));
    }

    public override void OnClickQuilt()
    {
        if (m_airTemperature >= m_temperatureOK)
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
        if (m_bag.IsSelect("GetUpM1Remote"))
        {
            GameDataManager.SaveOperationData("GetUpUseGetUpM1Remote");
            m_bag.UseItem(true);
            m_airImage.Show();
            m_airText.Show();
            Sequence delaySequence = DOTween.Sequence();
            // Heating begins only after this 1 s delay, so the first temperature step comes on a
            // later tick.
            delaySequence.InsertCallback(1, delegate ()
            {
                m_isOnAir = true;
            });
        }
    }

    public override void BombDismantle()
    {
        Debug.Log("BombDismantle");
        // 拆除炸弹
        OpenSucceed();
    }
}
