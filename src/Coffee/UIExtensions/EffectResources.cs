namespace Coffee.UIExtensions
{
    /// <summary>
    /// Color Mode.
    /// </summary>
    public enum ColorMode
    {
        /// <summary>
        /// Multiply is 0, the default for an unset field.
        /// </summary>
        Multiply,
        Fill,
        Add,
        Subtract,
    }

    /// <summary>
    /// Effect Mode.
    /// </summary>
    public enum EffectMode
    {
        /// <summary>
        /// None is 0, the default for an unset field.
        /// </summary>
        None,
        Grayscale,
        Sepia,
        Nega,
        Pixel,
    }

    /// <summary>
    /// Blur Mode.
    /// </summary>
    public enum BlurMode
    {
        /// <summary>
        /// None is 0, the default for an unset field.
        /// </summary>
        None,
        FastBlur,
        MediumBlur,
        DetailBlur,
    }

    /// <summary>
    /// Shadow Style
    /// </summary>
    public enum ShadowStyle
    {
        /// <summary>
        /// None is 0, the default for an unset field.
        /// </summary>
        None,
        Shadow,
        Outline,
        Outline8,
        Shadow3,
    }

    /// <summary>
    /// The range of effect.
    /// </summary>
    public enum EffectArea
    {
        /// <summary>
        /// Effect is applied to entire rectangle of RectTransform.
        /// </summary>
        RectTransform,

        /// <summary>
        /// Effect is applied to fitted rectangle.
        /// </summary>
        Fit,

        /// <summary>
        /// Effect is applied to each character.
        /// </summary>
        Character
    }

    /// <summary>
    /// Parameter texture interface.
    /// </summary>
    public interface IParameterTexture
    {
        /// <summary>
        /// This has a setter, so code outside the implementer can assign the index.
        /// </summary>
        int parameterIndex { get; set; }
        /// <summary>
        /// This is read-only, so each implementer supplies its own texture.
        /// </summary>
        ParameterTexture ptex { get; }
    }
}
