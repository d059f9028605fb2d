/*
 * Holds the printing and tax settings of a cash register type derived from CashRegister as a flat
 * set of editable properties. Every property has the same shape: a private field with a default,
 * and a setter that stores a value only when it differs from the current one and then calls a
 * protected virtual hook named after the property. Most hooks are empty. The ad text and cliche
 * text hooks cut their value to nMaxChars by assigning the property again. The tax name hooks
 * throw when a name exceeds that limit. Field initializers bypass the setters, so no hook runs for
 * a default.
 */
using System;
using System.ComponentModel;
using MultiLang;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// POS Barcode-M
	/// </summary>
	[EntityType(EntityTypeCode.Category)]
	[EntityBind("Alnotor.Warehouse.Shtrih")]
	[ml_DisplayTypeName("BLL9tQ-648", "POS Barcode-M")]
	[System.Runtime.InteropServices.ComVisible(false)]
	class Shtrih : CashRegister
	{
		/// <summary>
		/// Upper bound in characters for every ad text, cliche text and tax name value. The ad and
		/// cliche hooks cut a longer string to this length with Substring(0, nMaxChars), while the
		/// tax name hooks throw instead. The tax name error message spells out 57 as literal text,
		/// so that message has to change along with this constant.
		/// </summary>
		const int nMaxChars = 57;

		// парамeтр печати налогов
		public enum PrintTaxesParam
		{
			/// <summary>
			/// не печатать
			/// </summary>
			No = 0,
			/// <summary>
			/// печатать значения и названия
			/// </summary>
			PrintNames = 1,
			/// <summary>
			/// печатать значения, названия и выручку
			/// </summary>
			PrintFull = 2,
		}

		// какую группу распечатывать на чеке
		public enum UseTaxGroupParam
		{
			/// <summary>
			/// не заполнена
			/// </summary>
			No = 0,
			/// <summary>
			/// 1-я группа
			/// </summary>
			Tax1 = 1,
			/// <summary>
			/// 2-я группа
			/// </summary>
			Tax2 = 2,
			/// <summary>
			/// 3-я группа
			/// </summary>
			Tax3 = 3,
			/// <summary>
			/// 4-я группа
			/// </summary>
			Tax4 = 4,
		}

		/// <summary>
		/// Boolean settings name BooleanTypeConverter by an assembly-qualified string.
		/// TypeDescriptor resolves such a string only when something asks for the converter, for
		/// example a property grid, so the type is not needed to compile this class.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool AutoZeroingCash
		{
			get
			{
				return autoZeroingCash;
			}
			set
			{
				// The comparison turns assigning the current value into a no-op. The field stays
				// as it is and the hook does not fire, so an override sees only real changes.
				if (autoZeroingCash != value)
				{
					autoZeroingCash = value;
					// The hook runs after the field already holds the new value, so an override
					// reading the property sees the new state.
					OnAutoZeroingCashChanged();
				}
			}
		}
		/// <summary>
		/// Field initializers do not pass through the setter, so a new instance starts at false
		/// without calling OnAutoZeroingCashChanged.
		/// </summary>
		bool autoZeroingCash = false;
		/// <summary>
		/// Empty here; a derived class can override it to react to a change. Every other hook in
		/// this class without a body follows the same pattern.
		/// </summary>
		protected virtual void OnAutoZeroingCashChanged()
		{
		}

		/// <summary>
		/// PrintAdText is stored separately from AdText1 to AdText3. Changing it neither clears nor
		/// checks those lines.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool PrintAdText
		{
			get
			{
				return printAdText;
			}
			set
			{
				if (printAdText != value)
				{
					printAdText = value;
					OnPrintAdText();
				}
			}
		}
		bool printAdText = false;
		protected virtual void OnPrintAdText()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ChargingTaxes
		{
			get
			{
				return chargingTaxes;
			}
			set
			{
				if (chargingTaxes != value)
				{
					chargingTaxes = value;
					OnChargingTaxes();
				}
			}
		}
		bool chargingTaxes = false;
		protected virtual void OnChargingTaxes()
		{
		}

		/// <summary>
		/// The enum converter lets an editor offer the PrintTaxesParam members by name. The stored
		/// values are No (0), PrintNames (1) and PrintFull (2), and the setter checks only for
		/// equality, not for a defined member.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public PrintTaxesParam PrintTaxes
		{
			get
			{
				return printTaxes;
			}
			set
			{
				if (printTaxes != value)
				{
					printTaxes = value;
					OnPrintTaxes();
				}
			}
		}
		/// <summary>
		/// Defaults to No, the member documented as not printing taxes.
		/// </summary>
		PrintTaxesParam printTaxes = Shtrih.PrintTaxesParam.No;
		protected virtual void OnPrintTaxes()
		{
		}

		/// <summary>
		/// Like the other flags, PrintCheckHeader does not read or change the cliche text
		/// properties when it changes.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool PrintCheckHeader
		{
			get
			{
				return printCheckHeader;
			}
			set
			{
				if (printCheckHeader != value)
				{
					printCheckHeader = value;
					OnPrintCheckHeader();
				}
			}
		}
		bool printCheckHeader = false;
		protected virtual void OnPrintCheckHeader()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool PrintSingleQuantity
		{
			get
			{
				return printSingleQuantity;
			}
			set
			{
				if (printSingleQuantity != value)
				{
					printSingleQuantity = value;
					OnPrintSingleQuantity();
				}
			}
		}
		bool printSingleQuantity = false;
		protected virtual void OnPrintSingleQuantity()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool PrintFullCheckWhenClosing
		{
			get
			{
				return printFullCheckWhenClosing;
			}
			set
			{
				if (printFullCheckWhenClosing != value)
				{
					printFullCheckWhenClosing = value;
					OnPrintFullCheckWhenClosing();
				}
			}
		}
		bool printFullCheckWhenClosing = false;
		protected virtual void OnPrintFullCheckWhenClosing()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool DisableErrorSound
		{
			get
			{
				return disableErrorSound;
			}
			set
			{
				if (disableErrorSound != value)
				{
					disableErrorSound = value;
					OnDisableErrorSound();
				}
			}
		}
		bool disableErrorSound = false;
		protected virtual void OnDisableErrorSound()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool LongDailyReport
		{
			get
			{
				return longDailyReport;
			}
			set
			{
				if (longDailyReport != value)
				{
					longDailyReport = value;
					OnLongDailyReport();
				}
			}
		}
		bool longDailyReport = false;
		protected virtual void OnLongDailyReport()
		{
		}

		/// <summary>
		/// Stored as free text with an empty hook, so nothing here parses it or checks its range.
		/// The Editor attribute names the design-time string editor by string, resolved lazily like
		/// the converters.
		/// </summary>
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string AutoShutdownTime
		{
			get
			{
				return autoShutdownTime;
			}
			set
			{
				if (autoShutdownTime != value)
				{
					autoShutdownTime = value;
					OnAutoShutdownTime();
				}
			}
		}
		/// <summary>
		/// Kept as the string "60" rather than a number; this class never parses it.
		/// </summary>
		string autoShutdownTime = "60";
		protected virtual void OnAutoShutdownTime()
		{
		}

		/// <summary>
		/// Ad text lines are limited to nMaxChars. The limit is applied in the hook, not in the
		/// setter, so the setter first stores the string exactly as given.
		/// </summary>
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string AdText1
		{
			get
			{
				return adText1;
			}
			set
			{
				if (adText1 != value)
				{
					adText1 = value;
					OnAdText1();
				}
			}
		}
		string adText1;
		/// <summary>
		/// Truncates by assigning the property again. With a 60-character value, the setter stores
		/// all 60 characters and calls this hook. Because 60 &gt; 57, AdText1 is assigned the first
		/// 57 characters. That differs from the stored string, so the setter stores it and calls
		/// this hook a second time; now 57 &gt; 57 is false and the recursion ends. A value of
		/// exactly 57 characters is kept whole.
		/// </summary>
		protected virtual void OnAdText1()
		{
			if (AdText1.Length > nMaxChars)
				AdText1 = AdText1.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string AdText2
		{
			get
			{
				return adText2;
			}
			set
			{
				if (adText2 != value)
				{
					adText2 = value;
					OnAdText2();
				}
			}
		}
		string adText2;
		/// <summary>
		/// Same truncation as OnAdText1, recursing once through the AdText2 setter when the value
		/// is too long.
		/// </summary>
		protected virtual void OnAdText2()
		{
			if (AdText2.Length > nMaxChars)
				AdText2 = AdText2.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string AdText3
		{
			get
			{
				return adText3;
			}
			set
			{
				if (adText3 != value)
				{
					adText3 = value;
					OnAdText3();
				}
			}
		}
		string adText3;
		/// <summary>
		/// Same truncation for the third ad line. Each line is checked on its own, so the three
		/// lines together can hold up to 3 × 57 = 171 characters.
		/// </summary>
		protected virtual void OnAdText3()
		{
			if (AdText3.Length > nMaxChars)
				AdText3 = AdText3.Substring(0, nMaxChars);
		}

		/// <summary>
		/// Cliche lines ClicheText1 to ClicheText11 follow the ad text rule: the setter stores the
		/// value as given, then the hook cuts it to nMaxChars.
		/// </summary>
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText1
		{
			get
			{
				return clicheText1;
			}
			set
			{
				if (clicheText1 != value)
				{
					clicheText1 = value;
					OnClicheText1();
				}
			}
		}
		string clicheText1;
		/// <summary>
		/// Assigns the first 57 characters back through the property. This re-enters the setter
		/// exactly once more, and a later assignment of the same text is ignored by the setter's
		/// comparison.
		/// </summary>
		protected virtual void OnClicheText1()
		{
			if (ClicheText1.Length > nMaxChars)
				ClicheText1 = ClicheText1.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText2
		{
			get
			{
				return clicheText2;
			}
			set
			{
				if (clicheText2 != value)
				{
					clicheText2 = value;
					OnClicheText2();
				}
			}
		}
		string clicheText2;
		protected virtual void OnClicheText2()
		{
			if (ClicheText2.Length > nMaxChars)
				ClicheText2 = ClicheText2.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText3
		{
			get
			{
				return clicheText3;
			}
			set
			{
				if (clicheText3 != value)
				{
					clicheText3 = value;
					OnClicheText3();
				}
			}
		}
		string clicheText3;
		protected virtual void OnClicheText3()
		{
			if (ClicheText3.Length > nMaxChars)
				ClicheText3 = ClicheText3.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText4
		{
			get
			{
				return clicheText4;
			}
			set
			{
				if (clicheText4 != value)
				{
					clicheText4 = value;
					OnClicheText4();
				}
			}
		}
		string clicheText4;
		protected virtual void OnClicheText4()
		{
			if (ClicheText4.Length > nMaxChars)
				ClicheText4 = ClicheText4.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText5
		{
			get
			{
				return clicheText5;
			}
			set
			{
				if (clicheText5 != value)
				{
					clicheText5 = value;
					OnClicheText5();
				}
			}
		}
		string clicheText5;
		protected virtual void OnClicheText5()
		{
			if (ClicheText5.Length > nMaxChars)
				ClicheText5 = ClicheText5.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText6
		{
			get
			{
				return clicheText6;
			}
			set
			{
				if (clicheText6 != value)
				{
					clicheText6 = value;
					OnClicheText6();
				}
			}
		}
		string clicheText6;
		protected virtual void OnClicheText6()
		{
			if (ClicheText6.Length > nMaxChars)
				ClicheText6 = ClicheText6.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText7
		{
			get
			{
				return clicheText7;
			}
			set
			{
				if (clicheText7 != value)
				{
					clicheText7 = value;
					OnClicheText7();
				}
			}
		}
		string clicheText7;
		protected virtual void OnClicheText7()
		{
			if (ClicheText7.Length > nMaxChars)
				ClicheText7 = ClicheText7.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText8
		{
			get
			{
				return clicheText8;
			}
			set
			{
				if (clicheText8 != value)
				{
					clicheText8 = value;
					OnClicheText8();
				}
			}
		}
		string clicheText8;
		protected virtual void OnClicheText8()
		{
			if (ClicheText8.Length > nMaxChars)
				ClicheText8 = ClicheText8.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText9
		{
			get
			{
				return clicheText9;
			}
			set
			{
				if (clicheText9 != value)
				{
					clicheText9 = value;
					OnClicheText9();
				}
			}
		}
		string clicheText9;
		protected virtual void OnClicheText9()
		{
			if (ClicheText9.Length > nMaxChars)
				ClicheText9 = ClicheText9.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText10
		{
			get
			{
				return clicheText10;
			}
			set
			{
				if (clicheText10 != value)
				{
					clicheText10 = value;
					OnClicheText10();
				}
			}
		}
		/// <summary>
		/// Unlike ClicheText1 to ClicheText9, which start null, this line has a default text. Its
		/// leading spaces are part of the value. The initializer bypasses the hook, and at 29
		/// characters the text is well under nMaxChars anyway.
		/// </summary>
		string clicheText10 = @"          ТОРГОВЫЙ ОБЪЕКТ № 1";
		protected virtual void OnClicheText10()
		{
			if (ClicheText10.Length > nMaxChars)
				ClicheText10 = ClicheText10.Substring(0, nMaxChars);
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ClicheText11
		{
			get
			{
				return clicheText11;
			}
			set
			{
				if (clicheText11 != value)
				{
					clicheText11 = value;
					OnClicheText11();
				}
			}
		}
		/// <summary>
		/// Second default line, also padded with leading spaces. This line and ClicheText10 are the
		/// only cliche lines that are non-null on a new instance.
		/// </summary>
		string clicheText11 = @"          ДОБРО ПОЖАЛОВАТЬ !";
		protected virtual void OnClicheText11()
		{
			if (ClicheText11.Length > nMaxChars)
				ClicheText11 = ClicheText11.Substring(0, nMaxChars);
		}

		/// <summary>
		/// Font settings are plain strings. Each defaults to "1" except FontCheckTotal. Their hooks
		/// are empty, so any string, including one that is not a number, is accepted and stored
		/// unchanged.
		/// </summary>
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontCheck
		{
			get
			{
				return fontCheck;
			}
			set
			{
				if (fontCheck != value)
				{
					fontCheck = value;
					OnFontCheck();
				}
			}
		}
		string fontCheck = "1";
		protected virtual void OnFontCheck()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontAd
		{
			get
			{
				return fontAd;
			}
			set
			{
				if (fontAd != value)
				{
					fontAd = value;
					OnFontAd();
				}
			}
		}
		string fontAd = "1";
		protected virtual void OnFontAd()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontCheckHeader
		{
			get
			{
				return fontCheckHeader;
			}
			set
			{
				if (fontCheckHeader != value)
				{
					fontCheckHeader = value;
					OnFontCheckHeader();
				}
			}
		}
		string fontCheckHeader = "1";
		protected virtual void OnFontCheckHeader()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontOperation1
		{
			get
			{
				return fontOperation1;
			}
			set
			{
				if (fontOperation1 != value)
				{
					fontOperation1 = value;
					OnFontOperation1();
				}
			}
		}
		string fontOperation1 = "1";
		protected virtual void OnFontOperation1()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontOperation2
		{
			get
			{
				return fontOperation2;
			}
			set
			{
				if (fontOperation2 != value)
				{
					fontOperation2 = value;
					OnFontOperation2();
				}
			}
		}
		string fontOperation2 = "1";
		protected virtual void OnFontOperation2()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontOperation3
		{
			get
			{
				return fontOperation3;
			}
			set
			{
				if (fontOperation3 != value)
				{
					fontOperation3 = value;
					OnFontOperation3();
				}
			}
		}
		string fontOperation3 = "1";
		protected virtual void OnFontOperation3()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontDiscount1
		{
			get
			{
				return fontDiscount1;
			}
			set
			{
				if (fontDiscount1 != value)
				{
					fontDiscount1 = value;
					OnFontDiscount1();
				}
			}
		}
		string fontDiscount1 = "1";
		protected virtual void OnFontDiscount1()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontDiscount2
		{
			get
			{
				return fontDiscount2;
			}
			set
			{
				if (fontDiscount2 != value)
				{
					fontDiscount2 = value;
					OnFontDiscount2();
				}
			}
		}
		string fontDiscount2 = "1";
		protected virtual void OnFontDiscount2()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontExtraCharge1
		{
			get
			{
				return fontExtraCharge1;
			}
			set
			{
				if (fontExtraCharge1 != value)
				{
					fontExtraCharge1 = value;
					OnFontExtraCharge1();
				}
			}
		}
		string fontExtraCharge1 = "1";
		protected virtual void OnFontExtraCharge1()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontExtraCharge2
		{
			get
			{
				return fontExtraCharge2;
			}
			set
			{
				if (fontExtraCharge2 != value)
				{
					fontExtraCharge2 = value;
					OnFontExtraCharge2();
				}
			}
		}
		string fontExtraCharge2 = "1";
		protected virtual void OnFontExtraCharge2()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontReversalDiscount1
		{
			get
			{
				return fontReversalDiscount1;
			}
			set
			{
				if (fontReversalDiscount1 != value)
				{
					fontReversalDiscount1 = value;
					OnFontReversalDiscount1();
				}
			}
		}
		string fontReversalDiscount1 = "1";
		protected virtual void OnFontReversalDiscount1()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontReversalDiscount2
		{
			get
			{
				return fontReversalDiscount2;
			}
			set
			{
				if (fontReversalDiscount2 != value)
				{
					fontReversalDiscount2 = value;
					OnFontReversalDiscount2();
				}
			}
		}
		string fontReversalDiscount2 = "1";
		protected virtual void OnFontReversalDiscount2()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontReversalExtraCharge1
		{
			get
			{
				return fontReversalExtraCharge1;
			}
			set
			{
				if (fontReversalExtraCharge1 != value)
				{
					fontReversalExtraCharge1 = value;
					OnFontReversalExtraCharge1();
				}
			}
		}
		string fontReversalExtraCharge1 = "1";
		protected virtual void OnFontReversalExtraCharge1()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontReversalExtraCharge2
		{
			get
			{
				return fontReversalExtraCharge2;
			}
			set
			{
				if (fontReversalExtraCharge2 != value)
				{
					fontReversalExtraCharge2 = value;
					OnFontReversalExtraCharge2();
				}
			}
		}
		string fontReversalExtraCharge2 = "1";
		protected virtual void OnFontReversalExtraCharge2()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontCloseCheck
		{
			get
			{
				return fontCloseCheck;
			}
			set
			{
				if (fontCloseCheck != value)
				{
					fontCloseCheck = value;
					OnFontCloseCheck();
				}
			}
		}
		string fontCloseCheck = "1";
		protected virtual void OnFontCloseCheck()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontCloseCheckDiscount
		{
			get
			{
				return fontCloseCheckDiscount;
			}
			set
			{
				if (fontCloseCheckDiscount != value)
				{
					fontCloseCheckDiscount = value;
					OnFontCloseCheckDiscount();
				}
			}
		}
		string fontCloseCheckDiscount = "1";
		protected virtual void OnFontCloseCheckDiscount()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontCloseCheckTotal
		{
			get
			{
				return fontCloseCheckTotal;
			}
			set
			{
				if (fontCloseCheckTotal != value)
				{
					fontCloseCheckTotal = value;
					OnFontCloseCheckTotal();
				}
			}
		}
		string fontCloseCheckTotal = "1";
		protected virtual void OnFontCloseCheckTotal()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontCheckTotal
		{
			get
			{
				return fontCheckTotal;
			}
			set
			{
				if (fontCheckTotal != value)
				{
					fontCheckTotal = value;
					OnFontCheckTotal();
				}
			}
		}
		/// <summary>
		/// The only font setting whose default is "2" rather than "1".
		/// </summary>
		string fontCheckTotal = "2";
		protected virtual void OnFontCheckTotal()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontPaymentType
		{
			get
			{
				return fontPaymentType;
			}
			set
			{
				if (fontPaymentType != value)
				{
					fontPaymentType = value;
					OnFontPaymentType();
				}
			}
		}
		string fontPaymentType = "1";
		protected virtual void OnFontPaymentType()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontChange
		{
			get
			{
				return fontChange;
			}
			set
			{
				if (fontChange != value)
				{
					fontChange = value;
					OnFontChange();
				}
			}
		}
		string fontChange = "1";
		protected virtual void OnFontChange()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontTaxTotal
		{
			get
			{
				return fontTaxTotal;
			}
			set
			{
				if (fontTaxTotal != value)
				{
					fontTaxTotal = value;
					OnFontTaxTotal();
				}
			}
		}
		string fontTaxTotal = "1";
		protected virtual void OnFontTaxTotal()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string FontTaxes
		{
			get
			{
				return fontTaxes;
			}
			set
			{
				if (fontTaxes != value)
				{
					fontTaxes = value;
					OnFontTaxes();
				}
			}
		}
		string fontTaxes = "1";
		protected virtual void OnFontTaxes()
		{
		}

		/// <summary>
		/// Tax rates are strings that are neither parsed nor validated here. Only TaxValue1 has a
		/// default ("18"); TaxValue2 to TaxValue4 start null.
		/// </summary>
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TaxValue1
		{
			get
			{
				return taxValue1;
			}
			set
			{
				if (taxValue1 != value)
				{
					taxValue1 = value;
					OnTaxValue1();
				}
			}
		}
		string taxValue1 = "18";
		protected virtual void OnTaxValue1()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TaxName1
		{
			get
			{
				return taxName1;
			}
			set
			{
				if (taxName1 != value)
				{
					taxName1 = value;
					OnTaxName1();
				}
			}
		}
		/// <summary>
		/// The default name comes from TR.Translate, called once for each new instance because
		/// instance field initializers run during construction. Neither the setter nor the length
		/// check is involved.
		/// </summary>
		string taxName1 = TR.Translate("AZA4ZA-46", "VAT");
		/// <summary>
		/// Unlike the text hooks, this does not shorten the name. A 58-character name makes 58 &gt;
		/// 57 true and throws ArgumentException with a translated message, while a 57-character
		/// name passes.
		/// </summary>
		protected virtual void OnTaxName1()
		{
			if (taxName1.Length > nMaxChars)
				throw new System.ArgumentException(TR.Translate("AZA4ag-47", "The tax name string cannot be longer than 57 characters"));
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TaxValue2
		{
			get
			{
				return taxValue2;
			}
			set
			{
				if (taxValue2 != value)
				{
					taxValue2 = value;
					OnTaxValue2();
				}
			}
		}
		/// <summary>
		/// Null until set. TaxValue2 to TaxValue4 and TaxName2 to TaxName4 all start without a
		/// value, and assigning null to one of them while it is still null is a no-op.
		/// </summary>
		string taxValue2;
		protected virtual void OnTaxValue2()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TaxName2
		{
			get
			{
				return taxName2;
			}
			set
			{
				if (taxName2 != value)
				{
					taxName2 = value;
					OnTaxName2();
				}
			}
		}
		string taxName2;
		/// <summary>
		/// Same length rule as OnTaxName1. All four tax name hooks share the same message key and
		/// text.
		/// </summary>
		protected virtual void OnTaxName2()
		{
			if (taxName2.Length > nMaxChars)
				throw new System.ArgumentException(TR.Translate("AZA4ag-47", "The tax name string cannot be longer than 57 characters"));
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TaxValue3
		{
			get
			{
				return taxValue3;
			}
			set
			{
				if (taxValue3 != value)
				{
					taxValue3 = value;
					OnTaxValue3();
				}
			}
		}
		string taxValue3;
		protected virtual void OnTaxValue3()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TaxName3
		{
			get
			{
				return taxName3;
			}
			set
			{
				if (taxName3 != value)
				{
					taxName3 = value;
					OnTaxName3();
				}
			}
		}
		string taxName3;
		protected virtual void OnTaxName3()
		{
			if (taxName3.Length > nMaxChars)
				throw new System.ArgumentException(TR.Translate("AZA4ag-47", "The tax name string cannot be longer than 57 characters"));
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TaxValue4
		{
			get
			{
				return taxValue4;
			}
			set
			{
				if (taxValue4 != value)
				{
					taxValue4 = value;
					OnTaxValue4();
				}
			}
		}
		string taxValue4;
		protected virtual void OnTaxValue4()
		{
		}

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string TaxName4
		{
			get
			{
				return taxName4;
			}
			set
			{
				if (taxName4 != value)
				{
					taxName4 = value;
					OnTaxName4();
				}
			}
		}
		string taxName4;
		protected virtual void OnTaxName4()
		{
			if (taxName4.Length > nMaxChars)
				throw new System.ArgumentException(TR.Translate("AZA4ag-47", "The tax name string cannot be longer than 57 characters"));
		}

		/// <summary>
		/// Each TaxGroup slot holds a UseTaxGroupParam member, documented as the group to print on
		/// the check. Tax1 to Tax4 have the values 1 to 4, so the integer equals the group number,
		/// and No is 0.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public UseTaxGroupParam TaxGroup1
		{
			get
			{
				return taxGroup1;
			}
			set
			{
				if (taxGroup1 != value)
				{
					taxGroup1 = value;
					OnTaxGroup1();
				}
			}
		}
		/// <summary>
		/// Only the first slot defaults to a group, Tax1.
		/// </summary>
		UseTaxGroupParam taxGroup1 = Shtrih.UseTaxGroupParam.Tax1;
		protected virtual void OnTaxGroup1()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public UseTaxGroupParam TaxGroup2
		{
			get
			{
				return taxGroup2;
			}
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
		/// Slots 2 to 4 start at No (0), the member documented as not filled.
		/// </summary>
		UseTaxGroupParam taxGroup2 = Shtrih.UseTaxGroupParam.No;
		protected virtual void OnTaxGroup2()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public UseTaxGroupParam TaxGroup3
		{
			get
			{
				return taxGroup3;
			}
			set
			{
				if (taxGroup3 != value)
				{
					taxGroup3 = value;
					OnTaxGroup3();
				}
			}
		}
		UseTaxGroupParam taxGroup3 = Shtrih.UseTaxGroupParam.No;
		protected virtual void OnTaxGroup3()
		{
		}

		[TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
		public UseTaxGroupParam TaxGroup4
		{
			get
			{
				return taxGroup4;
			}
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
		/// Last of the four slots. Nothing in these setters stops two slots from naming the same
		/// group.
		/// </summary>
		UseTaxGroupParam taxGroup4 = Shtrih.UseTaxGroupParam.No;
		protected virtual void OnTaxGroup4()
		{
		}
	}
}
