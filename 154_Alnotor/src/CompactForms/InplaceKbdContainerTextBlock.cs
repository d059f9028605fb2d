/*
 * Supplies a keyboard container with an HTML layout chosen by the kbdtype attribute. The layout is
 * fetched through HTMLLayoutStorage whenever no markup exists for the current control.
 */
using System;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// Клавиатурный ввод числа
	/// </summary>
	public class InplaceKbdContainerTextBlock : InplaceContainerTextBlock
	{
		public InplaceKbdContainerTextBlock()
		{
		}

		public enum KbdType
		{
			Unknown = 0,
			SmallNumeric,		// числа 0-9 в три столбика
			SmallNumericNoPoint,	// не содержит дробной точки
			RusQwerty,	// Русская qwerty раскладка
			Custom		// сам создает кеплеер и имя необходимо взять из блока
		}

		private KbdType _kbdType;

		public KbdType KeyboardType {
			get
			{
				if (_kbdType != KbdType.Unknown)
					return _kbdType;

				// An empty kbdtype means SmallNumeric, and text that does not parse
				// case-insensitively as a KbdType name becomes Custom; the result is cached in
				// _kbdType.
				try
				{
					string kbdType = GetAttribute("kbdtype");
					if (string.IsNullOrEmpty(kbdType))
						_kbdType = KbdType.SmallNumeric;
					else
					{
						_kbdType = (KbdType)Enum.Parse(typeof(KbdType), kbdType, true);
					}
				}
				catch (Exception)
				{
					_kbdType = KbdType.Custom;
				}

				return _kbdType;
			}
		}

		private string LayoutName
		{
			get
			{
				// Custom keeps the raw attribute text; for example, kbdtype="pin" gives the layout
				// KbdType.pin.
				if (KeyboardType == KbdType.Custom)
					return "KbdType." + GetAttribute("kbdtype");

				return "KbdType." + KeyboardType.ToString();
			}
		}

		protected override bool VerifyMarkuper(InplaceContextStorage ctx)
		{
			// Markup already built for this control is reused; otherwise the layout is reloaded
			// and the base rebuilds the markup.
			if (_mk != null && _mk.MarkuperControl == ctx.MarkuperControl)
				return true;

			ContainerTemplate = HTMLLayoutStorage.GetLayout(LayoutName);
			return base.VerifyMarkuper(ctx);
		}
	}
}
