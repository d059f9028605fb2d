/*
 * Holds the settings of a cash register device as entity properties. The settings are an access
 * password, flags for optional printed elements, check cutting and check-counter zeroing, the tape
 * font height, the line spacing, and free header and footer text. Each property setter stores the
 * new value and then calls a matching protected virtual On... hook, but only when the value
 * actually changes. All hooks are empty except OnSpacing, which corrects the spacing right after
 * it is stored, so Spacing keeps no value that fails to parse to 1–15.
 */
using System;
using System.IO.Ports;
using Alnotor.Warehouse;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Derived types customize behavior by overriding the protected On... hooks and
	/// GetHeaderText/GetFooterText; the properties themselves are not virtual.
	/// </summary>
	[EntityType(EntityTypeCode.Regular)]
	[EntityBind("Alnotor.Warehouse.Atol")]
	[Summary("ККМ АТОЛ","")]
	[LocalizedName("Atol", "")]
	[Guid("ED41998B-8808-43EA-8D65-87A4AA594CA1")]
	public class Atol : CashRegister
	{
		#region поля
		/// <summary>
		/// Starts as null; nothing here checks its format or length.
		/// </summary>
		private string accessPassword;
		/// <summary>
		/// This flag and the ones after it default to false, so a new instance enables none of the
		/// optional printing, cutting or zeroing behaviors.
		/// </summary>
		private bool cutCheck = false;
		private bool printSectionName = false;
		private bool printCashierName = false;
		private bool printDocumentNumber = false;
		private bool zeroingCheckCounter = false;
		private bool printSaleCheckName = false;
		private bool printSectionNumber = false;
		private bool printOpeningShiftDocument = false;
		/// <summary>
		/// Defaults to Height20, whose underlying enum value is 2.
		/// </summary>
		private FontHeightParam fontHeight = FontHeightParam.Height20;
		/// <summary>
		/// Kept as a string rather than an int; OnSpacing parses it and rewrites it when it is out
		/// of range or not a number.
		/// </summary>
		private string spacing = "3";
		private string _headerText;
		private string _footerText;
		#endregion

		#region свойства
		/// <summary>
		/// Пароль доступа ККМ
		/// </summary>
		[LocalizedName("AccessPassword", "")]
		[Summary("Пароль доступа ККМ", "")]
		public string AccessPassword
		{
			get { return this.accessPassword; }
			set 
			{
				// The string != operator compares by value, so assigning an equal password does
				// not call the hook; the same guard appears in every setter below.
				if (this.accessPassword != value)
				{
					this.accessPassword = value;
					this.OnAccessPassword();
				}
			}
		}

		/// <summary>
		/// Empty here; it runs after the new value is stored, so an override that reads
		/// AccessPassword sees the new password.
		/// </summary>
		protected virtual void OnAccessPassword()
		{
		}

		/// <summary>
		/// Отрезать чек после звершения документа
		/// </summary>
		[LocalizedName("CutCheck", "")]
		[Summary("Отрезать чек после звершения документа", "")]
		public bool CutCheck
		{
			get { return this.cutCheck; }
			set 
			{
				if (this.cutCheck != value)
				{
					this.cutCheck = value;
					this.OnCutCheck();
				}
			}
		}

		protected virtual void OnCutCheck()
		{
		}


		/// <summary>
		/// Печатать название секции (отдела)
		/// </summary>
		[LocalizedName("PrintSectionName", "")]
		[Summary("Печатать название секции (отдела)", "")]
		public bool PrintSectionName
		{
			get { return this.printSectionName; }
			set 
			{
				if (this.printSectionName != value)
				{
					this.printSectionName = value;
					this.OnPrintSectionName();
				}
			}
		}

		protected virtual void OnPrintSectionName()
		{
		}      
		

		/// <summary>
		/// Печатать имя кассира
		/// </summary>
		[LocalizedName("PrintCashierName", "")]
		[Summary("Печатать имя кассира", "")]
		public bool PrintCashierName
		{
			get { return this.printCashierName; }
			set 
			{
				if (this.printCashierName != value)
				{
					this.printCashierName = value;
					this.OnPrintCashierName();
				}
			}
		}

		protected virtual void OnPrintCashierName()
		{
		}

		/// <summary>
		/// Печатать сквозной номер документа
		/// </summary>
		[LocalizedName("PrintDocumentNumber", "")]
		[Summary("Печатать сквозной номер документа", "")]
		public bool PrintDocumentNumber
		{
			get { return this.printDocumentNumber; }
			set 
			{
				if (this.printDocumentNumber != value)
				{
					this.printDocumentNumber = value;
					this.OnPrintDocumentNumber();
				}
			}
		}

		protected virtual void OnPrintDocumentNumber()
		{
		}

		/// <summary>
		/// Обнулять счетчик чеков при закрытии смены
		/// </summary>
		[LocalizedName("ZeroingCheckCounter", "")]
		[Summary("Обнулять счетчик чеков при закрытии смены", "")]
		public bool ZeroingCheckCounter
		{
			get { return this.zeroingCheckCounter; }
			set 
			{
				if (this.zeroingCheckCounter != value)
				{
					this.zeroingCheckCounter = value;
					this.OnZeroingCheckCounter();
				}
			}
		}

		protected virtual void OnZeroingCheckCounter()
		{
		}


		/// <summary>
		/// Печатать название чека продажи
		/// </summary>
		[LocalizedName("PrintSaleCheckName", "")]
		[Summary("Печатать название чека продажи", "")]
		public bool PrintSaleCheckName
		{
			get { return this.printSaleCheckName; }
			set 
			{
				if (this.printSaleCheckName != value)
				{
					this.printSaleCheckName = value;
					this.OnPrintSaleCheckName();
				}
			}
		}

		protected virtual void OnPrintSaleCheckName()
		{
		}

		/// <summary>
		/// Печатать номер секции (отдела)
		/// </summary>
		[LocalizedName("PrintSectionNumber", "")]
		[Summary("Печатать номер секции (отдела)", "")]
		public bool PrintSectionNumber
		{
			get { return this.printSectionNumber; }
			set 
			{
				if (this.printSectionNumber != value)
				{
					this.printSectionNumber = value;
					this.OnPrintSectionNumber();
				}
			}
		}

		protected virtual void OnPrintSectionNumber()
		{
		}
      

		/// <summary>
		/// Печатать документ открытия смены
		/// </summary>
		[LocalizedName("PrintOpeningShiftDocument", "")]
		[Summary("Печатать документ открытия смены", "")]
		public bool PrintOpeningShiftDocument
		{
			get { return this.printOpeningShiftDocument; }
			set 
			{
				if (this.printOpeningShiftDocument != value)
				{
					this.printOpeningShiftDocument = value;
					this.OnPrintOpeningShiftDocument();
				}
			}
		}

		protected virtual void OnPrintOpeningShiftDocument()
		{
		}

		/// <summary>
		/// Высота шрифта чековой ленты
		/// </summary>
		[LocalizedName("FontHeight", "")]
		[Summary("Высота шрифта чековой ленты", "")]
		public FontHeightParam FontHeight
		{
			get { return this.fontHeight; }
			set 
			{
				if (this.fontHeight != value)
				{
					this.fontHeight = value;
					this.OnFontHeight();
				}
			}
		}

		protected virtual void OnFontHeight()
		{
		}

		/// <summary>
		/// Межстрочный интервал чековой ленты (1-15)
		/// </summary>
		[LocalizedName("Spacing", "")]
		[Summary("Межстрочный интервал чековой ленты (1-15)", "")]
		public string Spacing
		{
			get { return this.spacing; }
			set 
			{
				if (this.spacing != value)
				{
					this.spacing = value;
					this.OnSpacing();
				}
			}
		}

		/// <summary>
		/// Runs only after Spacing changed, and it writes the field directly rather than through
		/// the property, so the correction does not trigger itself again. For example, "20" becomes
		/// "15", "0" or "-4" become "1", "7" stays, and "abc", "" or null fail to parse and become
		/// "3".
		/// </summary>
		protected virtual void OnSpacing()
		{
			try
			{
				// int.Parse accepts surrounding whitespace and a leading sign, so " 7 " passes and
				// is kept exactly as typed, spaces included.
				int spacing = int.Parse(this.spacing);
				if (spacing > 15)
				{
					this.spacing = "15";
				}
				// Both bounds are tested on the parsed number, not on the rewritten field, so at
				// most one correction applies.
				if (spacing < 1)
				{
					this.spacing = "1";
				}
			}
			catch (Exception e)
			{
				// Any parse failure, including a number too large for int, resets spacing to the
				// default "3" instead of restoring the previous valid value.
				this.spacing = "3";
			}
		}

		/// <summary>
		/// Пользовательский текст Заголовка, Верхней части ПЧ
		/// </summary>
		public string HeaderText
		{
			get
			{
				return _headerText;
			}
			set
			{
				// Unlike the device settings above, the header and footer have no change hook; the
				// equality check only skips a redundant assignment.
				if(_headerText != value)
				{
					_headerText = value;
				}
			}
		}

		/// <summary>
		/// Пользовательский текст Подвала, Нижней части ПЧ
		/// </summary>
		public string FooterText
		{
			get
			{
				return _footerText;
			}
			set
			{
				if(_footerText != value)
				{
					_footerText = value;
				}
			}
		}
		/// <summary>
		/// Virtual accessor over HeaderText, so a derived type can compute the header instead of
		/// returning the stored text; GetFooterText does the same for FooterText.
		/// </summary>
		public virtual string GetHeaderText()
		{
			return HeaderText;
		}
		public virtual string GetFooterText()
		{
			return FooterText;
		}
		#endregion

		/// <summary>
		/// Underlying values run 1 through 4 in the order Height24, Height20, Height16, Height10,
		/// so the value grows as the number in the name shrinks.
		/// </summary>
		public enum FontHeightParam
            {
                Height24 = 1,
                Height20 = 2,
                Height16 = 3,
                Height10 = 4
            }
  }
}
