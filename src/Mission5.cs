/*
 * Runs a bedroom scene in which the player uses bag items on hotspots: a kettle that boils and
 * leaks, a spider web, cup noodles, chili snacks and a phone. Each click handler checks the
 * selected item with m_bag.IsSelect, consumes it with UseItem, and plays a DOTween sequence that
 * ends either in OpenFailure with an index or in the bed object's success path. Handlers share
 * state through fields: m_isBoiledWater gates the noodles, m_isGetPhone changes what the boil
 * does, and m_instantNoodlesTime, advanced by updateTime, lets EatOver decide whether the noodles
 * were cooked. Many branches make the loading background a raycast target, so no further clicks
 * land while an outcome plays.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class Mission5 : MissionBase
{
	//加热
	public Image m_steamImage;

	//漏电
	public Image m_waterloggingImage;

	//冒烟
	public Image m_smokingImage;

	//飞
	public Image m_flyImage;
	//飞的粘纸
	public Image m_flyStickImage;

	// 蜘蛛
	public Image m_spiderImage;
	public Image m_spiderwebImage;
	public Image m_glovesImage;

	//烧水
	public Image m_electricKettleImage;
	public Image m_pourWaterkettleImage;
	public Image[] m_instantNoodlesImage;
	public Image m_forkImage;
	public Image m_noodleSteamImage;

	//飞的位置
	public Vector3[] leftFlyPoint;
	public Vector3[] rightFlyPoint;
	/// <summary>
	/// Direction of the fly's current leg. 1 means it heads to a rightFlyPoint with its sprite
	/// mirrored, and 0 means a leftFlyPoint. FlyFlying flips it before each leg.
	/// </summary>
	int m_flyType = 0;

	//吃泡面
	public Image m_eatNoodlesPlayerImage;
	public Image m_gladfaceImage;
	public Image m_eatFaceImage;
	public Image m_amazedfaceImage;
	public Image m_rightHandImage;
	public Image m_cupnoodlesImage;
	public Image m_leftHandImage;
	public Sprite m_leftHandRedSprite;
	public Image m_leftGlovesImage;
	public Image m_noodlesImage;
	public Image m_bringDownImage; // 撇
	public Image m_collywobblesImage; 
	public GameObject m_lavatoryRoom;
	//泡面
	bool m_isBeginInstantNoodles = false;

	//吃辣条
	public Image m_chiliGoodsImage;
	public Image[] m_redAirImage;
	public Image m_bombImage;
	/// <summary>
	/// Set in SteamAnimOver. OnClickInstantNoodles ignores the cup noodles until it is true.
	/// </summary>
	bool m_isBoiledWater = false;

	//气球
	public Image m_faceFireImage;

	//手机
	public bool m_isGetPhone;

	/// <summary>
	/// The tick count must exceed this value. With 3, ticks 1 to 3 leave the noodles raw, and the
	/// fourth tick after soaking starts is the first that counts as ripe.
	/// </summary>
	const int RipeOk = 3;
	/// <summary>
	/// Only incremented, in updateTime. It keeps its value after eating stops the count, so EatOver
	/// can read how long the noodles steeped.
	/// </summary>
	int m_instantNoodlesTime;
	public override void Init (MissionName Name)
	{
		base.Init (Name);
		// Starts the fly's self-repeating flight loop.
		FlyFlying();
		InitBed(BedObject.QuiltType.QuiltTypeNormal);
	}

	public override void updateTime ()
	{
		// Counts only between the soaking starting and either ripening or eating, both of which
		// clear the flag.
		if(m_isBeginInstantNoodles)
		{
			m_instantNoodlesTime++;
			// Example: counts 1, 2 and 3 fail this test. The fourth tick swaps the soaking cup for
			// the cooked one, shows steam and hides the fork. Clearing the flag then stops
			// counting, so the value settles at 4.
			if(m_instantNoodlesTime > RipeOk)//直接熟
			{
				GameDataManager.SaveOperationData("GetupM5GoodInstantNoodles");
				m_isBeginInstantNoodles = false;
				m_instantNoodlesImage[1].Hide();
				m_instantNoodlesImage[2].Show();
				m_noodleSteamImage.Show();
				m_noodleSteamImage.GetComponent<UGUISpriteAnimation>().play();
				m_forkImage.Hide();
			}
		}
	}

	/// <summary>
	/// Moves the fly one leg per call and calls itself again from the sequence's last callback, so
	/// the flight has no end condition.
	/// </summary>
	void FlyFlying()
	{
		if(m_flyType	== 0)
		{
			m_flyType = 1;
			// A zero-duration scale tween mirrors the sprite at once, so it faces its new
			// direction.
			m_flyImage.transform.DOScaleX(-1,0);
		}else{
			m_flyType = 0;
			m_flyImage.transform.DOScaleX(1,0);
		}
		Sequence seq = DOTween.Sequence ();
		// Integer Random.Range excludes its upper bound, so the index is 0 or 1 and each fly-point
		// array needs at least two entries.
		int pointIndex = UnityEngine.Random.Range(0,2);
		if(m_flyType == 1)
			seq.Append (m_flyImage.transform.DOLocalMove (rightFlyPoint[pointIndex], 2));
		else
			seq.Append (m_flyImage.transform.DOLocalMove (leftFlyPoint[pointIndex], 2));
		seq.AppendCallback (()=>
		                    {
			FlyFlying();
		});
	}

	public override void OnClickQuilt ()
	{
		// Chili used on the quilt is handled as feeding it to the player's mouth.
		if(m_bag.IsSelect("GetUpM2Chili"))
		{
			OnClickMouth();
		}else if(m_bag.IsSelect("GetUpM5_Cellphone"))
		{
			// The phone ends the mission at once with failure index 2, after switching the
			// player's face to gaming.
			m_bag.UseItem();
			m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFacePlayGame, null);
			OpenFailure(2);
		}else{
			// Any other item, or none, goes to the bed object's failure handling.
			m_bedPlayerObject.OnClickQuiltFailure();
		}
	}

	public void OnClickPluggingIn()
	{
		m_steamImage.Show();
		// Only shows and plays the steam. The boiled-water flag is set later, in SteamAnimOver.
		m_steamImage.GetComponent<UGUISpriteAnimation>().playByDelayTime(1);
	}

	public void OnClickSpiderweb()
	{
		// Feeding the fly to the web: the sticky paper fades in over 1 s, the spider walks to it
		// over 1.5 s, and then the gloves appear.
		if(m_bag.IsSelect("GetUpM5_Fly"))
		{
			m_bag.UseItem();
			GameDataManager.SaveOperationData("UseGetUpM5_Fly");
			// The web stops taking clicks, so this branch cannot run a second time.
			m_spiderwebImage.raycastTarget = false;
			Sequence seq = DOTween.Sequence();
			seq.Append(m_flyStickImage.DOFade(1,1));
			seq.Append(m_spiderImage.transform.DOLocalMove(new Vector3(214,190,0),1.5f));
			seq.AppendCallback(()=>
			                   {
				//露出有手套的手
				m_glovesImage.Show();
				// The only place in this file that makes the gloves clickable.
				m_glovesImage.raycastTarget = true;
				//粘纸上的蜘蛛粘住了
				m_flyStickImage.Hide();
				//蜘蛛动一下
				m_spiderImage.transform.DOLocalMove(new Vector3(247,260,0),1.5f);
			});
		}else{
			// Without the fly, clicks are blocked while the web fades and the spider drops over 2
			// s. Two back-to-back callbacks then set the shocked face and open failure index 2.
			UIRoot.Instance.m_LoadingBg.raycastTarget = true;
			Sequence seq = DOTween.Sequence();
			seq.Append(m_spiderwebImage.DOFade(0,1));
			seq.Append(m_spiderImage.transform.DOLocalMoveY(-294,2).SetEase(Ease.InQuad));
			seq.AppendCallback(()=>
			                   {
				m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceElectricity, null);
			});
			seq.AppendCallback(()=>
			                   {
				OpenFailure(2);
			});
		}
	}

	public void OnClickInstantNoodles()
	{
		// Soaking needs both the cup noodles selected and the water boiled. Otherwise the click
		// does nothing.
		if(m_bag.IsSelect("GetUpM5_CupNoodles")&&m_isBoiledWater)
		{
			m_bag.UseItem();
			m_electricKettleImage.Hide();
			m_pourWaterkettleImage.Show();
			m_instantNoodlesImage[0].Show();
			Sequence seq = DOTween.Sequence();
			// The filling image fades in over 1 s while the pouring kettle is shown. The callback
			// then restores the kettle and swaps in the soaking cup.
			seq.Append(m_instantNoodlesImage[0].DOFade(1,1));
			seq.AppendCallback(()=>{
				m_electricKettleImage.Show();
				m_pourWaterkettleImage.Hide();
				m_instantNoodlesImage[0].Hide();
				m_instantNoodlesImage[1].Show();
				m_instantNoodlesImage[1].raycastTarget = true;
				// From here on, updateTime advances m_instantNoodlesTime.
				m_isBeginInstantNoodles = true;
				m_forkImage.Show();
			});
		}
	}

	public void OnClickEatInstantNoodles()
	{
		// Clearing the flag freezes the tick count. EatOver later compares that count with RipeOk,
		// so eating early keeps the count at 3 or less.
		UIRoot.Instance.m_LoadingBg.raycastTarget = true;
		m_isBeginInstantNoodles = false;
		bool isGloves = false;
		// Gloves are optional here. Without them, the hot cup burns the left hand and the mission
		// fails.
		if(m_bag.IsSelect("GetUpM5_Gloves"))
		{
			GameDataManager.SaveOperationData("UseGetUpM5_Gloves");
			m_bag.UseItem();
			isGloves = true;
		}
		m_instantNoodlesImage[0].raycastTarget = false;
		m_instantNoodlesImage[1].Hide();
		m_instantNoodlesImage[2].Hide();
		m_noodleSteamImage.Hide();
		m_forkImage.Hide();
		
		Sequence seq = DOTween.Sequence();
		m_bedPlayerObject.m_openquiltImage.Visiable();
		// The first callback runs at once: it swaps the bed player for the seated eating figure
		// while the quilt fades out.
		seq.AppendCallback(() =>
		                   {
			m_bedPlayerObject.m_playerObject.Hide();
			m_bedPlayerObject.m_shiverImage.Hide();
			m_bedPlayerObject.m_quiltImage.DOFade(0,1);
			m_eatNoodlesPlayerImage.Show();
			m_rightHandImage.Show();
			m_cupnoodlesImage.Show();
			m_leftHandImage.Show();
			if(isGloves)		//有手套
				m_leftGlovesImage.Show();
		});
		seq.AppendInterval(1.5f);
		// With gloves, the noodles fade in and the eating face animates. The outcome is decided
		// afterwards in EatOver.
		if(isGloves)
		{
			seq.Append(m_noodlesImage.DOFade(1,1));
			seq.AppendInterval(1);
			seq.AppendCallback(()=>
			                   {
				m_noodlesImage.Hide();
				m_eatFaceImage.Show();
				m_eatFaceImage.GetComponent<UGUISpriteAnimation>().playByDelayTime(1);
			});
		}else      //没手套
		{
			// Without gloves, the hand turns red, the cup tips over after 1 s, and failure index 2
			// opens 2 s after that.
			seq.AppendCallback(()=>
			                   {
				m_leftHandImage.sprite = m_leftHandRedSprite;
			});
			seq.AppendInterval(1);
			seq.AppendCallback(()=>
			                   {
				m_cupnoodlesImage.transform.DOLocalMove(new Vector3(115,0,0),1);
				m_cupnoodlesImage.transform.DORotate(new Vector3(0,0,90),1);
				m_amazedfaceImage.Show();
			});
			seq.AppendInterval(2);
			seq.AppendCallback(()=>
			                   {
				m_bringDownImage.Show();
			});
			seq.AppendCallback(() =>
			                   {
				OpenFailure(2);
			});
		}
	}

	/// <summary>
	/// Only sets the flag that SteamAnimOver reads. To change the boil's outcome, it has to be set
	/// before the steam is over.
	/// </summary>
	public void OnClickGetPhone()
	{
		m_isGetPhone = true;
	}

	public void OnClickAir()
	{
		// The chili on the air plays the snack flying in, a red cloud and a bomb, then a swap to
		// the second cloud. This method opens no failure or success.
		if(m_bag.IsSelect("GetUpM2Chili"))
		{
			UIRoot.Instance.m_LoadingBg.raycastTarget = true;
			m_bag.UseItem();
			m_chiliGoodsImage.Show();
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(1);
			seq.Append(m_chiliGoodsImage.transform.DOLocalMove(new Vector3(-22,-10,0),1));
			seq.Append(m_redAirImage[0].DOFade(1,1));
			seq.AppendCallback(()=>
			                   {
				m_bombImage.Visiable();
				m_bombImage.GetComponent<UGUISpriteAnimation>().play();	
				m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed, null);
			});
			seq.AppendInterval(0.5f);
			seq.AppendCallback(()=>
			                   {
				// A separate sequence swaps the clouds once the main one reaches this callback.
				Sequence airSeq = DOTween.Sequence();
				airSeq.Append(m_redAirImage[0].DOFade(0,1));
				airSeq.Append(m_redAirImage[1].DOFade(1,1));
			});
		}
	}

	public void SteamAnimOver()
	{
		//漏电
		m_isBoiledWater = true;
		m_steamImage.Hide();
		m_waterloggingImage.Show();
		// Without the phone, clicks are blocked and the puddle smokes; SmokingOver hides the smoke
		// and opens failure index 1. With the phone, the puddle fades out after 2 s.
		if(!m_isGetPhone)
		{
			UIRoot.Instance.m_LoadingBg.raycastTarget = true;
			m_smokingImage.Show();
			m_smokingImage.GetComponent<UGUISpriteAnimation>().playByDelayTime(0);
			m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed, null);
		}else
		{
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(2);
			seq.Append(m_waterloggingImage.DOFade(0,1));
		}
	}

	public void SmokingOver()
	{
		//冒烟
		m_smokingImage.Hide();
		OpenFailure(1);
	}

	/// <summary>
	/// Decides the glove path's outcome from the tick count frozen when eating began. Above RipeOk,
	/// a glad face shows and the player gets up after 1.5 s. Otherwise a stomach-ache image shows,
	/// the lavatory room appears after 1.5 s, and the default failure follows 1.5 s later. Example:
	/// noodles eaten after two ticks give 2 &gt; 3, which is false, so the lavatory branch runs.
	/// </summary>
	public void EatOver()
	{
		Sequence seq = DOTween.Sequence();
		seq.AppendCallback(()=>
		                   {
			m_eatFaceImage.Hide();
			if(m_instantNoodlesTime > RipeOk)
			{
				m_gladfaceImage.Show();
			}
		});
		if(m_instantNoodlesTime > RipeOk)
		{
			seq.AppendInterval (1.5f);
			seq.AppendCallback(()=>
			   {
				m_rightHandImage.Hide();
				m_cupnoodlesImage.Hide();
				m_leftHandImage.Hide();
				m_leftGlovesImage.Hide();
				m_eatNoodlesPlayerImage.Hide();
				m_gladfaceImage.Hide();
				m_bedPlayerObject.OnClickQuiltSucceed();
			});
		}else
		{
			seq.AppendCallback(()=>
			                   {
				m_rightHandImage.Hide();
				m_cupnoodlesImage.Hide();
				m_leftHandImage.Hide();
				m_leftGlovesImage.Hide();
				m_eatNoodlesPlayerImage.Hide();
				m_gladfaceImage.Hide();
				m_collywobblesImage.Show();
			});
			seq.AppendInterval(1.5f);
			seq.AppendCallback(()=>
			   {
				m_lavatoryRoom.SetActive(true);
			});
			seq.AppendInterval(1.5f);
			seq.AppendCallback(()=>
			                   {
				OpenFailure();
			});
		}
	}

	//气球
	public void OnClickMouth()
	{
		// ChewAnimationOver is passed as the face callback. It switches to the peppery face and
		// shows the fire.
		if(m_bag.IsSelect("GetUpM2Chili"))
		{
			m_bag.UseItem();
			m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceEat, ChewAnimationOver);
			UIRoot.Instance.m_LoadingBg.raycastTarget = true;
		}
	}

	public void ChewAnimationOver(PlayerObject.PlayerFaceType type)
	{
		m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFacePeppery, null);
		m_faceFireImage.Show();
		Sequence seq = DOTween.Sequence();
		// InsertCallback at time 2 on an otherwise empty sequence delays OpenFailure by 2 s.
		seq.InsertCallback(2, ()=>{
			OpenFailure();
		});
	}
}
