using System;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Класс для работы с кассовым аппаратом ШТРИХ-М
    /// </summary>
    [EntityType(EntityTypeCode.CashRegister)]
    [EntityBind("Alnotor.Warehouse.Shtrih")]
    [Summary("ККМ Штрих-М")]
    [LocalizedName("Shtrih")]
    [Guid("D33FD046-D933-4A5C-941B-4D0E5EF6E83C")]
    public class Shtrih : CashRegister
    {
        #region Members

        private bool autoZeroingCash;
        private bool printAdText;
        private bool chargingTaxes;
        /// <summary>
        /// An unset value is 0, which is PrintTaxesParam.No.
        /// </summary>
        private PrintTaxesParam printTaxes;
        private bool printCheckHeader;
        private bool printSingleQuantity;
        private bool printFullCheckWhenClosing;
        private bool disableErrorSound;
        private bool longDailyReport;
        private string adText1;
        private string adText2;
        private string adText3;
        private string clicheText1;
        private string clicheText2;
        private string clicheText3;
        private string clicheText4;
        private string clicheText5;
        private string clicheText6;
        private string clicheText7;
        private string clicheText8;
        private string clicheText9;
        private string clicheText10;
        private string clicheText11;
        /// <summary>
        /// Font choices are stored as text. The 1-7 range in the summaries is not enforced by any
        /// shown hook.
        /// </summary>
        private string fontCheck;
        private string fontAd;
        private string fontCheckHeader;
        private string fontOperation1;
        private string fontOperation2;
        private string fontOperation3;
        private string fontDiscount1;
        private string fontDiscount2;
        private string fontExtraCharge1;
        private string fontExtraCharge2;
        private string fontReversalDiscount1;
        private string fontReversalDiscount2;
        private string fontReversalExtraCharge1;
        private string fontReversalExtraCharge2;
        private string fontCloseCheck;
        private string fontCloseCheckDiscount;
        private string fontCloseCheckTotal;
        private string fontCheckTotal;
        private string fontPaymentType;
        private string fontChange;
        private string fontTaxTotal;
        private string fontTaxes;
        /// <summary>
        /// This is the only field with a non-null default. It is kept as text, and nothing here
        /// parses it or checks it against the 0-255 range given in the property summary.
        /// </summary>
        private string autoShutdownTime = "60";
        /// <summary>
        /// Tax values are stored as plain text. No format or range check runs in this class.
        /// </summary>
        private string taxValue1;
        private string taxName1;
        private string taxValue2;
        private string taxName2;
        private string taxValue3;
        private string taxName3;
        private string taxValue4;
        private string taxName4;
        /// <summary>
        /// An unset tax group holds the enum default 0, which is UseTaxGroupParam.No.
        /// </summary>
        private UseTaxGroupParam taxGroup1;
        private UseTaxGroupParam taxGroup2;
        private UseTaxGroupParam taxGroup3;
        private UseTaxGroupParam taxGroup4;

        #endregion // Members

        #region Constructors

        /// <summary>
        /// Создание экземпляра устройства
        /// </summary>
        public Shtrih() {}

        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Автоматическое обнуление денежной наличности при закрытии смены.
        /// </summary>
        [LocalizedName("AutoZeroingCash")]
        [Summary("Автоматическое обнуление денежной наличности при закрытии смены.")]
        public bool AutoZeroingCash
        {
            get { return this.autoZeroingCash; }
            set
            {
                // The hook runs only when the value actually changes. Assigning the current value
                // again does nothing.
                if (this.autoZeroingCash != value)
                {
                    this.autoZeroingCash = value;
                    this.OnAutoZeroingCashChanged();
                }
            }
        }

        /// <summary>
        /// Печать рекламного текста.
        /// </summary>
        [LocalizedName("PrintAdText")]
        [Summary("Печать рекламного текста.")]
        public bool PrintAdText
        {
            get { return this.printAdText; }
            set
            {
                if (this.printAdText != value)
                {
                    this.printAdText = value;
                    this.OnPrintAdText();
                }
            }
        }

        /// <summary>
        /// Начисление налогов на итог чека. (Да - на итог чека; Нет - на каждую операцию в чеке)
        /// </summary>
        [LocalizedName("ChargingTaxes")]
        [Summary("Начисление налогов на итог чека. (Да - на итог чека; Нет - на каждую операцию в чеке)")]
        public bool ChargingTaxes
        {
            get { return this.chargingTaxes; }
            set
            {
                if (this.chargingTaxes != value)
                {
                    this.chargingTaxes = value;
                    this.OnChargingTaxes();
                }
            }
        }

        /// <summary>
        /// Печать налогов.
        /// </summary>
        [LocalizedName("PrintTaxes")]
        [Summary("Печать налогов.")]
        public PrintTaxesParam PrintTaxes
        {
            get { return this.printTaxes; }
            set
            {
                // Enum values are compared numerically. A value cast from an integer outside 0-2
                // is stored without any check.
                if (this.printTaxes != value)
                {
                    this.printTaxes = value;
                    this.OnPrintTaxes();
                }
            }
        }

        /// <summary>
        /// Печать заголовка чека в конце чека. (Да - в конце чека; Нет - в начале чека)
        /// </summary>
        [LocalizedName("PrintCheckHeader")]
        [Summary("Печать заголовка чека в конце чека. (Да - в конце чека; Нет - в начале чека)")]
        public bool PrintCheckHeader
        {
            get { return this.printCheckHeader; }
            set
            {
                if (this.printCheckHeader != value)
                {
                    this.printCheckHeader = value;
                    this.OnPrintCheckHeader();
                }
            }
        }

        /// <summary>
        /// Печать единичного количества.
        /// </summary>
        [LocalizedName("PrintSingleQuantity")]
        [Summary("Печать единичного количества.")]
        public bool PrintSingleQuantity
        {
            get { return this.printSingleQuantity; }
            set
            {
                if (this.printSingleQuantity != value)
                {
                    this.printSingleQuantity = value;
                    this.OnPrintSingleQuantity();
                }
            }
        }

        /// <summary>
        /// Печатать весь чек после его закрытия. (Да - Печатать весь чек после его закрытия; Нет - Печатать каждую продажу)
        /// </summary>
        [LocalizedName("PrintFullCheckWhenClosing")]
        [Summary("Печатать весь чек после его закрытия. (Да - Печатать весь чек после его закрытия; Нет - Печатать каждую продажу)")]
        public bool PrintFullCheckWhenClosing
        {
            get { return this.printFullCheckWhenClosing; }
            set
            {
                if (this.printFullCheckWhenClosing != value)
                {
                    this.printFullCheckWhenClosing = value;
                    this.OnPrintFullCheckWhenClosing();
                }
            }
        }

        /// <summary>
        /// Отключить звук при ошибках
        /// </summary>
        [LocalizedName("DisableErrorSound")]
        [Summary("Отключить звук при ошибках")]
        public bool DisableErrorSound
        {
            get { return this.disableErrorSound; }
            set
            {
                if (this.disableErrorSound != value)
                {
                    this.disableErrorSound = value;
                    this.OnDisableErrorSound();
                }
            }
        }

        /// <summary>
        /// Длинный тип суточного отчета; (Да - длинный, Нет - сокращенный)
        /// </summary>
        [LocalizedName("LongDailyReport")]
        [Summary("Длинный тип суточного отчета; (Да - длинный, Нет - сокращенный)")]
        public bool LongDailyReport
        {
            get { return this.longDailyReport; }
            set
            {
                if (this.longDailyReport != value)
                {
                    this.longDailyReport = value;
                    this.OnLongDailyReport();
                }
            }
        }

        /// <summary>
        /// Время автоматического отключения после бездействия (0-255 минут); 0 - не выключать
        /// </summary>
        [LocalizedName("AutoShutdownTime")]
        [Summary("Время автоматического отключения после бездействия (0-255 минут); 0 - не выключать")]
        public string AutoShutdownTime
        {
            get { return this.autoShutdownTime; }
            set
            {
                // String != compares contents, so assigning an equal string such as "60" again
                // does not call the hook.
                if (this.autoShutdownTime != value)
                {
                    this.autoShutdownTime = value;
                    this.OnAutoShutdownTime();
                }
            }
        }

        /// <summary>
        /// Рекламный текст (строка №1), не более 57 символов
        /// </summary>
        [LocalizedName("AdText1")]
        [Summary("Рекламный текст (строка №1), не более 57 символов")]
        public string AdText1
        {
            get { return this.adText1; }
            set
            {
                // The field is written before the hook so that OnAdText1 can validate the stored
                // value. Swapping these two lines would make the check read the old value. An
                // equal string skips both the assignment and the check, and null compared with
                // null also skips the check.
                if (this.adText1 != value)
                {
                    string previous = this.adText1;
                    this.adText1 = value;
                    try { this.OnAdText1(); }
                    catch (ArgumentException) { this.adText1 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Рекламный текст (строка №2), не более 57 символов
        /// </summary>
        [LocalizedName("AdText2")]
        [Summary("Рекламный текст (строка №2), не более 57 символов")]
        public string AdText2
        {
            get { return this.adText2; }
            set
            {
                if (this.adText2 != value)
                {
                    string previous = this.adText2;
                    this.adText2 = value;
                    try { this.OnAdText2(); }
                    catch (ArgumentException) { this.adText2 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Рекламный текст (строка №3), не более 57 символов
        /// </summary>
        [LocalizedName("AdText3")]
        [Summary("Рекламный текст (строка №3), не более 57 символов")]
        public string AdText3
        {
            get { return this.adText3; }
            set
            {
                if (this.adText3 != value)
                {
                    string previous = this.adText3;
                    this.adText3 = value;
                    try { this.OnAdText3(); }
                    catch (ArgumentException) { this.adText3 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №1), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText1")]
        [Summary("Текст клише (строка №1), не более 57 символов")]
        public string ClicheText1
        {
            get { return this.clicheText1; }
            set
            {
                // The order matters as in AdText1: assign first, then validate in the hook.
                if (this.clicheText1 != value)
                {
                    string previous = this.clicheText1;
                    this.clicheText1 = value;
                    try { this.OnClicheText1(); }
                    catch (ArgumentException) { this.clicheText1 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №2), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText2")]
        [Summary("Текст клише (строка №2), не более 57 символов")]
        public string ClicheText2
        {
            get { return this.clicheText2; }
            set
            {
                if (this.clicheText2 != value)
                {
                    string previous = this.clicheText2;
                    this.clicheText2 = value;
                    try { this.OnClicheText2(); }
                    catch (ArgumentException) { this.clicheText2 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №3), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText3")]
        [Summary("Текст клише (строка №3), не более 57 символов")]
        public string ClicheText3
        {
            get { return this.clicheText3; }
            set
            {
                if (this.clicheText3 != value)
                {
                    string previous = this.clicheText3;
                    this.clicheText3 = value;
                    try { this.OnClicheText3(); }
                    catch (ArgumentException) { this.clicheText3 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №4), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText4")]
        [Summary("Текст клише (строка №4), не более 57 символов")]
        public string ClicheText4
        {
            get { return this.clicheText4; }
            set
            {
                if (this.clicheText4 != value)
                {
                    string previous = this.clicheText4;
                    this.clicheText4 = value;
                    try { this.OnClicheText4(); }
                    catch (ArgumentException) { this.clicheText4 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №5), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText5")]
        [Summary("Текст клише (строка №5), не более 57 символов")]
        public string ClicheText5
        {
            get { return this.clicheText5; }
            set
            {
                if (this.clicheText5 != value)
                {
                    string previous = this.clicheText5;
                    this.clicheText5 = value;
                    try { this.OnClicheText5(); }
                    catch (ArgumentException) { this.clicheText5 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №6), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText6")]
        [Summary("Текст клише (строка №6), не более 57 символов")]
        public string ClicheText6
        {
            get { return this.clicheText6; }
            set
            {
                if (this.clicheText6 != value)
                {
                    string previous = this.clicheText6;
                    this.clicheText6 = value;
                    try { this.OnClicheText6(); }
                    catch (ArgumentException) { this.clicheText6 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №7), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText7")]
        [Summary("Текст клише (строка №7), не более 57 символов")]
        public string ClicheText7
        {
            get { return this.clicheText7; }
            set
            {
                if (this.clicheText7 != value)
                {
                    string previous = this.clicheText7;
                    this.clicheText7 = value;
                    try { this.OnClicheText7(); }
                    catch (ArgumentException) { this.clicheText7 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №8), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText8")]
        [Summary("Текст клише (строка №8), не более 57 символов")]
        public string ClicheText8
        {
            get { return this.clicheText8; }
            set
            {
                if (this.clicheText8 != value)
                {
                    string previous = this.clicheText8;
                    this.clicheText8 = value;
                    try { this.OnClicheText8(); }
                    catch (ArgumentException) { this.clicheText8 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №9), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText9")]
        [Summary("Текст клише (строка №9), не более 57 символов")]
        public string ClicheText9
        {
            get { return this.clicheText9; }
            set
            {
                if (this.clicheText9 != value)
                {
                    string previous = this.clicheText9;
                    this.clicheText9 = value;
                    try { this.OnClicheText9(); }
                    catch (ArgumentException) { this.clicheText9 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №10), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText10")]
        [Summary("Текст клише (строка №10), не более 57 символов")]
        public string ClicheText10
        {
            get { return this.clicheText10; }
            set
            {
                if (this.clicheText10 != value)
                {
                    string previous = this.clicheText10;
                    this.clicheText10 = value;
                    try { this.OnClicheText10(); }
                    catch (ArgumentException) { this.clicheText10 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст клише (строка №11), не более 57 символов
        /// </summary>
        [LocalizedName("ClicheText11")]
        [Summary("Текст клише (строка №11), не более 57 символов")]
        public string ClicheText11
        {
            get { return this.clicheText11; }
            set
            {
                if (this.clicheText11 != value)
                {
                    string previous = this.clicheText11;
                    this.clicheText11 = value;
                    try { this.OnClicheText11(); }
                    catch (ArgumentException) { this.clicheText11 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Текст в чеке (от 1 до 7)
        /// </summary>
        [LocalizedName("FontCheck")]
        [Summary("Текст в чеке (от 1 до 7)")]
        public string FontCheck
        {
            get { return this.fontCheck; }
            set
            {
                // The hook fires only on a real text change. "1" and " 1" count as different
                // values.
                if (this.fontCheck != value)
                {
                    this.fontCheck = value;
                    this.OnFontCheck();
                }
            }
        }

        /// <summary>
        /// Рекламный текст (от 1 до 7)
        /// </summary>
        [LocalizedName("FontAd")]
        [Summary("Рекламный текст (от 1 до 7)")]
        public string FontAd
        {
            get { return this.fontAd; }
            set
            {
                if (this.fontAd != value)
                {
                    this.fontAd = value;
                    this.OnFontAd();
                }
            }
        }

        /// <summary>
        /// Заголовок чека (от 1 до 7)
        /// </summary>
        [LocalizedName("FontCheckHeader")]
        [Summary("Заголовок чека (от 1 до 7)")]
        public string FontCheckHeader
        {
            get { return this.fontCheckHeader; }
            set
            {
                if (this.fontCheckHeader != value)
                {
                    this.fontCheckHeader = value;
                    this.OnFontCheckHeader();
                }
            }
        }

        /// <summary>
        /// 1 строка в операции (от 1 до 7)
        /// </summary>
        [LocalizedName("FontOperation1")]
        [Summary("1 строка в операции (от 1 до 7)")]
        public string FontOperation1
        {
            get { return this.fontOperation1; }
            set
            {
                if (this.fontOperation1 != value)
                {
                    this.fontOperation1 = value;
                    this.OnFontOperation1();
                }
            }
        }

        /// <summary>
        /// 2 строка в операции (от 1 до 7)
        /// </summary>
        [LocalizedName("FontOperation2")]
        [Summary("2 строка в операции (от 1 до 7)")]
        public string FontOperation2
        {
            get { return this.fontOperation2; }
            set
            {
                if (this.fontOperation2 != value)
                {
                    this.fontOperation2 = value;
                    this.OnFontOperation2();
                }
            }
        }

        /// <summary>
        /// 3 строка в операции (от 1 до 7)
        /// </summary>
        [LocalizedName("FontOperation3")]
        [Summary("3 строка в операции (от 1 до 7)")]
        public string FontOperation3
        {
            get { return this.fontOperation3; }
            set
            {
                if (this.fontOperation3 != value)
                {
                    this.fontOperation3 = value;
                    this.OnFontOperation3();
                }
            }
        }

        /// <summary>
        /// 1 строка в скидке (от 1 до 7)
        /// </summary>
        [LocalizedName("FontDiscount1")]
        [Summary("1 строка в скидке (от 1 до 7)")]
        public string FontDiscount1
        {
            get { return this.fontDiscount1; }
            set
            {
                if (this.fontDiscount1 != value)
                {
                    this.fontDiscount1 = value;
                    this.OnFontDiscount1();
                }
            }
        }

        /// <summary>
        /// 2 строка в скидке (от 1 до 7)
        /// </summary>
        [LocalizedName("FontDiscount2")]
        [Summary("2 строка в скидке (от 1 до 7)")]
        public string FontDiscount2
        {
            get { return this.fontDiscount2; }
            set
            {
                if (this.fontDiscount2 != value)
                {
                    this.fontDiscount2 = value;
                    this.OnFontDiscount2();
                }
            }
        }

        /// <summary>
        /// 1 строка в надбавке (от 1 до 7)
        /// </summary>
        [LocalizedName("FontExtraCharge1")]
        [Summary("1 строка в надбавке (от 1 до 7)")]
        public string FontExtraCharge1
        {
            get { return this.fontExtraCharge1; }
            set
            {
                if (this.fontExtraCharge1 != value)
                {
                    this.fontExtraCharge1 = value;
                    this.OnFontExtraCharge1();
                }
            }
        }

        /// <summary>
        /// 2 строка в надбавке (от 1 до 7)
        /// </summary>
        [LocalizedName("FontExtraCharge2")]
        [Summary("2 строка в надбавке (от 1 до 7)")]
        public string FontExtraCharge2
        {
            get { return this.fontExtraCharge2; }
            set
            {
                if (this.fontExtraCharge2 != value)
                {
                    this.fontExtraCharge2 = value;
                    this.OnFontExtraCharge2();
                }
            }
        }

        /// <summary>
        /// 1 строка в сторно скидки (от 1 до 7)
        /// </summary>
        [LocalizedName("FontReversalDiscount1")]
        [Summary("1 строка в сторно скидки (от 1 до 7)")]
        public string FontReversalDiscount1
        {
            get { return this.fontReversalDiscount1; }
            set
            {
                if (this.fontReversalDiscount1 != value)
                {
                    this.fontReversalDiscount1 = value;
                    this.OnFontReversalDiscount1();
                }
            }
        }

        /// <summary>
        /// 2 строка в сторно скидки (от 1 до 7)
        /// </summary>
        [LocalizedName("FontReversalDiscount2")]
        [Summary("2 строка в сторно скидки (от 1 до 7)")]
        public string FontReversalDiscount2
        {
            get { return this.fontReversalDiscount2; }
            set
            {
                if (this.fontReversalDiscount2 != value)
                {
                    this.fontReversalDiscount2 = value;
                    this.OnFontReversalDiscount2();
                }
            }
        }

        /// <summary>
        /// 1 строка в сторно надбавки (от 1 до 7)
        /// </summary>
        [LocalizedName("FontReversalExtraCharge1")]
        [Summary("1 строка в сторно надбавки (от 1 до 7)")]
        public string FontReversalExtraCharge1
        {
            get { return this.fontReversalExtraCharge1; }
            set
            {
                if (this.fontReversalExtraCharge1 != value)
                {
                    this.fontReversalExtraCharge1 = value;
                    this.OnFontReversalExtraCharge1();
                }
            }
        }

        /// <summary>
        /// 2 строка в сторно надбавки (от 1 до 7)
        /// </summary>
        [LocalizedName("FontReversalExtraCharge2")]
        [Summary("2 строка в сторно надбавки (от 1 до 7)")]
        public string FontReversalExtraCharge2
        {
            get { return this.fontReversalExtraCharge2; }
            set
            {
                if (this.fontReversalExtraCharge2 != value)
                {
                    this.fontReversalExtraCharge2 = value;
                    this.OnFontReversalExtraCharge2();
                }
            }
        }

        /// <summary>
        /// Строка в закрытии чека (от 1 до 7)
        /// </summary>
        [LocalizedName("FontCloseCheck")]
        [Summary("Строка в закрытии чека (от 1 до 7)")]
        public string FontCloseCheck
        {
            get { return this.fontCloseCheck; }
            set
            {
                if (this.fontCloseCheck != value)
                {
                    this.fontCloseCheck = value;
                    this.OnFontCloseCheck();
                }
            }
        }

        /// <summary>
        /// Скидка в закрытии чека (от 1 до 7)
        /// </summary>
        [LocalizedName("FontCloseCheckDiscount")]
        [Summary("Скидка в закрытии чека (от 1 до 7)")]
        public string FontCloseCheckDiscount
        {
            get { return this.fontCloseCheckDiscount; }
            set
            {
                if (this.fontCloseCheckDiscount != value)
                {
                    this.fontCloseCheckDiscount = value;
                    this.OnFontCloseCheckDiscount();
                }
            }
        }

        /// <summary>
        /// Всего в закрытии чека (от 1 до 7)
        /// </summary>
        [LocalizedName("FontCloseCheckTotal")]
        [Summary("Всего в закрытии чека (от 1 до 7)")]
        public string FontCloseCheckTotal
        {
            get { return this.fontCloseCheckTotal; }
            set
            {
                if (this.fontCloseCheckTotal != value)
                {
                    this.fontCloseCheckTotal = value;
                    this.OnFontCloseCheckTotal();
                }
            }
        }

        /// <summary>
        /// Итог чека (от 1 до 7)
        /// </summary>
        [LocalizedName("FontCheckTotal")]
        [Summary("Итог чека (от 1 до 7)")]
        public string FontCheckTotal
        {
            get { return this.fontCheckTotal; }
            set
            {
                if (this.fontCheckTotal != value)
                {
                    this.fontCheckTotal = value;
                    this.OnFontCheckTotal();
                }
            }
        }

        /// <summary>
        /// Текст в типе оплаты (от 1 до 7)
        /// </summary>
        [LocalizedName("FontPaymentType")]
        [Summary("Текст в типе оплаты (от 1 до 7)")]
        public string FontPaymentType
        {
            get { return this.fontPaymentType; }
            set
            {
                if (this.fontPaymentType != value)
                {
                    this.fontPaymentType = value;
                    this.OnFontPaymentType();
                }
            }
        }

        /// <summary>
        /// Текст в сдаче (от 1 до 7)
        /// </summary>
        [LocalizedName("FontChange")]
        [Summary("Текст в сдаче (от 1 до 7)")]
        public string FontChange
        {
            get { return this.fontChange; }
            set
            {
                if (this.fontChange != value)
                {
                    this.fontChange = value;
                    this.OnFontChange();
                }
            }
        }

        /// <summary>
        /// Оборот по налогам (от 1 до 7)
        /// </summary>
        [LocalizedName("FontTaxTotal")]
        [Summary("Оборот по налогам (от 1 до 7)")]
        public string FontTaxTotal
        {
            get { return this.fontTaxTotal; }
            set
            {
                if (this.fontTaxTotal != value)
                {
                    this.fontTaxTotal = value;
                    this.OnFontTaxTotal();
                }
            }
        }

        /// <summary>
        /// Налоги (от 1 до 7)
        /// </summary>
        [LocalizedName("FontTaxes")]
        [Summary("Налоги (от 1 до 7)")]
        public string FontTaxes
        {
            get { return this.fontTaxes; }
            set
            {
                if (this.fontTaxes != value)
                {
                    this.fontTaxes = value;
                    this.OnFontTaxes();
                }
            }
        }

        /// <summary>
        /// Величина налога №1
        /// </summary>
        [LocalizedName("TaxValue1")]
        [Summary("Величина налога №1")]
        public string TaxValue1
        {
            get { return this.taxValue1; }
            set 
            {
                if (this.taxValue1 != value)
                {
                    this.taxValue1 = value;
                    this.OnTaxValue1();
                }
            }
        }

        /// <summary>
        /// Название налога №1, не более 57 символов
        /// </summary>
        [LocalizedName("TaxName1")]
        [Summary("Название налога №1, не более 57 символов")]
        public string TaxName1
        {
            get { return this.taxName1; }
            set
            {
                // The order matters as in AdText1: assign first, then validate in the hook.
                if (this.taxName1 != value)
                {
                    string previous = this.taxName1;
                    this.taxName1 = value;
                    try { this.OnTaxName1(); }
                    catch (ArgumentException) { this.taxName1 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Величина налога №2
        /// </summary>
        [LocalizedName("TaxValue2")]
        [Summary("Величина налога №2")]
        public string TaxValue2
        {
            get { return this.taxValue2; }
            set
            {
                if (this.taxValue2 != value)
                {
                    this.taxValue2 = value;
                    this.OnTaxValue2();
                }
            }
        }

        /// <summary>
        /// Название налога №2, не более 57 символов
        /// </summary>
        [LocalizedName("TaxName2")]
        [Summary("Название налога №2, не более 57 символов")]
        public string TaxName2
        {
            get { return this.taxName2; }
            set
            {
                if (this.taxName2 != value)
                {
                    string previous = this.taxName2;
                    this.taxName2 = value;
                    try { this.OnTaxName2(); }
                    catch (ArgumentException) { this.taxName2 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Величина налога №3
        /// </summary>
        [LocalizedName("TaxValue3")]
        [Summary("Величина налога №3")]
        public string TaxValue3
        {
            get { return this.taxValue3; }
            set
            {
                if (this.taxValue3 != value)
                {
                    this.taxValue3 = value;
                    this.OnTaxValue3();
                }
            }
        }

        /// <summary>
        /// Название налога №3, не более 57 символов
        /// </summary>
        [LocalizedName("TaxName3")]
        [Summary("Название налога №3, не более 57 символов")]
        public string TaxName3
        {
            get { return this.taxName3; }
            set
            {
                if (this.taxName3 != value)
                {
                    string previous = this.taxName3;
                    this.taxName3 = value;
                    try { this.OnTaxName3(); }
                    catch (ArgumentException) { this.taxName3 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Величина налога №4
        /// </summary>
        [LocalizedName("TaxValue4")]
        [Summary("Величина налога №4")]
        public string TaxValue4
        {
            get { return this.taxValue4; }
            set
            {
                if (this.taxValue4 != value)
                {
                    this.taxValue4 = value;
                    this.OnTaxValue4();
                }
            }
        }

        /// <summary>
        /// Название налога №4, не более 57 символов
        /// </summary>
        [LocalizedName("TaxName4")]
        [Summary("Название налога №4, не более 57 символов")]
        public string TaxName4
        {
            get { return this.taxName4; }
            set
            {
                if (this.taxName4 != value)
                {
                    string previous = this.taxName4;
                    this.taxName4 = value;
                    try { this.OnTaxName4(); }
                    catch (ArgumentException) { this.taxName4 = previous; throw; }
                }
            }
        }

        /// <summary>
        /// Использовать налог при операции
        /// </summary>
        [LocalizedName("TaxGroup1")]
        [Summary("Использовать налог при операции")]
        public UseTaxGroupParam TaxGroup1 
        {
            get { return this.taxGroup1; }
            set
            {
                // Enum values are compared numerically. A value cast from an integer outside 0-4
                // is stored without any check.
                if (this.taxGroup1 != value)
                {
                    this.taxGroup1 = value;
                    this.OnTaxGroup1();
                }
            }
        }

        /// <summary>
        /// Использовать налог при операции
        /// </summary>
        [LocalizedName("TaxGroup2")]
        [Summary("Использовать налог при операции")]
        public UseTaxGroupParam TaxGroup2
        {
            get { return this.taxGroup2; }
            set
            {
                if (this.taxGroup2 != value)
                {
                    this.taxGroup2 = value;
                    this.OnTaxGroup2();
                }
            }
        }

        /// <summary>
        /// Использовать налог при операции
        /// </summary>
        [LocalizedName("TaxGroup3")]
        [Summary("Использовать налог при операции")]
        public UseTaxGroupParam TaxGroup3
        {
            get { return this.taxGroup3; }
            set
            {
                if (this.taxGroup3 != value)
                {
                    this.taxGroup3 = value;
                    this.OnTaxGroup3();
                }
            }
        }

        /// <summary>
        /// Использовать налог при операции
        /// </summary>
        [LocalizedName("TaxGroup4")]
        [Summary("Использовать налог при операции")]
        public UseTaxGroupParam TaxGroup4
        {
            get { return this.taxGroup4; }
            set
            {
                if (this.taxGroup4 != value)
                {
                    this.taxGroup4 = value;
                    this.OnTaxGroup4();
                }
            }
        }

        #endregion // Properties

        #region Events

        /// <summary>
        /// Событие об изменении свойства <see cref="AutoZeroingCash" />
        /// </summary>
        protected virtual void OnAutoZeroingCashChanged()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="PrintAdText" />
        /// </summary>
        protected virtual void OnPrintAdText()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ChargingTaxes" />
        /// </summary>
        protected virtual void OnChargingTaxes()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="PrintTaxes" />
        /// </summary>
        protected virtual void OnPrintTaxes()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="PrintCheckHeader" />
        /// </summary>
        protected virtual void OnPrintCheckHeader()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="PrintSingleQuantity" />
        /// </summary>
        protected virtual void OnPrintSingleQuantity()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="PrintFullCheckWhenClosing" />
        /// </summary>
        protected virtual void OnPrintFullCheckWhenClosing()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="DisableErrorSound" />
        /// </summary>
        protected virtual void OnDisableErrorSound()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="LongDailyReport" />
        /// </summary>
        protected virtual void OnLongDailyReport()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="AutoShutdownTime" />
        /// </summary>
        protected virtual void OnAutoShutdownTime()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="AdText1" />
        /// </summary>
        protected virtual void OnAdText1()
        {
            // The setter has already stored the new value when this runs, so the check reads the
            // field, not a parameter. If it throws, the ArgumentException reaches the caller and
            // the setter restores the previous adText1. A null value reaches this line and throws
            // NullReferenceException on Length. A length of exactly 57 passes and 58 throws. An
            // override that does not call the base method drops this limit.
            if (this.adText1.Length > 57)
                throw new ArgumentException(LR.Get("The ad text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="AdText2" />
        /// </summary>
        protected virtual void OnAdText2()
        {
            // Same rule as for AdText1. The field is assigned before this check, and a string over
            // 57 characters is reverted by the setter after the exception. Null throws NullReferenceException
            // here.
            if (this.adText2.Length > 57)
                throw new ArgumentException(LR.Get("The ad text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="AdText3" />
        /// </summary>
        protected virtual void OnAdText3()
        {
            // Same rule as for AdText1. The check reads the already-assigned field. Null fails on
            // Length, and 58 or more characters throws ArgumentException with the previous value
            // restored by the setter.
            if (this.adText3.Length > 57)
                throw new ArgumentException(LR.Get("The ad text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText1" />
        /// </summary>
        protected virtual void OnClicheText1()
        {
            // The check reads the field after the setter has written it; the setter restores the
            // previous string when the exception leaves it. Null fails on Length.
            if (this.clicheText1.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText2" />
        /// </summary>
        protected virtual void OnClicheText2()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText2.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText3" />
        /// </summary>
        protected virtual void OnClicheText3()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText3.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText4" />
        /// </summary>
        protected virtual void OnClicheText4()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText4.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText5" />
        /// </summary>
        protected virtual void OnClicheText5()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText5.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText6" />
        /// </summary>
        protected virtual void OnClicheText6()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText6.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText7" />
        /// </summary>
        protected virtual void OnClicheText7()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText7.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText8" />
        /// </summary>
        protected virtual void OnClicheText8()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText8.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText9" />
        /// </summary>
        protected virtual void OnClicheText9()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText9.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText10" />
        /// </summary>
        protected virtual void OnClicheText10()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText10.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="ClicheText11" />
        /// </summary>
        protected virtual void OnClicheText11()
        {
            // Same 57-character rule as ClicheText1, checked after assignment. Null throws
            // NullReferenceException.
            if (this.clicheText11.Length > 57)
                throw new ArgumentException(LR.Get("The cliche text string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontCheck" />
        /// </summary>
        protected virtual void OnFontCheck()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontAd" />
        /// </summary>
        protected virtual void OnFontAd()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontCheckHeader" />
        /// </summary>
        protected virtual void OnFontCheckHeader()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontOperation1" />
        /// </summary>
        protected virtual void OnFontOperation1()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontOperation2" />
        /// </summary>
        protected virtual void OnFontOperation2()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontOperation3" />
        /// </summary>
        protected virtual void OnFontOperation3()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontDiscount1" />
        /// </summary>
        protected virtual void OnFontDiscount1()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontDiscount2" />
        /// </summary>
        protected virtual void OnFontDiscount2()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontExtraCharge1" />
        /// </summary>
        protected virtual void OnFontExtraCharge1()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontExtraCharge2" />
        /// </summary>
        protected virtual void OnFontExtraCharge2()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontReversalDiscount1" />
        /// </summary>
        protected virtual void OnFontReversalDiscount1()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontReversalDiscount2" />
        /// </summary>
        protected virtual void OnFontReversalDiscount2()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontReversalExtraCharge1" />
        /// </summary>
        protected virtual void OnFontReversalExtraCharge1()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontReversalExtraCharge2" />
        /// </summary>
        protected virtual void OnFontReversalExtraCharge2()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontCloseCheck" />
        /// </summary>
        protected virtual void OnFontCloseCheck()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontCloseCheckDiscount" />
        /// </summary>
        protected virtual void OnFontCloseCheckDiscount()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontCloseCheckTotal" />
        /// </summary>
        protected virtual void OnFontCloseCheckTotal()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontCheckTotal" />
        /// </summary>
        protected virtual void OnFontCheckTotal()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontPaymentType" />
        /// </summary>
        protected virtual void OnFontPaymentType()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontChange" />
        /// </summary>
        protected virtual void OnFontChange()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontTaxTotal" />
        /// </summary>
        protected virtual void OnFontTaxTotal()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="FontTaxes" />
        /// </summary>
        protected virtual void OnFontTaxes()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxValue1" />
        /// </summary>
        protected virtual void OnTaxValue1()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxName1" />
        /// </summary>
        protected virtual void OnTaxName1()
        {
            // Tax names share the 57-character limit of the ad and cliche lines. The check runs on
            // the already-stored field, and the setter restores the previous taxName1 after the
            // exception. Null throws NullReferenceException.
            if (this.taxName1.Length > 57)
                throw new ArgumentException(LR.Get("The tax name string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxValue2" />
        /// </summary>
        protected virtual void OnTaxValue2()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxName2" />
        /// </summary>
        protected virtual void OnTaxName2()
        {
            // Same rule as TaxName1, checked after assignment. Null throws NullReferenceException.
            if (this.taxName2.Length > 57)
                throw new ArgumentException(LR.Get("The tax name string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxValue3" />
        /// </summary>
        protected virtual void OnTaxValue3()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxName3" />
        /// </summary>
        protected virtual void OnTaxName3()
        {
            // Same rule as TaxName1, checked after assignment. Null throws NullReferenceException.
            if (this.taxName3.Length > 57)
                throw new ArgumentException(LR.Get("The tax name string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxValue4" />
        /// </summary>
        protected virtual void OnTaxValue4()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxName4" />
        /// </summary>
        protected virtual void OnTaxName4()
        {
            // Same rule as TaxName1, checked after assignment. Null throws NullReferenceException.
            if (this.taxName4.Length > 57)
                throw new ArgumentException(LR.Get("The tax name string must not exceed 57 characters"));
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxGroup1" />
        /// </summary>
        protected virtual void OnTaxGroup1()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxGroup2" />
        /// </summary>
        protected virtual void OnTaxGroup2()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxGroup3" />
        /// </summary>
        protected virtual void OnTaxGroup3()
        {
        }

        /// <summary>
        /// Событие об изменении свойства <see cref="TaxGroup4" />
        /// </summary>
        protected virtual void OnTaxGroup4()
        {
        }

        #endregion // Events

        #region Data

        /// <summary>
        /// Режим печати налогов
        /// </summary>
        public enum PrintTaxesParam
        {
            /// <summary>
            /// No
            /// </summary>
            No = 0,
            /// <summary>
            /// PrintNames
            /// </summary>
            PrintNames = 1,
            /// <summary>
            /// PrintFull
            /// </summary>
            PrintFull = 2
        }

        /// <summary>
        /// Использовать ли налог при операции
        /// </summary>
        public enum UseTaxGroupParam
        {
            /// <summary>
            /// No
            /// </summary>
            No = 0,
            /// <summary>
            /// First
            /// </summary>
            Tax1 = 1,
            /// <summary>
            /// Second
            /// </summary>
            Tax2 = 2,
            /// <summary>
            /// Third
            /// </summary>
            Tax3 = 3,
            /// <summary>
            /// Fourth
            /// </summary>
            Tax4 = 4
        }

        #endregion // Data
    }
}
