/*
 * Runs a puzzle with a phone and an air conditioner: the number item sets the temperature straight
 * to m_temperatureOK, after which the quilt click succeeds and the clothes are cleared. Calling
 * the girl or the police from the phone, or jumping from the right-hand quilt, each plays a
 * sequence that ends in OpenFailure. Init starts an endless blink of the charge picture, and the
 * USB line item on the phone hides the no-power picture.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Mission3 : MissionBase {

    public Image m_musicImage;
    public Image m_airImage;
    public Image m_numberImage;
    public PopBase m_phonePop;
    public Text m_airText;
    public Image[] m_manjumpImage;
    private const int m_temperatureOK = 22;
    public Image[] m_girlImage;
    public Image m_closeImage;
    public Image m_parabolicImage;
    public Image m_sweaterHeadImage;
    public Image m_sweaterImage;
    public Image m_pantsImage;
    public Image m_shoeImage;
    public Image[] m_policeImage;
    public Image m_manhandcuffsImage;
    public PopBase m_phonePanel;
    public Image m_nopowerImage;
    public Image m_usbLineImage;
    public Image m_rechargeImage;
    private int m_airTemperature = 10;
    public override void Init(MissionName Name)
    {
        base.Init(Name);
        InitVerticalBed();
        // The blink loop runs for the whole mission; nothing here stops it.
        PhoneFlicker();
    }

    /// <summary>
    /// Left empty, so the temperature never drifts; OnClickAir is the only place it changes.
    /// </summary>
    public override void updateTime()
    {
    }
    public void OnClickPhone()
    {
        if (m_bag.IsSelect("GetUpM3UsbLine"))
        {
            m_bag.UseItem();
            GameDataManager.SaveOperationData("UseGetUpM3UsbLine");
            // The no-power picture is switched off and the USB line shown; the panel does not open
            // on this click.
            m_nopowerImage.SetActive(false);
            m_usbLineImage.Show();
        }
        else {
            m_phonePanel.Btn_Open();
        }
    }
    private void PhoneFlicker()
    {
        // One 3 s cycle: fade out over 1 s, hold 0.5 s, fade in over 1 s, hold 0.5 s, repeated
        // forever.
        Sequence s = DOTween.Sequence();
        s.Append(m_rechargeImage.DOFade(0, 1.0f));
        s.AppendInterval(0.5f);
        s.Append(m_rechargeImage.DOFade(1, 1.0f));
        s.AppendInterval(0.5f);
        s.SetLoops(-1);
    }
    public void OnClickCallGirl()
    {
        // Clicks stay blocked until OpenFailure ends the call sequence.
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        m_phonePop.Btn_Close();
        Sequence s = DOTween.Sequence();
        s.AppendCallback(()=> {
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceCall);
        });
        s.AppendInterval(1.5f);
        
        // A zero-length fade makes the note opaque before it rises in three 0.5 s steps while
        // fading out over 1 s.
        s.Append(m_musicImage.DOFade(1, 0f));
        s.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(-20, 50, 0), 0.5f));
        s.AppendCallback(() => {
            m_musicImage.DOFade(0, 1);
        });
        s.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(0, 90, 0), 0.5f));
        s.Append(m_musicImage.rectTransform.DOLocalMove(new Vector3(-20, 130, 0), 0.5f));
        s.Append(m_girlImage[0].DOFade(1, 1f));
        s.AppendCallback(()=> {
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceOpenEye);
        });
        s.Append(m_closeImage.DOFade(1, 1f));
        s.AppendInterval(0.5f);
        s.AppendCallback(()=> {
            m_girlImage[0].Hide();
            m_girlImage[1].Show();
        });
        s.AppendInterval(1.5f);
        // About 7.5 s in, the girl's reaction is swapped in, and failure follows 2 s later.
        s.AppendCallback(()=> {
            m_sweaterHeadImage.Show();
            m_parabolicImage.Show();
            m_closeImage.Hide();
            m_sweaterImage.Hide();

        });
        s.AppendInterval(2);
        s.AppendCallback(() => {
            OpenFailure();
        });

    }
    public void OnClickCall911()
    {
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        m_phonePop.Btn_Close();
        Sequence s = DOTween.Sequence();
        s.AppendCallback(() => {
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceSpeak);
        });
        s.AppendInterval(1.5f);
       
        // The first police picture fades in over 1 s, then is swapped for the arrest scene with
        // the player and quilt hidden.
        s.Append(m_policeImage[0].DOFade(1, 1f));
        s.AppendInterval(0.5f);
        s.AppendCallback(() => {
            m_policeImage[0].Hide();
            m_policeImage[1].Show();
            m_manhandcuffsImage.Show();
            m_bedPlayerObject.m_quiltImage.Hide();
            m_bedPlayerObject.m_playerObject.Hide();
        });
        s.AppendInterval(2);
        s.AppendCallback(() => {
            OpenFailure();
        });
    }
    public void OnClickAir()
    {
        if (m_bag.IsSelect("GetUpM3Number"))
        {
            GameDataManager.SaveOperationData("UseGetUpM3Number");
            m_bag.UseItem();
            // The reading jumps straight to the target, so OnClickQuilt's >= test passes from here
            // on.
            m_airTemperature = m_temperatureOK;
            m_airText.Show();
            m_airText.text = m_airTemperature.ToString();
            m_bedPlayerObject.Satisfaction();
            
        }
    }
    public override void OnClickQuilt()
    {
        // Only OnClickAir can raise the reading from 10, so without the number item this is always
        // a failure.
        if (m_airTemperature >= m_temperatureOK)
        {
            m_bedPlayerObject.OnClickQuiltSucceed();
            Sequence s = DOTween.Sequence();
            // The clothes disappear 1.5 s after the success begins.
            s.AppendInterval(1.5f);
            s.AppendCallback(()=> {
                m_sweaterImage.Hide();
                m_pantsImage.Hide();
                m_shoeImage.Hide();
            });
        }
        else
        {
            m_bedPlayerObject.OnClickQuiltFailure();
        }
    }
    public void OnClickRightQuilt()
    {
        m_bedPlayerObject.OpenQuilt();
        m_bedPlayerObject.m_openquiltImage.InVisiable();
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        Sequence s = DOTween.Sequence();
        // Frames 0 to 4 of m_manjumpImage play in order, so the array needs five entries; frames 3
        // and 4 show together, and failure follows 2 s later.
        s.Append(m_manjumpImage[0].DOFade(1, 0.5f));
        s.AppendCallback(()=> {
            m_manjumpImage[0].Hide(0);
            m_manjumpImage[1].Show(0);
        });
        s.AppendInterval(0.3f);
        s.AppendCallback(() => {
            m_manjumpImage[1].Hide(0);
            m_manjumpImage[2].Show(0);
        });
        s.AppendInterval(0.3f);
        s.AppendCallback(() => {
            m_manjumpImage[2].Hide(0);
            m_manjumpImage[3].Show(0);
            m_manjumpImage[4].Show(0);
        });
        s.AppendInterval(2);
        s.AppendCallback(() => {
            OpenFailure();
        });
    }
    
}
