/*
 * Renders and sizes a combo-box element inside inplace markup. It reuses the edit-box behaviour of
 * its base class unless the markup-wide combo-box style is Fixed. In the Fixed case the block
 * measures itself by its font height and paints the selected value itself through
 * CustomFixedComboBox. It reads its context from the shared InplaceContextStorage, so a fixed
 * context must already exist there before Measure or Draw produce anything. The remaining members
 * expose markup attributes with their defaults and take the default font from the style's list
 * font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Элемент текста для инплейсового вида.
	/// Контрол выбора из списка (выпадающего или нет, игнорируется)
	/// Редактируемый
	/// </summary>
	public class InplaceComboBoxTextBlock : InplaceEditTextBlock
	{
		/// <summary>
		/// Marks the block as a combo-box input, replacing the text input type set by the base
		/// constructor, which runs first.
		/// </summary>
		public InplaceComboBoxTextBlock()
		{
			InputType = InplaceControlType.ComboBox;
		}

		/// <summary>
		/// The context type follows the markup-wide ComboBoxStyle, so Measure and Draw below can
		/// cast to InplaceFixedComboBoxContext only when that style is Fixed.
		/// </summary>
		public override IInplaceControlContext CreateControlContext(InplaceContextStorage storage)
		{
			// Фиксированный комбобокс
			if (TextMarkup.ComboBoxStyle == ComboBoxStyle.Fixed)
				return new InplaceFixedComboBoxContext(storage);

			// Обычный комбобокс
			return new InplaceComboBoxContext(storage);
		}

		public override Size Measure(int width, int height, string ctrlId, InplaceContextStorage ctxStorage, bool ignoreConstraint)
		{
			if (TextMarkup.ComboBoxStyle != ComboBoxStyle.Fixed)
			{
				// Для обычного комбобокса - то же самое, что и для edit'а
				return base.Measure(width, height, ctrlId, ctxStorage, ignoreConstraint);
			}

			// Фиксированный комбобокс

			InplaceFixedComboBoxContext ctx = ctxStorage.GetContext(ctrlId) as InplaceFixedComboBoxContext;
			// Without a fixed context stored under ctrlId the block takes no space.
			if (ctx == null)
			{
				return Size.Empty;
			}

			if (width < 0)
			{
				width = DEFAULT_EDIT_BOX_WIDTH;
			}

			int realHeight = 0;
			using (Font font = ctx.CreateFont())
			{
				realHeight = font.Height;
				// One pixel is taken off every width, including the default, so a negative width
				// gives 49 and a width of 120 gives 119.
				width -= 1;
			}

			// The font height is clipped to a positive requested height; for example, font height
			// 18 with height 14 gives 14, while a height of 0 or less keeps 18.
			if (height > 0 && realHeight > height)
			{
				realHeight = height;
			}

			return new Size(width, realHeight);
		}

		public override void Draw(Graphics g, Rectangle rect, InplaceContextStorage ctxStorage)
		{
			if (TextMarkup.ComboBoxStyle != ComboBoxStyle.Fixed)
			{
				// Для обычного комбобокса - то же самое, что и для edit'а
				base.Draw(g, rect, ctxStorage);
				return;
			}

			// Фиксированный комбобокс

			InplaceFixedComboBoxContext ctx = ctxStorage.GetContext(Id) as InplaceFixedComboBoxContext;
			if (ctx == null)
			{
				return;
			}

			using (Font font = ctx.CreateFont())
			{
				string n = ctx.GetSelectedValueString();

				// Both the enabled and disabled CSS sets are built once, on the first fixed draw,
				// into fields shared with the edit base, and are reused afterwards.
				if (_cachedProps == null)
				{
					_cachedProps = TextMarkup.GetCssEditProperties(ClassName, GetAttribute("style"), true, false, false);
					_cachedPropsDisabled = TextMarkup.GetCssEditProperties(ClassName, GetAttribute("style"), false, false, false);
				}

				CommonCssBlockProperties cssProps = _cachedProps;
				if (!ctx.IsEnabled)
				{
					cssProps = _cachedPropsDisabled;
				}

				int padL = 0, padT = 0;
				int padR = 0, padB = 0;

				// Missing paddings count as zero, and fractional CSS paddings are truncated toward
				// zero by the int cast.
				if (cssProps.PaddingLeft.HasValue) padL = (int)cssProps.PaddingLeft.Value;
				if (cssProps.PaddingRight.HasValue) padR = (int)cssProps.PaddingRight.Value;
				if (cssProps.PaddingTop.HasValue) padT = (int)cssProps.PaddingTop.Value;
				if (cssProps.PaddingBottom.HasValue) padB = (int)cssProps.PaddingBottom.Value;

				n = ctx.GetSelectedValueString();

				rect.X--;
				rect.Y--;

				// The text color comes from the CSS color first, then from the system gray-text
				// color when disabled; an enabled box without a CSS color passes 0.
				int color = 0;
				if (cssProps.HasColor)
				{
					color = ColorTranslator.ToWin32(cssProps.Color);
				}
				else if (!ctx.IsEnabled)
				{
					color = Win32Native.GetSysColor((int) FormControls.SysColor.GrayText);
				}
				CustomFixedComboBox.Draw(g, rect, n, font, color, padL, padT, padR, padB, false, !this.Enabled);

			}
		}

		public override bool NeedSelectableBorderParent
		{
			get
			{
				if (AttributeFixed)
				{
					// встроенный фиксированный комбобокс сам отрисует выделенный layout
					return false;
				}

				return true; // стандартный комбобокс отрисовывается winapi, поэтому должен сам понять, когда его надо выделять, и сделать это
			}
		}

		private const string SOURCE_ATTRIBUTE_NAME = "source";
		private const string SELECTED_VALUE_ATTRIBUTE_NAME = "selectedvalue";
		private const string ONSELECTED_ATTRIBUTE_NAME = "onselected";
		private const string LIST_ITEM_DISPLAY_TEMPLATE_ATTRIBUTE_NAME = "listitemdisplaytemplate";
		private const string LIST_ITEM_VALUE_TEMPLATE_ATTRIBUTE_NAME = "listitemvaluetemplate";
		private const string FILTER_QUERY_ATTRIBUTE_NAME = "filterquery";
		private const string VISIBLE_ITEMS_COUNT_ATTRIBUTE_NAME = "visibleItemsCount";
		private const string FILTER_SIP_KEYS_ATTRIBUTE_NAME = "filtersipkeys";
		private const string FIXED_ATTRIBUTE_NAME = "fixed";

		public virtual string AttributeSource { get { return GetAttribute(SOURCE_ATTRIBUTE_NAME); } }
		public virtual string AttributeSelectedValue { get { return GetAttribute(SELECTED_VALUE_ATTRIBUTE_NAME); } }
		public virtual string AttributeOnSelected { get { return GetAttribute(ONSELECTED_ATTRIBUTE_NAME); } }
		public virtual string AttribureListItemDisplayTemplate 
		{ 
			get
			{
				string attr = GetAttribute(LIST_ITEM_DISPLAY_TEMPLATE_ATTRIBUTE_NAME);
				if (String.IsNullOrEmpty(attr))
				{
					return "{Item}"; // default value
				}
				return attr;
			}
		}
		public virtual string AttribureListItemValueTemplate { get { return GetAttribute(LIST_ITEM_VALUE_TEMPLATE_ATTRIBUTE_NAME); } }
		public virtual string AttributeFilterQuery { get { return GetAttribute(FILTER_QUERY_ATTRIBUTE_NAME); } }
		public virtual int AttributeVisibleItemsCount
		{
			get
			{
				// A missing or non-integer attribute yields 0, and any parse failure is swallowed.
				int result = 0;
				string attr =  GetAttribute(VISIBLE_ITEMS_COUNT_ATTRIBUTE_NAME);
				if (!String.IsNullOrEmpty(attr))
				{
					try
					{
						result = Int32.Parse(attr);
					}
					catch
					{ 
					}
				}

				return result;
			}
		}
		public virtual bool AttributeFilterSipKeys
		{
			get
			{
				// Defaults to true; only text that Boolean.Parse accepts, such as "false" in any
				// letter case, changes it.
				bool result = true;
				string attr = GetAttribute(FILTER_SIP_KEYS_ATTRIBUTE_NAME);
				if (!String.IsNullOrEmpty(attr))
				{
					try
					{
						result = Boolean.Parse(attr);
					}
					catch 
					{ 
					}
				}

				return result;
			}
		}

		public virtual bool AttributeFixed
		{
			get
			{
				// Unparseable text keeps this default as well.
				bool result = false; // default

				string attr = GetAttribute(FIXED_ATTRIBUTE_NAME);
				if (!String.IsNullOrEmpty(attr))
				{
					try
					{
						result = Boolean.Parse(attr);
					}
					catch
					{
					}
				}

				return result;
			}
		}

		/// <summary>
		/// The default font name, style and size come from the current style's list font, not from
		/// the large font that the edit base uses.
		/// </summary>
		public override string DefaultFontName
		{
			get
			{
				return FormStyle.CurrentStyle.ListFont.Name;
			}
		}

		public override System.Drawing.FontStyle DefaultFontStyle
		{
			get
			{
				return FormStyle.CurrentStyle.ListFont.Style;
			}
		}

		public override float DefaultFontSize
		{
			get
			{
				return FormStyle.CurrentStyle.ListFont.SizeInPoints;
			}
		}
	}
}
