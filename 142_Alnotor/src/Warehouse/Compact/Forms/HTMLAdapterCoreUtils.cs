/*
 * Supplies the HTML renderer with unit conversion, colour lookup and template evaluation through
 * one shared instance created on first use. The scope taken from a box's tagged TextBlock is
 * passed back to template evaluation as an ILocalScope.
 */
using Alnotor.Parsing;
using TheArtOfDev.HtmlRenderer.Core.Dom;

namespace Alnotor.Warehouse.Compact.Forms
{
    public class HTMLAdapterCoreUtils : TheArtOfDev.HtmlRenderer.Adapters.IAdapterCoreUtils
    {
        private static HTMLAdapterCoreUtils _instance;

        public static HTMLAdapterCoreUtils Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HTMLAdapterCoreUtils();
                }
                return _instance;
            }
        }

        private HTMLAdapterCoreUtils()
        {
        }

        public object GetLocalScope(CssBox box)
        {
            if (box == null)
                return null;

            // A box tagged with anything other than a TextBlock has no scope and yields null.
            var tb = box.TagObject as Alnotor.CompactForms.TextBlock;

            if (tb == null)
                return null;

            return tb.LastLocalScope;
        }

        public string EvalExpressionString(string s, object localScope)
        {
            // A scope object that is not an ILocalScope reaches the evaluator as null.
            return CompactForms.TextMarkup.SessionUtils.EvaluteTemplate(s, localScope as ILocalScope);
        }

        public double EvalPx(double value)
        {
            return value;
        }

        public double EvalPtToPx(double value)
        {
            // At 96 pixels per 72 points, 12pt becomes 16px.
            return value * (96d / 72d);
        }

        public double EvalSpToPx(double value)
        {
            return value;
        }

        public int EvalColorName(string colorName)
        {
            // The named colour is packed into a single ARGB integer.
            return TheArtOfDev.HtmlRenderer.Compact.Utilities.Utils.GetNamedColor(colorName).ToArgb();
        }
    }
}
