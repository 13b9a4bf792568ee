/*
 * The bed and the man in it, shared by every level (prefabs "BedObject" and "VerticalBedObject").
 * The quilt's button calls OnClickQuilt, which hands the tap to the level. The level then calls
 * Satisfaction when the man is content, OpenQuilt to take the quilt off, and OnClickQuiltSucceed or
 * OnClickQuiltFailure to end the level: the quilt comes off and, a moment later, the level's result
 * window opens. Only the first of the two ends counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class BedObject : MonoBehaviour
{
	/// <summary>
	/// 被子类型，即m_quiltSprites的下标
	/// </summary>
	public enum QuiltType
	{
		QuiltTypeNormal,
		QuiltTypeOriginal,
		QuiltTypeGreen,
	}

	public MissionBase m_missionBase;
	public PlayerObject m_playerObject;

	public Image m_quiltImage;          // 被子
	public Image m_openquiltImage;      // 掀开的被子
	public Image m_shiverImage;         // 发抖
	public Image m_slipperImage;        // 拖鞋

	/// <summary>
	/// 各类型被子的图片
	/// </summary>
	public Sprite[] m_quiltSprites;

	/// <summary>
	/// 掀开被子后到结算界面的时间
	/// </summary>
	private const float ResultDelay = 1f;

	private bool m_IsOver;

	public void SetQuiltType(QuiltType type)
	{
		int index = (int)type;
		if (m_quiltSprites != null && index < m_quiltSprites.Length)
		{
			m_quiltImage.sprite = m_quiltSprites[index];
		}
	}

	/// <summary>
	/// 点击被子（被子按钮的onClick）
	/// </summary>
	public void OnClickQuilt()
	{
		if (m_IsOver)
		{
			return;
		}
		m_missionBase.OnClickQuilt();
	}

	/// <summary>
	/// 满足：开心，不再发抖
	/// </summary>
	public void Satisfaction()
	{
		m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceHappiness);
		m_shiverImage.Hide();
	}

	/// <summary>
	/// 掀开被子
	/// </summary>
	public void OpenQuilt()
	{
		m_quiltImage.Hide();
		m_openquiltImage.Visiable();
		m_shiverImage.Hide();
	}

	/// <summary>
	/// 叫醒成功：掀开被子，睁眼起床，关卡成功
	/// </summary>
	public void OnClickQuiltSucceed()
	{
		if (m_IsOver)
		{
			return;
		}
		m_IsOver = true;
		UIRoot.Instance.m_LoadingBg.raycastTarget = true;
		OpenQuilt();
		m_playerObject.SetFace(PlayerObject.PlayerFaceType.PlayerFaceOpenEye);
		m_missionBase.OpenSucceed(ResultDelay);
	}

	/// <summary>
	/// 叫醒失败：掀开被子，冻僵，关卡失败
	/// </summary>
	public void OnClickQuiltFailure()
	{
		if (m_IsOver)
		{
			return;
		}
		m_IsOver = true;
		UIRoot.Instance.m_LoadingBg.raycastTarget = true;
		OpenQuilt();
		m_playerObject.FrozenEffectAction(null);
		m_missionBase.OpenFailure(ResultDelay);
	}
}
