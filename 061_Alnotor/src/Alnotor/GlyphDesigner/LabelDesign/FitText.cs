/*
 * Three choices for fitting text, each with a localized description given as a key and default
 * text.
 */
namespace Alnotor.GlyphDesigner.LabelDesign
{
    public enum FitText
    {
        [MultiLang.ml_Description("BLLt-g-40", "Do not enter")]
        NotFit,
        [MultiLang.ml_Description("BLLt-Q-39", "Only reduce")]
        OnlyDecrease,
        [MultiLang.ml_Description("BLLt9g-38", "And decrease and increase")]
        IncreaseAndDecrease
    }
}
