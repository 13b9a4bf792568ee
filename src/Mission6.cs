/*
 * Runs a scene in which the player throws rocks at a caveman until his head catches fire, then
 * uses that fire on a bonfire or a coat hanger. OnClickRock hands out rocks from a pile of four.
 * Each throw in RockAttack returns one rock to the pile and advances m_attackCount, and each stage
 * shows more anger and unlocks a small-fire or big-fire touch target. Only using the big fire on
 * the bonfire sets m_isBarbecueOk, which OnClickQuilt needs to succeed. A fourth throw or a burnt
 * coat hanger leads to a failure screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mission6 : MissionBase
{
	public Image[] m_rockImage;
	public Image m_primitiveManImage;
	public Image[] m_angerFaceImage;
	public Image m_primitiveManBarbecueImage;
	public Image m_primitiveManAngerImage;
	public Image m_laughImage;
	public Image m_headIndignantImage;
	public Image m_headBigFireImage;
	public Image m_headFireImage;
	public Image m_bigFireImage;
	public Image m_fireImage;
	public Image m_smallRockImage;
	public Image m_collideImage;
	/// <summary>
	/// True from a throw until its reaction is done, and RockAttack ignores clicks while it is set.
	/// It is cleared in the stage-2 and stage-3 callbacks and in IndignantAnimationOver, so after
	/// the first throw it stays set until IndignantAnimationOver runs.
	/// </summary>
	public bool m_isAnimation = false;
	/// <summary>
	/// Rocks left to pick up. RockAttack adds one back per throw, so the pile refills as rocks are
	/// used.
	/// </summary>
	private int rockCount = 4;								//初始石头数
	/// <summary>
	/// Throws since the last reset in GetFireAnimation. Values 1 to 4 pick the caveman's reaction
	/// stage.
	/// </summary>
	private int m_attackCount;
	public Image m_touchBigFireImage;
	public Image m_touchFireImage;
	public Image[] m_grabImage;
	/// <summary>
	/// Set only at the end of the big-fire barbecue sequence.
	/// </summary>
	bool m_isBarbecueOk = false;		//是否完成烧烤

	public Image m_firewoodImage;
	public Image m_coatHangerImage;
	public Image m_ashesImage;
	public Image m_coatHangerFireImage;

	public Image m_clothingImage;
	public Image m_shoeImage;

	public Image m_waterImage;
	public override void Init (MissionName Name)
	{
		base.Init (Name);
		InitBed(BedObject.QuiltType.QuiltTypeOriginal);
	}
	
	public void OnClickRock()
	{
		// With an empty pile the click does nothing.
		if(rockCount > 0)
		{
			m_bag.GetItem(GameDataManager.GetItemInfo("GetUpM6Rock"));
			rockCount--;
		}
	}
	
	public void RockAttack()
	{
		if(m_bag.IsSelect("GetUpM6Rock") && !m_isAnimation)
		{
			// Snaps the rock back to its start point instantly before each throw.
			m_smallRockImage.transform.DOLocalMove(new Vector3(-100,154,0),0);
			m_bag.UseItem();
			m_attackCount++;
			rockCount++;
			// Both fire targets are disabled during the throw; the stage-2 or stage-3 callback
			// re-enables the matching one.
			m_touchFireImage.raycastTarget = false;
			m_touchBigFireImage.raycastTarget = false;
			// The fourth throw blocks further clicks because it ends in failure.
			if(m_attackCount == 4)
			{
				UIRoot.Instance.m_LoadingBg.raycastTarget = true;
			}
			m_isAnimation = true;
			m_smallRockImage.Visiable();
			Sequence seq = DOTween.Sequence();
			// A single 0.5 s hop of height 40 to the caveman's head.
			seq.Append(m_smallRockImage.transform.DOLocalJump(new Vector3(-190,150,0),40,1,0.5f).SetEase(Ease.InQuad));
			seq.AppendCallback(()=>
			{
				m_collideImage.Show();
				m_smallRockImage.Hide();
			});
			seq.AppendInterval(1);
			// Example: the second throw shows the small head fire and makes m_touchFireImage
			// clickable. The third swaps it for the big fire and m_touchBigFireImage. The fourth
			// has him grab the player.
			if(m_attackCount == 1)
			{
				seq.AppendCallback(() =>
				                   {
					m_angerFaceImage[0].Show();
					m_collideImage.Hide();
					m_headIndignantImage.Show(0);
					m_headIndignantImage.GetComponent<UGUISpriteAnimation>().play();
				});
			}
			else if(m_attackCount == 2)
			{
				seq.AppendCallback(() =>
				                   {
					m_collideImage.Hide();
					m_headFireImage.Show(0);
					m_angerFaceImage[0].Show();
					m_headFireImage.GetComponent<UGUISpriteAnimation>().play();
					m_touchFireImage.raycastTarget = true;
					m_isAnimation = false;
					m_headIndignantImage.Show(0);
					m_headIndignantImage.GetComponent<UGUISpriteAnimation>().play();
				});
			}
			else if(m_attackCount == 3)
			{
				seq.AppendCallback(()=>
				                   {
					GameDataManager.SaveOperationData("GetUpM6UseRock3");
					m_angerFaceImage[0].Hide();
					m_angerFaceImage[1].Show();
					m_collideImage.Hide();
					m_headBigFireImage.Show(0);
					m_headFireImage.Hide();
					m_headBigFireImage.GetComponent<UGUISpriteAnimation>().play();
					m_touchFireImage.raycastTarget = false;
					m_touchBigFireImage.raycastTarget = true;
					m_isAnimation = false;
					m_headIndignantImage.Show(0);
					m_headIndignantImage.GetComponent<UGUISpriteAnimation>().play();
				});
			}
			else if(m_attackCount == 4)
			{
				seq.AppendCallback(()=>
				                   {
					m_angerFaceImage[0].Hide();
					m_angerFaceImage[1].Hide();
					m_headBigFireImage.Hide();
					m_collideImage.Hide();
					GrabManAnimation();
				});
			}
		}
	}
	
	public override void OnClickQuilt ()
	{
		if(m_isBarbecueOk)
		{
			GameDataManager.SaveOperationData("GetUpM6GetUp");
			m_bedPlayerObject.OnClickQuiltSucceed();
			m_clothingImage.Hide();
			m_shoeImage.Hide();
		}else
		{
			m_bedPlayerObject.OnClickQuiltFailure();
		}
	}
	
	public void IndignantAnimationOver()
	{
		m_headIndignantImage.Hide();
		m_isAnimation = false;
	}
	
	/// <summary>
	/// Shakes the grabbing image for 2 s, then opens the default failure.
	/// </summary>
	public void GrabManAnimation()
	{
		m_primitiveManImage.Hide();
		m_bedPlayerObject.m_playerObject.Hide();
		m_grabImage[0].Show();
		m_grabImage[1].Show();
		Sequence seq = DOTween.Sequence();
		seq.Append(m_grabImage[1].transform.DOShakePosition(2,new Vector3(5,0,0),30,90,false));
		seq.AppendCallback(()=>
		                   {
			OpenFailure();
		});
	}
	
	
	public void TouchBonfire()
	{
		// The small fire blocks clicks and starts a barbecue without setting m_isBarbecueOk.
		// SmallFireAnimationOver shows the angry caveman.
		if(m_bag.IsSelect("GetUpM6Fire"))
		{
			UIRoot.Instance.m_LoadingBg.raycastTarget = true;
			m_bag.UseItem();
			
			m_angerFaceImage[0].Hide();
			m_angerFaceImage[1].Hide();
			m_headFireImage.Hide();
			m_headBigFireImage.Hide();
			
			m_fireImage.Show();
			m_primitiveManImage.Hide();
			m_primitiveManBarbecueImage.Show();
			m_rockImage[0].Hide();
			m_rockImage[1].Show();
			m_fireImage.GetComponent<UGUISpriteAnimation>().play();
		}
		else if(m_bag.IsSelect("GetUpM6BigFire"))
		{
			GameDataManager.SaveOperationData("GetUpM6UseBigFire");
			m_bag.UseItem();
			
			m_headFireImage.Hide();
			m_headBigFireImage.Hide();
			m_angerFaceImage[0].Hide();
			m_angerFaceImage[1].Hide();
			m_bigFireImage.Show();
			m_primitiveManImage.Hide();
			m_primitiveManBarbecueImage.Show();
			m_rockImage[0].Hide();
			m_rockImage[1].Show();
			m_bigFireImage.GetComponent<UGUISpriteAnimation>().play();
			
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(3);
			seq.Append(m_laughImage.DOFade(1,1));
			seq.AppendCallback(()=>
			                   {
				m_isBarbecueOk = true;
				m_bedPlayerObject.Satisfaction();
				m_waterImage.Hide();
			});
		}
	}
	
	public void OnClickCoatHangerImage()
	{
		//在衣服的位置有火，点蛇形衣架失败退出
		if(m_bag.IsSelect("GetUpM6Fire") || m_bag.IsSelect("GetUpM6BigFire"))
		{
			// Either fire item is consumed. After 2 s the firewood and clothes disappear and the
			// hanger animation plays. CoatHangerAnimationOver leaves ashes and opens failure index
			// 3.
			m_bag.UseItem();
			UIRoot.Instance.m_LoadingBg.raycastTarget = true;
			m_coatHangerFireImage.Show();
			m_coatHangerFireImage.GetComponent<UGUISpriteAnimation>().play();
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(2);
			seq.AppendCallback(()=>
			                   {
				m_firewoodImage.Hide();
				m_clothingImage.Hide();
				m_coatHangerImage.GetComponent<UGUISpriteAnimation>().play();
				m_waterImage.Hide();
				m_bedPlayerObject.m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceAmazed, null);
			});
		}
	}

	public void SmallFireAnimationOver()
	{
		m_fireImage.Hide();
		m_primitiveManAngerImage.Show();
		m_primitiveManAngerImage.GetComponent<UGUISpriteAnimation>().play();
	}

	public void CoatHangerAnimationOver()
	{
		m_coatHangerFireImage.Hide();
		m_coatHangerImage.Hide();
		m_ashesImage.Show();
		OpenFailure(3);
	}

	/// <summary>
	/// Resets the throw count, so the next rock restarts the reaction at stage 1.
	/// </summary>
	public void GetFireAnimation()
	{
		m_attackCount = 0;
	}
}
