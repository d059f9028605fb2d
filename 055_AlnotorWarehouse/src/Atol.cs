using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using System.Data.SqlClient;
using Alnotor.DataCollection;
using Alnotor.Barcoding;
using Alnotor.Parsing;
using Alnotor.Common;
using System.IO.Ports;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// Обработчик печати ККМ Атол
    /// </summary>
    [EntityType(EntityTypeCode.CashRegister), EntityBind("Alnotor.Warehouse.Atol")]
    [Summary("ККМ"), LocalizedName("Atol")]
    [Guid("ED41998B-8808-43EA-8D65-87A4AA594CA1")]
    [ProgId("Alnotor.Warehouse.Atol")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    class Atol : CashRegister
    {
        /// <summary>
        /// Stored and returned as entered. This class applies no length or format check to the
        /// password.
        /// </summary>
        string accessPassword;
        bool cutCheck;
        /// <summary>
        /// Must stay a defined member of FontHeightParam, because the default value 0 has no name.
        /// </summary>
        FontHeightParam fontHeight = FontHeightParam.Height20;
        /// <summary>
        /// Kept as text because it is edited through a string editor. OnSpacing normalises it to an
        /// integer between 1 and 15.
        /// </summary>
        string spacing = "3";
        bool printSectionName;
        bool printCashierName;
        bool printDocumentNumber;
        bool zeroingCheckCounter;
        bool printSaleCheckName;
        bool printSectionNumber;
        bool printOpeningShiftDocument;


        /// <summary>
        /// Up to three advertising lines. Each setter limits its line to 57 characters.
        /// </summary>
        string adText1;
        string adText2;
        string adText3;

        /// <summary>
        /// Up to seventeen cliché lines, each limited to 57 characters by its setter. The field
        /// names begin with a Cyrillic "с", so a search with the Latin letter will not find them.
        /// </summary>
        string сlicheText1;
        string сlicheText2;
        string сlicheText3;
        string сlicheText4;
        string сlicheText5;
        string сlicheText6;
        string сlicheText7;
        string сlicheText8;
        string сlicheText9;
        string сlicheText10;
        string сlicheText11;
        string сlicheText12;
        string сlicheText13;
        string сlicheText14;
        string сlicheText15;
        string сlicheText16;
        string сlicheText17;


        [LocalizedName("AccessPassword")]
        [Summary("Пароль доступа ККМ")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string AccessPassword
        {
            get { return accessPassword; }
            set
            {
                // Each setter calls its On… hook only when the value actually changes. Assigning
                // the current value again never triggers the hook or its validation.
                if (accessPassword != value)
                {
                    accessPassword = value;
                    OnAccessPassword();
                }
            }
        }

        /// <summary>
        /// Empty extension point. Derived classes can react to a new password here, and it is
        /// called only after the field already holds the new value.
        /// </summary>
        protected virtual void OnAccessPassword()
        {
        }



        /// <summary>
        /// Only stores the choice. The cut is performed elsewhere, once the document has been
        /// completed.
        /// </summary>
        [LocalizedName("CutCheck")]
        [Summary("Отрезать чек после звершения документа")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool CutCheck
        {
            get { return cutCheck; }
            set
            {
                if (cutCheck != value)
                {
                    cutCheck = value;
                    OnCutCheck();
                }
            }
        }

        protected virtual void OnCutCheck()
        {
        }


        [LocalizedName("PrintSectionName")]
        [Summary("Печатать название секции (отдела)")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PrintSectionName
        {
            get { return printSectionName; }
            set
            {
                if (printSectionName != value)
                {
                    printSectionName = value;
                    OnPrintSectionName();
                }
            }
        }

        protected virtual void OnPrintSectionName()
        {
        }


        [LocalizedName("PrintCashierName")]
        [Summary("Печатать имя кассира")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PrintCashierName
        {
            get { return printCashierName; }
            set
            {
                if (printCashierName != value)
                {
                    printCashierName = value;
                    OnPrintCashierName();
                }
            }
        }

        protected virtual void OnPrintCashierName()
        {
        }


        [LocalizedName("PrintDocumentNumber")]
        [Summary("Печатать сквозной номер документа")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PrintDocumentNumber
        {
            get { return printDocumentNumber; }
            set
            {
                if (printDocumentNumber != value)
                {
                    printDocumentNumber = value;
                    OnPrintDocumentNumber();
                }
            }
        }

        protected virtual void OnPrintDocumentNumber()
        {
        }


        /// <summary>
        /// The counter reset happens at shift close. This class only stores the flag.
        /// </summary>
        [LocalizedName("ZeroingCheckCounter")]
        [Summary("Обнулять счетчик чеков при закрытии смены")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool ZeroingCheckCounter
        {
            get { return zeroingCheckCounter; }
            set
            {
                if (zeroingCheckCounter != value)
                {
                    zeroingCheckCounter = value;
                    OnZeroingCheckCounter();
                }
            }
        }

        protected virtual void OnZeroingCheckCounter()
        {
        }


        [LocalizedName("PrintSaleCheckName")]
        [Summary("Печатать название чека продажи")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PrintSaleCheckName
        {
            get { return printSaleCheckName; }
            set
            {
                if (printSaleCheckName != value)
                {
                    printSaleCheckName = value;
                    OnPrintSaleCheckName();
                }
            }
        }

        protected virtual void OnPrintSaleCheckName()
        {
        }


        [LocalizedName("PrintSectionNumber")]
        [Summary("Печатать номер секции (отдела)")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PrintSectionNumber
        {
            get { return printSectionNumber; }
            set
            {
                if (printSectionNumber != value)
                {
                    printSectionNumber = value;
                    OnPrintSectionNumber();
                }
            }
        }

        protected virtual void OnPrintSectionNumber()
        {
        }

        /// <summary>
        /// Only stores the flag. The shift-opening document is printed elsewhere.
        /// </summary>
        [LocalizedName("PrintOpeningShiftDocument")]
        [Summary("Печатать документ открытия смены")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool PrintOpeningShiftDocument
        {
            get { return printOpeningShiftDocument; }
            set
            {
                if (printOpeningShiftDocument != value)
                {
                    printOpeningShiftDocument = value;
                    OnPrintOpeningShiftDocument();
                }
            }
        }

        protected virtual void OnPrintOpeningShiftDocument()
        {
        }

        

        [LocalizedName("FontHeight")]
        [Summary("Высота шрифта чековой ленты")]
        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public FontHeightParam FontHeight
        {
            // No range check here. The type converter restricts the choice to the four named
            // heights, but a cast from code can still store any integer.
            get { return fontHeight; }
            set
            {
                if (fontHeight != value)
                {
                    fontHeight = value;
                    OnFontHeight();
                }
            }
        }

        protected virtual void OnFontHeight()
        {
        }


        [LocalizedName("Spacing")]
        [Summary("Межстрочный интервал чековой ленты (1-15)")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Spacing
        {
            get { return spacing; }
            set
            {
                // String comparison is ordinal, so "03" and "3" count as different values and both
                // reach the normalisation below.
                if (spacing != value)
                {
                    spacing = value;
                    OnSpacing();
                }
            }
        }

        protected virtual void OnSpacing()
        {
            // Runs after the new text is stored and writes the field directly rather than through
            // the property, so the correction never re-enters the setter. Examples: "abc" or null
            // becomes "3", "20" becomes "15", "0" and "-5" become "1", "7" stays as it is.
            int a;
            // Any text that does not parse as an integer falls back to the default of 3, the same
            // value the field starts with. A parsable value keeps its original spelling, so " 7"
            // stays " 7".
            if (!int.TryParse(spacing, out a))
            {
                spacing = "3";
                return;
            }
            // Clamps the interval to the 1–15 range given in the summary. Only one of the two
            // branches can apply to a parsed number.
            if (a > 15)
            {
                spacing = "15";
            }
            if (a < 1)
            {
                spacing = "1";
            }
        }

        
        [LocalizedName("AdText1")]
        [Summary("Рекламный текст (строка №1), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string AdText1
        {
            get { return adText1; }
            set
            {
                if (adText1 != value)
                {
                    string previous = adText1;
                    adText1 = value;
                    try { OnAdText1(); }
                    catch (ArgumentException) { adText1 = previous; throw; }
                }
            }
        }

        protected virtual void OnAdText1()
        {
            // Runs only after the field has been assigned; the setter restores the previous value
            // when the exception leaves this check. A null value clears the text and passes.
            if (adText1 != null && adText1.Length > 57)
            {
                // The 57-character limit is per line and counts UTF-16 characters, not printed
                // width.
                throw new ArgumentException("Строка рекламного текста не может быть больше 57 символов");
            }
        }


        [LocalizedName("AdText2")]
        [Summary("Рекламный текст (строка №2), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string AdText2
        {
            get { return adText2; }
            set
            {
                if (adText2 != value)
                {
                    string previous = adText2;
                    adText2 = value;
                    try { OnAdText2(); }
                    catch (ArgumentException) { adText2 = previous; throw; }
                }
            }
        }

        protected virtual void OnAdText2()
        {
            // Same rule as AdText1: a changed value must be null or at most 57 characters,
            // and it is stored before the check.
            if (adText2 != null && adText2.Length > 57)
            {
                throw new ArgumentException("Строка рекламного текста не может быть больше 57 символов");
            }
        }


        [LocalizedName("AdText3")]
        [Summary("Рекламный текст (строка №3), не более 57 символов")]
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

        protected virtual void OnAdText3()
        {
            // Same rule as AdText1: a changed value must be null or at most 57 characters,
            // and it is stored before the check.
            if (adText3 != null && adText3.Length > 57)
            {
                throw new ArgumentException("Строка рекламного текста не может быть больше 57 символов");
            }
        }

        


        [LocalizedName("ClicheText1")]
        [Summary("Текст клише (строка №1), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText1
        {
            // The backing field name starts with a Cyrillic letter, unlike the property name.
            get { return сlicheText1; }
            set
            {
                if (сlicheText1 != value)
                {
                    string previous = сlicheText1;
                    сlicheText1 = value;
                    try { OnClicheText1(); }
                    catch (ArgumentException) { сlicheText1 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText1()
        {
            // All seventeen cliché lines follow one rule. A changed value must be null or at
            // most 57 characters. The field is assigned
            // before this check, and the setter restores the previous text when the exception is thrown.
            if (сlicheText1 != null && сlicheText1.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText2")]
        [Summary("Текст клише (строка №2), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText2
        {
            get { return сlicheText2; }
            set
            {
                if (сlicheText2 != value)
                {
                    string previous = сlicheText2;
                    сlicheText2 = value;
                    try { OnClicheText2(); }
                    catch (ArgumentException) { сlicheText2 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText2()
        {
            if (сlicheText2 != null && сlicheText2.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText3")]
        [Summary("Текст клише (строка №3), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText3
        {
            get { return сlicheText3; }
            set
            {
                if (сlicheText3 != value)
                {
                    string previous = сlicheText3;
                    сlicheText3 = value;
                    try { OnClicheText3(); }
                    catch (ArgumentException) { сlicheText3 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText3()
        {
            if (сlicheText3 != null && сlicheText3.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText4")]
        [Summary("Текст клише (строка №4), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText4
        {
            get { return сlicheText4; }
            set
            {
                if (сlicheText4 != value)
                {
                    string previous = сlicheText4;
                    сlicheText4 = value;
                    try { OnClicheText4(); }
                    catch (ArgumentException) { сlicheText4 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText4()
        {
            if (сlicheText4 != null && сlicheText4.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText5")]
        [Summary("Текст клише (строка №5), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText5
        {
            get { return сlicheText5; }
            set
            {
                if (сlicheText5 != value)
                {
                    string previous = сlicheText5;
                    сlicheText5 = value;
                    try { OnClicheText5(); }
                    catch (ArgumentException) { сlicheText5 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText5()
        {
            if (сlicheText5 != null && сlicheText5.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText6")]
        [Summary("Текст клише (строка №6), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText6
        {
            get { return сlicheText6; }
            set
            {
                if (сlicheText6 != value)
                {
                    string previous = сlicheText6;
                    сlicheText6 = value;
                    try { OnClicheText6(); }
                    catch (ArgumentException) { сlicheText6 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText6()
        {
            if (сlicheText6 != null && сlicheText6.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText7")]
        [Summary("Текст клише (строка №7), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText7
        {
            get { return сlicheText7; }
            set
            {
                if (сlicheText7 != value)
                {
                    string previous = сlicheText7;
                    сlicheText7 = value;
                    try { OnClicheText7(); }
                    catch (ArgumentException) { сlicheText7 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText7()
        {
            if (сlicheText7 != null && сlicheText7.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText8")]
        [Summary("Текст клише (строка №8), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText8
        {
            get { return сlicheText8; }
            set
            {
                if (сlicheText8 != value)
                {
                    string previous = сlicheText8;
                    сlicheText8 = value;
                    try { OnClicheText8(); }
                    catch (ArgumentException) { сlicheText8 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText8()
        {
            if (сlicheText8 != null && сlicheText8.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText9")]
        [Summary("Текст клише (строка №9), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText9
        {
            get { return сlicheText9; }
            set
            {
                if (сlicheText9 != value)
                {
                    string previous = сlicheText9;
                    сlicheText9 = value;
                    try { OnClicheText9(); }
                    catch (ArgumentException) { сlicheText9 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText9()
        {
            if (сlicheText9 != null && сlicheText9.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }

        
        [LocalizedName("ClicheText10")]
        [Summary("Текст клише (строка №10), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText10
        {
            get { return сlicheText10; }
            set
            {
                if (сlicheText10 != value)
                {
                    string previous = сlicheText10;
                    сlicheText10 = value;
                    try { OnClicheText10(); }
                    catch (ArgumentException) { сlicheText10 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText10()
        {
            if (сlicheText10 != null && сlicheText10.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText11")]
        [Summary("Текст клише (строка №11), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText11
        {
            get { return сlicheText11; }
            set
            {
                if (сlicheText11 != value)
                {
                    string previous = сlicheText11;
                    сlicheText11 = value;
                    try { OnClicheText11(); }
                    catch (ArgumentException) { сlicheText11 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText11()
        {
            if (сlicheText11 != null && сlicheText11.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText12")]
        [Summary("Текст клише (строка №12), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText12
        {
            get { return сlicheText12; }
            set
            {
                if (сlicheText12 != value)
                {
                    string previous = сlicheText12;
                    сlicheText12 = value;
                    try { OnClicheText12(); }
                    catch (ArgumentException) { сlicheText12 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText12()
        {
            if (сlicheText12 != null && сlicheText12.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText13")]
        [Summary("Текст клише (строка №13), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText13
        {
            get { return сlicheText13; }
            set
            {
                if (сlicheText13 != value)
                {
                    string previous = сlicheText13;
                    сlicheText13 = value;
                    try { OnClicheText13(); }
                    catch (ArgumentException) { сlicheText13 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText13()
        {
            if (сlicheText13 != null && сlicheText13.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText14")]
        [Summary("Текст клише (строка №14), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText14
        {
            get { return сlicheText14; }
            set
            {
                if (сlicheText14 != value)
                {
                    string previous = сlicheText14;
                    сlicheText14 = value;
                    try { OnClicheText14(); }
                    catch (ArgumentException) { сlicheText14 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText14()
        {
            if (сlicheText14 != null && сlicheText14.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }

        
        [LocalizedName("ClicheText15")]
        [Summary("Текст клише (строка №15), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText15
        {
            get { return сlicheText15; }
            set
            {
                if (сlicheText15 != value)
                {
                    string previous = сlicheText15;
                    сlicheText15 = value;
                    try { OnClicheText15(); }
                    catch (ArgumentException) { сlicheText15 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText15()
        {
            if (сlicheText15 != null && сlicheText15.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText16")]
        [Summary("Текст клише (строка №16), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText16
        {
            get { return сlicheText16; }
            set
            {
                if (сlicheText16 != value)
                {
                    string previous = сlicheText16;
                    сlicheText16 = value;
                    try { OnClicheText16(); }
                    catch (ArgumentException) { сlicheText16 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText16()
        {
            if (сlicheText16 != null && сlicheText16.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText17")]
        [Summary("Текст клише (строка №17), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText17
        {
            get { return сlicheText17; }
            set
            {
                if (сlicheText17 != value)
                {
                    string previous = сlicheText17;
                    сlicheText17 = value;
                    try { OnClicheText17(); }
                    catch (ArgumentException) { сlicheText17 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText17()
        {
            if (сlicheText17 != null && сlicheText17.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }

        /// <summary>
        /// Values start at 1, so 0 is not a named member. The field is therefore initialised to
        /// Height20 (2) instead of relying on the enum default.
        /// </summary>
        public enum FontHeightParam
        {
            Height24 = 1,
            Height20 = 2,
            Height16 = 3,
            Height10 = 4,
        }

    }


}
