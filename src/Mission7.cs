/*
 * Runs a bedroom scene where opening the window and hanging socks, in either order, bring a sled
 * and then Santa, and the item used on the sleeping player decides what happens next. Click
 * handlers set boolean flags, and the DOTween callbacks read those flags when they fire, not when
 * the sequence is built. With Z used and the eye not used, Santa leaves the gift socks. With the
 * eye, or with no Z, he is scared and the mission fails. The hot water bottle gets the player up.
 * backseq and santaClausRock are kept in fields so the scare and quilt-failure paths can stop
 * them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Mission7:MissionBase{

    public Image m_snowflakeImage;
    public Image m_sledImage;
    /// <summary>
    /// Set by OnClickOpenWindow. Together with m_isUseSocks it gates MoveSled, and in TouchPlayer
    /// it decides whether the Z or eye item brings on the bubble and the daytime change.
    /// </summary>
    private bool m_isOpenWindow;
    private bool m_isUseSocks;
    public Image m_santaClausImage;
    public Image m_santaClausDownImage;
    public Sprite[] m_santaClausSprite;
    public Image m_giftSocksImage;
    public Image m_hangSocksImage;
    private Sequence santaClausRock;
    private Sequence backseq;
    public Image m_touchGiftSocks;
    /// <summary>
    /// Set only partway through SantaClausBack, after Santa has walked back. GetHotWaterBottle
    /// fails the mission if the gift is taken before this point.
    /// </summary>
    private bool m_isSantaClausLeave;
    public Image m_snataClausfaceImage;
    /// <summary>
    /// m_isUseZ and m_isUseEye are read inside SantaClausCome's callbacks, and a true eye flag
    /// overrides the Z flag.
    /// </summary>
    private bool m_isUseZ;
    private bool m_isUseEye;

    public Image m_windowImage;
    public Image m_skyDaytimeImage;
    public Sprite m_windowDaytimeSprite;
    public Sprite m_skyDaySprite;
    public Image m_sleepZImage;
    public Image m_bubbleImage;
    public Image m_eyeImage;
    public Image m_windImage;
    public Image m_sitImage;
    public Image m_sitFaceImage;
    private bool m_isGetGift;

    public override void Init(MissionName Name){
        base.Init(Name);
        InitBed(BedObject.QuiltType.QuiltTypeGreen);
    }

    /// <summary>
    /// Mirrors OnClickSocks: whichever of the two clicks comes second starts MoveSled, because the
    /// first one finds the other flag still false.
    /// </summary>
    public void OnClickOpenWindow(){
        if (m_isUseSocks){
            MoveSled();
        }
        m_isOpenWindow = true;
    }

    public override void OnClickQuilt(){
        if (m_bag.IsSelect("GetUpM7Z")){
            TouchPlayer();
        }
        else if (m_bag.IsSelect("GetUpM7Eye")){
            TouchPlayer();
        }
        else if (m_bag.IsSelect("GetUpM7HotWaterBottle")){
            TouchPlayer();
        }
        else{
            // No wake item is selected. The Z fade is completed before it is hidden, and both
            // Santa sequences are killed so he stops where he is during the quilt failure.
            m_sleepZImage.DOComplete();
            m_eyeImage.Hide();
            m_sleepZImage.Hide();
            m_bubbleImage.Hide();
            m_bedPlayerObject.OnClickQuiltFailure();
            backseq.Kill();
            santaClausRock.Kill();
        }
    }

    public void FireAinmation(){
        // Switches the player to the electricity face 0.5s after the call.
        var seq = DOTween.Sequence();
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() => { m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceElectricity); });
    }

    public void OnClickSocks(){
        if (m_isOpenWindow){
            MoveSled();
        }
        m_isUseSocks = true;
    }

    /// <summary>
    /// Timeline: the snowflake falls from 1s to 3s. The callback inserted at absolute 2s swaps it
    /// for the descending Santa, who moves for 1s, and at 4s the standing Santa appears. The branch
    /// is then chosen: a used eye gives the wind animation, no Z gives the scare, and Z without the
    /// eye gives the walk to (234,240) followed 2s later by the gift socks.
    /// </summary>
    void SantaClausCome(){
        var seq = DOTween.Sequence();
        seq.AppendInterval(1f);
        seq.Append(m_snowflakeImage.transform.DOLocalMoveY(-750, 2).SetEase(Ease.Linear));
        seq.InsertCallback(2f, () => {
            m_snowflakeImage.Hide();
            m_santaClausDownImage.transform.DOLocalMoveY(45, 1);
        });
        seq.AppendInterval(1f);
        seq.AppendCallback(() => {
            m_santaClausDownImage.Hide();
            m_santaClausImage.Show();
        });
        seq.AppendCallback(() => {
            if (m_isUseEye == true || m_isUseZ == false){
                // Both failing branches block input through the loading background before they
                // play.
                UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                if (m_isUseEye == true){
                    m_santaClausImage.sprite = m_santaClausSprite[2];
                    m_santaClausImage.SetNativeSize();
                    m_santaClausImage.transform.localPosition = new Vector3(-150, 235, 0);
                    m_windImage.Visiable();
                    m_windImage.GetComponent<UGUISpriteAnimation>().play();
                }
                else if (m_isUseZ == false){
                    SnataClausScare();
                }
            }
        });
        seq.AppendCallback(() => {
            if (m_isUseEye == false && m_isUseZ == true){
                SantaClausComeRock();
            }
        });

        seq.AppendCallback(() => {
            if (m_isUseEye == false && m_isUseZ == true){
                // This 2s walk matches santaClausRock (two 1s loops). The AppendInterval(2f) below
                // waits for it before the final pose.
                m_santaClausImage.transform.DOLocalMove(new Vector3(234, 240, 0), 2f);
            }
        });
        seq.AppendInterval(2f);
        seq.AppendCallback(() => {
            if (m_isUseEye == false && m_isUseZ == true){
                santaClausRock.Kill();
                m_santaClausImage.sprite = m_santaClausSprite[1];
                m_santaClausImage.SetNativeSize();
                m_santaClausImage.transform.localPosition = new Vector3(234, 240, 0);
                m_hangSocksImage.Hide(0);
                m_giftSocksImage.Show(0);
                m_giftSocksImage.GetComponent<UGUISpriteAnimation>().play();
            }
        });
    }

    /// <summary>
    /// Runs when the gift is not taken. Santa is mirrored with scale x -1, rocks and walks from
    /// (234,240) back to (-150,235), and then the descending image rises to y 430.
    /// </summary>
    void SantaClausBack(){
        backseq = DOTween.Sequence();
        backseq.AppendCallback(() => {
            m_santaClausImage.sprite = m_santaClausSprite[0];
            m_santaClausImage.SetNativeSize();
            m_santaClausImage.transform.localPosition = new Vector3(234, 240, 0);
            SantaClausComeRock();
            m_santaClausImage.transform.localScale = new Vector3(-1, 1, 1);
        });
        backseq.Append(m_santaClausImage.transform.DOLocalMove(new Vector3(-150, 235, 0), 2f));
        backseq.AppendCallback(() => {
            m_santaClausDownImage.Show(0);
            m_santaClausImage.Hide(0);
            m_isSantaClausLeave = true;
        });
        backseq.Append(m_santaClausDownImage.transform.DOLocalMoveY(430, 1f));
        backseq.AppendCallback(() => { });
    }

    /// <summary>
    /// Each pass tilts to +5 and then to -5 degrees in 0.5s steps, and SetLoops(2) makes it 2s in
    /// total, the length of the walks it goes with. Each call replaces the field, so Kill reaches
    /// only the latest one.
    /// </summary>
    void SantaClausComeRock(){
        santaClausRock = DOTween.Sequence();
        santaClausRock.Append(m_santaClausImage.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.5f));
        santaClausRock.Append(m_santaClausImage.transform.DOLocalRotate(new Vector3(0, 0, -5), 0.5f));
        santaClausRock.SetLoops(2);
    }

    void SantaClausDown(){
        var seq = DOTween.Sequence();
        seq.Append(m_santaClausDownImage.transform.DOLocalMoveY(-45, 2));
    }

    void MoveSled(){
        // The sled slides in from 1s to 3s, and Santa's sequence starts as the sled arrives at 3s.
        CoroutineManager.Instance.DelayStart(1, () => { m_sledImage.transform.DOLocalMoveX(-160, 2); });
        CoroutineManager.Instance.DelayStart(3, () => { SantaClausCome(); });
    }

    public void SnowDown(){
    }

    public void SetGiftSocksAinmationOver(){
        // Enables tapping the gift socks, then gives the player 1s to take them before Santa turns
        // back.
        m_touchGiftSocks.raycastTarget = true;
        CoroutineManager.Instance.DelayStart(1, () => {
            if (!m_isGetGift){
                SantaClausBack();
            }
        });
    }

    public void GetHotWaterBottle(){
        m_isGetGift = true;
        // Taking the gift while Santa is still visible, before SantaClausBack sets
        // m_isSantaClausLeave, triggers the scare.
        if (!m_isSantaClausLeave){
            SnataClausScare();
        }
    }

    public void SnataClausScare(){
        m_sleepZImage.Hide();
        UIRoot.Instance.m_LoadingBg.raycastTarget = true;
        backseq.Kill();
        santaClausRock.Kill();
        // Rocking can be killed mid-tilt, so the rotation is reset before the scared pose is
        // shown.
        m_santaClausImage.transform.localRotation=Quaternion.identity;
        m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
        m_snataClausfaceImage.Show();
        m_santaClausImage.sprite = m_santaClausSprite[0];
        OpenFailure(2f);
    }

    public void TouchPlayer(){
        if (m_bag.IsSelect("GetUpM7Z")){
            
                // Using Z before both the window and the socks are done blocks input. Only the
                // fully prepared case records the operation.
                if (m_isOpenWindow == false || m_isUseSocks == false){
                    UIRoot.Instance.m_LoadingBg.raycastTarget = true;
                }else{
                    GameDataManager.SaveOperationData("GetUpM7UseZ");
                }
                
               
            m_bag.UseItem(true);
            m_isUseZ = true;
            var seq = DOTween.Sequence();
            seq.Append(m_sleepZImage.DOFade(1, 1));
            seq.AppendCallback(() => {

                    // Runs after the 1s fade. If the setup is incomplete, the bubble plays, and 2s
                    // later the closed window, or the sky if the window is open, switches to its
                    // daytime sprite.
                    if (m_isOpenWindow == false || m_isUseSocks == false){
                        m_bubbleImage.Show();
                        m_bubbleImage.GetComponent<UGUISpriteAnimation>().playByDelayTime(1);
                        CoroutineManager.Instance.DelayStart(2, () => {
                            if (m_isOpenWindow == false){
                                m_windowImage.sprite = m_windowDaytimeSprite;
                            }
                            else{
                                m_skyDaytimeImage.sprite = m_skyDaySprite;
                            }
                        });
                    }
                  
            });
        }else if (m_bag.IsSelect("GetUpM7Eye")){
            m_bag.UseItem(true);
            // Same flow as the Z branch, but it neither blocks input nor records data. The eye
            // flag later sends Santa into the wind branch.
            m_isUseEye = true;
            var seq = DOTween.Sequence();
            seq.Append(m_eyeImage.DOFade(1, 1));
            seq.AppendCallback(() => {

                    if (m_isOpenWindow == false || m_isUseSocks == false){
                        m_bubbleImage.Show();
                        m_bubbleImage.GetComponent<UGUISpriteAnimation>().playByDelayTime(1);
                        CoroutineManager.Instance.DelayStart(2, () => {
                            if (m_isOpenWindow == false){
                                m_windowImage.sprite = m_windowDaytimeSprite;
                            }
                            else{
                                m_skyDaytimeImage.sprite = m_skyDaySprite;
                            }
                        });
                    }
                
            });
        } else if (m_bag.IsSelect("GetUpM7HotWaterBottle")){
            // The player sits up with the quilt opened for 1.5s, and then the quilt success path
            // runs.
            m_bag.UseItem(true);
            m_sleepZImage.Hide();
            GameDataManager.SaveOperationData("GetUpM7UseGiftSocks");
            var seq = DOTween.Sequence();
            seq.AppendCallback(() => {
                m_sitImage.Show();
                m_sitFaceImage.Show();
                m_bedPlayerObject.OpenQuilt();
            });
            seq.AppendInterval(1.5f);
            seq.AppendCallback(() => {
                m_sleepZImage.Hide();
                m_sitImage.Hide();
                m_sitFaceImage.Hide();
                m_bedPlayerObject.OnClickQuiltSucceed();
            });
        }
    }

    public void WindAinmationOver(){
        m_windImage.Hide();
        // The eye image makes one jump of power 40 to (335,-15) over 1s, then Santa's face and the
        // amazed player face are shown before OpenFailure(2f).
        m_eyeImage.transform.DOLocalJump(new Vector3(335, -15, 0), 40, 1, 1f).OnComplete(()=>{

            m_snataClausfaceImage.Show();
            m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed);
            OpenFailure(2f);
        });
    }
}
