/*
 * Option enums for UI image effects: tone filters, how the effect colour is combined, blur
 * quality, shadow and outline styles, and the area an effect covers.
 */
namespace Coffee.UIExtensions
{
    /// <summary>
    /// Effect mode.
    /// エフェクトモード.
    /// </summary>
    public enum EffectMode
    {
        /// <summary>
        /// None is zero, so an unset field means no effect.
        /// </summary>
        None,
        Grayscale,
        Sepia,
        Nega,
        Pixel,
    }

    /// <summary>
    /// Color mode.
    /// 色モード.
    /// </summary>
    public enum ColorMode
    {
        Multiply,
        Fill,
        Add,
        Subtract,
    }

    /// <summary>
    /// Blur mode.
    /// ブラーモード.
    /// </summary>
    public enum BlurMode
    {
        /// <summary>
        /// None is zero here too, so blur stays off unless it is chosen.
        /// </summary>
        None,
        FastBlur,
        MediumBlur,
        DetailBlur,
    }

    /// <summary>
    /// Shadow style.
    /// 影のスタイル.
    /// </summary>
    public enum ShadowStyle
    {
        None,
        Shadow,
        Outline,
        Outline8,
        Shadow3
    }

    /// <summary>
    /// Effect area.
    /// エフェクトエリア.
    /// </summary>
    public enum EffectArea
    {
        RectTransform,
        Fit,
        Character,
    }
}
