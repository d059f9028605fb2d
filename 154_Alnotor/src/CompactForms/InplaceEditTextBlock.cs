/*
 * Implements a single-line text input element for inplace markup. It picks an edit context by the
 * declared data type, measures itself by that context's font, and paints the current or templated
 * text straight onto the device context through Win32 DrawText. Measure and Draw look the context
 * up by the block's own Id in InplaceContextStorage; when it is missing they return an empty size
 * or draw nothing. CSS properties for the enabled and disabled look are cached in protected fields
 * shared with derived blocks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Элемент текста для инплейсового вида.
	/// Строковый инпут
	/// Редактируемый
	/// </summary>
	public class InplaceEditTextBlock : InplaceControlTextBlock
	{
		public InplaceEditTextBlock()
		{
			InputType = InplaceControlType.Text;
		}

		public override string DefaultCssClassName
		{
			get
			{
				return "__common_edit";
			}
		}

		public override bool NeedSelectableBorderParent
		{
			get
			{
				return true;
			}
		}

		public string ClassName 
		{
			get 
			{
				string name = GetAttribute("class");
				if (String.IsNullOrEmpty(name))
				{
					name = "__common_edit";
				}
				return name;
			}
		}

		private bool HasClass
		{
			get
			{
				return TextMarkup.HasGlobalCssStyle(ClassName);
			}
		}


		public override IInplaceControlContext CreateControlContext(InplaceContextStorage storage)
		{
			InplaceEditContext result;
			// A DateTime data type, for example datatype="datetime", gets the date edit context;
			// every other type gets the plain one.
			if (GetDataTypeCode() == TypeCode.DateTime) 
				result = new InplaceDateEditContext(storage);
			else
				result = new InplaceEditContext(storage);
			
			return result;
		}

		public virtual TypeCode GetDataTypeCode()
		{
			// DataType is parsed case-insensitively as a TypeCode, and empty or unrecognised text
			// falls back to String.
			try
			{
				if (String.IsNullOrEmpty(DataType))
					return TypeCode.String;
				return (TypeCode)Enum.Parse(typeof(TypeCode), DataType, true);
			}
			catch
			{
				return TypeCode.String;
			}
		}

		public virtual string AttributeValue { get { return GetAttribute(VALUE_ATTRIBUTE_NAME); } }
		public virtual string AutoKbdType { get { return GetAttribute(AUTO_KEYBOARDTYPE_ATTRIBUTE_NAME); } }
		public virtual string DataType 
		{
			get
			{
				// The datatype attribute wins; without it the autokbdtype attribute serves as the
				// data type.
				string result = GetAttribute(DATATYPE_ATTRIBUTE_NAME);
				if (!String.IsNullOrEmpty(result))
					return result;
				return AutoKbdType;
			}
		}
		public virtual InplaceKbdLockType InplaceKbdLockType
		{
			get
			{
				// Only a case-insensitive match of the ZeroOrEmptyNumber name turns the lock on; a
				// missing or different value gives None.
				if (String.Compare(GetAttribute(INPLACE_KBD_LOCK_TYPE_ATTRIBUTE_NAME), InplaceKbdLockType.ZeroOrEmptyNumber.ToString().ToLower(), true) == 0)
					return InplaceKbdLockType.ZeroOrEmptyNumber;
				return InplaceKbdLockType.None;
			}
		}
		public virtual string InplaceKbdLockId { get { return GetAttribute(INPLACE_KBD_LOCK_ID_ATTRIBUTE_NAME); } }
		public virtual string InplaceKbdLockKeys { get { return GetAttribute(INPLACE_KBD_LOCK_KEYS_ATTRIBUTE_NAME); } }
		
		private const string INPLACE_KBD_LOCK_TYPE_ATTRIBUTE_NAME = "inplacekbdlocktype";
		private const string INPLACE_KBD_LOCK_ID_ATTRIBUTE_NAME = "inplacekbdlockid";
		private const string INPLACE_KBD_LOCK_KEYS_ATTRIBUTE_NAME = "inplacekbdlockkeys";
		private const string AUTO_KEYBOARDTYPE_ATTRIBUTE_NAME = "autokbdtype";
		private const string DATATYPE_ATTRIBUTE_NAME = "datatype";
		private const string VALUE_ATTRIBUTE_NAME = "value";
		protected const int DEFAULT_EDIT_BOX_WIDTH = 50;

		public override Size Measure(int width, int height, string ctrlId, InplaceContextStorage ctxStorage, bool ignoreConstraint)
		{
            // The context is looked up by this block's Id, not by the ctrlId parameter.
            InplaceEditContext ctx = ctxStorage.GetContext(Id) as InplaceEditContext;
 			if (ctx == null)
			{
				return Size.Empty;
			}

			// Only a negative width takes the default of 50; a width of zero is kept.
			if (width < 0) 
			{
				width = DEFAULT_EDIT_BOX_WIDTH;
			}

			int realHeight = 0;
			using (Font font = ctx.CreateFont())
			{
				realHeight = font.Height;
			}

			// Если заданная высота меньше высоты би-лэй аута, то игнорирум подсчет по высоте  и высоту ставим стам ту, что и есть
			if (height > 0 && realHeight > height) 
			{
				realHeight = height;
			}

			return new Size(width, realHeight);
		}

 		protected CommonCssBlockProperties _cachedProps;
		protected CommonCssBlockProperties _cachedPropsDisabled;

		public override void Draw(Graphics g, Rectangle rect, InplaceContextStorage ctxStorage)
		{
			InplaceEditContext ctx = ctxStorage.GetContext(Id) as InplaceEditContext;
            if (ctx == null)
			{
				return;
			}

			using(Font font = ctx.CreateFont())
			{
				// По умолчанию - текущее значение элемента, если запрошено - подстановка "лейаута" с вформированным текстом
				string text = ctx.GetTemplateValueString();
				// An empty template result falls back to the raw text, and if both are empty
				// nothing is drawn at all.
				if (string.IsNullOrEmpty(text))
				{
					// по умолчанию - из текущего значения элемента
					text = ctx.Text;
				}

				if (!String.IsNullOrEmpty(text))
				{
					// draw text
					if (_cachedProps == null)
					{
						// Both CSS sets are built from the class and style attributes on the first
						// non-empty draw and are not refreshed, so later attribute changes do not
						// affect drawing.
						_cachedProps = TextMarkup.GetCssEditProperties(ClassName, GetAttribute("style"), true, false, false);
						_cachedPropsDisabled = TextMarkup.GetCssEditProperties(ClassName, GetAttribute("style"), false, false, false);
					}

					// The HDC taken here must be released at the end before the Graphics is used
					// again.
					IntPtr hdc = g.GetHdc();
					Win32Native.RECT rc = new Win32Native.RECT(rect);
					IntPtr intPtr = font.ToHfont();
					IntPtr oldFont = Win32Native.SelectObject(hdc, intPtr);
					// The text is drawn as a single, vertically centred line, with ampersands
					// shown literally rather than as mnemonic prefixes.
					uint fmt = (uint)(Win32Native.DT_VCENTER | Win32Native.DT_SINGLELINE | Win32Native.DT_NOPREFIX);

					// The alignment always comes from the enabled CSS set; left alignment adds no
					// flag and leaves the rectangle unchanged.
					System.Windows.Forms.HorizontalAlignment scrollAlign = _cachedProps.TextAlign;

					switch (scrollAlign)
					{
						case System.Windows.Forms.HorizontalAlignment.Right:
							fmt |= (uint)Win32Native.DT_RIGHT;
							break;
						case System.Windows.Forms.HorizontalAlignment.Center:
							fmt |= (uint)Win32Native.DT_CENTER;
							// Centred text is nudged one pixel left, in addition to the small-font
							// shift below.
							rc.Left -= 1;
							break;
					}

					if (font.Size <= 14f) // на маленьком шрифте необходимо смещать влево
					{
						rc.Left -= 1;
						rc.Right -= 1;
					}

					// Only the text color switches between the enabled and disabled CSS sets.
					if (Enabled)
					{
						Win32Native.SetTextColor(hdc, ColorTranslator.ToWin32(_cachedProps.Color));
					}
					else
					{
						Win32Native.SetTextColor(hdc, ColorTranslator.ToWin32(_cachedPropsDisabled.Color));
					}

					Win32Native.DrawText(hdc, text, text.Length, ref rc, fmt);

					// Restoring the previous font before DeleteObject keeps the deleted HFONT from
					// staying selected in the DC.
					Win32Native.SelectObject(hdc, oldFont);
					Win32Native.DeleteObject(intPtr);

					g.ReleaseHdc(hdc);
				}
			}
		}

		protected virtual void DrawBackground(Graphics g, Rectangle rect, InplaceEditContext ctx)
		{
			using (SolidBrush brush = new SolidBrush(Color.White))
				g.FillRectangle(brush, rect);
		}

		private void DrawBorders(Graphics g, Rectangle rect)
		{
			using (Pen pen = new Pen(Color.Black))
				g.DrawRectangle(pen, rect);
		}

		/// <summary>
		/// The default font name, style and size follow the current style's large font.
		/// </summary>
		public override System.Drawing.FontStyle DefaultFontStyle
		{
			get
			{
				return FormStyle.CurrentStyle.LargeFont.Style;
			}
		}

		public override string DefaultFontName
		{
			get
			{
				return FormStyle.CurrentStyle.LargeFont.Name;
			}
		}

		public override float DefaultFontSize
		{
			get
			{
				return FormStyle.CurrentStyle.LargeFont.SizeInPoints;
			}
		}
	}
}
