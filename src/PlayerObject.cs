/*
 * Drives a layered UI character made of face, body, hand, mouth, snot, effect and decoration
 * images. Face and body are changed by enum values that either index sprite arrays or pick a frame
 * set for the UGUISpriteAnimation on the face image. Each started face animation reports back
 * through FaceActionOver. FaceActionOver passes the current face type to an optional per-call
 * callback, then the current action type to an effect callback. FrozenEffectAction combines an
 * effect animation with the tooth-ague face, so its callback hears about the frozen action when
 * the face frames end.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerObject : MonoBehaviour
{
    public Sprite[] m_faceSprite;
    public Sprite[] m_bodySprite;

    public Image m_faceImage;
    public Image m_bodyImage;
    public Image m_clothingImage;
    public Image m_handImage;
    public Image m_mouthImage;
    public Image m_snotImage;
    public Sprite[] m_handSprite;
    public Image m_effectsImage;


    public Sprite[] m_winAction;
    public Image m_decorateImage;
    public Action<PlayerActionType> m_effectAction;
    private PlayerActionType m_playerActionType;
    private PlayerFaceType m_faceType;
    private PlayerClothingType m_clothing;
    private PlayerBodyType m_body;

    public Sprite[] eatFaceSprite;
    public Sprite[] freezeFaceSprite;
    public Sprite[] toothAgueFaceSprite;
    public Sprite[] speakFaceSprite;
    public Sprite[] faintSprite;

    public Action<PlayerFaceType> m_faceOverAction;
    /// <summary>
    /// Switches the face only when the type differs from the current one. Each branch loads a frame
    /// set and an FPS into the face animator and registers FaceActionOver as its end callback.
    /// Types without a branch fall through to a static sprite picked by enum value.
    /// </summary>
    public void SetFace(PlayerFaceType type, Action<PlayerFaceType> action = null)
    {
        // Repeating the current face is a no-op: it restarts nothing and keeps the earlier
        // callback. m_faceType starts at 0, so calling SetFace(PlayerFaceNormal) on a fresh object
        // also does nothing.
        if (this.m_faceType != type)
        {
            m_snotImage.Hide();

            // Stops whatever frames are running before the new set is assigned, so two frame sets
            // never overlap, and the playing-game hand's endless turn.
            var spriteAnimation = m_faceImage.GetComponent<UGUISpriteAnimation>();
            spriteAnimation.Stop();
            m_handImage.transform.DOKill();
            m_faceOverAction = action;
            this.m_faceType = type;

            if (type == PlayerFaceType.PlayerFaceEat)
            {
                // Showing frame 0 first keeps the image from flashing the old face before the
                // animator advances.
                m_faceImage.sprite = eatFaceSprite[0];
                spriteAnimation.setEndCallBack(FaceActionOver);
                spriteAnimation.SpriteFrames = eatFaceSprite;
                spriteAnimation.LoopTime = 1;
                spriteAnimation.FPS = 5;
                spriteAnimation.play();
            }
            else if (type == PlayerFaceType.PlayerFaceFreeze)
            {
                m_faceImage.sprite = freezeFaceSprite[0];
                spriteAnimation.setEndCallBack(FaceActionOver);
                spriteAnimation.SpriteFrames = freezeFaceSprite;
                spriteAnimation.LoopTime = -1;
                spriteAnimation.FPS = 1;
                spriteAnimation.play();


            }
            else if (type == PlayerFaceType.PlayerFaceToothAgue)
            {
                m_faceImage.sprite = toothAgueFaceSprite[0];
                spriteAnimation.setEndCallBack(FaceActionOver);
                spriteAnimation.SpriteFrames = toothAgueFaceSprite;
                spriteAnimation.LoopTime = -1;
                spriteAnimation.FPS = 10;
                spriteAnimation.play();


            }
            else if (type == PlayerFaceType.PlayerFaceSpeak)
            {

                m_faceImage.sprite = speakFaceSprite[0];
                spriteAnimation.setEndCallBack(FaceActionOver);
                spriteAnimation.SpriteFrames = speakFaceSprite;
                spriteAnimation.LoopTime = 2;
                spriteAnimation.FPS = 10;
                spriteAnimation.play();

                // After the speak frames start, the hand switches to the call pose (hand sprite 0,
                // no rotation).
                SetCallSprite();

            }


            else if (type == PlayerFaceType.PlayerFaceCall)
            {

                m_faceImage.sprite = speakFaceSprite[0];
                spriteAnimation.setEndCallBack(FaceActionOver);
                spriteAnimation.SpriteFrames = speakFaceSprite;
                spriteAnimation.LoopTime = 2;
                spriteAnimation.FPS = 10;
                spriteAnimation.play();

                SetCallSprite();

            }
            else if (type == PlayerFaceType.PlayerFaceFaint)
            {
                m_faceImage.sprite = faintSprite[0];
                spriteAnimation.setEndCallBack(FaceActionOver);
                spriteAnimation.SpriteFrames = faintSprite;
                spriteAnimation.LoopTime = -1;
                spriteAnimation.FPS = 10;
                spriteAnimation.play();

            }
            else if (type == PlayerFaceType.PlayerFacePlayGame)
            {
                // The playing face reuses the open-eye sprite.
                m_faceImage.sprite = m_faceSprite[(int)PlayerFaceType.PlayerFaceOpenEye];
                spriteAnimation.setEndCallBack(FaceActionOver);


                m_handImage.sprite = m_handSprite[1];
                m_handImage.SetNativeSize();

                // The hand snaps to 90 degrees. The sequence then turns it to 100 in 0.5 s, back
                // to 80 in 0.5 s and pauses 1 s. Each cycle lasts 2 s and repeats until the face changes.
                m_handImage.transform.DOLocalRotate(new Vector3(0, 0, 90), 0, RotateMode.Fast);
                m_handImage.rectTransform.anchoredPosition = new Vector2(-14, 65);
                m_handImage.Visiable();

                var sequence = DOTween.Sequence();

                sequence
                    .Append(m_handImage.transform.DOLocalRotate(new Vector3(0, 0, 100), 0.5f, RotateMode.Fast).SetEase(Ease.Linear));
                sequence
                    .Append(m_handImage.transform.DOLocalRotate(new Vector3(0, 0, 80), 0.5f, RotateMode.Fast).SetEase(Ease.Linear));
                sequence.AppendInterval(1);
                sequence.SetLoops(-1).SetTarget(m_handImage.transform);
            }
            else if (type == PlayerFaceType.PlayerFaceLipstick)
            {
                m_mouthImage.Visiable();

            }
            else
            {
                // Relies on m_faceSprite having an entry at every enum value reaching here. For
                // example, PlayerFaceAmazed (5) reads m_faceSprite[5].
                m_faceImage.sprite = m_faceSprite[(int)type];
            }

        }
    }


    public void SetSnot()
    {
        m_snotImage.Show();
    }

    void SetCallSprite()
    {

        // SetNativeSize resizes the hand to the new sprite, and the identity rotation clears any
        // tilt left by the playing-game pose.
        m_handImage.sprite = m_handSprite[0];
        m_handImage.SetNativeSize();
        m_handImage.transform.localRotation = Quaternion.identity;
        m_handImage.rectTransform.anchoredPosition = new Vector2(16, 77);
        m_handImage.Visiable();

    }

    public void SetBody(PlayerBodyType type)
    {
        if (m_body != type)
        {
            m_body = type;
            // The enum value is the array index, so m_bodySprite needs six entries. m_body starts
            // at 0, so SetBody(PlayerBodyRedGetUp) on a fresh object changes nothing.
            m_bodyImage.sprite = m_bodySprite[(int)type];
        }
    }

    public void Show(float times)
    {
        m_faceImage.Show(times);
        m_bodyImage.Show(times);
    }

    public void WinAction()
    {
        // The body's own animator takes over with the win frames. The face layer is hidden so it
        // does not cover them, and the decoration animation starts alongside.
        this.m_bodyImage.GetComponent<UGUISpriteAnimation>().SpriteFrames = m_winAction;
        this.m_bodyImage.GetComponent<UGUISpriteAnimation>().LoopTime = -1;
        this.m_bodyImage.GetComponent<UGUISpriteAnimation>().play();
        this.m_faceImage.InVisiable();
        this.m_decorateImage.GetComponent<UGUISpriteAnimation>().play();
        this.m_decorateImage.Visiable();

    }

    /// <summary>
    /// Stores the callback and marks the action as frozen before changing the face, so the face's
    /// end callback reports PlayerActionFrozen. If the face is already tooth-ague, SetFace does
    /// nothing and no new face animation starts.
    /// </summary>
    public void FrozenEffectAction(Action<PlayerActionType> action)
    {
        this.m_effectsImage.Visiable();
        this.m_effectsImage.GetComponent<UGUISpriteAnimation>().play();
        m_effectAction = action;
        m_playerActionType = PlayerActionType.PlayerActionFrozen;
        SetFace(PlayerFaceType.PlayerFaceToothAgue);
    }


    //动画执行完成后的回调方法
    public void FaceActionOver()
    {
        // Face callback first, then effect callback. Each is invoked only when assigned.
        if (m_faceOverAction != null)
        {
            m_faceOverAction(m_faceType);
        }
        //动作执行完成后的回调
        if (m_effectAction != null)
        {
            m_effectAction(m_playerActionType);
        }
    }

    public void Show()
    {
        this.Show(1f);
    }

    public void Hide()
    {
        this.Hide(1f);
    }

    public void Hide(float times)
    {
        // Hides more layers than Show(times) reveals: hand, mouth and snot are hidden here but are
        // only shown by their own face branches or SetSnot.
        m_faceImage.Hide(times);
        m_bodyImage.Hide(times);
        m_handImage.Hide(times);
        m_mouthImage.Hide(times);
        m_snotImage.Hide(times);
    }


    /// <summary>
    /// Values up to PlayerFaceGlad also serve as indices into m_faceSprite in SetFace's fallback
    /// branch.
    /// </summary>
    public enum PlayerFaceType
    {
        PlayerFaceNormal = 0,//正常
        PlayerFaceHappiness,
        PlayerFaceUnwillingness,
        PlayerFaceFreeze,//冰冻
        PlayerFaceElectricity,
        PlayerFaceAmazed,
        PlayerFaceOpenEye,
        PlayerFacePeppery,
        PlayerFaceGlad,
        PlayerFaceEat,
        PlayerFaceToothAgue,
        PlayerFaceSpeak,
        PlayerFaceCall,

        PlayerFaceFaint,
        PlayerFacePlayGame,
        PlayerFaceLipstick,
    }

    public enum PlayerActionType
    {
        PlayerActionEat = 0,
        PlayerActionFrozen,
    }

    /// <summary>
    /// Each value is the index into m_bodySprite used by SetBody.
    /// </summary>
    public enum PlayerBodyType
    {
        PlayerBodyRedGetUp = 0,
        PlayerBodyRedGetUpCold,
        PlayerBodyGreenGetUp,
        PlayerBodyGreenGetUpCold,

        PlayerBodyNormalClothing,
        PlayerBodySnowClothing,

    }

    public enum PlayerClothingType
    {
        NullClothing = 0,
        NormalClothing,
        SnowClothing,
    }
}
