/*
 * Holds the settings of a cash register printer: an access password, print and cut flags, tape
 * font height and line spacing, three advertising lines and seventeen cliché lines. Each setting
 * is a public property over a private field. Its setter does nothing when the new value equals the
 * stored one; otherwise it stores the value and then calls a protected virtual On… hook. Most
 * hooks are empty and are there for derived classes to override. OnSpacing rewrites the stored
 * spacing into the range 1 to 15. The text hooks reject lines over 57 characters, after which the
 * setter puts the earlier text back and rethrows. No member here talks to a device; the values are
 * only held and checked.
 */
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
        /// Kept exactly as assigned, including null or empty text; nothing in this class checks its
        /// format or length, and the getter returns the stored reference.
        /// </summary>
        string accessPassword;
        /// <summary>
        /// False by default; like the other flags it is changed only through its property, so its
        /// hook runs whenever the value actually changes.
        /// </summary>
        bool cutCheck;
        /// <summary>
        /// Starts at Height20 rather than the enum's default of zero, which is not a named member
        /// of FontHeightParam.
        /// </summary>
        FontHeightParam fontHeight = FontHeightParam.Height20;
        /// <summary>
        /// Line spacing in text form; its initial "3" is the same value OnSpacing falls back to
        /// when the text does not parse as an integer.
        /// </summary>
        string spacing = "3";
        /// <summary>
        /// The print and counter flags from here to printOpeningShiftDocument all start false and
        /// have no rules beyond the change check in their setters.
        /// </summary>
        bool printSectionName;
        bool printCashierName;
        bool printDocumentNumber;
        bool zeroingCheckCounter;
        bool printSaleCheckName;
        bool printSectionNumber;
        bool printOpeningShiftDocument;


        /// <summary>
        /// Advertising lines start null, which the length checks accept, so an untouched line
        /// passes validation.
        /// </summary>
        string adText1;
        string adText2;
        string adText3;

        /// <summary>
        /// Up to seventeen cliché lines, each limited to 57 characters by its setter.
        /// </summary>
        string clicheText1;
        string clicheText2;
        string clicheText3;
        string clicheText4;
        string clicheText5;
        string clicheText6;
        string clicheText7;
        string clicheText8;
        string clicheText9;
        string clicheText10;
        string clicheText11;
        string clicheText12;
        string clicheText13;
        string clicheText14;
        string clicheText15;
        string clicheText16;
        string clicheText17;


        /// <summary>
        /// The Editor attribute gives its UITypeEditor as a type-name string, so the editor type is
        /// looked up by the hosting property grid at run time rather than bound at compile time.
        /// </summary>
        [LocalizedName("AccessPassword")]
        [Summary("Пароль доступа ККМ")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string AccessPassword
        {
            get { return accessPassword; }
            set
            {
                // String != compares contents, so assigning equal text held in a different string
                // object does not call the hook; null to null also counts as no change.
                if (accessPassword != value)
                {
                    accessPassword = value;
                    OnAccessPassword();
                }
            }
        }

        /// <summary>
        /// Empty hook called after the field is updated, so an override reads the new password
        /// through the property; this setter has no rollback, so an exception thrown here leaves
        /// the new value stored.
        /// </summary>
        protected virtual void OnAccessPassword()
        {
        }



        /// <summary>
        /// The bool properties name their TypeConverter by a type-name string, resolved at run time
        /// for showing and parsing the value in a property grid.
        /// </summary>
        [LocalizedName("CutCheck")]
        [Summary("Отрезать чек после звершения документа")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool CutCheck
        {
            get { return cutCheck; }
            set
            {
                // The hook fires only on a real change: setting true while already true leaves the
                // field alone, and OnCutCheck is not called.
                if (cutCheck != value)
                {
                    cutCheck = value;
                    OnCutCheck();
                }
            }
        }

        /// <summary>
        /// Empty here; an override runs after cutCheck already holds the new value, and an
        /// exception from it is not caught by the setter.
        /// </summary>
        protected virtual void OnCutCheck()
        {
        }


        /// <summary>
        /// Same shape as CutCheck: the field changes first, then OnPrintSectionName runs, and only
        /// when the value differs.
        /// </summary>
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


        /// <summary>
        /// Stored flag only; the setter skips redundant hook calls in the same way as the other
        /// boolean options.
        /// </summary>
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


        /// <summary>
        /// Flag with the usual change check; setting it to its current value stores nothing and
        /// fires no hook.
        /// </summary>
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
        /// Setting this flag only stores it and calls OnZeroingCheckCounter; nothing in this class
        /// acts on the stored value.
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

        /// <summary>
        /// Empty; derived classes can react here, after zeroingCheckCounter is already updated.
        /// </summary>
        protected virtual void OnZeroingCheckCounter()
        {
        }


        /// <summary>
        /// Flag following the same store-then-notify order; no validation applies to a bool.
        /// </summary>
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


        /// <summary>
        /// PrintSectionNumber is independent of PrintSectionName; both can be set together, and
        /// each fires only its own hook.
        /// </summary>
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
        /// Last of the boolean options; like the others it defaults to false, and its hook runs
        /// only on a change.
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

        

        /// <summary>
        /// Typed as the nested FontHeightParam enum, so code outside the class refers to the type
        /// as Atol.FontHeightParam.
        /// </summary>
        [LocalizedName("FontHeight")]
        [Summary("Высота шрифта чековой ленты")]
        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public FontHeightParam FontHeight
        {
            get { return fontHeight; }
            set
            {
                // Enum values compare by their underlying integer. The setter does no range check,
                // so a cast such as (FontHeightParam)7 is stored and passed to OnFontHeight like a
                // named value.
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


        /// <summary>
        /// The spacing is kept as text. Setting it runs OnSpacing, which replaces unparsable or
        /// out-of-range input, so reading it back may give a different string than the one set.
        /// </summary>
        [LocalizedName("Spacing")]
        [Summary("Межстрочный интервал чековой ленты (1-15)")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Spacing
        {
            get { return spacing; }
            set
            {
                // The comparison is on raw text, so "3" and "03" count as different values and
                // both reach OnSpacing, even though they parse to the same number.
                if (spacing != value)
                {
                    // Stored before validation; OnSpacing then overwrites the field directly,
                    // which does not re-enter this setter or call OnSpacing a second time.
                    spacing = value;
                    OnSpacing();
                }
            }
        }

        /// <summary>
        /// Unlike the other hooks, this one has a body: it forces spacing to an integer string
        /// between 1 and 15 instead of throwing. Text already in range is left exactly as given, so
        /// " 7" or "07" stays stored unchanged.
        /// </summary>
        protected virtual void OnSpacing()
        {
            int a;
            // TryParse fails on null, empty text, letters, decimals such as "2.5", and numbers
            // beyond the int range such as "99999999999". Each of these resets spacing to "3" and
            // returns before the range checks.
            if (!int.TryParse(spacing, out a))
            {
                spacing = "3";
                return;
            }
            // Example: "20" parses to 20, which is above 15, so the stored text becomes "15".
            if (a > 15)
            {
                spacing = "15";
            }
            // Example: "0" or "-4" parse below 1 and become "1". The two checks cannot both hold
            // for one number, so at most one of them rewrites the field.
            if (a < 1)
            {
                spacing = "1";
            }
        }

        
        /// <summary>
        /// AdText1 to AdText3 share one setter shape: remember the old text, store the new one, run
        /// the hook, and on ArgumentException restore the old text and rethrow.
        /// </summary>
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
                    // Saved before the assignment because the hook inspects the field rather than
                    // the incoming value, so the rollback needs the earlier text kept here.
                    string previous = adText1;
                    adText1 = value;
                    // Only ArgumentException is caught for the rollback; an override of OnAdText1
                    // that throws another exception type leaves the new text stored. The bare
                    // rethrow keeps the original stack trace.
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
                // Example: a 58-character line throws, and the setter restores the earlier text; a
                // 57-character line or an empty string passes and stays stored.
                throw new ArgumentException("Строка рекламного текста не может быть больше 57 символов");
            }
        }


        /// <summary>
        /// Second advertising line, with the same 57-character limit and rollback as AdText1.
        /// </summary>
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
                    // An exception other than ArgumentException from an overridden OnAdText2
                    // passes through without restoring the previous text.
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


        /// <summary>
        /// Third and last advertising line; the same store, check and restore sequence applies.
        /// </summary>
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
                // Reached only for text of 58 characters or more; null and shorter strings return
                // normally.
                throw new ArgumentException("Строка рекламного текста не может быть больше 57 символов");
            }
        }

        


        [LocalizedName("ClicheText1")]
        [Summary("Текст клише (строка №1), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText1
        {
            get { return clicheText1; }
            set
            {
                if (clicheText1 != value)
                {
                    string previous = clicheText1;
                    clicheText1 = value;
                    // If OnClicheText1 throws ArgumentException, clicheText1 goes back to its
                    // earlier value before the exception reaches the caller, so with this hook the
                    // stored line does not stay over the limit.
                    try { OnClicheText1(); }
                    catch (ArgumentException) { clicheText1 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText1()
        {
            // All seventeen cliché lines follow one rule. A changed value must be null or at
            // most 57 characters. The field is assigned
            // before this check, and the setter restores the previous text when the exception is thrown.
            if (clicheText1 != null && clicheText1.Length > 57)
            {
                // Example: setting 60 characters throws with this message and leaves the previous
                // cliché text in place. Length counts UTF-16 chars, so each Cyrillic letter counts
                // as one.
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        /// <summary>
        /// Same rule as ClicheText1, applied to the second line.
        /// </summary>
        [LocalizedName("ClicheText2")]
        [Summary("Текст клише (строка №2), не более 57 символов")]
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
                    try { OnClicheText2(); }
                    catch (ArgumentException) { clicheText2 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText2()
        {
            // Null passes; only text of more than 57 characters fails.
            if (clicheText2 != null && clicheText2.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText3")]
        [Summary("Текст клише (строка №3), не более 57 символов")]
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

        protected virtual void OnClicheText3()
        {
            if (clicheText3 != null && clicheText3.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText4")]
        [Summary("Текст клише (строка №4), не более 57 символов")]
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

        protected virtual void OnClicheText4()
        {
            if (clicheText4 != null && clicheText4.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText5")]
        [Summary("Текст клише (строка №5), не более 57 символов")]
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
                    try { OnClicheText5(); }
                    catch (ArgumentException) { clicheText5 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText5()
        {
            if (clicheText5 != null && clicheText5.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        /// <summary>
        /// Sixth cliché line; setting an identical string is ignored by the change check and runs
        /// no validation.
        /// </summary>
        [LocalizedName("ClicheText6")]
        [Summary("Текст клише (строка №6), не более 57 символов")]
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

        protected virtual void OnClicheText6()
        {
            if (clicheText6 != null && clicheText6.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText7")]
        [Summary("Текст клише (строка №7), не более 57 символов")]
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

        protected virtual void OnClicheText7()
        {
            if (clicheText7 != null && clicheText7.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        /// <summary>
        /// Eighth cliché line, validated by OnClicheText8 after the assignment.
        /// </summary>
        [LocalizedName("ClicheText8")]
        [Summary("Текст клише (строка №8), не более 57 символов")]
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

        protected virtual void OnClicheText8()
        {
            if (clicheText8 != null && clicheText8.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText9")]
        [Summary("Текст клише (строка №9), не более 57 символов")]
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

        protected virtual void OnClicheText9()
        {
            if (clicheText9 != null && clicheText9.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }

        
        /// <summary>
        /// Tenth cliché line; the same 57-character limit applies as to every cliché and
        /// advertising line in this class.
        /// </summary>
        [LocalizedName("ClicheText10")]
        [Summary("Текст клише (строка №10), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText10
        {
            get { return clicheText10; }
            set
            {
                if (clicheText10 != value)
                {
                    string previous = clicheText10;
                    clicheText10 = value;
                    try { OnClicheText10(); }
                    catch (ArgumentException) { clicheText10 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText10()
        {
            if (clicheText10 != null && clicheText10.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText11")]
        [Summary("Текст клише (строка №11), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText11
        {
            get { return clicheText11; }
            set
            {
                if (clicheText11 != value)
                {
                    string previous = clicheText11;
                    clicheText11 = value;
                    try { OnClicheText11(); }
                    catch (ArgumentException) { clicheText11 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText11()
        {
            if (clicheText11 != null && clicheText11.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        /// <summary>
        /// Twelfth cliché line. A derived class can override OnClicheText12 to change the check,
        /// and the setter still restores the old text on ArgumentException.
        /// </summary>
        [LocalizedName("ClicheText12")]
        [Summary("Текст клише (строка №12), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText12
        {
            get { return clicheText12; }
            set
            {
                if (clicheText12 != value)
                {
                    string previous = clicheText12;
                    clicheText12 = value;
                    try { OnClicheText12(); }
                    catch (ArgumentException) { clicheText12 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText12()
        {
            if (clicheText12 != null && clicheText12.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        [LocalizedName("ClicheText13")]
        [Summary("Текст клише (строка №13), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText13
        {
            get { return clicheText13; }
            set
            {
                if (clicheText13 != value)
                {
                    string previous = clicheText13;
                    clicheText13 = value;
                    try { OnClicheText13(); }
                    catch (ArgumentException) { clicheText13 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText13()
        {
            if (clicheText13 != null && clicheText13.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        /// <summary>
        /// Fourteenth cliché line, with the same store, check and restore sequence.
        /// </summary>
        [LocalizedName("ClicheText14")]
        [Summary("Текст клише (строка №14), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText14
        {
            get { return clicheText14; }
            set
            {
                if (clicheText14 != value)
                {
                    string previous = clicheText14;
                    clicheText14 = value;
                    try { OnClicheText14(); }
                    catch (ArgumentException) { clicheText14 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText14()
        {
            if (clicheText14 != null && clicheText14.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }

        
        [LocalizedName("ClicheText15")]
        [Summary("Текст клише (строка №15), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText15
        {
            get { return clicheText15; }
            set
            {
                if (clicheText15 != value)
                {
                    string previous = clicheText15;
                    clicheText15 = value;
                    try { OnClicheText15(); }
                    catch (ArgumentException) { clicheText15 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText15()
        {
            if (clicheText15 != null && clicheText15.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        /// <summary>
        /// Sixteenth cliché line; clearing it with null passes OnClicheText16.
        /// </summary>
        [LocalizedName("ClicheText16")]
        [Summary("Текст клише (строка №16), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText16
        {
            get { return clicheText16; }
            set
            {
                if (clicheText16 != value)
                {
                    string previous = clicheText16;
                    clicheText16 = value;
                    try { OnClicheText16(); }
                    catch (ArgumentException) { clicheText16 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText16()
        {
            if (clicheText16 != null && clicheText16.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }


        /// <summary>
        /// Seventeenth and last cliché line; there is no ClicheText18, so seventeen is the full
        /// count of cliché properties in this class.
        /// </summary>
        [LocalizedName("ClicheText17")]
        [Summary("Текст клише (строка №17), не более 57 символов")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ClicheText17
        {
            get { return clicheText17; }
            set
            {
                if (clicheText17 != value)
                {
                    string previous = clicheText17;
                    clicheText17 = value;
                    try { OnClicheText17(); }
                    catch (ArgumentException) { clicheText17 = previous; throw; }
                }
            }
        }

        protected virtual void OnClicheText17()
        {
            // Example: a 57-character line is accepted here, and a 58-character one is rejected,
            // with the setter restoring clicheText17.
            if (clicheText17 != null && clicheText17.Length > 57)
            {
                throw new ArgumentException("Строка текста клише не может быть больше 57 символов");
            }
        }

        /// <summary>
        /// Values are explicit, 1 to 4, with larger heights given smaller numbers. Code that relies
        /// on the numeric value depends on these assignments: reordering the members does not
        /// change the numbers, but renumbering them would.
        /// </summary>
        public enum FontHeightParam
        {
            /// <summary>
            /// Height24 is 1, not 0, so default(FontHeightParam) and an unassigned enum field hold
            /// the unnamed value 0.
            /// </summary>
            Height24 = 1,
            Height20 = 2,
            Height16 = 3,
            Height10 = 4,
        }

    }


}
