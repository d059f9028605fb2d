/*
 * Holds the settings of one cash-register type as a flat set of properties that a property grid
 * can edit. These cover on/off print and report switches, an idle shutdown time, advertising and
 * cliche text rows, a font number for each printed part of a receipt, and four tax slots, each
 * with a value, a name and a group. Every setter follows one pattern: it compares the new value
 * with the stored one, writes the field, then calls a protected virtual hook named after the
 * property, so assigning the same value again does nothing. Most hooks are empty and exist for
 * derived classes to override. The hooks of the text and tax-name properties enforce a
 * 57-character limit by throwing ArgumentException, which their setters catch to restore the old
 * value before rethrowing. Fields share no state with each other, so properties can be set in any
 * order.
 */
using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using System.ComponentModel;

namespace Alnotor.Warehouse
{
	/// <summary> Касса Штрих </summary>
	[EntityType( EntityTypeCode.CashRegister )]
	[EntityBind( "Alnotor.Warehouse.Shtrih" )]
	[Summary("ККМ", "")]
	[LocalizedName("Shtrih", "")]
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[Guid( "B4658269-03F0-4DB7-BA00-09BF309287B8" )]
	[ProgId( "Alnotor.Warehouse.Shtrih" )]
	class Shtrih : CashRegister
	{

		#region Поля

		/// <summary>
		/// Every boolean switch here has no initializer and starts false, so a new instance has
		/// each optional behaviour off until a setter turns it on.
		/// </summary>
		private bool autoZeroingCash;
		private bool printAdText;
		private bool chargingTaxes;
		/// <summary>
		/// Starts at PrintTaxesParam.No, the member whose value is 0.
		/// </summary>
		private PrintTaxesParam printTaxes;
		private bool printCheckHeader;
		private bool printSingleQuantity;
		private bool printFullCheckWhenClosing;
		private bool disableErrorSound;
		private bool longDailyReport;
		/// <summary>
		/// Kept as the text the editor supplies. The summary gives a range of 0 to 255 minutes,
		/// with 0 meaning never switch off; the default is "60".
		/// </summary>
		private string autoShutdownTime = "60";
		/// <summary>
		/// Advertising rows start null. Hooks run only on a change, so a null row is never
		/// length-checked until some text is assigned.
		/// </summary>
		private string adText1;
		private string adText2;
		private string adText3;
		/// <summary>
		/// Cliche rows 1 to 9 start null, like the advertising rows.
		/// </summary>
		private string clicheText1;
		private string clicheText2;
		private string clicheText3;
		private string clicheText4;
		private string clicheText5;
		private string clicheText6;
		private string clicheText7;
		private string clicheText8;
		private string clicheText9;
		/// <summary>
		/// Only the last two of the eleven cliche rows have defaults. Their leading spaces are part
		/// of the value and count toward the 57-character limit; each default is well under it.
		/// </summary>
		private string clicheText10 = "          ТОРГОВЫЙ ОБЪЕКТ № 1";
		private string clicheText11 = "          ДОБРО ПОЖАЛОВАТЬ !";
		/// <summary>
		/// Font numbers are strings whose summaries give a range of 1 to 7. Each one defaults to
		/// "1" except fontCheckTotal.
		/// </summary>
		private string fontCheck = "1";
		private string fontAd = "1";
		private string fontCheckHeader = "1";
		private string fontOperation1 = "1";
		private string fontOperation2 = "1";
		private string fontOperation3 = "1";
		private string fontDiscount1 = "1";
		private string fontDiscount2 = "1";
		private string fontExtraCharge1 = "1";
		private string fontExtraCharge2 = "1";
		private string fontReversalDiscount1 = "1";
		private string fontReversalDiscount2 = "1";
		private string fontReversalExtraCharge1 = "1";
		private string fontReversalExtraCharge2 = "1";
		private string fontCloseCheck = "1";
		private string fontCloseCheckDiscount = "1";
		private string fontCloseCheckTotal = "1";
		/// <summary>
		/// The check total is the single font field that defaults to "2".
		/// </summary>
		private string fontCheckTotal = "2";
		private string fontPaymentType = "1";
		private string fontChange = "1";
		private string fontTaxTotal = "1";
		private string fontTaxes = "1";
		/// <summary>
		/// Tax slot 1 is the only slot filled in by default: value "18", name "НДС", and group Tax1
		/// in taxGroup1. The value and name of slots 2 to 4 start null.
		/// </summary>
		private string taxValue1 = "18";
		private string taxName1 = "НДС";
		private string taxValue2;
		private string taxName2;
		private string taxValue3;
		private string taxName3;
		private string taxValue4;
		private string taxName4;
		private UseTaxGroupParam taxGroup1 = UseTaxGroupParam.Tax1;
		/// <summary>
		/// Groups 2 to 4 take the enum default, UseTaxGroupParam.No with value 0, so on a new
		/// instance only slot 1 is bound to a group.
		/// </summary>
		private UseTaxGroupParam taxGroup2;
		private UseTaxGroupParam taxGroup3;
		private UseTaxGroupParam taxGroup4;

		#endregion

		#region Перечисления

		/// <summary>
		/// Tax printing mode. The numbers are explicit, so an integer cast to or from this type
		/// maps to the same member even if the members are reordered.
		/// </summary>
		public enum PrintTaxesParam
		{
			No = 0,
			PrintNames = 1,
			PrintFull = 2,
		}

		/// <summary>
		/// Group choice for a tax slot. No is 0, so an unset group field reads as No; Tax1 to Tax4
		/// carry the numbers 1 to 4.
		/// </summary>
		public enum UseTaxGroupParam
		{
			No = 0,
			Tax1 = 1,
			Tax2 = 2,
			Tax3 = 3,
			Tax4 = 4,
		}

		#endregion

		#region Свойства

		/// <summary>
		/// Each boolean property uses the same attribute set. The converter is picked by an
		/// assembly-qualified type name in a string, so a wrong or renamed type name shows up only
		/// at design time, not at compile time.
		/// </summary>
		[LocalizedName("AutoZeroingCash", "")] 
		[Summary("Автоматическое обнуление денежной наличности при закрытии смены.","")]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AutoZeroingCash
		{
			get { return autoZeroingCash; }
			set
			{
				// The inequality test keeps the hook from firing when the stored value is assigned
				// again, so an override sees only real changes.
				if (autoZeroingCash != value)
				{
					autoZeroingCash = value;
					// Called after the field is written, so an override reads the new value
					// through the property.
					OnAutoZeroingCashChanged();
				}
			}
		}
		/// <summary>
		/// Empty here. If an override throws, the exception leaves the setter with the new value
		/// already stored, because boolean setters have no rollback.
		/// </summary>
		protected virtual void OnAutoZeroingCashChanged() { }

		[LocalizedName("PrintAdText", "")] 
		[Summary("Печать рекламного текста.","")]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool PrintAdText
		{
			get { return printAdText; }
			set
			{
				if (printAdText != value)
				{
					printAdText = value;
					OnPrintAdText();
				}
			}
		}
		/// <summary>
		/// Does nothing in this class; assigning PrintAdText changes only the field.
		/// </summary>
		protected virtual void OnPrintAdText() { }

		[LocalizedName("ChargingTaxes", "")] 
		[Summary("Начисление налогов на итог чека. (Да - на итог чека; Нет - на каждую операцию в чеке)","")]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ChargingTaxes
		{
			get { return chargingTaxes; }
			set
			{
				if (chargingTaxes != value)
				{
					chargingTaxes = value;
					OnChargingTaxes();
				}
			}
		}
		/// <summary>
		/// Empty hook. Per its summary, true applies taxes to the check total and false applies
		/// them to each operation; this class only stores the choice.
		/// </summary>
		protected virtual void OnChargingTaxes() { }

		/// <summary> Печать налогов. </summary>
		[LocalizedName("PrintTaxes", "")]
		[Summary("Печать налогов.", "")]
		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public PrintTaxesParam PrintTaxes
		{
			get { return printTaxes; }
			set
			{
				// Enum comparison is by underlying number. The setter only compares and stores, so
				// any PrintTaxesParam value is accepted, including a cast number outside 0 to 2.
				if (printTaxes != value)
				{
					printTaxes = value;
					OnPrintTaxes();
				}
			}
		}
		/// <summary>
		/// Empty hook for the tax printing mode.
		/// </summary>
		protected virtual void OnPrintTaxes() { }

		[LocalizedName("PrintCheckHeader", "")] 
		[Summary("Печать заголовка чека в конце чека. (Да - в конце чека; Нет - в начале чека)","")]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool PrintCheckHeader
		{
			get { return printCheckHeader; }
			set
			{
				if (printCheckHeader != value)
				{
					printCheckHeader = value;
					OnPrintCheckHeader();
				}
			}
		}
		/// <summary>
		/// Empty hook. True moves the header to the end of the check and false keeps it at the
		/// start, according to the summary.
		/// </summary>
		protected virtual void OnPrintCheckHeader() { }

		[LocalizedName("PrintSingleQuantity", "")] 
		[Summary("Печать единичного количества.","")]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool PrintSingleQuantity
		{
			get { return printSingleQuantity; }
			set
			{
				if (printSingleQuantity != value)
				{
					printSingleQuantity = value;
					OnPrintSingleQuantity();
				}
			}
		}
		/// <summary>
		/// Empty hook for the single-quantity switch.
		/// </summary>
		protected virtual void OnPrintSingleQuantity() { }

		[LocalizedName("PrintFullCheckWhenClosing", "")] 
		[Summary("Печатать весь чек после его закрытия. (Да - Печатать весь чек после его закрытия; Нет - Печатать каждую продажу)","")]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool PrintFullCheckWhenClosing
		{
			get { return printFullCheckWhenClosing; }
			set
			{
				if (printFullCheckWhenClosing != value)
				{
					printFullCheckWhenClosing = value;
					OnPrintFullCheckWhenClosing();
				}
			}
		}
		/// <summary>
		/// Empty hook. True prints the whole check after closing and false prints each sale,
		/// according to the summary.
		/// </summary>
		protected virtual void OnPrintFullCheckWhenClosing() { }

		[LocalizedName("DisableErrorSound", "")] 
		[Summary("Отключить звук при ошибках","")]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool DisableErrorSound
		{
			get { return disableErrorSound; }
			set
			{
				if (disableErrorSound != value)
				{
					disableErrorSound = value;
					OnDisableErrorSound();
				}
			}
		}
		/// <summary>
		/// Empty hook for the error-sound switch.
		/// </summary>
		protected virtual void OnDisableErrorSound() { }

		[LocalizedName("LongDailyReport", "")] 
		[Summary("Длинный тип суточного отчета; (Да - длинный, Нет - сокращенный)","")]
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool LongDailyReport
		{
			get { return longDailyReport; }
			set
			{
				if (longDailyReport != value)
				{
					longDailyReport = value;
					OnLongDailyReport();
				}
			}
		}
		/// <summary>
		/// Empty hook for the report length switch.
		/// </summary>
		protected virtual void OnLongDailyReport() { }

		[LocalizedName("AutoShutdownTime", "")] 
		[Summary("Время автоматического отключения после бездействия (0-255 минут); 0 - не выключать","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string AutoShutdownTime
		{
			get { return autoShutdownTime; }
			set
			{
				// Strings are compared by value, so typed text counts as given. For example, "060"
				// and "60" are different values, and changing one to the other fires the hook.
				if (autoShutdownTime != value)
				{
					autoShutdownTime = value;
					OnAutoShutdownTime();
				}
			}
		}
		/// <summary>
		/// Empty, so the 0 to 255 range in the summary is not parsed or checked by this class.
		/// </summary>
		protected virtual void OnAutoShutdownTime() { }

		[LocalizedName("AdText1", "")] 
		[Summary("Рекламный текст (строка №1), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string AdText1
		{
			get { return adText1; }
			set
			{
				if (adText1 != value)
				{
					// The old text is saved before the field is written. The hook validates the
					// field, not the incoming value, and the catch needs the saved text to undo
					// the write.
					string previous = adText1;
					adText1 = value;
					// Only ArgumentException triggers the rollback. The bare throw rethrows it
					// with its original stack, so the caller sees the rejection and the property
					// keeps its prior text.
					try { OnAdText1(); }
					catch (ArgumentException) { adText1 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// Counts UTF-16 characters with Length. A 57-character row passes; a 58-character row
		/// throws, and the setter restores the old row.
		/// </summary>
		protected virtual void OnAdText1() { if (adText1.Length > 57) { throw new ArgumentException("Строка рекламного текста не может быть больше 57 символов"); } }

		[LocalizedName("AdText2", "")] 
		[Summary("Рекламный текст (строка №2), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string AdText2
		{
			get { return adText2; }
			set
			{
				if (adText2 != value)
				{
					// Same save, write, validate and restore sequence as the first row. Each row
					// is checked on its own, so three full rows of 57 characters are all accepted.
					string previous = adText2;
					adText2 = value;
					try { OnAdText2(); }
					catch (ArgumentException) { adText2 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// All three advertising hooks share one message text, so the exception alone does not say
		/// which row was rejected.
		/// </summary>
		protected virtual void OnAdText2() { if (adText2.Length > 57) { throw new ArgumentException("Строка рекламного текста не может быть больше 57 символов"); } }

		[LocalizedName("AdText3", "")] 
		[Summary("Рекламный текст (строка №3), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string AdText3
		{
			get { return adText3; }
			set
			{
				if (adText3 != value)
				{
					string previous = adText3;
					adText3 = value;
					try { OnAdText3(); }
					catch (ArgumentException) { adText3 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// An override that skips the base call also skips the 57-character limit, because the
		/// setter relies on the hook to throw.
		/// </summary>
		protected virtual void OnAdText3() { if (adText3.Length > 57) { throw new ArgumentException("Строка рекламного текста не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText1", "")] 
		[Summary("Текст клише (строка №1), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText1
		{
			// The eleven cliche properties repeat the advertising pattern with their own error
			// message.
			get { return clicheText1; }
			set
			{
				if (clicheText1 != value)
				{
					string previous = clicheText1;
					clicheText1 = value;
					// The hook runs after the assignment, so during validation the property
					// already returns the candidate text.
					try { OnClicheText1(); }
					catch (ArgumentException) { clicheText1 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// Example: 60 characters give Length 60, which is over 57, so the ArgumentException leaves
		/// ClicheText1 as it was before the assignment.
		/// </summary>
		protected virtual void OnClicheText1() { if (clicheText1.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText2", "")] 
		[Summary("Текст клише (строка №2), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText2
		{
			get { return clicheText2; }
			set
			{
				if (clicheText2 != value)
				{
					string previous = clicheText2;
					clicheText2 = value;
					// The rollback restores the previous text even when it was null, so a rejected
					// first assignment leaves the row unset.
					try { OnClicheText2(); }
					catch (ArgumentException) { clicheText2 = previous; throw; }
				}
			}
		}
		protected virtual void OnClicheText2() { if (clicheText2.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText3", "")] 
		[Summary("Текст клише (строка №3), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText3
		{
			get { return clicheText3; }
			set
			{
				if (clicheText3 != value)
				{
					string previous = clicheText3;
					clicheText3 = value;
					try { OnClicheText3(); }
					catch (ArgumentException) { clicheText3 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// Same limit and message as the other cliche rows.
		/// </summary>
		protected virtual void OnClicheText3() { if (clicheText3.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText4", "")] 
		[Summary("Текст клише (строка №4), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText4
		{
			get { return clicheText4; }
			set
			{
				if (clicheText4 != value)
				{
					string previous = clicheText4;
					clicheText4 = value;
					try { OnClicheText4(); }
					catch (ArgumentException) { clicheText4 = previous; throw; }
				}
			}
		}
		protected virtual void OnClicheText4() { if (clicheText4.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText5", "")] 
		[Summary("Текст клише (строка №5), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText5
		{
			get { return clicheText5; }
			set
			{
				if (clicheText5 != value)
				{
					string previous = clicheText5;
					clicheText5 = value;
					// Each cliche setter catches only the exception type its hook throws. Any
					// other exception raised by an override passes through with the new text kept.
					try { OnClicheText5(); }
					catch (ArgumentException) { clicheText5 = previous; throw; }
				}
			}
		}
		protected virtual void OnClicheText5() { if (clicheText5.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText6", "")] 
		[Summary("Текст клише (строка №6), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText6
		{
			get { return clicheText6; }
			set
			{
				if (clicheText6 != value)
				{
					string previous = clicheText6;
					clicheText6 = value;
					try { OnClicheText6(); }
					catch (ArgumentException) { clicheText6 = previous; throw; }
				}
			}
		}
		protected virtual void OnClicheText6() { if (clicheText6.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText7", "")] 
		[Summary("Текст клише (строка №7), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText7
		{
			get { return clicheText7; }
			set
			{
				if (clicheText7 != value)
				{
					string previous = clicheText7;
					clicheText7 = value;
					try { OnClicheText7(); }
					catch (ArgumentException) { clicheText7 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// Same 57-character check as the other cliche hooks.
		/// </summary>
		protected virtual void OnClicheText7() { if (clicheText7.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText8", "")] 
		[Summary("Текст клише (строка №8), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText8
		{
			get { return clicheText8; }
			set
			{
				if (clicheText8 != value)
				{
					string previous = clicheText8;
					clicheText8 = value;
					try { OnClicheText8(); }
					catch (ArgumentException) { clicheText8 = previous; throw; }
				}
			}
		}
		protected virtual void OnClicheText8() { if (clicheText8.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText9", "")] 
		[Summary("Текст клише (строка №9), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText9
		{
			get { return clicheText9; }
			set
			{
				if (clicheText9 != value)
				{
					string previous = clicheText9;
					clicheText9 = value;
					try { OnClicheText9(); }
					catch (ArgumentException) { clicheText9 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// The last cliche row without a default; its checks match rows 1 to 8.
		/// </summary>
		protected virtual void OnClicheText9() { if (clicheText9.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText10", "")] 
		[Summary("Текст клише (строка №10), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText10
		{
			get { return clicheText10; }
			set
			{
				if (clicheText10 != value)
				{
					string previous = clicheText10;
					// If no other text was assigned, the saved value is the preset default, so a
					// rejected edit brings that default back.
					clicheText10 = value;
					try { OnClicheText10(); }
					catch (ArgumentException) { clicheText10 = previous; throw; }
				}
			}
		}
		protected virtual void OnClicheText10() { if (clicheText10.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("ClicheText11", "")] 
		[Summary("Текст клише (строка №11), не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string ClicheText11
		{
			get { return clicheText11; }
			set
			{
				if (clicheText11 != value)
				{
					string previous = clicheText11;
					// Rollback for the second preset row works the same way, falling back to its
					// own default.
					clicheText11 = value;
					try { OnClicheText11(); }
					catch (ArgumentException) { clicheText11 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// Closes the cliche rows; each of the eleven hooks checks only its own field.
		/// </summary>
		protected virtual void OnClicheText11() { if (clicheText11.Length > 57) { throw new ArgumentException("Строка текста клише не может быть больше 57 символов"); } }

		[LocalizedName("FontCheck", "")] 
		[Summary("Текст в чеке (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontCheck
		{
			get { return fontCheck; }
			set
			{
				if (fontCheck != value)
				{
					// Font settings follow the plain pattern. The hook does no validation, so any
					// text, including "0" or "9", is stored; the 1 to 7 range is described in the
					// summary and not checked here.
					fontCheck = value;
					OnFontCheck();
				}
			}
		}
		protected virtual void OnFontCheck() { }

		[LocalizedName("FontAd", "")] 
		[Summary("Рекламный текст (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontAd
		{
			get { return fontAd; }
			set
			{
				if (fontAd != value)
				{
					fontAd = value;
					// Font for the advertising rows, stored independently of PrintAdText.
					OnFontAd();
				}
			}
		}
		protected virtual void OnFontAd() { }

		[LocalizedName("FontCheckHeader", "")] 
		[Summary("Заголовок чека (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontCheckHeader
		{
			get { return fontCheckHeader; }
			set
			{
				if (fontCheckHeader != value)
				{
					fontCheckHeader = value;
					// Font for the check header, whichever end of the check PrintCheckHeader
					// selects.
					OnFontCheckHeader();
				}
			}
		}
		protected virtual void OnFontCheckHeader() { }

		/// <summary>
		/// Each operation, discount, extra charge and reversal gets one font per printed row,
		/// numbered from 1. An operation has three rows; the others have two.
		/// </summary>
		[LocalizedName("FontOperation1", "")] 
		[Summary("1 строка в операции (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontOperation1
		{
			get { return fontOperation1; }
			set
			{
				if (fontOperation1 != value)
				{
					fontOperation1 = value;
					OnFontOperation1();
				}
			}
		}
		/// <summary>
		/// Empty hook for the first operation row.
		/// </summary>
		protected virtual void OnFontOperation1() { }

		[LocalizedName("FontOperation2", "")] 
		[Summary("2 строка в операции (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontOperation2
		{
			get { return fontOperation2; }
			set
			{
				if (fontOperation2 != value)
				{
					fontOperation2 = value;
					OnFontOperation2();
				}
			}
		}
		protected virtual void OnFontOperation2() { }

		[LocalizedName("FontOperation3", "")] 
		[Summary("3 строка в операции (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontOperation3
		{
			get { return fontOperation3; }
			set
			{
				if (fontOperation3 != value)
				{
					fontOperation3 = value;
					OnFontOperation3();
				}
			}
		}
		protected virtual void OnFontOperation3() { }

		/// <summary>
		/// Discount rows 1 and 2 each have their own font property and hook.
		/// </summary>
		[LocalizedName("FontDiscount1", "")] 
		[Summary("1 строка в скидке (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontDiscount1
		{
			get { return fontDiscount1; }
			set
			{
				if (fontDiscount1 != value)
				{
					fontDiscount1 = value;
					OnFontDiscount1();
				}
			}
		}
		protected virtual void OnFontDiscount1() { }

		[LocalizedName("FontDiscount2", "")] 
		[Summary("2 строка в скидке (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontDiscount2
		{
			get { return fontDiscount2; }
			set
			{
				if (fontDiscount2 != value)
				{
					fontDiscount2 = value;
					OnFontDiscount2();
				}
			}
		}
		/// <summary>
		/// Empty hook for the second discount row.
		/// </summary>
		protected virtual void OnFontDiscount2() { }

		/// <summary>
		/// Extra-charge rows mirror the discount pair.
		/// </summary>
		[LocalizedName("FontExtraCharge1", "")] 
		[Summary("1 строка в надбавке (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontExtraCharge1
		{
			get { return fontExtraCharge1; }
			set
			{
				if (fontExtraCharge1 != value)
				{
					fontExtraCharge1 = value;
					OnFontExtraCharge1();
				}
			}
		}
		protected virtual void OnFontExtraCharge1() { }

		[LocalizedName("FontExtraCharge2", "")] 
		[Summary("2 строка в надбавке (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontExtraCharge2
		{
			get { return fontExtraCharge2; }
			set
			{
				if (fontExtraCharge2 != value)
				{
					fontExtraCharge2 = value;
					OnFontExtraCharge2();
				}
			}
		}
		protected virtual void OnFontExtraCharge2() { }

		/// <summary>
		/// Reversal of a discount has its own pair of row fonts, separate from the discount fonts
		/// above.
		/// </summary>
		[LocalizedName("FontReversalDiscount1", "")] 
		[Summary("1 строка в сторно скидки (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontReversalDiscount1
		{
			get { return fontReversalDiscount1; }
			set
			{
				if (fontReversalDiscount1 != value)
				{
					fontReversalDiscount1 = value;
					OnFontReversalDiscount1();
				}
			}
		}
		protected virtual void OnFontReversalDiscount1() { }

		[LocalizedName("FontReversalDiscount2", "")] 
		[Summary("2 строка в сторно скидки (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontReversalDiscount2
		{
			get { return fontReversalDiscount2; }
			set
			{
				if (fontReversalDiscount2 != value)
				{
					fontReversalDiscount2 = value;
					OnFontReversalDiscount2();
				}
			}
		}
		protected virtual void OnFontReversalDiscount2() { }

		/// <summary>
		/// Reversal of an extra charge has its own pair of row fonts as well.
		/// </summary>
		[LocalizedName("FontReversalExtraCharge1", "")] 
		[Summary("1 строка в сторно надбавки (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontReversalExtraCharge1
		{
			get { return fontReversalExtraCharge1; }
			set
			{
				if (fontReversalExtraCharge1 != value)
				{
					fontReversalExtraCharge1 = value;
					OnFontReversalExtraCharge1();
				}
			}
		}
		protected virtual void OnFontReversalExtraCharge1() { }

		[LocalizedName("FontReversalExtraCharge2", "")] 
		[Summary("2 строка в сторно надбавки (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontReversalExtraCharge2
		{
			get { return fontReversalExtraCharge2; }
			set
			{
				if (fontReversalExtraCharge2 != value)
				{
					fontReversalExtraCharge2 = value;
					OnFontReversalExtraCharge2();
				}
			}
		}
		protected virtual void OnFontReversalExtraCharge2() { }

		/// <summary>
		/// The close-check fonts cover the closing row, its discount and its total.
		/// </summary>
		[LocalizedName("FontCloseCheck", "")] 
		[Summary("Строка в закрытии чека (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontCloseCheck
		{
			get { return fontCloseCheck; }
			set
			{
				if (fontCloseCheck != value)
				{
					fontCloseCheck = value;
					OnFontCloseCheck();
				}
			}
		}
		protected virtual void OnFontCloseCheck() { }

		[LocalizedName("FontCloseCheckDiscount", "")] 
		[Summary("Скидка в закрытии чека (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontCloseCheckDiscount
		{
			get { return fontCloseCheckDiscount; }
			set
			{
				if (fontCloseCheckDiscount != value)
				{
					fontCloseCheckDiscount = value;
					OnFontCloseCheckDiscount();
				}
			}
		}
		protected virtual void OnFontCloseCheckDiscount() { }

		[LocalizedName("FontCloseCheckTotal", "")] 
		[Summary("Всего в закрытии чека (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontCloseCheckTotal
		{
			get { return fontCloseCheckTotal; }
			set
			{
				if (fontCloseCheckTotal != value)
				{
					fontCloseCheckTotal = value;
					OnFontCloseCheckTotal();
				}
			}
		}
		protected virtual void OnFontCloseCheckTotal() { }

		[LocalizedName("FontCheckTotal", "")] 
		[Summary("Итог чека (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontCheckTotal
		{
			get { return fontCheckTotal; }
			set
			{
				if (fontCheckTotal != value)
				{
					// The default here is "2", so assigning "2" to a new instance fires no hook,
					// while assigning "1" does.
					fontCheckTotal = value;
					OnFontCheckTotal();
				}
			}
		}
		protected virtual void OnFontCheckTotal() { }

		[LocalizedName("FontPaymentType", "")] 
		[Summary("Текст в типе оплаты (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontPaymentType
		{
			get { return fontPaymentType; }
			set
			{
				if (fontPaymentType != value)
				{
					fontPaymentType = value;
					OnFontPaymentType();
				}
			}
		}
		/// <summary>
		/// Empty hook for the payment-type text font.
		/// </summary>
		protected virtual void OnFontPaymentType() { }

		[LocalizedName("FontChange", "")] 
		[Summary("Текст в сдаче (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontChange
		{
			get { return fontChange; }
			set
			{
				if (fontChange != value)
				{
					fontChange = value;
					OnFontChange();
				}
			}
		}
		protected virtual void OnFontChange() { }

		[LocalizedName("FontTaxTotal", "")] 
		[Summary("Оборот по налогам (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontTaxTotal
		{
			get { return fontTaxTotal; }
			set
			{
				if (fontTaxTotal != value)
				{
					fontTaxTotal = value;
					OnFontTaxTotal();
				}
			}
		}
		/// <summary>
		/// Empty hook for the tax turnover font.
		/// </summary>
		protected virtual void OnFontTaxTotal() { }

		[LocalizedName("FontTaxes", "")] 
		[Summary("Налоги (от 1 до 7)","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string FontTaxes
		{
			get { return fontTaxes; }
			set
			{
				if (fontTaxes != value)
				{
					fontTaxes = value;
					OnFontTaxes();
				}
			}
		}
		/// <summary>
		/// Last font hook; like the others it leaves the stored text unchecked.
		/// </summary>
		protected virtual void OnFontTaxes() { }

		/// <summary>
		/// Each tax value is stored as text with no parsing or range check. Slot 1 defaults to "18"
		/// and the other slots to null.
		/// </summary>
		[LocalizedName("TaxValue1", "")] 
		[Summary("Величина налога №1","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TaxValue1
		{
			get { return taxValue1; }
			set
			{
				if (taxValue1 != value)
				{
					taxValue1 = value;
					OnTaxValue1();
				}
			}
		}
		protected virtual void OnTaxValue1() { }

		/// <summary>
		/// Tax names share the 57-character rule and rollback with the text rows, but have their
		/// own message.
		/// </summary>
		[LocalizedName("TaxName1", "")] 
		[Summary("Название налога №1, не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TaxName1
		{
			get { return taxName1; }
			set
			{
				if (taxName1 != value)
				{
					string previous = taxName1;
					taxName1 = value;
					try { OnTaxName1(); }
					catch (ArgumentException) { taxName1 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// Example: the default "НДС" has Length 3 and is never checked until it changes; a
		/// 58-character name throws and restores "НДС".
		/// </summary>
		protected virtual void OnTaxName1() { if (taxName1.Length > 57) { throw new ArgumentException("Строка названия налога не может быть больше 57 символов"); } }

		[LocalizedName("TaxValue2", "")] 
		[Summary("Величина налога №2","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TaxValue2
		{
			get { return taxValue2; }
			set
			{
				if (taxValue2 != value)
				{
					taxValue2 = value;
					// No rollback here: tax values have an empty hook, so nothing can reject them.
					OnTaxValue2();
				}
			}
		}
		protected virtual void OnTaxValue2() { }

		[LocalizedName("TaxName2", "")] 
		[Summary("Название налога №2, не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TaxName2
		{
			get { return taxName2; }
			set
			{
				if (taxName2 != value)
				{
					string previous = taxName2;
					taxName2 = value;
					try { OnTaxName2(); }
					catch (ArgumentException) { taxName2 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// Same name check as slot 1; a rejected name restores null if none was set before.
		/// </summary>
		protected virtual void OnTaxName2() { if (taxName2.Length > 57) { throw new ArgumentException("Строка названия налога не может быть больше 57 символов"); } }

		[LocalizedName("TaxValue3", "")] 
		[Summary("Величина налога №3","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TaxValue3
		{
			get { return taxValue3; }
			set
			{
				if (taxValue3 != value)
				{
					taxValue3 = value;
					OnTaxValue3();
				}
			}
		}
		protected virtual void OnTaxValue3() { }

		[LocalizedName("TaxName3", "")] 
		[Summary("Название налога №3, не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TaxName3
		{
			get { return taxName3; }
			set
			{
				if (taxName3 != value)
				{
					string previous = taxName3;
					taxName3 = value;
					try { OnTaxName3(); }
					catch (ArgumentException) { taxName3 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// The name check for slot 3 matches the other slots.
		/// </summary>
		protected virtual void OnTaxName3() { if (taxName3.Length > 57) { throw new ArgumentException("Строка названия налога не может быть больше 57 символов"); } }

		[LocalizedName("TaxValue4", "")] 
		[Summary("Величина налога №4","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TaxValue4
		{
			get { return taxValue4; }
			set
			{
				if (taxValue4 != value)
				{
					taxValue4 = value;
					OnTaxValue4();
				}
			}
		}
		/// <summary>
		/// Empty hook for the fourth tax value.
		/// </summary>
		protected virtual void OnTaxValue4() { }

		[LocalizedName("TaxName4", "")] 
		[Summary("Название налога №4, не более 57 символов","")]
		[Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string TaxName4
		{
			get { return taxName4; }
			set
			{
				if (taxName4 != value)
				{
					string previous = taxName4;
					taxName4 = value;
					try { OnTaxName4(); }
					catch (ArgumentException) { taxName4 = previous; throw; }
				}
			}
		}
		/// <summary>
		/// The last tax-name check; as with the others, the setter restores the old name on
		/// failure.
		/// </summary>
		protected virtual void OnTaxName4() { if (taxName4.Length > 57) { throw new ArgumentException("Строка названия налога не может быть больше 57 символов"); } }

		/// <summary>
		/// Links a tax slot to one of the four groups, or to none with No. The four group
		/// properties are independent, so two slots may name the same group.
		/// </summary>
		[LocalizedName("TaxGroup1", "")] 
		[Summary("Налоговая группа для налога №1","")]
		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public UseTaxGroupParam TaxGroup1
		{
			get { return taxGroup1; }
			set
			{
				if (taxGroup1 != value)
				{
					// Written without validation; any UseTaxGroupParam value, including one cast
					// from an undeclared number, is stored.
					taxGroup1 = value;
					OnTaxGroup1();
				}
			}
		}
		protected virtual void OnTaxGroup1() { }

		[LocalizedName("TaxGroup2", "")] 
		[Summary("Налоговая группа для налога №2","")]
		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public UseTaxGroupParam TaxGroup2
		{
			get { return taxGroup2; }
			set
			{
				if (taxGroup2 != value)
				{
					taxGroup2 = value;
					OnTaxGroup2();
				}
			}
		}
		/// <summary>
		/// Empty hook for the second slot's group.
		/// </summary>
		protected virtual void OnTaxGroup2() { }

		[LocalizedName("TaxGroup3", "")] 
		[Summary("Налоговая группа для налога №3","")]
		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public UseTaxGroupParam TaxGroup3
		{
			get { return taxGroup3; }
			set
			{
				if (taxGroup3 != value)
				{
					taxGroup3 = value;
					OnTaxGroup3();
				}
			}
		}
		/// <summary>
		/// Empty hook for the third slot's group.
		/// </summary>
		protected virtual void OnTaxGroup3() { }

		[LocalizedName("TaxGroup4", "")] 
		[Summary("Налоговая группа для налога №4","")]
		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public UseTaxGroupParam TaxGroup4
		{
			get { return taxGroup4; }
			set
			{
				if (taxGroup4 != value)
				{
					taxGroup4 = value;
					OnTaxGroup4();
				}
			}
		}
		/// <summary>
		/// Like the other group hooks, this one is empty, so a group change only updates the stored
		/// field.
		/// </summary>
		protected virtual void OnTaxGroup4() { }
		#endregion
	}
}
