/*
 * Turns GS1-128 barcode text into a map from application identifier (AI) to value and exposes
 * typed views of common fields: GTIN, SSCC, serial number, dates, weights and quantities. Split
 * reads text that already brackets its AIs, such as (01). FormatAnyway walks raw scanner text,
 * picking AI lengths from prefix tables and field lengths from AiDataCenter, and ends variable
 * fields at control characters. Parse and FormatAndParse hand the map and the ordered key list to
 * an instance from CreateEan128, which first prepares the shared culture used for every date and
 * number parse. The IsValid* properties leave their last failure text in matching Error*
 * properties.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using Alnotor.Warehouse;
using Alnotor.Reflect;

namespace Alnotor.Barcoding
{
    /// <summary>
    /// Exposed to COM with an AutoDual interface. The constructor is protected, so callers get
    /// instances through Parse or FormatAndParse, which fill entries, eanKeys and barcode before
    /// returning the object.
    /// </summary>
    [Intellisense(true)]
    [ComVisible(true), Guid("50F584A3-5E20-464D-8F0E-3C0CA0A36415"), ProgId("Alnotor.Barcoding.Ean128")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Ean128 : BusinessObject
    {
        /// <summary>
        /// Type that CreateEan128 instantiates for every parsed barcode. It is static, so one
        /// SetEan128FactoryType call affects every later parse in the process.
        /// </summary>
        private static Type _ean128Type = typeof(Ean128);
        /// <summary>
        /// Invariant culture with a shifted two-digit-year window. CreateEan128 builds it once, and
        /// it is used for decimal and double parsing as well as dates, so '.' is the decimal
        /// separator those parses expect.
        /// </summary>
        private static CultureInfo cultureForDateParse;

        /// <summary>
        /// Messages for the IsValid* properties. Each one is passed through LR.Get before it is
        /// stored in an Error* property.
        /// </summary>
        public const string MSG_ERROR_nullOrEmpty = "String is null or empty"; 
        public const string MSG_ERROR_A00_must_18 = "AI(00), SSCC18 must be 18 digits";
        public const string MSG_ERROR_A00_mustOnlyDigits = "AI(00), SSCC18 must contain only digits";
        public const string MSG_ERROR_A01_more_14 = "AI(01)(02), GTIN length is more 14";
        public const string MSG_ERROR_A01_less_8 = "AI(01)(02), GTIN length is less 8";
        public const string MSG_ERROR_A01_mustOnlyDigits = "AI(01)(02), GTIN must contain only digits";
        public const string MSG_ERROR_A21_ContainsForbiddenSym = "AI(21), SerialNumber contains forbidden symbols";
        public const string MSG_ERROR_A21_more20 = "AI(21), SerialNumber length is more 20";
        public const string MSG_ERROR_A11 = "AI(11), Production date";
        public const string MSG_ERROR_A13 = "AI(13), Packing date";
        public const string MSG_ERROR_A17 = "AI(7003) or AI(17), Expiration date";
        /// <summary>
        /// Suffixes returned by IsValidDate_yyMMdd. The date validators append one to
        /// MSG_ERROR_A11, A13 or A17, so MSG_ERROR_A17 plus MSG_ERROR_not6 gives exactly the text
        /// of MSG_ERROR_A17_not6.
        /// </summary>
        public const string MSG_ERROR_not6 = " must be 6 or 10 digits";
        public const string MSG_ERROR_notDate = " format does not match pattern yyMMdd or yyMMddHHmm";
        public const string MSG_ERROR_A11_not6 = "AI(11), Production date must be 6 or 10 digits";
        public const string MSG_ERROR_A13_not6 = "AI(13), Packing date must be 6 or 10 digits";
        public const string MSG_ERROR_A17_not6 = "AI(7003) or AI(17), Expiration date must be 6 or 10 digits";
        public const string MSG_ERROR_A11_notDate = "AI(11), Production date format does not match pattern yyMMdd or yyMMddHHmm";
        public const string MSG_ERROR_A13_notDate = "AI(13), Packing date format does not match pattern yyMMdd or yyMMddHHmm";
        public const string MSG_ERROR_A17_notDate = "AI(7003) or AI(17), Expiration date format does not match pattern yyMMdd or yyMMddHHmm";


        /// <summary>
        /// Maps the AI number to its parsed entry. Keys are integers, so AI 00 is stored under 0
        /// and AI 01 under 1. A repeated AI keeps only its last entry.
        /// </summary>
        private Dictionary<int, Entry> entries;
        /// <summary>
        /// AIs in the order they were read; the printable builders use this order. A repeated AI
        /// appears here once per occurrence, while entries holds it only once.
        /// </summary>
        private List<int> eanKeys;

        /// <summary>
        /// Last failure texts of the matching IsValid* getters. Each stays null until its getter is
        /// first read, and that getter resets it from String.Empty on every read.
        /// </summary>
        private string _errorGtin;
        private string _errorSSCC18;
        private string _errorSerialNumber;
        private string _errorExpiredDateString;
        private string _errorProductionDateString;
        private string _errorPackagingDateString;

        public override string ToString()
        {
            return base.ToString();
        }



        /// <summary>
        /// One AI field as read: the AI number and its text form, Value after GetAIValue adjusted
        /// it, SourceValue exactly as it appeared in the barcode, and the number of decimal places
        /// GetAIValue inserted.
        /// </summary>
        [ComVisible(false), Serializable, StructLayout(LayoutKind.Sequential)]
        public struct Entry
        {
            /// <summary>
            /// Set only by the six-argument constructor. Every entry built in this file goes
            /// through the five-argument one, so the flag is false for all of them.
            /// </summary>
            private bool @virtual;
            private int ai;
            private string sourceAi;
            private string value;
            private string sourcevalue;
            /// <summary>
            /// Decimal places taken from the last digit of a four-digit measure AI, for example 2
            /// for AI 3102. It is 0 when no decimal point was inserted.
            /// </summary>
            public byte precision;

            /// <summary>
            /// Chains to the full constructor with the virtual flag false.
            /// </summary>
            public Entry(int ai, string sourceAi, string value, string sourcevalue, byte precision) : this(ai, sourceAi, value, sourcevalue, precision, false)
            {
            }

            public Entry(int ai, string sourceAi, string value, string sourcevalue, byte precision, bool virtualVal)
            {
                this.ai = ai;
                this.sourceAi = sourceAi;
                this.value = value;
                this.sourcevalue = sourcevalue;
                this.precision = precision;
                this.@virtual = virtualVal;
            }

            internal bool Virtual
            {
                get
                {
                    return this.@virtual;
                }
            }

            public int AI
            {
                get
                {
                    return this.ai;
                }
            }

            public string SourceAi
            {
                get
                {
                    return this.sourceAi;
                }
            }

            public string Value
            {
                get
                {
                    return this.value;
                }
            }

            public string SourceValue
            {
                get
                {
                    return this.sourcevalue;
                }
            }

            public byte Precision
            {
                get
                {
                    return this.precision;
                }
            }

            /// <summary>
            /// Rebuilds the AI-plus-content text without brackets. AI numbers 0, 1 and 2 lost their
            /// leading zero when stored as int, so they are padded back to two digits: AI 1 with
            /// SourceValue 12345678901231 gives 0112345678901231.
            /// </summary>
            public override string ToString()
            {
                string s = AI.ToString();
                if (s == "0") s = "00";
                else if (s == "1") s = "01";
                else if (s == "2") s = "02";
                return string.Format("{0}{1}", s, SourceValue);
            }
        }

        /// <summary>
        /// Prepares the shared culture on first use and then instantiates the configured type. A
        /// subclass set through SetEan128FactoryType is built by Activator.CreateInstance, so it
        /// needs a parameterless constructor that this call can reach.
        /// </summary>
        private static Ean128 CreateEan128()
        {
            if (cultureForDateParse == null)
            {
                CultureInfo info = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                // Setting TwoDigitYearMax to the current year plus 65 maps two-digit years into a
                // 100-year window. It runs from 34 years back to 65 years ahead, so a yy that
                // would be up to 65 years in the future is read forward and the rest fall into the
                // past.
                info.DateTimeFormat.Calendar.TwoDigitYearMax = int.Parse(DateTime.Now.Year.ToString()) + 65;
                // ReadOnly freezes the clone, because the same instance is shared statically by
                // all parses.
                cultureForDateParse = CultureInfo.ReadOnly(info); 
            }

            if (_ean128Type == typeof (Ean128)) return new Ean128();
            else return Activator.CreateInstance(_ean128Type) as Ean128;
        }

        /// <summary>
        /// Rejects null and also Ean128 itself, because IsSubclassOf is false for the same type.
        /// Only a strict descendant is accepted.
        /// </summary>
        public static void SetEan128FactoryType(Type ean128Type)
        {
            if (ean128Type == null) throw new ArgumentNullException("ean128Type");
            if (!ean128Type.IsSubclassOf(typeof (Ean128))) throw new ArgumentException(MultiLang.TR.Translate("AZA5Kg-52", "The ean128Type must be a descendant of Ean128"));
            _ean128Type = ean128Type;
        }
        protected Ean128()
        {
        }

        /// <summary>
        /// Automatic formatting starts enabled. While it is switched off, Format returns an empty
        /// string and FormatAndParse returns null.
        /// </summary>
        static Ean128()
        {
            AutoFormatEnabled = true;
        }

        /// <summary>
        /// Exact key match only. Use ContainsY to match an AI family, such as 310 against a stored
        /// 3102.
        /// </summary>
        [Intellisense(false)]
        [ComVisible(false)]
        public bool Contains(int ai)
        {
            return this.entries.ContainsKey(ai);
        }

        /// <summary>
        /// True when key is ai itself, or ai followed by one digit from 0 to 5. Key 3102 matches ai
        /// 310 because 3102/10 = 310 and 3102%10 = 2; key 3106 does not match.
        /// </summary>
        private bool CompareAiWeightOrLength(int key, int ai)
        {
            return (key == ai) || ((key/10 == ai) && (key%10 < 6));
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public bool ContainsY(int ai)
        {
            // Stops at the first stored key in the family, in dictionary enumeration order.
            foreach (int key in this.entries.Keys)
            {
                if (CompareAiWeightOrLength(key, ai))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// int.Parse throws FormatException for non-numeric text; "00" parses to 0, which is how AI
        /// 00 is stored.
        /// </summary>
        [ReflectionAliasAttribute("СодержитAI")]
        public bool Contains(string ai)
        {
            return Contains(int.Parse(ai));
        }

        /// <summary>
        /// Returns the adjusted Value, such as 0012.50 for AI 3102, or null when the AI is absent.
        /// GetValue(string) below differs on both counts.
        /// </summary>
        [Intellisense(false)]
        [ComVisible(false)]
        public string GetValue(int ai)
        {
            if (this.entries.ContainsKey(ai))
                return this.entries[ai].Value;
            else
                return null;
        }

        /// <summary>
        /// y gets the trailing digit of the first matching key, or stays 0 when the stored key
        /// equals ai. If both 3102 and 3103 are stored, only the one met first in enumeration order
        /// is returned.
        /// </summary>
        [Intellisense(false)]
        [ComVisible(false)]
        public string GetValueY(int ai, out int y)
        {
            y = 0;
            foreach (int key in this.entries.Keys)
            {
                if (CompareAiWeightOrLength(key, ai))
                {
                    if (key != ai) y = key%10;
                    Entry e = this.entries[key];
                    return e.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetValue(int), returns the raw SourceValue as scanned, and string.Empty rather
        /// than null when the AI is absent.
        /// </summary>
        [ReflectionAliasAttribute("ПолучитьЗначениеПоAI")]
        public string GetValue(string ai)
        {
            int key = int.Parse(ai);
            if (!entries.ContainsKey(key))
            {
                return string.Empty;
            }
            return entries[key].SourceValue;
        }

        [ReflectionAliasAttribute("ПолучитьСтрокуПоAI")]
        public string GetStringValue(string ai)
        {
            return GetValue(ai);
        }

        /// <summary>
        /// Shares its alias with the string overload but goes through GetValue(int), so it returns
        /// the adjusted Value and null when the AI is absent.
        /// </summary>
        [ReflectionAliasAttribute("ПолучитьСтрокуПоAI")]
        public string GetStringValue(int ai)
        {
            return GetValue(ai);
        }


        /// <summary>
        /// The text is parsed to an int first, so "01" and "1" select the same entry.
        /// </summary>
        [ReflectionAliasAttribute("ПолучитьПоAI")]
        public object GetObjectValue(string ai)
        {
            int key = int.Parse(ai);
            return GetObjectValue(key);
        }

        [Intellisense(false)]
        [ComVisible(false)]
        public object GetObjectValue(int ai)
        {
            // An absent AI returns null before the switch, rather than a default DateTime or 0.
            if (!entries.ContainsKey(ai))
            {
                return null;
            }

            // Picks the result type by AI. Listed date AIs go through GetDateValue and listed
            // measure AIs through GetDecimalValue. Anything else, including the 39xx amounts and
            // 8005, comes back as the Value string.
            switch (ai)
            {
                
                //DateTime
                case 11: //Production date
                case 12: //Due date for payment
                case 13: //Packaging date
                case 15: //Consumption expiry date (including at most one day)
                case 16:
                case 17: //Expiration date (inc at most one day)
                case 4324:
                case 4325:
                case 4326:
                case 7003: //Expiration date and time
                case 7006: //First freezing date
                case 7007: //Harvest date
                case 8008: //Production date and time
                    return GetDateValue(ai);

                //Decimal
                case 310:
                case 311:
                case 312:
                case 313:
                case 314:
                case 315:
                case 316:
                case 320:
                case 321:
                case 322:
                case 323:
                case 324:
                case 325:
                case 326:
                case 327:
                case 328:
                case 329:
                case 330:
                case 331:
                case 332:
                case 333:
                case 334:
                case 335:
                case 336:
                case 337:
                case 340:
                case 341:
                case 342:
                case 343:
                case 344:
                case 345:
                case 346:
                case 347:
                case 348:
                case 349:
                case 350:
                case 351:
                case 352:
                case 353:
                case 354:
                case 355:
                case 356:
                case 357:
                case 360:
                case 361:
                case 362:
                case 363:
                case 364:
                case 365:
                case 366:
                case 367:
                case 368:
                case 369:
                case 3100:
                case 3101:
                case 3102:
                case 3103:
                case 3104:
                case 3105:
                case 3110:
                case 3111:
                case 3112:
                case 3113:
                case 3114:
                case 3115:
                case 3120:
                case 3121:
                case 3122:
                case 3123:
                case 3124:
                case 3125:
                case 3130:
                case 3131:
                case 3132:
                case 3133:
                case 3134:
                case 3135:
                case 3140:
                case 3141:
                case 3142:
                case 3143:
                case 3144:
                case 3145:
                case 3150:
                case 3151:
                case 3152:
                case 3153:
                case 3154:
                case 3155:
                case 3160:
                case 3161:
                case 3162:
                case 3163:
                case 3164:
                case 3165:
                case 3200:
                case 3201:
                case 3202:
                case 3203:
                case 3204:
                case 3205:
                case 3210:
                case 3211:
                case 3212:
                case 3213:
                case 3214:
                case 3215:
                case 3220:
                case 3221:
                case 3222:
                case 3223:
                case 3224:
                case 3225:
                case 3230:
                case 3231:
                case 3232:
                case 3233:
                case 3234:
                case 3235:
                case 3240:
                case 3241:
                case 3242:
                case 3243:
                case 3244:
                case 3245:
                case 3250:
                case 3251:
                case 3252:
                case 3253:
                case 3254:
                case 3255:
                case 3260:
                case 3261:
                case 3262:
                case 3263:
                case 3264:
                case 3265:
                case 3270:
                case 3271:
                case 3272:
                case 3273:
                case 3274:
                case 3275:
                case 3280:
                case 3281:
                case 3282:
                case 3283:
                case 3284:
                case 3285:
                case 3290:
                case 3291:
                case 3292:
                case 3293:
                case 3294:
                case 3295:
                case 3300:
                case 3301:
                case 3302:
                case 3303:
                case 3304:
                case 3305:
                case 3310:
                case 3311:
                case 3312:
                case 3313:
                case 3314:
                case 3315:
                case 3320:
                case 3321:
                case 3322:
                case 3323:
                case 3324:
                case 3325:
                case 3330:
                case 3331:
                case 3332:
                case 3333:
                case 3334:
                case 3335:
                case 3340:
                case 3341:
                case 3342:
                case 3343:
                case 3344:
                case 3345:
                case 3350:
                case 3351:
                case 3352:
                case 3353:
                case 3354:
                case 3355:
                case 3360:
                case 3361:
                case 3362:
                case 3363:
                case 3364:
                case 3365:
                case 3370:
                case 3371:
                case 3372:
                case 3373:
                case 3374:
                case 3375:
                case 3400:
                case 3401:
                case 3402:
                case 3403:
                case 3404:
                case 3405:
                case 3410:
                case 3411:
                case 3412:
                case 3413:
                case 3414:
                case 3415:
                case 3420:
                case 3421:
                case 3422:
                case 3423:
                case 3424:
                case 3425:
                case 3430:
                case 3431:
                case 3432:
                case 3433:
                case 3434:
                case 3435:
                case 3440:
                case 3441:
                case 3442:
                case 3443:
                case 3444:
                case 3445:
                case 3450:
                case 3451:
                case 3452:
                case 3453:
                case 3454:
                case 3455:
                case 3460:
                case 3461:
                case 3462:
                case 3463:
                case 3464:
                case 3465:
                case 3470:
                case 3471:
                case 3472:
                case 3473:
                case 3474:
                case 3475:
                case 3480:
                case 3481:
                case 3482:
                case 3483:
                case 3484:
                case 3485:
                case 3490:
                case 3491:
                case 3492:
                case 3493:
                case 3494:
                case 3495:
                case 3500:
                case 3501:
                case 3502:
                case 3503:
                case 3504:
                case 3505:
                case 3510:
                case 3511:
                case 3512:
                case 3513:
                case 3514:
                case 3515:
                case 3520:
                case 3521:
                case 3522:
                case 3523:
                case 3524:
                case 3525:
                case 3530:
                case 3531:
                case 3532:
                case 3533:
                case 3534:
                case 3535:
                case 3540:
                case 3541:
                case 3542:
                case 3543:
                case 3544:
                case 3545:
                case 3550:
                case 3551:
                case 3552:
                case 3553:
                case 3554:
                case 3555:
                case 3560:
                case 3561:
                case 3562:
                case 3563:
                case 3564:
                case 3565:
                case 3570:
                case 3571:
                case 3572:
                case 3573:
                case 3574:
                case 3575:
                case 3600:
                case 3601:
                case 3602:
                case 3603:
                case 3604:
                case 3605:
                case 3610:
                case 3611:
                case 3612:
                case 3613:
                case 3614:
                case 3615:
                case 3620:
                case 3621:
                case 3622:
                case 3623:
                case 3624:
                case 3625:
                case 3630:
                case 3631:
                case 3632:
                case 3633:
                case 3634:
                case 3635:
                case 3640:
                case 3641:
                case 3642:
                case 3643:
                case 3644:
                case 3645:
                case 3650:
                case 3651:
                case 3652:
                case 3653:
                case 3654:
                case 3655:
                case 3660:
                case 3661:
                case 3662:
                case 3663:
                case 3664:
                case 3665:
                case 3670:
                case 3671:
                case 3672:
                case 3673:
                case 3674:
                case 3675:
                case 3680:
                case 3681:
                case 3682:
                case 3683:
                case 3684:
                case 3685:
                case 3690:
                case 3691:
                case 3692:
                case 3693:
                case 3694:
                case 3695:
                    return GetDecimalValue(ai);

                //String
                default:
                    return GetValue(ai);
            }
        }

        /// <summary>
        /// An absent AI, unparsable text and overflow all return 0, so 0 does not show whether AI
        /// 37 or AI 30 was present.
        /// </summary>
        [Intellisense(false)]
        [ComVisible(false)]
        public int GetInt32Value(int ai)
        {
            try
            {
                string value = GetValue(ai);
                if (value == null)
                {
                    return 0;
                }
                return int.Parse(value);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads Value, whose decimal point GetAIValue inserted as '.', using the invariant-based
        /// culture. Any failure gives 0.
        /// </summary>
        [Intellisense(false)]
        [ComVisible(false)]
        public double GetDoubleValue(int ai)
        {
            try
            {
                string value = GetValue(ai);
                if (value == null)
                {
                    return 0;
                }

                return double.Parse(value, cultureForDateParse);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// AI 3102 scanned as 001250 is stored as Value 0012.50 and returned as 12.50. An absent or
        /// unparsable value gives 0.
        /// </summary>
        [Intellisense(false)]
        [ComVisible(false)]
        public decimal GetDecimalValue(int ai)
        {
            try
            {
                string value = GetValue(ai);
                if (value == null)
                {
                    return 0;
                }

                return decimal.Parse(value, cultureForDateParse);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Family lookup for measure AIs: ai 310 finds whichever of 3100 to 3105 is stored. The
        /// scale comes from the point already placed in Value, not from y.
        /// </summary>
        [Intellisense(false)]
        [ComVisible(false)]
        public decimal GetDecimalValueY(int ai)
        {
            try
            {
                int y = 0;
                string sValue = GetValueY(ai, out y);
                if (sValue == null)
                    return 0;

                decimal value = decimal.Parse(sValue, cultureForDateParse);

                return value;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Chooses the format by length: 6 is yyMMdd, 10 is yyMMddHHmm, 12 is yyMMddHHmmss and 8 is
        /// yyMMddHH. Any other length, an absent AI or a parse failure gives default(DateTime).
        /// </summary>
        [Intellisense(false)]
        [ComVisible(false)]
        public DateTime GetDateValue(int ai)
        {
            try
            {
                // For a yyMM00 value, the month part is parsed as the first of that month, moved
                // forward one month and then back one day. A February value with day 00 therefore
                // gives the 28th or 29th, depending on the year.
                string value = GetValue(ai);

                if (value == null)
                {
                    return default(DateTime);
                }

                // A day of "00" means the last day of the month.
                if (value.Length == 6 && value.EndsWith("00"))
                    return DateTime.ParseExact(value.Substring(0, 4), "yyMM", cultureForDateParse).AddMonths(1).AddDays(-1);

                if (value.Length == 6)
                    return DateTime.ParseExact(value, "yyMMdd", cultureForDateParse);

                if (value.Length == 10)
                    return DateTime.ParseExact(value, "yyMMddHHmm", cultureForDateParse);

                if (value.Length == 12)
                    return DateTime.ParseExact(value, "yyMMddHHmmss", cultureForDateParse);

                if (value.Length == 8)
                    return DateTime.ParseExact(value, "yyMMddHH", cultureForDateParse);

                return default(DateTime);
            }
            catch
            {
                return default(DateTime);
            }
        }

        /// <summary>
        /// Copies the values in dictionary enumeration order, not eanKeys order. A null map yields
        /// an empty array.
        /// </summary>
        [ComVisible(false)]
        public Entry[] GetEntries()
        {
            if (entries == null)
            {
                return new Entry[0];
            }
            Entry[] entryArray = new Entry[entries.Values.Count];
            int index = 0;
            foreach (Entry entry in entries.Values)
            {
                entryArray[index] = entry;
                index++;
            }
            return entryArray;
        }

        /// <summary>
        /// The text given to Parse or FormatAndParse, unchanged. With FormatAndParse this is the
        /// raw scanner text, not the bracketed form.
        /// </summary>
        [ReflectionAliasAttribute("Штрихкод")]
        public string Barcode
        {
            get
            {
                return barcode;
            }
        }

        [ReflectionAliasAttribute("ИсходныйШтрихкод")]
        public string SourceBarcode
        {
            get { return Barcode; }
        }

        /// <summary>
        /// Drops characters below 32, such as the U+001D group separator. Char 232, which
        /// FormatAnyway also treats as a separator, is kept.
        /// </summary>
        [ReflectionAliasAttribute("ИсходныйШтрихкодБезУправляющихСимволов")]
        public string ControlFreeSourceBarcode
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                string barcode = SourceBarcode;
                for (int i = 0; i < barcode.Length; i++)
                {
                    char ch = barcode[i];
                    if (ch >= 32) sb.Append(ch);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Re-runs FormatAnyway on every read and ignores AutoFormatEnabled. Bracketed text that
        /// parses comes back unchanged; EAN-13, EAN-8 and any failure give an empty string.
        /// </summary>
        [ReflectionAliasAttribute("ФорматированныйШтрихкод")]
        public string FormattedBarcode
        {
            get
            {
                return FormatAnyway(barcode);
            }
        }

        [Intellisense(false)]
        [Obsolete, ComVisible(false)]
        public string FormatedBarcode
        {
            get
            {
                return FormattedBarcode;
            }
        }

        [ReflectionAliasAttribute("ШтрихкодДляПечати")]
        public string PrintableBarcode
        {
            get
            {
                return GeneratePrintableBarcode();
            }
        }

        /// <summary>
        /// Writes each AI as [SourceAi] followed by SourceValue, in reading order and with no
        /// separators, for example [01]12345678901231[10]ABC. Keys without an entry are skipped,
        /// and an AI read twice is written twice with its last value.
        /// </summary>
        [Intellisense(false)]
        public string GetZIntPrintableBarcode()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < eanKeys.Count; i++ )
            {
                int key = eanKeys[i];
                if (!entries.ContainsKey(key))
                {
                    continue;
                }
                Entry e = entries[key];
                sb.AppendFormat("[{0}]{1}", e.SourceAi, e.SourceValue);
            }
            return sb.ToString();
        }

        //метод для конвертировании AI перечисления в значения int
        public static int ConvertFromEnum(Ean128AI eanValue)
        {
            // Enum members for AI families map to their base number, such as AI310y to 310 and
            // AI23x to 235. Any member not listed yields -1.
            switch (eanValue)
            {
                //AI = 00 
                case Ean128AI.AI00:
                    return 0;
            
                //AI = 01 
                case Ean128AI.AI01:
                    return 1;

                //AI = 02 
                case Ean128AI.AI02:
                    return 2;

                //AI = 11 
                case Ean128AI.AI11:
                    return 11;

                //AI = 13 
                case Ean128AI.AI13:
                    return 13;

                //AI = 30 
                case Ean128AI.AI30:
                    return 30;

                //AI = 37 
                case Ean128AI.AI37:
                    return 37;

                //AI = 10 
                case Ean128AI.AI10:
                    return 10;

                //AI = 15 
                case Ean128AI.AI15:
                    return 15;

                //AI = 17 
                case Ean128AI.AI17:
                    return 17;

                //AI = 20 
                case Ean128AI.AI20:
                    return 20;

                //AI = 21 
                case Ean128AI.AI21:
                    return 21;

                //AI = 235 
                case Ean128AI.AI23x:
                    return 235;

                //AI = 240 
                case Ean128AI.AI240:
                    return 240;

                //AI = 250 
                case Ean128AI.AI250:
                    return 250;

                //AI = 310 
                case Ean128AI.AI310y:
                    return 310;

                //AI = 320 
                case Ean128AI.AI320y:
                    return 320;

                //AI = 330 
                case Ean128AI.AI330y:
                    return 330;

                //AI = 311 
                case Ean128AI.AI311y:
                    return 311;

                //AI = 315 
                case Ean128AI.AI315y:
                    return 315;

                //AI = 390 
                case Ean128AI.AI390y:
                    return 390;

                //AI = 391 
                case Ean128AI.AI391y:
                    return 391;

                //AI = 392 
                case Ean128AI.AI392y:
                    return 392;

                //AI = 393 
                case Ean128AI.AI393y:
                    return 393;

                //AI = 422 
                case Ean128AI.AI422:
                    return 422;

                //AI = 7003 
                case Ean128AI.AI7003:
                    return 7003;

                //AI = 8005 
                case Ean128AI.AI8005:
                    return 8005;

                //AI = 8006 
                case Ean128AI.AI8006:
                    return 8006;

                //AI = 90 
                case Ean128AI.AI90:
                    return 90;

                //AI = 91 
                case Ean128AI.AI91:
                    return 91;

                //AI = 92 
                case Ean128AI.AI92:
                    return 92;

                //AI = 93 
                case Ean128AI.AI93:
                    return 93;

                //AI = 94 
                case Ean128AI.AI94:
                    return 94;

                //AI = 95 
                case Ean128AI.AI95:
                    return 95;

                //AI = 96 
                case Ean128AI.AI96:
                    return 96;

                //AI = 97 
                case Ean128AI.AI97:
                    return 97;

                //AI = 98 
                case Ean128AI.AI98:
                    return 98;

                //AI = 99 
                case Ean128AI.AI99:
                    return 99;
            }
            return -1;
        }

        /// <summary>
        /// Pass-throughs to AiDataCenter, the same table that FormatAnyway and
        /// GeneratePrintableBarcode read field lengths from.
        /// </summary>
        public static Dictionary<string, string> GetAiListDescriptions()
        {
            return AiDataCenter.GetAiListDescriptions();
        }

        public static AiTagInfo GetAiInfo(string aipreffix)
        {
            return AiDataCenter.GetAiInfo(aipreffix);
        }

        /// <summary>
        /// Rebuilds raw GS1-128 text in eanKeys order. Each field is its Entry.ToString, meaning
        /// the AI digits followed by SourceValue, and a separator goes between fields when the AI
        /// data says a field can end early.
        /// </summary>
        private string GeneratePrintableBarcode()
        {
            // U+001D is the ASCII group separator written between fields.
            char carriageReturn = '\u001D';
            
            var sb = new StringBuilder();
            for (int i = 0; i < eanKeys.Count; i++)
            {
                int key = eanKeys[i];
                if (!entries.ContainsKey(key))
                {
                    continue;
                }
                Entry e = entries[key];
                sb.Append(e.ToString());


                // No separator is written after the last field in eanKeys. The length check also
                // applies only to the earlier fields.
                if (i < eanKeys.Count - 1)
                {
                    AiTagInfo aiInfo = (key == 0 ? AiDataCenter.GetAiInfo("0") : AiDataCenter.GetAiInfo(key.ToString()));
                    // Without length data for this AI, no separator is written and the next field
                    // follows directly.
                    if (aiInfo == null) { continue; }
                    int minLen = aiInfo.ContentMinLength;
                    int maxLen = aiInfo.ContentMaxLength;
                    string value = e.SourceValue;
                    // Any earlier field outside its AI's minimum or maximum length makes the whole
                    // result empty, after the problem is logged.
                    if (value.Length < minLen || value.Length > maxLen)
                    {
                        Log.Write(String.Format("SourceValue '{0}' for AI {1} has incorrect len",value, key), Log.LogType.Error);
                        return string.Empty;
                    }

                    // A separator is written when the AI is flagged as needing one, or when the
                    // value is shorter than its maximum. A 3-character lot with a maximum of 20
                    // gets one; an unflagged value already at its maximum length does not.
                    if (aiInfo.FncReqired || value.Length < maxLen)
                        sb.Append(carriageReturn);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses AI 01 when present, otherwise AI 02. Returns null when neither exists.
        /// </summary>
        [ReflectionAliasAttribute("GTIN")]
        public string GTIN
        {
            get
            {
                if (Contains(1))
                {
                    return GetValue(1);
                }
                else
                    return GetValue(2);
            }
        }
        public bool ExistGtin
        {
            get
            {
                return !String.IsNullOrEmpty(GTIN);
            }
        }
        /// <summary>
        /// Reading this property resets and then sets ErrorGtin, so read it before ErrorGtin. The
        /// length must be 8 to 14, and the pattern \d{n}, built from the length n, matches only if
        /// all n characters are digits: 1234567A has length 8 but no run of 8 digits.
        /// </summary>
        public bool IsValidGtin
        {
            get
            {
                ErrorGtin = String.Empty;
                if (String.IsNullOrEmpty(GTIN))
                {
                    ErrorGtin = MSG_ERROR_nullOrEmpty;
                    return false;
                }

                int gtinLen = GTIN.Length;
                if (gtinLen < 8)
                {
                    ErrorGtin = MSG_ERROR_A01_less_8;
                    return false;
                }

                if (gtinLen > 14)
                {
                    ErrorGtin = MSG_ERROR_A01_more_14;
                    return false;
                }
                string pattern = @"\d{" + gtinLen.ToString()+"}";

                var match = Regex.Match(GTIN, pattern);
                var result = (match != null && match.Success);
                if (!result)
                {
                    ErrorGtin = MSG_ERROR_A01_mustOnlyDigits;
                }
                return result;
            }
        }
        /// <summary>
        /// Private setter: the text is stored as LR.Get returns it.
        /// </summary>
        public string ErrorGtin
        {
            get { return _errorGtin; }
            private set {
                _errorGtin = LR.Get(value);
            }
        }


        /// <summary>
        /// Same AI 01 value that GTIN reads, but without the fallback to AI 02.
        /// </summary>
        [ReflectionAliasAttribute("SSCC14")]
        public string SSCC14
        {
            get { return GetValue(1); }
        }

        /// <summary>
        /// Converted from GTIN by EANUPC. Returns an empty string when there is no GTIN; EAN8 and
        /// UPCA below follow the same pattern.
        /// </summary>
        [ReflectionAliasAttribute("EAN13")]
        public string EAN13
        {
            get
            {
                string gtin = GTIN;
                if (String.IsNullOrEmpty(gtin))
                    return string.Empty;
                else
                    return EANUPC.GetEAN13(gtin);
            }
        }

        [ReflectionAliasAttribute("EAN8")]
        public string EAN8
        {
            get
            {
                string gtin = GTIN;
                if (String.IsNullOrEmpty(gtin))
                    return string.Empty;
                else
                    return EANUPC.GetEAN8(gtin);
            }
        }

        [ReflectionAliasAttribute("UPCA")]
        public string UPCA
        {
            get
            {
                string gtin = GTIN;
                if (String.IsNullOrEmpty(gtin))
                    return "";
                else
                    return EANUPC.GetUPCA(gtin);
            }
        }


        /// <summary>
        /// AI 00, stored under key 0.
        /// </summary>
        [ReflectionAliasAttribute("SSCC18")]
        public string SSCC18
        {
            get { return GetValue(0); }
        }
        public bool ExistSSCC18
        {
            get
            {
                return !String.IsNullOrEmpty(SSCC18);
            }
        }
        /// <summary>
        /// Requires exactly 18 characters, all digits, using the same \d{n} check as IsValidGtin.
        /// It resets and then sets ErrorSSCC18 on each read.
        /// </summary>
        public bool IsValidSSCC18
        {
            get
            {
                ErrorSSCC18 = String.Empty;
                if (String.IsNullOrEmpty(SSCC18))
                {
                    ErrorSSCC18 = MSG_ERROR_nullOrEmpty;
                    return false;
                }
                int len = SSCC18.Length;
                if (len != 18)
                {
                    ErrorSSCC18 = MSG_ERROR_A00_must_18;
                    return false;
                }

                string pattern = @"\d{" + len.ToString() + "}";
                var match = Regex.Match(SSCC18, pattern);
                var result = (match != null && match.Success);
                if (!result)
                {
                    ErrorSSCC18 = MSG_ERROR_A00_mustOnlyDigits;
                }
                return result;
            }
        }
        public string ErrorSSCC18
        {
            get { return _errorSSCC18; }
            private set
            {
                _errorSSCC18 = LR.Get(value);
            }
        }


        [ReflectionAliasAttribute("СерийныйНомер")]
        public string SerialNumber
        {
            get { return GetValue(21); }
        }
        public bool ExistSerialNumber
        {
            get
            {
                return !(String.IsNullOrEmpty(SerialNumber));
            }
        }
        /// <summary>
        /// Checks only whether AI 37 is present. An entry with empty content has Value "" rather
        /// than null, so it counts as existing, unlike the IsNullOrEmpty checks in the other Exist*
        /// properties.
        /// </summary>
        public bool ExistQty
        {
            get
            {
                return (GetValue(37) != null);
            }
        }

        /// <summary>
        /// Characters that IsValidSerialNumber accepts in AI 21. Each serial character is looked up
        /// here one at a time.
        /// </summary>
        public const string CORRECT_SerialNumberChars = @"!""%&'()*+,-./0123456789:;<=>?ABCDEFGHIJKLMNOPQRSTUVWXYZ_abcdefghijklmnopqrstuvwxyz";
        public const string UNCORRECT_SerialNumberChars_readable = " #$@[\\]^`{|}~";
        /// <summary>
        /// An absent or empty serial counts as valid here, unlike GTIN and SSCC18. Otherwise it may
        /// have at most 20 characters, all from CORRECT_SerialNumberChars, so a space or '#' fails.
        /// </summary>
        public bool IsValidSerialNumber
        {
            get
            {
                ErrorSerialNumber = String.Empty;
                if (String.IsNullOrEmpty(SerialNumber))
                {
                    return true;
                }
                int sLen = SerialNumber.Length;

                if (sLen > 20)
                {
                    ErrorSerialNumber = MSG_ERROR_A21_more20;
                    return false;
                }
                for (int i = 0; i < SerialNumber.Length; i++)
                {
                    if (CORRECT_SerialNumberChars.IndexOf(SerialNumber.Substring(i,1)) < 0)
                    {
                        ErrorSerialNumber = MSG_ERROR_A21_ContainsForbiddenSym;
                        return false;
                    }
                }
                return true;
            }
        }
        public string ErrorSerialNumber
        {
            get { return _errorSerialNumber; }
            private set
            {
                _errorSerialNumber = LR.Get(value);
            }
        }
        /// <summary>
        /// Tries GTIN first, then SSCC14, then the first 14 characters of an 18-character AI 8006.
        /// Each candidate goes through UPCfromGTIN, and the first non-empty result wins.
        /// </summary>
        [ReflectionAliasAttribute("Upc")]
        public string Upc
        {
            get 
            {
                string res = UPCfromGTIN(GTIN);
                if (String.IsNullOrEmpty(res))
                {
                    res = UPCfromGTIN(SSCC14);
                    if (String.IsNullOrEmpty(res))
                    {
                        string gCTIN = GetValue(8006);
                        // NumberOfComponent and TotalNumberOfComponents read characters 14 to 17
                        // of AI 8006, so only the first 14 are treated as the item number here.
                        if (!String.IsNullOrEmpty(gCTIN) && gCTIN.Length == 18)
                            res = UPCfromGTIN(gCTIN.Substring(0, 14));
                    }

                }
                return res;
            }
        }

        /// <summary>
        /// Goes through GetInt32Value, so 0 comes back both when AI 37 is absent and when it cannot
        /// be parsed.
        /// </summary>
        [ReflectionAliasAttribute("КоличествоAI37")]
        public int Qty
        {
            get { return GetInt32Value(37); }
        }

        [ReflectionAliasAttribute("КоличествоAI30")]
        public int Qty30
        {
            get { return GetInt32Value(30); }
        }

        /// <summary>
        /// Family lookup: any stored 3100 to 3105 is used, with the decimal places that its last
        /// digit gave. The volume, length and gross-weight properties below work the same way.
        /// </summary>
        [ReflectionAliasAttribute("ВесВКг")]
        public decimal WeightInKg
        {
            get { return GetDecimalValueY(310); }
        }

        [ReflectionAliasAttribute("ВесБруттоВКг")]
        public decimal GrossWeightInKg
        {
            get { return GetDecimalValueY(330); }
        }

        [ReflectionAliasAttribute("ДлинаВМетрах")]
        public decimal LengthInMeters
        {
            get { return GetDecimalValueY(311); }
        }

        [ReflectionAliasAttribute("ОбъемВЛитрах")]
        public decimal VolumeInLiters
        {
            get { return GetDecimalValueY(315); }
        }

        [ReflectionAliasAttribute("ДатаПроизводства")]
        public DateTime ProductionDate
        {
            get { return GetDateValue(11); }
        }

        /// <summary>
        /// AI 7003 is preferred over AI 17 when both are present. ExpiredDateString follows the
        /// same order.
        /// </summary>
        [ReflectionAliasAttribute("СрокГодности")]
        public DateTime ExpiredDate
        {
            get 
            {
                if (Contains(7003))
                    return GetDateValue(7003);
                else
                    return GetDateValue(17);
            }
        }

        /// <summary>
        /// For these AIs, Value equals the scanned text, because GetAIValue leaves two-digit AIs
        /// and 7xxx AIs unscaled.
        /// </summary>
        public string ExpiredDateString
        {
            get
            {
                if (Contains(7003))
                    return GetValue(7003);
                else
                    return GetValue(17);
            }
        }

        public bool ExistExpiredDateString
        {
            get
            {
                return !(String.IsNullOrEmpty(ExpiredDateString));
            }
        }
        /// <summary>
        /// An absent expiry date fails, with the length message. A failure message is the AI prefix
        /// plus the suffix from IsValidDate_yyMMdd.
        /// </summary>
        public bool IsValidExpiredDateString
        {
            get
            {
                ErrorExpiredDateString = String.Empty;

                string error;
                if (!IsValidDate_yyMMdd(ExpiredDateString, out error))
                {
                    ErrorExpiredDateString = MSG_ERROR_A17 + error;
                    return false;
                }
                return true;
            }
        }
        public string ErrorExpiredDateString
        {
            get { return _errorExpiredDateString; }
            private set
            {
                _errorExpiredDateString = LR.Get(value);
            }
        }

        [ReflectionAliasAttribute("ДатаПроизводстваСтрокой")]
        public string ProductionDateString
        {
            get { return GetValue(11); }
        }
        public bool ExistProductionDateString
        {
            get
            {
                return !(String.IsNullOrEmpty(ProductionDateString));
            }
        }

        public bool IsValidProductionDateString
        {
            get
            {
                ErrorProductionDateString = String.Empty;

                string error;
                if (!IsValidDate_yyMMdd(ProductionDateString, out error))
                {
                    ErrorProductionDateString = MSG_ERROR_A11 + error;
                    return false;
                }
                return true;
            }
        }
        public string ErrorProductionDateString
        {
            get { return _errorProductionDateString; }
            private set
            {
                _errorProductionDateString = LR.Get(value);
            }
        }

        /// <summary>
        /// Stricter than GetDateValue: only 6 or 10 characters pass, and a day of 00, which
        /// GetDateValue reads as month end, fails ParseExact here. Null or empty input fails with
        /// the length message.
        /// </summary>
        private bool IsValidDate_yyMMdd(string date, out string error)
        {
            error = String.Empty;
            if (String.IsNullOrEmpty(date))
            {
                error = MSG_ERROR_not6;
                return false;
            }
            int len = date.Length;
            if (len != 6 && len != 10)
            {
                error = MSG_ERROR_not6;
                return false;

            }
            try
            {
                if (len == 6)
                    DateTime.ParseExact(date, "yyMMdd", cultureForDateParse);
                else
                    DateTime.ParseExact(date, "yyMMddHHmm", cultureForDateParse);
            }
            catch (Exception)
            {
                error = MSG_ERROR_notDate;
                return false;
            }
            return true;
        }

        [ReflectionAliasAttribute("ДатаУпаковки")]
        public DateTime PackagingDate
        {
            get { return GetDateValue(13); }
        }

        [ReflectionAliasAttribute("ДатаУпаковкиСтрокой")]
        public string PackagingDateString
        {
            get { return GetValue(13); }
        }
        public bool ExistPackagingDateString
        {
            get
            {
                return !(String.IsNullOrEmpty(PackagingDateString));
            }
        }

        public bool IsValidPackagingDateString
        {
            get
            {
                ErrorPackagingDateString = String.Empty;

                string error;
                if (!IsValidDate_yyMMdd(PackagingDateString, out error))
                {
                    ErrorPackagingDateString = MSG_ERROR_A13 + error;
                    return false;
                }
                return true;
            }
        }
        public string ErrorPackagingDateString
        {
            get { return _errorPackagingDateString; }
            private set
            {
                _errorPackagingDateString = LR.Get(value);
            }
        }

        [ReflectionAliasAttribute("ЦенаЗаЕдиницу")]
        public string PricePerUnit
        {
            get { return GetValue(8005); }

        }

        [ReflectionAliasAttribute("GCTIN")]
        public string GCTIN
        {
            get { return GetValue(8006); }

        }
        /// <summary>
        /// Порядковый номер компонента T14 компонентов, собранных в один сборный товар.
        /// если значение T14 равно T14C, то в качестве номера товара используется номер T14C.
        /// </summary>
        [ReflectionAliasAttribute("НомерКомпонента")]
        public int NumberOfComponent
        {
            // Reads characters 14 and 15 of an 18-character AI 8006, so a value ending in 0103
            // gives component 1. Shorter values or non-digits give 0.
            get
            {
                string gctin = GCTIN;
                if (String.IsNullOrEmpty(gctin) || gctin.Length < 18)
                    return 0;
                try
                {
                    return int.Parse(gctin.Substring(14, 2));
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Общее количество компонентов T14 компонентов, собранных в один сборный товар.
        ///  если значение T14 равно T14C, то в качестве номера товара используется номер T14C.
        /// </summary>
        [ReflectionAliasAttribute("КоличествоКомпонентов")]
        public int TotalNumberOfComponents
        {
            get
            {
                // Reads the last two characters, so the same value ending in 0103 gives 3
                // components.
                string gctin = GCTIN;
                if (String.IsNullOrEmpty(gctin) || gctin.Length < 18)
                    return 0;
                
                try
                {
                    return int.Parse(gctin.Substring(16, 2));
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Source text of this instance. It is empty until Parse or FormatAndParse sets it.
        /// </summary>
        private string barcode = "";

        /// <summary>
        /// Runs the raw-text parser silently and wraps its map and key order. Returns null when
        /// automatic formatting is off, when the text is EAN-13 or EAN-8, or when parsing fails.
        /// </summary>
        public static Ean128 FormatAndParse(string barcode)
        {
            if (!AutoFormatEnabled) return null;

            Dictionary<int, Entry> dict;
            List<int> keys;
            string val = FormatAnyway(barcode, out dict, out keys, true);
            if (!String.IsNullOrEmpty(val) && dict != null && keys != null)
            {
                Ean128 res = CreateEan128();
                res.entries = dict;
                res.eanKeys = keys;
                res.barcode = barcode;
                return res;
            }
            return null;
        }

        /// <summary>
        /// Handles bracketed input only and does not check AutoFormatEnabled. Returns null whenever
        /// Split rejects the text.
        /// </summary>
        public static Ean128 Parse(string barcode)
        {
            Dictionary<int, Entry> dict;
            List<int> keys;
            if (!Split(barcode, out dict, out keys))
                return null;

            Ean128 res = CreateEan128();
            res.entries = dict;
            res.eanKeys = keys;
            res.barcode = barcode;
            return res;
        }

        /// <summary>
        /// Cuts bracketed text at each (AI) match. For (01)12345678901231(21)ABC, the matches are
        /// at 0 and 18, so AI 01 gets Substring(4, 14) and AI 21 gets the rest, ABC.
        /// </summary>
        private static bool Split(string barcode, out Dictionary<int, Entry> result, out List<int> keys)
        {
            result = null;
            keys = null;
            if (barcode == null || barcode.Length == 0)
            {
                return false;
            }
            MatchCollection matches = aiFindReg.Matches(barcode);
            // Text before the first bracketed AI, or no AI at all, rejects the whole barcode.
            if (matches == null || matches.Count == 0 || matches[0].Index != 0)
            {
                return false;
            }

            result = new Dictionary<int, Entry>();
            keys = new List<int>();

            for (int i = 0; i < matches.Count; i++)
            {
                var m = matches[i];
                string aiRawValue = m.Groups["ai"].Value;
                string content;
                byte precision;

                // The last AI takes everything to the end of the string. The others take
                // everything up to the next match.
                if (i == matches.Count - 1)
                {
                    content = barcode.Substring(m.Index + m.Length);
                }
                else
                {
                    var nextM = matches[i + 1];
                    content = barcode.Substring(m.Index + m.Length, (nextM.Index) - (m.Index + m.Length));
                }

                // An AI unknown to AiDataCenter is logged and rejects the whole barcode.
                if (!AiDataCenter.IsKnownAi(aiRawValue))
                {
                    Log.Write(String.Format(MultiLang.TR.Translate("BLL8-w-591", "No Ai {0}found "), aiRawValue));
                    return false;
                }
                int ai = int.Parse(aiRawValue);
                string value;
                // GetAIValue throws ArgumentOutOfRangeException when the content is shorter than
                // the decimal places its AI names, such as AI 3105 with content 12. Catching it
                // here rejects the barcode instead of letting the exception propagate.
                try
                {
                    value = GetAIValue(ai, aiRawValue, content, out precision);
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }

                // A repeated AI overwrites its dictionary entry but is added to keys again.
                result[ai] = new Entry(ai, aiRawValue, value, content, precision);
                keys.Add(ai);
            }

            return (keys.Count > 0);
        }
        
        /// <summary>
        /// Matches two to four digits in parentheses. Any such group inside a value, such as a
        /// serial A(12)B, is also taken as an AI boundary.
        /// </summary>
        private static Regex aiFindReg = new Regex(@"\((?<ai>\d{2,4})\)", RegexOptions.Compiled);

        /// <summary>
        /// Strips leading zeros in three fixed steps. 00000123456789 loses five zeros,
        /// 00012345678905 loses two and becomes 012345678905, and 01234567890128 loses one.
        /// </summary>
        public static string UPCfromGTIN(string gtin)
        {
            if (String.IsNullOrEmpty(gtin)) return "";
            if (gtin.StartsWith("00000")) return gtin.Substring(5);
            if (gtin.StartsWith("00")) return gtin.Substring(2);
            if (gtin.StartsWith("0")) return gtin.Substring(1);
            return gtin;
        }
        
        /// <summary>
        /// Returns the text between "(01)" and the next "(" or the end, or null when there is no
        /// "(01)". A null barcode throws NullReferenceException.
        /// </summary>
        public static string FindGTIN(string barcode)
        {
            int startInd = barcode.IndexOf("(01)");
            if (startInd == -1)
                return null;
            int endInd = barcode.IndexOf("(", startInd + 4);
            if (endInd == -1) endInd = barcode.Length;
            return barcode.Substring(startInd + 4, endInd - startInd - 4 );
            
        }


        /// <summary>
        /// Turns raw content into the stored Value. 23x AIs fix the length, four-digit measure AIs
        /// get a decimal point, and everything else is returned as given. Empty or null content is
        /// returned unchanged, with precision 0.
        /// </summary>
        [Intellisense(false)]
        public static string GetAIValue(int ai, string aiString, string rawvalue, out byte precision)
        {
            precision = 0x0;
            if ((rawvalue == null) || (rawvalue.Length == 0))
            {
                return rawvalue;
            }
            else
            {
                if (aiString.StartsWith("23"))//Извлечение количества прежних вес/объем товара заведомо не кратны килограмму или литру.
                {
                    // The last AI digit is the target length: AI 235 pads 12 to 12000 and cuts
                    // 1234567 to 12345.
                    string last = aiString.Substring(aiString.Length - 1);
                    int count = int.Parse(last);
                    if (rawvalue.Length < count)
                        return rawvalue + new string('0', count - rawvalue.Length);
                    else if (rawvalue.Length > count)
                        return rawvalue.Substring(0, count);
                    else
                        return rawvalue;
                }    

                // Four-digit AIs outside 43xx, 7xxx and 8xxx get a decimal point from their last
                // digit. For example, 3102 with 001250 becomes 0012.50, and precision records the
                // 2.
                if (aiString.Length == 4)
                {
                    // A non-digit first character with more than three characters drops the first
                    // three. Otherwise, a non-digit last character drops the last three.
                    if (aiString.StartsWith("391") || aiString.StartsWith("393"))
                    {
                       //We already know from aiString that AI is 391* or 393*, but value may contain 3-digital currency code too..

                        if (!char.IsDigit(rawvalue[0]) && rawvalue.Length > 3)
                            rawvalue = rawvalue.Substring(3);
                        else if (!char.IsDigit(rawvalue[rawvalue.Length-1]))
                            rawvalue = rawvalue.Substring(0, rawvalue.Length - 3);
                    }
                                       
                    
                    if (!(aiString.StartsWith("43") || aiString.StartsWith("7") || aiString.StartsWith("8")))
                    {
                        //AI 43,7,8 (коды, содержащие число) в EAN128 не имеют отображения десятичного разделителя, поэтому для них мы отображаем результат как есть.
                        precision = byte.Parse(aiString.Substring(aiString.Length - 1));
                        return rawvalue.Substring(0, rawvalue.Length - precision) + '.' + rawvalue.Substring(rawvalue.Length - precision, precision);
                    }
                }
                return rawvalue;
            }
        }

        /// <summary>
        /// Reads the text between "(37)" and the next "(" or the end. It returns 0 when AI 37 is
        /// missing or the text is not an int.
        /// </summary>
        public static int GetQty(string barcode)
        {
            int startInd = barcode.IndexOf("(37)");
            if (startInd == -1)
                return 0;
            int endInd = barcode.IndexOf("(", startInd + 4);
            if (endInd == -1) endInd = barcode.Length;
            string str = barcode.Substring(startInd + 4, endInd - startInd - 4);
            try
            {
                return int.Parse (str);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Switch checked by Format and FormatAndParse. Parse and FormatAnyway ignore it.
        /// </summary>
        public static bool AutoFormatEnabled { get; set; }

        /// <summary>
        /// Returns an empty string while automatic formatting is off; otherwise it behaves like
        /// FormatAnyway.
        /// </summary>
        public static string Format(string rawean)
        {
            if (!AutoFormatEnabled) return "";

            return FormatAnyway(rawean);
        }

        /// <summary>
        /// Silent variant: failures return an empty string without writing to the log.
        /// </summary>
        public static string FormatAnyway(string rawean)
        {
            Dictionary<int, Entry> dict;
            List<int> keys;
            return FormatAnyway(rawean, out dict, out keys, true);
        }

        [Intellisense(false)]
        public static string FormatAnyway(string rawean, bool silent)
        {
            Dictionary<int, Entry> dict;
            List<int> keys;
            return FormatAnyway(rawean, out dict, out keys, silent);
        }

        /// <summary>
        /// Main raw-text walk. It reads an AI, looks up its length rules, takes the content and
        /// appends "(AI)content" to the result, repeating until the text ends. resDict and keys
        /// receive one entry and one key per field.
        /// </summary>
        [Intellisense(false)]
        public static string FormatAnyway(string rawean, out Dictionary<int, Entry> resDict, out List<int> keys, bool silent)
        {
            string res = "";
            resDict = null;
            keys = null;
            if (String.IsNullOrEmpty(rawean)) return "";
            // Plain EAN-13 or EAN-8 text is not treated as GS1-128 and gives an empty result.
            if (CheckForEan(rawean)) return "";

            // Bracketed text that Split accepts is returned as given. If Split rejects it, the
            // raw-text walk below runs on it instead.
            if (rawean.StartsWith("("))
            {
                Ean128 parsed = Parse(rawean);
                if (parsed != null)
                {
                    resDict = parsed.entries;
                    keys = parsed.eanKeys;
                    return rawean;
                }
            }

            resDict = new Dictionary<int, Entry>();
            keys = new List<int>();

            int pos = 0;
            while (pos < rawean.Length)
            {
                try
                {
                    char currentChar = rawean[pos];
                    // One leading control character or char 232 is skipped as a field separator
                    // before the AI is read.
                    if (char.IsControl(currentChar) || currentChar == (char)232)
                    {
                        pos++;
                        if (pos >= rawean.Length)
                        {
                            break;
                        }
                    }

                    // Only input of a single character stops here. When a single character remains
                    // later in the text, Substring throws and the catch returns an empty string.
                    if (rawean.Length <= 1) break;
                    // The first two characters decide the AI length. 3102001250 starts with 31,
                    // found in expandedAis4, so the AI is 3102; 2401234 gives 240 through
                    // expandedAis3; 10ABC stays AI 10.
                    string aistr = rawean.Substring(pos, 2);
                    bool found4 = false;
                    foreach (string s in expandedAis4)
                        if (aistr == s)
                        {
                            aistr = rawean.Substring(pos, 4);
                            found4 = true;
                            break;
                        }
                    if (!found4)
                        foreach (string s in expandedAis3)
                            if (aistr == s)
                            {
                                aistr = rawean.Substring(pos, 3);
                                break;
                            }

                    AiTagInfo aiinfo = AiDataCenter.GetAiInfo(aistr);
                    if (aiinfo == null)
                    {
                        if (!silent) Log.Write(MultiLang.TR.Translate("AZA5NQ-54", "No information found about AI in EAN128") + " - " + aistr);
                        return string.Empty;
                    }
                    // pos moves past the AI code using AddLength. For the content to start right
                    // after the AI, AddLength has to equal the digits beyond the first two, which
                    // is 2 for aistr 3102.
                    int len = aiinfo.AddLength;

                    // The bracketed AI is written before the content is checked. On any failure
                    // below, the whole result is discarded anyway.
                    res += string.Format("({0})", aistr);

                    pos += len + 2;
                    int lenMin = aiinfo.ContentMinLength;
                    int lenMax = aiinfo.ContentMaxLength;
                    // A minimum or maximum length of zero means the AI table gives no usable rule,
                    // so the walk stops with an empty result.
                    if (lenMin == 0)
                    {
                        if (!silent) Log.Write(string.Format(MultiLang.TR.Translate("AZA5Pw-56", "No information found about the minimum content length in AI '{0}'"), aistr));
                        return "";
                    }
                    if (lenMax == 0)
                    {
                        if (!silent) Log.Write(string.Format(MultiLang.TR.Translate("AZA5Qg-57", "Information about the maximum content length in AI '{0}' was not found"), aistr));
                        return "";
                    }

                    string resval = string.Empty;
                    // If the AI is followed by the end of the text or by a separator, the content
                    // stays empty. The entry is then stored with empty Value and SourceValue.
                    if (rawean.Length > pos)
                    {
                        currentChar = rawean[pos];
                        if (!char.IsControl(currentChar) && (currentChar != (char)232))
                        {
                            // Too few characters for the minimum length throws. The catch below
                            // turns that into an empty result.
                            if (rawean.Length < pos + lenMin)
                            {
                                throw new Exception(); // not enough chars for AI
                            }

                            // The first lenMin characters are taken without a character check.
                            // Only the optional part, up to lenMax, is checked.
                            resval = rawean.Substring(pos, lenMin);
                            pos += lenMin;
                            // With lenMin 1 and lenMax 20, input 10ABC<GS>17 is read as follows.
                            // 'A' is taken, B and C are appended, the GS is read and consumed, and
                            // the loop ends with pos on the 1 of 17.
                            for (int i = 0; i < (lenMax - lenMin); i++)
                            {
                                if (pos >= rawean.Length)
                                {
                                    break;
                                }
                                currentChar = rawean[pos];
                                pos++;
                                if (char.IsControl(currentChar) || (currentChar == (char)232))
                                {
                                    break;
                                }
                                // Characters that are neither letters, digits nor in
                                // allowingSymbols throw, which makes the whole result empty.
                                if (!char.IsLetterOrDigit(currentChar) && (allowingSymbols.IndexOf(currentChar) == -1))
                                    throw new Exception();
                                resval += currentChar.ToString();
                            }
                        }
                    }

                    byte precision = 0;
                    int nai = int.Parse(aistr);
                    string value = string.Empty;
                    // Only non-empty content is scaled by GetAIValue and written after the
                    // bracketed AI. The result string keeps the raw content, not the scaled Value.
                    if (!string.IsNullOrEmpty (resval))
                    {
                        value = GetAIValue(nai, aistr, resval, out precision);
                        res += resval;
                    }
                    // A repeated AI overwrites its entry, but its key is added again.
                    resDict[nai] = new Entry(nai, aistr, value, resval, precision);
                    keys.Add (nai);
                }
                catch (Exception e)
                {
                    // Every failure in the walk, including Substring overruns, is logged unless
                    // silent. The result is then an empty string, while resDict and keys may
                    // already be partly filled.
                    if (!silent) Log.Write(string.Format(MultiLang.TR.Translate("AZA5RQ-58", "EAN128 '{0}' parsing error"), rawean), e);
                    return string.Empty;
                }
            }
            return res;
        }

        /// <summary>
        /// Delegates to EANUPC, which recognises plain EAN-13 and EAN-8 codes.
        /// </summary>
        private static bool CheckForEan(string rawean)
        {
            return EANUPC.IsEAN13(rawean) || EANUPC.IsEAN8(rawean);
        }

        /// <summary>
        /// Non-alphanumeric characters accepted in the optional part of a field; parentheses are
        /// included.
        /// </summary>
        private const string allowingSymbols = "!\"$%&'*+,-./:;<=>?@[]\\^_)(";
        /// <summary>
        /// Two-digit prefixes whose AI is three digits long, such as 24 giving 240. They are
        /// checked only after expandedAis4 finds no match.
        /// </summary>
        private static string[] expandedAis3 = new string[] { "23", "24", "25", "40", "41", "42", "71" };
        /// <summary>
        /// Two-digit prefixes whose AI is four digits long. They are checked first, so 31 turns
        /// 3102001250 into AI 3102 followed by content 001250.
        /// </summary>
        private static string[] expandedAis4 = new string[] { "31", "32", "33", "34", "35", "36", "39", "43", "70", "72", "80", "81", "82" };


    }

}
