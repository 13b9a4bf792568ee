/*
 * Runs the inventory bar: each picked-up item gets a new slot, and the bar slides so the newest
 * slots stay visible. Selecting slots drives a large preview (m_CSIcon over m_CSBg) or a mission
 * pop-up, depending on the item type. Two state fields tie this together: m_SelectedItem is the
 * highlighted slot, and m_LastItemSelect is the slot whose preview is open. Btn_BigIconClick reads
 * both and looks them up in the CSInfo tables, then removes the part items, adds the result items
 * and selects the first new one. Emptied slots are kept and pushed to the end of the bar rather
 * than destroyed.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityWeb.Succubus;

public class Window_Bag : WindowBase
{
	public CSInfo[] m_CombiInfos;

	public CSInfo[] m_SplitInfos;

	public Image m_CSBg;

	public Image m_CSIcon;

	public ScrollRect m_ScroolRect;

	public RectTransform m_VerticalTrans;

	public GameObject m_BagItemPrefab;

	/// <summary>
	/// Pool of fly-in images: an image is pushed back when its tween ends and popped for the next
	/// pickup, so each Image is created once.
	/// </summary>
	private Stack<Image> m_FloatingImageStack = new Stack<Image>();

	/// <summary>
	/// Every slot ever created, emptied ones included; slots are never removed from this list.
	/// </summary>
	private List<BagItem> m_ItemList = new List<BagItem>();

	/// <summary>
	/// Item whose large preview is open; for combinable items it is the first half of a pair.
	/// </summary>
	private BagItem m_LastItemSelect;

	private const int ItemCount = 0;

	/// <summary>
	/// Count of occupied slots, raised by GetItem and lowered by RemoveItem; it drives the bar's
	/// scroll width, not m_ItemList.Count.
	/// </summary>
	private int m_ItemCount;

	/// <summary>
	/// Horizontal step per slot: the prefab width plus the layout group spacing.
	/// </summary>
	private float m_ItemSpacing;

	

    public RectTransform m_bagBarRect;

	public Image m_touchImage;

	public BagItem m_SelectedItem
	{
		get;
		private set;
	}

	public override void Init(WindowName Name)
	{
		base.Init(Name);
		// Cached once here, so later changes to the prefab width or the layout spacing are not
		// picked up.
		m_ItemSpacing = (m_BagItemPrefab.transform as RectTransform).sizeDelta.x + m_VerticalTrans.GetComponent<HorizontalLayoutGroup>().spacing;
		for (int i = 0; i < ItemCount; i++)
		{
			AddItem();
		}
		ResetBagInfo();

		// On 16:9 layouts the scroll area is raised by 206 units.
		if (UIRoot.Instance.m_is16Or9)
		{
			RectTransform baseRect = m_ScroolRect.GetComponent<RectTransform>();
			baseRect.anchoredPosition = new Vector2(0, 0 + 206);
		}
	}

	/// <summary>
	/// Empties every slot and resets the occupied count; the slot objects themselves stay in the
	/// bar.
	/// </summary>
	public void ResetBagInfo()
	{
		Clear();
	}

	/// <summary>
	/// Matches on item name and skips empty slots.
	/// </summary>
	public bool isConatinsItem(string ItemName)
	{
		for(int i = 0; i < m_ItemList.Count; i++)
		{
			if (m_ItemList[i].m_Info != null && m_ItemList[i].m_Info.m_ItemName.Equals(ItemName))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The first click on a Combi or Split item with a big sprite opens its preview and remembers
	/// it as the pair's first half. Clicking the selected slot again deselects it and closes the
	/// preview or pop-up. For a Combi item, a second click on a different slot that forms a pair
	/// with the remembered one leaves the first preview open. That way Btn_BigIconClick can combine
	/// both.
	/// </summary>
	public void SelectItem(BagItem Item)
	{
		ItemInfo info = Item.m_Info;
		// Types other than Combi, Split, Tip and BagPop are still selected here, but nothing opens
		// for them.
		if (m_SelectedItem == null)
		{
			if (info.m_ItemType == ItemType.Combi || info.m_ItemType == ItemType.Split)
			{
				if (info.m_BigSprite != null)
				{
					OpenBig(info);
					m_LastItemSelect = Item;
				}
			}
			else if (info.m_ItemType == ItemType.Tip)
			{
				OpenBig(info);
			}
			else if (info.m_ItemType == ItemType.BagPop)
			{
				OpenBagPop(Item.m_Info);
			}
		}
		else
		{
			m_SelectedItem.UnSelect();
			if (m_SelectedItem == Item)
			{
				if (m_CSIcon.enabled)
				{
					CloseBig();
				}
				else if (m_SelectedItem.m_Info.m_ItemType == ItemType.BagPop)
				{
					MissionManager.Instance.ClosePop();
				}
				m_SelectedItem = null;
				return;
			}
			if (info.m_ItemType == ItemType.Tip)
			{
				OpenBig(info);
			}
			else if (info.m_ItemType == ItemType.Split)
			{
				OpenBig(info);
			}
			else if (info.m_ItemType == ItemType.Combi)
			{
				if (info.m_BigSprite != null)
				{
					// If the two items form a known pair, the open preview and m_LastItemSelect
					// stay on the first item.
					if (m_LastItemSelect == null || !ContaionCombiInfo(m_LastItemSelect.m_Info, info))
					{
						OpenBig(info);
						m_LastItemSelect = Item;
					}
				}
			}
			else if (info.m_ItemType == ItemType.BagPop)
			{
				OpenBagPop(info);
			}
			else if (m_CSIcon.enabled)
			{
				CloseBig();
			}
		}
		m_SelectedItem = Item;
		m_SelectedItem.Select();
	}

	/// <summary>
	/// Always creates a new slot, even if empty ones exist. Sort then moves empty slots behind it.
	/// If the bar overflows, it scrolls left by the surplus so the last slot meets the bar's right
	/// edge. Example: spacing 110, 6 items gives 660; with a bar width of 600 the content moves to
	/// x = -60. With Floating, the slot's icon stays hidden until the fly-in tween reaches it.
	/// Otherwise the icon is shown at once.
	/// </summary>
	public BagItem GetItem(ItemInfo Info, bool Floating = true, bool SaveData = false)
	{
		m_ItemCount++;
		Debug.Log("GetItem m_ItemCount"+m_ItemCount+"m_ItemList.count ="+m_ItemList.Count);
		BagItem item = AddItem();
		item.Refresh(Info);
		Sort();

		float itemWidth = m_ItemSpacing * m_ItemCount;
        Debug.Log("itemWidth "+itemWidth + "m_bagBarRect.sizeDelta.x"+ m_bagBarRect.sizeDelta.x);
		if (itemWidth > m_bagBarRect.sizeDelta.x)
		{
			// Kills any running scroll tween before starting a new one, so two quick pickups don't
			// fight over the position.
			m_VerticalTrans.DOKill();
			m_VerticalTrans.DOAnchorPosX(m_bagBarRect.sizeDelta.x - itemWidth, 0.1f);
		}
		else
		{
			m_VerticalTrans.DOAnchorPosX(0, 0.1f);
		}

		
		if (Floating)
		{
			SoundManager.Instance.PlayEffect(SoundName.pickup);
			CoroutineManager.Instance.DelayStart(1, delegate
			{
				FloatingImage(item);
			});
		}
		else
		{
			item.m_Icon.enabled = true;
		}
		return item;
	}

	/// <summary>
	/// Requires a selected item. With Destroy false it only deselects it.
	/// </summary>
	public void UseItem(bool Destroy = true)
	{
		m_SelectedItem.UnSelect();
		if (Destroy)
		{
			RemoveItem(m_SelectedItem);
			Sort();
		}
		m_SelectedItem = null;
	}

	public bool IsSelect(string name)
	{
		if (m_SelectedItem != null && m_SelectedItem.m_Info.m_ItemName.Equals(name))
		{
			return true;
		}
		return false;
	}
 
	/// <summary>
	/// Returns the first occupied slot with that name; item is null when none is found.
	/// </summary>
	public bool GetItem(string name, out BagItem item)
	{
		item = m_ItemList.Find((BagItem a) => a.m_Info != null && a.m_Info.m_ItemName.Equals(name));
		return item != null;
	}

	/// <summary>
	/// Deselects the slot before emptying it, so m_SelectedItem never points at an empty slot.
	/// </summary>
	public void DeleteItem(string name)
	{
		BagItem item;
		if (GetItem(name, out item))
		{
			if (m_SelectedItem == item)
			{
				item.UnSelect();
				m_SelectedItem = null;
			}
			RemoveItem(item);
			Sort();
		}
	}

	/// <summary>
	/// Moves every empty slot to the end of the layout while occupied slots keep their order. For
	/// example, slots A, _, B become A, B, _.
	/// </summary>
	public void Sort()
	{
		for (int i = 0; i < m_ItemList.Count; i++)
		{
			if (m_ItemList[i].m_Info == null)
			{
				m_ItemList[i].transform.SetAsLastSibling();
			}
		}
	}

	/// <summary>
	/// CloseBig already deselects and clears both selection fields. Only m_Info is wiped, so slots
	/// emptied here are reused by nothing and simply trail the bar.
	/// </summary>
	public void Clear()
	{
		CloseBig();
		if (m_SelectedItem != null)
		{
			m_SelectedItem.UnSelect();
		}
		for (int i = 0; i < m_ItemList.Count; i++)
		{
			if (m_ItemList[i].m_Info != null)
			{
				m_ItemList[i].Clear();
			}
		}
		Debug.Log("Clear m_ItemList.count =" + m_ItemList.Count);
		m_ItemCount = 0;
	}

	private BagItem AddItem()
	{
		Transform itemTrans = UnityEngine.Object.Instantiate<GameObject>(m_BagItemPrefab).transform;
		itemTrans.SetParent(m_VerticalTrans, false);
		BagItem item = itemTrans.GetComponent<BagItem>();
		item.Init(this);
		m_ItemList.Add(item);
		return item;
	}

	/// <summary>
	/// Starts at the current pointer position and flies to the slot's icon in 0.4 s. The image is
	/// scaled to fit a 100×100 box while keeping its aspect ratio. Example: a 200×50 sprite gives
	/// scaleX 0.5 and scaleY 2, so 0.5 is used and it shows at 100×25.
	/// </summary>
	private void FloatingImage(BagItem Item)
	{
		Image image;
		if (m_FloatingImageStack.Count > 0)
		{
			image = m_FloatingImageStack.Pop();
		}
		else
		{
			image = new GameObject("Floating", typeof(Image)).GetComponent<Image>();
			image.raycastTarget = false;
			image.transform.SetParent(base.transform, false);
		}
		image.sprite = Item.m_Info.m_Sprite;
		image.enabled = true;
		RectTransform rT = image.rectTransform;
		image.SetNativeSize();
		float scaleX = 100f / image.rectTransform.sizeDelta.x;
		float scaleY = 100f / image.rectTransform.sizeDelta.y;
		float scale = (scaleX < scaleY) ? scaleX : scaleY;
		image.rectTransform.localScale = new Vector3(scale, scale, 1f);
		image.rectTransform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		rT.DOMove(Item.m_IconTrans.position, 0.4f).OnComplete(delegate
		{
			Item.m_Icon.enabled = true;
			image.enabled = false;
			m_FloatingImageStack.Push(image);
		});
	}

	/// <summary>
	/// Empties the slot and rescrolls the bar the same way GetItem does, but doesn't reorder;
	/// callers run Sort afterwards.
	/// </summary>
	private void RemoveItem(BagItem Item)
	{
		m_ItemCount--;
		Item.Clear();
		float itemWidth = m_ItemSpacing * m_ItemCount;
        Debug.Log("RemoveItem m_ItemCount " + m_ItemCount + "itemWidth" + itemWidth + "m_bagBarRect.sizeDelta.x" + m_bagBarRect.sizeDelta.x);
		if (itemWidth > m_bagBarRect.sizeDelta.x)
		{
			m_VerticalTrans.DOKill();
			m_VerticalTrans.DOAnchorPosX(m_bagBarRect.sizeDelta.x - itemWidth, 0.1f);
		}
		else
		{
			m_VerticalTrans.DOAnchorPosX(0, 0.1f);
		}
	}

	/// <summary>
	/// Hides an open large preview first so it doesn't cover the mission pop-up.
	/// </summary>
	private void OpenBagPop(ItemInfo info)
	{
		if (m_CSIcon.enabled)
		{
			m_CSIcon.sprite = null;
			m_CSIcon.enabled = (m_CSBg.enabled = false);
		}
		MissionManager.Instance.OpenBagPop(info.m_ItemName);
	}

	/// <summary>
	/// Only deselects when the named item is the current selection.
	/// </summary>
	public void CloseBagPop(string ItemName)
	{
		
		if (m_SelectedItem != null && ItemName.Equals(m_SelectedItem.m_Info.m_ItemName))
		{
			
			m_SelectedItem.UnSelect();
			m_SelectedItem = null;
		}
	}

	public void setTouchSwitch(bool isSiwtch)
	{
		
		m_touchImage.raycastTarget = isSiwtch;
	}

	/// <summary>
	/// Resets m_LastItemSelect; callers that need the pairing reassign it after this call.
	/// </summary>
	private void OpenBig(ItemInfo Info)
	{
		m_LastItemSelect = null;
		m_CSIcon.sprite = Info.m_BigSprite;
		m_CSIcon.SetNativeSize();
		m_CSIcon.enabled = m_CSBg.enabled = true;
	}

	private void CloseBig()
	{
		if (m_SelectedItem != null)
		{
			m_SelectedItem.UnSelect();
		}
		m_SelectedItem = (m_LastItemSelect = null);
		m_CSIcon.sprite = null;
		m_CSIcon.enabled = m_CSBg.enabled = false;
	}

	/// <summary>
	/// Matches a pair in either order against the combination table.
	/// </summary>
	private bool ContaionCombiInfo(ItemInfo last, ItemInfo now)
	{
		for (int i = 0; i < m_CombiInfos.Length; i++)
		{
			if (m_CombiInfos[i].m_Part1Name.Equals(last.m_ItemName) && m_CombiInfos[i].m_Part2Name.Equals(now.m_ItemName))
			{
				return true;
			}
			if (m_CombiInfos[i].m_Part1Name.Equals(now.m_ItemName) && m_CombiInfos[i].m_Part2Name.Equals(last.m_ItemName))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Requires m_SelectedItem to be set, and for Combi also m_LastItemSelect. A Split entry is
	/// found by its first part's name alone. Logs a warning and returns false when no entry fits.
	/// </summary>
	private bool GetCSInfo(out CSInfo CSInfo)
	{
		CSInfo = null;
		if (m_SelectedItem.m_Info.m_ItemType == ItemType.Combi)
		{
			for (int i = 0; i < m_CombiInfos.Length; i++)
			{
				if ((m_CombiInfos[i].m_Part1Name.Equals(m_LastItemSelect.m_Info.m_ItemName) && m_CombiInfos[i].m_Part2Name.Equals(m_SelectedItem.m_Info.m_ItemName)) || (m_CombiInfos[i].m_Part2Name.Equals(m_LastItemSelect.m_Info.m_ItemName) && m_CombiInfos[i].m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName)))
				{
					CSInfo = m_CombiInfos[i];
					break;
				}
			}
		}
		else if (m_SelectedItem.m_Info.m_ItemType == ItemType.Split)
		{
			for (int j = 0; j < m_SplitInfos.Length; j++)
			{
				if (m_SplitInfos[j].m_Part1Name.Equals(m_SelectedItem.m_Info.m_ItemName))
				{
					CSInfo = m_SplitInfos[j];
					break;
				}
			}
		}
		if (CSInfo != null)
		{
			return true;
		}
		Debug.LogWarning("不存在组合／拆解道具：" + m_SelectedItem.m_Info.m_ItemName);
		return false;
	}

	/// <summary>
	/// Tip items are preview-only. For a single item, the selection stands in as the remembered
	/// item, so a Split, or a Combi with a one-part entry, can be looked up. An entry without a
	/// second part removes only the selected item. Otherwise each part is removed as its m_Destroy
	/// flag says. The entry's m_CombiName must list at least one result, because the first one is
	/// read without a check.
	/// </summary>
	public void Btn_BigIconClick()
	{
		if (m_SelectedItem.m_Info.m_ItemType == ItemType.Tip)
		{
			return;
		}
		if (m_LastItemSelect == null)
		{
			m_LastItemSelect = m_SelectedItem;
		}
		CSInfo cSInfo;
		if (!GetCSInfo(out cSInfo))
		{
			return;
		}
		if (string.IsNullOrEmpty(cSInfo.m_Part2Name))
		{
			RemoveItem(m_SelectedItem);
		}
		else
		{
			BagItem part1Item;
			BagItem part2Item;
			if (m_SelectedItem.m_Info.m_ItemName.Equals(cSInfo.m_Part1Name))
			{
				part1Item = m_SelectedItem;
				part2Item = m_LastItemSelect;
			}
			else
			{
				part1Item = m_LastItemSelect;
				part2Item = m_SelectedItem;
			}
			if (cSInfo.m_Destroy1)
			{
				RemoveItem(part1Item);
			}
			if (cSInfo.m_Destroy2)
			{
				RemoveItem(part2Item);
			}
		}
		// The result infos are gathered before any GetItem call.
		ItemInfo[] newInfos = new ItemInfo[cSInfo.m_CombiName.Length];
		for (int i = 0; i < newInfos.Length; i++)
		{
			newInfos[i] = GameDataManager.GetItemInfo(cSInfo.m_CombiName[i]);
		}
		Sort();
		BagItem firstNewItem = GetItem(newInfos[0], true, false);
		for (int j = 1; j < newInfos.Length; j++)
		{
			GetItem(newInfos[j], true, false);
		}
		// CloseBig clears the selection, so the first new item is then selected again by hand.
		CloseBig();
		m_LastItemSelect = null;
		m_SelectedItem = firstNewItem;
		firstNewItem.Select();
	}

	public void Btn_CloseBig()
	{
		SoundManager.Instance.PlayEffect(SoundName.button);
		CloseBig();
	}
}

/// <summary>
/// Serializable so the tables can be filled in the Unity inspector. An empty m_Part2Name marks a
/// single-item (split) entry. m_CombiName lists the items produced. The m_Destroy flags, default
/// true, choose whether each part leaves the bag.
/// </summary>
[Serializable]
public class CSInfo
{
	public string m_Part1Name;

	public string m_Part2Name;

	public string[] m_CombiName;

	public bool m_Destroy1 = true;

	public bool m_Destroy2 = true;
}
