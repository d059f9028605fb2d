/*
 * Answers the HTML renderer's IAdapterCoreUtils callbacks through one lazily created instance: a
 * CssBox's scope is the LastLocalScope of the TextBlock in its TagObject, templates are evaluated
 * by SessionUtils against that scope, and units and color names are converted here.
 */
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Core.Dom;
using TheArtOfDev.HtmlRenderer.Core.Utils;
using TheArtOfDev.HtmlRenderer.Compact.Utilities;
using Alnotor.Parsing;
using Alnotor.CompactForms;
using Alnotor.CompactForms.TextMarkup;

namespace Alnotor.Warehouse.Compact.Forms
{
	public class HTMLAdapterCoreUtils : IAdapterCoreUtils
	{
		private static HTMLAdapterCoreUtils _instance;
		public static HTMLAdapterCoreUtils Instance
		{
			get
			{
				if (_instance == null)
					_instance = new HTMLAdapterCoreUtils();
				return _instance;
			}
		}

		private HTMLAdapterCoreUtils() { }

		public object GetLocalScope(CssBox box)
		{
			if (box == null)
				return null;
			TextBlock layoutTagObject = box.TagObject as TextBlock;
			if (layoutTagObject == null)
				return null;
			return layoutTagObject.LastLocalScope;
		}
		public string EvalExpressionString(string s, object localScope)
		{
			// A scope object that is not an ILocalScope is passed on as null.
			return SessionUtils.EvaluteTemplate(s, localScope as ILocalScope);
		}
		public double EvalPx(double value)
		{
			return value;
		}
		public double EvalPtToPx(double value)
		{
			// Points to pixels at 96 per inch: 12 pt becomes 16 px.
			return 96.0 / 72 * value;
		}
		public double EvalSpToPx(double value)
		{
			return value;
		}
		public int EvalColorName(string colorName)
		{
			return Utils.GetNamedColor(colorName).ToArgb();
		}
	}
}
