/*
 * Draws and measures a combo-box-style cell onto a canvas using one shared offscreen Spinner and
 * ComboBox, reached through a lazily created single instance. Draw runs the value through its
 * template, draws the resulting text block to the left of the spinner area, then draws the spinner
 * itself shifted to the cell origin. Measure looks up the source variable. If that is a non-empty
 * list, it measures an item view for each entry and adds the spinner's width, and caches that
 * result by source reference and template. Otherwise it falls back to measuring the bare spinner
 * and combo box. Every public path locks on the shared spinner because all calls reuse the same
 * view instances.
 */
using System;
using System.Collections;
using System.Drawing;

using Alnotor.Drawing;
using Alnotor.Parsing;
using Graphics = Alnotor.Drawing.Graphics;

using Android.Views;
using Android.Widget;

using AndroidGraphics = Android.Graphics;
using Alnotor.CompactForms.Helpers;
using Alnotor.Drawing.Measure;

namespace Alnotor.CompactForms
{
	public class ComboBoxRender
	{
		#region Static Members

		/// <summary>
		/// Created on first access of Instance, bound to Common.Context.
		/// </summary>
		static ComboBoxRender _instance;
		public static ComboBoxRender Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ComboBoxRender();
				}
				return _instance;
			}
		}


		#endregion

		#region Field Members

		ComboBox _cBox;
		Spinner _spinner;
		System.Windows.Forms.Control _tempCtrl;
		/// <summary>
		/// Markup of the single glyph "X" in the normal font, used only to measure one line of text
		/// height for layout decisions.
		/// </summary>
		ITextMarkup _strMarkup;
		/// <summary>
		/// Last built item collection and its template, overwritten on each list measure.
		/// </summary>
		ListBox.ListItemCollection _listItemCollection;
		string _listItemFormat;

		#endregion
		
		private ComboBoxRender()
		{
			_cBox = new ComboBox(Common.Context);
			_spinner = new Spinner(Common.Context);
			_tempCtrl = new System.Windows.Forms.Control(new View(Common.Context), true);
			_strMarkup = TextMarkup.Markup("X", FormStyle.CurrentStyle.NormalFont, _tempCtrl);
		}
		/// <summary>
		/// Builds the item views for the list against the shared ComboBox and remembers both the
		/// collection and the template in fields.
		/// </summary>
		ListBox.ListItemCollection GetListItemCollection(IList baseObjectCollection, string template)
		{
			_listItemFormat = template;
			_listItemCollection = TextMarkup.CoreUtils.CreateComboBoxListItemCollection(_cBox, baseObjectCollection, template);
			return _listItemCollection;
		}
		/// <summary>
		/// A null value or an empty template returns the value unchanged. Otherwise the template is
		/// evaluated with the value bound as "Item", and the two by-ref outputs are discarded.
		/// </summary>
		object GetTemplatedObjectValue(object objValue, string template)
		{
			if (objValue == null || string.IsNullOrEmpty(template))
			{
				return objValue;
			}
			TextBlock dummy = null;
			int dummy2 = -1;

			return TextMarkup.SessionUtils.GetTemplateValueCached(template, "Item", objValue, ref dummy, ref dummy2);
		}
		void DrawSelectedItem(Graphics g, int x, int y, int width, int height, string tbString)
		{
			// An empty or null text block draws nothing, leaving only the spinner visuals.
			if (string.IsNullOrEmpty(tbString))
			{
				return ;
			}

			var tb = TextBlock.Parse(tbString);
			TextMarkup.Markup(tb, FormStyle.CurrentStyle.NormalFont, _tempCtrl).DrawText(g, System.Drawing.Color.Black, new RectangleF(x, y, width, height), Alnotor.Drawing.ContentAlignment.TopLeft);
		}

		public void Draw(Graphics g, int x, int y, int width, int height, object objectValue, string template)
		{
			lock (_spinner)
			{
				// The templated result is turned into a text block string via ToString before
				// drawing.
				object templatedValue = GetTemplatedObjectValue(objectValue, template);
				string tbString = null;
				if (templatedValue != null)
				{
					tbString = templatedValue.ToString();
				}
				DrawOld(g, x, y, width, height, tbString);
			}
		}
		
		void DrawOld(Graphics g, int x, int y, int width, int height, string selectedItemTextBlock)
		{
			var cnv = g.Cnv;

			lock (_spinner)
			{
				_spinner.Measure(width, height);
				_spinner.Layout(0, 0, width, height);

				//textSize
				var textSize = _strMarkup.MeasureText(width);

				//marginLeft
				var marLeft = x;
				var marTop = y;

				// Indent the text by 4 dip only when one line of text is shorter than the spinner;
				// at density 2 that is 8 px.
				if (textSize.Height < _spinner.MeasuredHeight)
				{
					marLeft += (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 4, _tempCtrl.View.Resources.DisplayMetrics);
				}
				// Vertically centres one line of text: height 40 and text height 20 give diff 10,
				// so the text starts at y+10; text taller than the cell gives a negative diff,
				// which is ignored.
				int diff = (int)((height - textSize.Height) / 2f);
				if (diff > 0)
				{
					marTop += diff;
				}

				// The text area is narrowed by the spinner's measured width, so the text does not
				// overlap the spinner's drawn part.
				DrawSelectedItem(g, marLeft, marTop, width - _spinner.MeasuredWidth, height, selectedItemTextBlock);

				// The spinner was laid out at (0,0), so the canvas is translated to the cell
				// origin and restored afterwards, leaving later drawing unshifted.
				var save = cnv.Save();
				cnv.Translate(x, y);
				_spinner.Draw(cnv);
				cnv.RestoreToCount(save);
			}
		}

        void DrawTestBorder(Graphics g, int x, int y, int width, int height)
        {
            using (AndroidGraphics.Paint paint = new AndroidGraphics.Paint())
            {
                paint.SetStyle(AndroidGraphics.Paint.Style.Stroke);
                paint.StrokeWidth = 1;
                g.Cnv.DrawRect(x, y, x + width, y + height, paint);
            }
        }

        /// <summary>
        /// Width is capped with AtMost and height is left Unspecified, so each item reports its
        /// natural height. At most the first 1000 items are measured. The result is the widest item
        /// plus the spinner's width, and the tallest of items and spinner; for example, items of
        /// 120 px and 80 px with a 40 px spinner give a width of 160.
        /// </summary>
        Size MeasureItemInternal(ListBox.ListItemCollection liCollection, int width, int height, string source, string template)
        {
			Size result = Size.Empty;

			int itemWidthMeasureSpec = MeasureSpecHelper.MakeMeasureSpec(width, Android.Views.MeasureSpecMode.AtMost);
			int itemHeightMeasureSpec = MeasureSpecHelper.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);

			int itemsCount = Math.Min(1000, liCollection.Count);

			for (int i = 0; i < itemsCount; i++)
			{
				var convView = liCollection[i].GetItemView(_cBox, false, false);
				convView.ForceLayout();
				convView.Measure(itemWidthMeasureSpec, itemHeightMeasureSpec);

				result.Width = Math.Max(result.Width, convView.MeasuredWidth);
				result.Height = Math.Max(result.Height, convView.MeasuredHeight);
				//reset attached to item to another wrapper
				_cBox.RemoveView(convView);
			}
			//spinner measured additionally as base textBox for item view (fixed height)
			_spinner.ForceLayout();
			_spinner.Measure(itemWidthMeasureSpec, itemHeightMeasureSpec);

			result.Width += _spinner.MeasuredWidth;
			result.Height = Math.Max(result.Height, _spinner.MeasuredHeight);

			return result;
        }

		/// <summary>
		/// Cache of the last list measure; the result fields are the ones CheckIsCachedMeasure
		/// compares against.
		/// </summary>
		int _lastMeasureWidth = -1;
		int _lastMeasureHeight = -1;
		object _lastMeasureSource;
		string _lastMeasureTemplate;
		System.Drawing.Size _lastMeasureResult;

		/// <summary>
		/// A positive width or height is a limit: a cached width of 300 against a requested 250
		/// misses the cache, while 0 skips the size check. A hit also needs the very same source
		/// object (by reference) and an equal template.
		/// </summary>
		private bool CheckIsCachedMeasure(int width, int height, object source, string template)
		{
			if (width > 0 && _lastMeasureResult.Width > width)
			{
				return false;
			}
			if (height > 0 && _lastMeasureResult.Height > height)
			{
				return false;
			}
			return (object.ReferenceEquals(source, _lastMeasureSource) && template == _lastMeasureTemplate);
		}
        public Size Measure(int width, int height, string source, string template)
        {
			lock (_spinner)
			{
				ILocalScope scope = null;
				// The source string names a variable, resolved here with a null local scope.
				object variableValue = TextMarkup.SessionUtils.GetVariable(source, scope);

				// A cache hit returns immediately without rebuilding item views.
				if (variableValue != null && CheckIsCachedMeasure(width, height, variableValue, template))
				{
					return _lastMeasureResult;
				}
				IList objColl = variableValue as IList;
				if (objColl != null && objColl.Count > 0)
				{
					var iList = GetListItemCollection(objColl, template);

					_lastMeasureWidth = width;
					_lastMeasureHeight = height;
					_lastMeasureSource = variableValue;
					_lastMeasureTemplate = template;
					_lastMeasureResult = MeasureItemInternal(iList, width, height, source, template);
					return _lastMeasureResult;
				}
				// A missing, non-list or empty source is measured from the bare controls and is
				// not cached.
				return MeasureOld(width, height);
			}
		}

		/// <summary>
		/// Width comes from the combo box, clamped to a positive width and replaced by width when
		/// it measures as zero or less. Height is the spinner's height, unless one line of text is
		/// taller, in which case the combo box's height is used; a positive height then caps the
		/// result.
		/// </summary>
		System.Drawing.Size MeasureOld(int width, int height)
		{
			lock (_spinner)
			{
				_spinner.ForceLayout();
				_spinner.Measure(width, 0);
				int spinnerHeight = _spinner.MeasuredHeight;

				_cBox.ForceLayout();
				_cBox.Measure(width, 0);
				int itemHeight = _cBox.MeasuredHeight;
				int itemWidth = _cBox.MeasuredWidth;
				if (width > 0 && itemWidth > width)
				{
					itemWidth = width;
				}
				if (itemWidth <= 0)
				{
					itemWidth = width;
				}
				var textSize = _strMarkup.MeasureText(width);
				int itemHeightFinal = spinnerHeight;
				if (textSize.Height > itemHeightFinal)
				{
					itemHeightFinal = itemHeight;
				}
				if (height > 0 && itemHeightFinal > height)
				{
					itemHeightFinal = height;
				}

				return new System.Drawing.Size(itemWidth, itemHeightFinal);
			}
		}
	}
}
