/*
 * Takes keys and values, then evaluates glyph visibility strings to booleans.
 */
namespace Alnotor.GlyphDesigner
{
    public interface IEvaluator
    {
        void Initialize(string[] keys, object[] values);

        bool EvalVisible(string glyphVisible);
    }
}
