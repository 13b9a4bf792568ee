// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Canvas): graphics keep their colour, sprite and
// text and say whether a tap may reach them; Button calls onClick when clicked; the layout, mask and
// scaler components keep their settings. Nothing is drawn: EngineHost.PrintScreen lists what is visible.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		Camera m_Camera;
		/// <summary>The scene's camera unless one is set (a prefab cannot name the scene's objects).</summary>
		public Camera worldCamera { get => m_Camera ?? Camera.main; set => m_Camera = value; }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		Material m_Material;
		public virtual Material material { get => m_Material ?? (m_Material = new Material { name = "Default UI Material" }); set => m_Material = value; }
		public RectTransform rectTransform => (RectTransform)transform;
		public Canvas canvas
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var c = t.GetComponent<Canvas>();
					if (c != null) return c;
				}
				return null;
			}
		}
		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public override void SetNativeSize()
		{
			if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
		}
	}

	public class Text : MaskableGraphic
	{
		string m_Text = "";
		public string text { get => m_Text; set => m_Text = value; }
		public int fontSize { get; set; } = 14;
		public float lineSpacing { get; set; } = 1f;
		/// <summary>Estimated: about half the font size a character, the longest line.</summary>
		public float preferredWidth
		{
			get
			{
				float widest = 0;
				foreach (var line in (m_Text ?? "").Split('\n')) widest = Math.Max(widest, line.Length * fontSize * 0.55f);
				return widest;
			}
		}
		public float preferredHeight => (m_Text ?? "").Split('\n').Length * fontSize * 1.2f * lineSpacing;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour { }
	public class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
		public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
	}
	public class Outline : Shadow { }

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
	}

	public abstract class LayoutGroup : UIBehaviour { }
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class RectMask2D : UIBehaviour { }

	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
		public float matchWidthOrHeight { get; set; }
	}

	public class AspectRatioFitter : UIBehaviour
	{
		public float aspectRatio { get; set; } = 1f;
	}

	/// <summary>There is no geometry: the object a tap or drag is aimed at is what the ray hits, when it lies
	/// under this raycaster's canvas and its graphic is enabled and a raycast target.</summary>
	public class GraphicRaycaster : BaseRaycaster
	{
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			var target = EngineHost.s_PointerTarget;
			if (target == null || !target.activeInHierarchy) return;
			var g = target.GetComponent<Graphic>();
			if (g == null || !g.enabled || !g.raycastTarget) return;
			for (var t = target.transform; t != null; t = t.parent)
				if (t == transform)
				{
					resultAppendList.Add(new RaycastResult { gameObject = target, module = this });
					return;
				}
		}
	}
}
