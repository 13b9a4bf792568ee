/*
 * Scratch-style painting on a UI image with a selected bag item. InitTex copies the sprite's
 * texture into a working texture that starts cleared in Draw mode or full in Eraser mode. Pointer
 * down and Update then paint circles or squares along the pointer path, restoring or clearing
 * pixels. On pointer up, the working texture's summed alpha is compared with the source's total.
 * Passing m_CompleteRate saves the operation, uses the item, calls the mission method named
 * m_OperationName and fixes the image in its final state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Reflection;

public class UIDETB : OperationBase ,IPointerDownHandler, IPointerUpHandler
{
    public enum DrawType
    {
        Eraser,
        Draw
    }

    public enum DrawShape
    {
        Diamond,
        Circle
    }

    
    public DrawShape m_DrawShape = DrawShape.Circle;
    public DrawType m_DrawType;
    public int m_BrushScale = 80;
    public float m_CompleteRate = 0.75f;

    public Image m_Image;
    public Texture2D m_regionTex;
    protected Texture2D m_nowTex;
    protected RectTransform m_trans;
    protected Canvas m_canvas;

    protected Vector2 m_startPos = Vector2.zero;
    protected Vector2 m_endPos = Vector2.zero;
    
    protected bool m_isEnter;

    protected int m_radius;
    protected int m_halfRadius;
    protected int m_sqrRadius;
    /// <summary>
    /// Total alpha of the source texture, summed once in InitTex; the 0-to-1 completion ratio
    /// divides by it.
    /// </summary>
    protected float m_maxAlpha;

    /// <summary>
    /// Texture pixels per rect unit on each axis. For example, a texture 512 pixels wide on a rect
    /// 256 units wide gives 2.
    /// </summary>
    protected Vector2 m_Ratio;
    protected Vector2 m_halfSizedelta;

    protected delegate void DrawShapeDelegate(Vector2 position);
    protected delegate void DrawTypeDelegate(ref int x, ref int y, Color color);

    protected DrawShapeDelegate m_DrawShapeMethod;
    protected DrawTypeDelegate m_DrawTypeMethod;

    protected Window_Bag m_Bag;

    public override void Init()
    {
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // A step that is already done skips texture setup and goes straight to its final look.
        if (m_Value == 1)
        {
            Complete();
        }
        else
        {
            InitTex();
        }
    }

    public virtual void OnPointerDown(PointerEventData data)
    {
        if (m_Bag.IsSelect(m_NeedItemName))
        {
            // Uses Input.mousePosition, not data.position. Painting starts only when the press
            // lands inside the rect.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_trans, Input.mousePosition, m_canvas.worldCamera,out m_startPos))
            {
                m_DrawShapeMethod(m_startPos);
                m_isEnter = true;
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(m_FloatingTextId))
            {
                UIRoot.Instance.ShowTop(m_FloatingTextId);
            }
        }
    }

    public virtual void OnPointerUp(PointerEventData data)
    {
        if (!m_Bag.IsSelect(m_NeedItemName))
            return;

        m_isEnter = false;
        float alphaSum = 0;
        // Reads every pixel on each release, so the cost grows with the texture's size.
        for (int i = 0; i < m_nowTex.width; i++)
        {
            for (int j = 0; j < m_nowTex.height; j++)
            {
                alphaSum += m_nowTex.GetPixel(i, j).a;
            }
        }
        
        if (m_DrawType == DrawType.Draw)
        {
            // Example: an m_maxAlpha of 1000 with an alphaSum of 800 gives 0.8. That is above the
            // default 0.75, so the drawing is complete.
            if (alphaSum / m_maxAlpha > m_CompleteRate)
            {
                GameDataManager.SaveOperationData(m_OperationName);
                m_Bag.UseItem(m_ItemDestroy);
                // Looks up a public method on the current mission whose name equals
                // m_OperationName and, when one is found, calls it with no arguments.
                MethodInfo info = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName);
                if (info != null)
                {
                    info.Invoke(MissionManager.Instance.m_MissionNow, null);
                }
                Complete();
            }
        }
        else
        {
            // Erasing completes below 1 - m_CompleteRate; with the default 0.75, that means under
            // 0.25 of the original alpha.
            if (alphaSum / m_maxAlpha < (1 - m_CompleteRate))
            {
                GameDataManager.SaveOperationData(m_OperationName);
                m_Bag.UseItem(m_ItemDestroy);
                MethodInfo info = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName);
                if (info != null)
                {
                    info.Invoke(MissionManager.Instance.m_MissionNow, null);
                }
                Complete();
            }
        }
    }

    void Complete()
    {
        m_Image.raycastTarget = false;
        // Disabling the component stops Update, and with raycastTarget off no more strokes begin.
        // Draw mode then shows the untouched source texture, while Eraser mode hides the image.
        enabled = false;
        if (m_DrawType == DrawType.Draw)
        {
            m_Image.material.SetTexture("_RendTex", m_regionTex);
        }
        else
        {
            m_Image.enabled = false;
        }
    }

    public void InitTex()
    {
        // The default brush of 80 gives a radius of 40 and a squared radius of 1600.
        m_radius = m_BrushScale / 2;
        m_halfRadius = m_radius / 2;
        m_sqrRadius = m_radius * m_radius;
        m_trans = transform as RectTransform;
        m_halfSizedelta = m_trans.sizeDelta / 2;
        m_canvas = UIRoot.Instance.m_Canvas;
        if (m_DrawShape == DrawShape.Circle)
        {
            m_DrawShapeMethod = DrawCircle;
        }
        else
        {
            m_DrawShapeMethod  =DrawDiamond;
        }

        DrawTypeDelegate initPixel;
        // The starting pixels are the opposite of the brush. Draw mode begins fully erased and
        // paints source pixels back, and Eraser mode begins as a copy and erases.
        if (m_DrawType == DrawType.Draw)
        {
            m_DrawTypeMethod = Draw;
            initPixel = Eraser;
        }
        else
        {
            m_DrawTypeMethod = Eraser;
            initPixel = Draw;
        }

        m_Image = GetComponent<Image>();
        m_regionTex = m_Image.sprite.texture;
        m_Ratio = new Vector2(m_regionTex.width / m_trans.sizeDelta.x, m_regionTex.height / m_trans.sizeDelta.y);
        m_nowTex = new Texture2D(m_regionTex.width, m_regionTex.height, TextureFormat.RGBA32, false);
        for (int i = 0; i < m_regionTex.width; i++)
        {
            for (int j = 0; j < m_regionTex.height; j++)
            {
                Color pixel = m_regionTex.GetPixel(i, j);
                m_maxAlpha += pixel.a;
                initPixel(ref i, ref j, pixel);
            }
        }
        m_nowTex.Apply();
        m_Image.material.SetTexture("_RendTex", m_nowTex);
    }


    protected void Update()
    {
        if (m_isEnter)
        {
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_trans, Input.mousePosition, m_canvas.worldCamera, out m_endPos))
            {
                m_DrawShapeMethod(m_endPos);
                // Also painting the midpoint between the previous and current positions fills part
                // of the gap a fast stroke leaves between frames.
                Vector2 midPos = (m_startPos + m_endPos) / 2;
                m_DrawShapeMethod(midPos);
            }
            m_startPos = m_endPos;
        }
    }

    private void DrawCircle(Vector2 position)
    {
        // Adding half the rect size moves a local point so that, with a centered pivot, the left
        // or bottom edge is 0 before scaling to pixels. For example, x = -128 on a rect 256 units
        // wide becomes pixel 0.
        int centerX = (int)((position.x + m_halfSizedelta.x) * m_Ratio.x);
        int centerY = (int)((position.y + m_halfSizedelta.y) * m_Ratio.y);

        int maxWidth = m_nowTex.width - 1;
        for (int x = -m_radius; x <= m_radius; x++)
        {
            int newX = centerX + x;
            // x only grows, so once past the last usable column the rest of the brush is off the
            // texture. Column 0 and row 0 are always skipped.
            if (newX >= maxWidth)
            {
                break;
            }
            else if (newX <= 0)
            {
                continue;
            }
            for (int y = -m_radius; y <= m_radius; y++)
            {
                // Keeps only points strictly inside the radius. With a radius of 40, the offset
                // (24, 32), at a squared distance of exactly 1600, is left out.
                if (x * x + y * y >= m_sqrRadius)
                {
                    continue;
                }
                int newY = centerY + y;
                if (newY >= m_nowTex.height)
                {
                    break;
                }
                else if (newY <= 0)
                {
                    continue;
                }
                // Pixels are copied from the source texture; Draw writes them unchanged and Eraser
                // writes them with alpha 0.
                m_DrawTypeMethod(ref newX, ref newY, m_regionTex.GetPixel(newX, newY));
            }
        }
        m_nowTex.Apply();
        m_Image.material.SetTexture("_RendTex", m_nowTex);
    }

    private void DrawDiamond(Vector2 position)
    {
        int centerX = (int)((position.x + m_halfSizedelta.x) * m_Ratio.x);
        int centerY = (int)((position.y + m_halfSizedelta.y) * m_Ratio.y);
        int maxWidth = m_nowTex.width - 1;
        // Covers every pixel within m_radius on both axes, a square of side 2 * m_radius + 1
        // before the edge limits apply.
        for (int i = centerX - m_radius; i <= centerX + m_radius; i++)
        {
            for (int j = centerY - m_radius; j <= centerY + m_radius; j++)
            {
                if (i >= maxWidth || j >= m_nowTex.height)
                {
                    break;
                }
                else if (i <= 0 || j <= 0)
                {
                    continue;
                }

                m_DrawTypeMethod(ref i, ref j, m_regionTex.GetPixel(i, j));
            }
        }
        m_nowTex.Apply();
        m_Image.material.SetTexture("_RendTex", m_nowTex);
    }

    void Draw(ref int x,ref int y, Color color)
    {
        m_nowTex.SetPixel(x, y, color);
    }

    void Eraser(ref int x, ref int y, Color color)
    {
        color.a = 0;
        m_nowTex.SetPixel(x, y, color);
    }
    
}
