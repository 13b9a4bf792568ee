/*
 * Runs a winter scene on a vertical bed. Leaving the quilt plays a frozen animation that fails the
 * mission unless TouchStove has set m_isGetup. A looping girl animation opens a 1s window in each
 * cycle, and tapping the scuttle during that window knocks her down and buries the player in snow.
 * Outside the window, the hook item lowers a rope instead. UseFirewood and TouchStove move the
 * rope, split the wood and light the fire. The shark and fishing-rod handlers end in OpenFailure,
 * with m_sharkCount letting the first shark call only tilt.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Mission8:MissionBase{
    
    public Image m_girlImage;
    public Image m_girFaceImage;
    public Image m_girlDownImage;
    private Sequence m_girlSeq;
    /// <summary>
    /// True only during the 1s pause at y 528 in each GirlAinmation cycle. OnClickScuttle and
    /// DownGirl read it.
    /// </summary>
    private bool m_isShowGirl;
    public Image m_sharkImage;
    public Image m_sharkEffectsImage;
    public Image[] m_hookImage;
    /// <summary>
    /// Counts SharkIncline calls: the first call tilts the shark, and any later call drops it and
    /// fails the mission.
    /// </summary>
    private int m_sharkCount;
    public Image m_ropeImage;
    public Image m_firewoodImage;
    public Image fireSplitWoodImage;
    public Image m_touchfireSplitWood;
    public Image m_fireImage;
    private bool m_isGetup;
    /// <summary>
    /// Makes the scuttle hook action run once. Later hook taps on the scuttle do nothing.
    /// </summary>
    private bool m_firstHook;
    public Image[] m_snowedUnderImage;
    public Image[] m_fishingRodImage;
    public Image[] m_octopusImage;
    public Image m_shoeImage;

    public override void Init(MissionName Name){
        base.Init(Name);
        InitVerticalBed();
        m_bedPlayerObject.m_slipperImage.SetActive(false);
        GirlAinmation();
    }

    public override void OnClickQuilt(){
        // m_isGetup is set only by TouchStove. Without it the quilt opens into the frozen
        // animation, whose callback fails the mission.
        if (m_isGetup){
            m_bedPlayerObject.OnClickQuiltSucceed();
             var seq = DOTween.Sequence();
             seq.AppendInterval(1.5f);
             seq.AppendCallback(() => {
                 m_shoeImage.Hide();
             });
        }
        else{
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_bedPlayerObject.m_openquiltImage.Visiable();
            m_bedPlayerObject.m_shiverImage.Hide();
            m_bedPlayerObject.m_quiltImage.Hide();
            m_bedPlayerObject.m_playerObject.FrozenEffectAction(FrozenAnimationOver);
        }
    }

    public void FrozenAnimationOver(PlayerObject.PlayerActionType type){
         OpenFailure(1);
    }

    /// <summary>
    /// Loops forever on a 7s cycle: a 2s move to y 528, 1s with the showing flag set, a 2s move to
    /// y 600, and a 2s pause. It is kept in m_girlSeq so the hook and DownGirl can kill it.
    /// </summary>
    void GirlAinmation(){
        m_girlSeq = DOTween.Sequence();
        m_girlSeq.Append(m_girlImage.transform.DOLocalMoveY(528, 2));
        m_girlSeq.AppendCallback(() => { m_isShowGirl = true; });
        m_girlSeq.AppendInterval(1);
        m_girlSeq.AppendCallback(() => { m_isShowGirl = false; });
        m_girlSeq.Append(m_girlImage.transform.DOLocalMoveY(600, 2));
        m_girlSeq.AppendInterval(2);
        m_girlSeq.SetLoops(-1);
    }

    /// <summary>
    /// The first call rotates the shark by angle and hook 1 the opposite way. The sign of angle
    /// picks which end hook is hidden and which is rotated and resized: height 55 when positive, 74
    /// when zero or negative. From the second call on, the rotations return to 0 in parallel while
    /// the sequence hides hook 1 and drops the shark to y 134 over 1s before failing.
    /// </summary>
    public void SharkIncline(int angle){
        m_sharkCount++;
        if (m_sharkCount > 1){
            var seq = DOTween.Sequence();
            m_sharkImage.transform.DOLocalRotate(new Vector3(0, 0, 0), 1);
            m_hookImage[1].transform.DOLocalRotate(new Vector3(0, 0, 0), 1);
            seq.AppendCallback(() => { m_hookImage[1].Hide(); });
            seq.Append(m_sharkImage.rectTransform.DOLocalMoveY(134, 1).SetEase(Ease.Linear));
            seq.AppendCallback(() => {
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceFaint);
                OpenFailure(2f);
            });
        }
        else{
            m_sharkImage.transform.DOLocalRotate(new Vector3(0, 0, angle), 1);
            m_hookImage[1].transform.DOLocalRotate(new Vector3(0, 0, -angle), 1);

            if (angle > 0){
                m_hookImage[0].InVisiable();
                m_hookImage[2].transform.DOLocalRotate(new Vector3(0, 0, -angle), 1);
                m_hookImage[2].rectTransform.sizeDelta = new Vector2(m_hookImage[2].rectTransform.sizeDelta.x, 55);
            }
            else{
                m_hookImage[2].InVisiable();
                m_hookImage[0].transform.DOLocalRotate(new Vector3(0, 0, -angle), 1);
                m_hookImage[0].rectTransform.sizeDelta = new Vector2(m_hookImage[0].rectTransform.sizeDelta.x, 74);
            }
        }
    }

    public void OnClickScuttle(){
        // A tap while the girl is paused takes priority over any selected item.
        if (m_isShowGirl){
            DownGirl();
        }
        else if(m_bag.IsSelect("GetUpM8_Hook")){
            if (m_firstHook == false){
                GameDataManager.SaveOperationData("GetUpM8Use_Hook");
                // This branch runs only while m_isShowGirl is false, and only the loop changes it.
                // Killing the loop keeps it false, so later taps can no longer reach DownGirl.
                m_girlSeq.Kill();
                m_girlImage.InVisiable();
                m_firstHook = true;
                m_bag.UseItem(true);
                m_ropeImage.Visiable();
                var seq = DOTween.Sequence();
                seq.Append(m_ropeImage.transform.DOLocalMoveY(148, 2));
            }
       
        }
    }

    void DownGirl(){
        if (m_isShowGirl){
            UIRoot.Instance.m_LoadingBg.raycastTarget = true;
            m_girlSeq.Kill();
            // Pins the girl at y 528, the height at which m_isShowGirl is true. x is kept and z
            // becomes 0.
            m_girlImage.transform.localPosition = new Vector3(m_girlImage.transform.localPosition.x, 528);
            var seq = DOTween.Sequence();
            seq.Append(m_girFaceImage.DOFade(1, 1));
            seq.AppendCallback(() => {
                m_girFaceImage.Hide();
                m_girlImage.Hide();
            });
            seq.AppendInterval(0.5f);
            seq.AppendCallback(() => {
                m_girlDownImage.Show(0);
                m_girlDownImage.GetComponent<UGUISpriteAnimation>().play();
            });
            seq.AppendInterval(0.5f);
            seq.AppendCallback(() => { m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed); });
        }
    }

    /// <summary>
    /// Snow stages 0, 1 and 2 swap every 0.5s. The player is hidden at the last stage, and
    /// OpenFailure runs 1.5s later, 2.5s after the start.
    /// </summary>
    public void GirlDownAinmationOver(){
        var seq = DOTween.Sequence();
        seq.AppendCallback(() => {
            m_snowedUnderImage[0].Show();
            m_snowedUnderImage[0].transform.DOLocalMoveY(80, 0.5f);
        });
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() => {
            m_snowedUnderImage[0].Hide(0);
            m_snowedUnderImage[1].Show(0);
        });
        seq.AppendInterval(0.5f);
        seq.AppendCallback(() => {
            m_snowedUnderImage[1].Hide(0);
            m_snowedUnderImage[2].Show(0);
            m_bedPlayerObject.m_playerObject.Hide();
        });
        seq.AppendInterval(1.5f);
        seq.AppendCallback(() => {
            OpenFailure();
        });
    }

    public void OnClickOpenWindow(){
        
    }

    /// <summary>
    /// The rope rises to y 590 between 1s and 3s. At 4s the whole firewood becomes split wood and
    /// is made tappable, and the rope returns to y 148 by 6s.
    /// </summary>
    public void UseFirewood(){
        var seq = DOTween.Sequence();
        seq.AppendInterval(1f);
        seq.Append(m_ropeImage.transform.DOLocalMoveY(590, 2));
        seq.AppendInterval(1f);
        seq.AppendCallback(() => {
            m_firewoodImage.InVisiable();
            fireSplitWoodImage.Visiable();
            m_touchfireSplitWood.raycastTarget = true;
        });
        seq.Append(m_ropeImage.transform.DOLocalMoveY(148, 2));
    }

    public void TouchStove(){
        m_fireImage.Visiable();
        m_fireImage.GetComponent<UGUISpriteAnimation>().play();
        // After a 2s delay the player is shown satisfied, and m_isGetup lets the next quilt tap
        // succeed.
        CoroutineManager.Instance.DelayStart(2, () => {
            m_bedPlayerObject.Satisfaction();
            m_isGetup = true;
        });
    }

    /// <summary>
    /// Uses the same hook item as OnClickScuttle. The rod fades in and the firewood is resized. Rod
    /// frame 1 and the octopus then show for 1s, and the player gets the electricity face. After
    /// the second octopus fades in, OpenFailure(2f) runs.
    /// </summary>
    public void FishingRodAinmation(){
        if (m_bag.IsSelect("GetUpM8_Hook")){
            m_bag.UseItem(true);
            var seq = DOTween.Sequence();
            seq.Append(m_fishingRodImage[0].DOFade(1, 1));
            seq.Append(m_firewoodImage.rectTransform.DOSizeDelta(new Vector2(41, 136), 0.5f));
            seq.AppendCallback(() => {
                m_fishingRodImage[0].Hide();
                m_fishingRodImage[1].Show();
                m_octopusImage[0].Show();
            });
            seq.AppendInterval(1);
            seq.AppendCallback(() => {
                m_fishingRodImage[1].Hide();
                m_octopusImage[0].Hide();
                m_fishingRodImage[1].transform.DOLocalMove(new Vector3(60, 150, 0), 0.3f);
                m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceElectricity);
            });
            seq.AppendInterval(1);
            seq.Append(m_octopusImage[1].DOFade(1, 1));
            seq.AppendCallback(() => { OpenFailure(2f); });
        }
    }
}
