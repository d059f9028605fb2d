/*
 * Parses GS1-128 (EAN128) barcode text into application identifier (AI) entries and reads them
 * back as strings, numbers and dates. Parse accepts either the bracketed human-readable form or
 * raw scanner data. Raw data goes first through Format, which uses the static prefix and
 * content-length tables to insert "(AI)" markers. Split then cuts the bracketed text into a
 * Hashtable keyed by ApplicationIndentifier, and GetAIValue normalises each value on the way,
 * padding or cutting fixed-width fields and inserting a decimal point for measurement AIs. The
 * typed getters and named properties all read that one table through GetValue and return null, 0
 * or an empty DateTime when an entry is missing or does not parse, while GTIN14 computes the
 * modulo-10 check digit of GTIN, EAN and UPC numbers.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using MelleVia.GS1;

namespace Alnotor.GS1
{
    /// <summary>
    /// Класс для разбора данных из штрихкодов типа EAN128 или RSS14.
    /// </summary>
    /// <remarks>Пример правильного EAN128 штрихкода: =>1050116021112128215271829331731102010072210119283731244711]C13103001199043(21)2123(29)5465(01)212155555555(02)21212155555(90)ohjy7HPy3Yj2hes39vSY0e9ml4sQ=
    /// Пример правильного RSS14 штрихкода: {A} (01) 0 6321 94197546 8(215)56637624470(217)213186843(10)47666479159(21)301231385(17)840229
    /// </remarks>
    public class Ean128 
    {
        /// <summary>
        /// AI-to-Entry table set by Parse or FromEntries; keys are ApplicationIndentifier values,
        /// so all AI strings that map to the same enum value share one slot and the last one
        /// written wins.
        /// </summary>
        Hashtable entries;

        /// <summary>
        /// Private, so instances are created by Parse and FromEntries, which both set entries
        /// before returning.
        /// </summary>
        Ean128()
        {
        }

        /// <summary>
        /// Number of digits that follow the first two in an AI, keyed by those two digits; for
        /// example "31" maps to 2, so the AI read from raw data is four digits such as "3102".
        /// </summary>
        static Dictionary<string, int> aiAddLength = new Dictionary<string, int>();
        /// <summary>
        /// Minimum and maximum content lengths per AI prefix, read through GetMinContentLen and
        /// GetMaxContentLen by longest matching prefix.
        /// </summary>
        static Dictionary<string, int> aiContentMinLength = new Dictionary<string, int>();
        static Dictionary<string, int> aiContentMaxLength = new Dictionary<string, int>();

        /// <summary>
        /// Fills the lookup tables before the class is first used, so Format can rely on them from
        /// its first call.
        /// </summary>
        static Ean128()
        {
            FillAiAddLength();
            FillAiContentLength();
        }

        public string SourceBarcode { get; set; }

        /// <summary>
        /// Looks up by enum value; entries built from an unrecognised AI string are stored under
        /// ApplicationIndentifier.None.
        /// </summary>
        public bool Contains(ApplicationIndentifier ai)
        {
            return entries.Contains(ai);
        }

        /// <summary>
        /// The string is mapped with AIFromString, so "3102" and "3103" both ask about AI310y.
        /// </summary>
        public bool Contains(string ai)
        {
            return Contains(AIFromString(ai));
        }

        /// <summary>
        /// Returns null both when the AI is absent and when its Entry holds a null value, which is
        /// what Split stores for an unrecognised AI.
        /// </summary>
        public string GetValue(ApplicationIndentifier ai)
        {
            object value = entries[ai];

            if (value == null)
                return null;

            return ((Entry)value).Value;
        }

        public string GetValue(string ai)
        {
            return GetValue(AIFromString(ai));
        }

        public string GetStringValue(string ai)
        {
            return GetValue(AIFromString(ai));
        }


        public object GetObjectValue(string ai)
        {
            return GetObjectValue(AIFromString(ai));
        }

        /// <summary>
        /// Chooses the result type by AI: date AIs come back as a boxed DateTime, quantity and
        /// measurement AIs as a boxed double, and everything else as the stored string. A missing
        /// entry gives null rather than the 0 or empty DateTime the typed getters return.
        /// </summary>
        public object GetObjectValue(ApplicationIndentifier ai)
        {
            if (entries[ai] == null)
            {
                return null;
            }

            switch (ai)
            {
                case ApplicationIndentifier.AIx:
                case ApplicationIndentifier.AIy:
                case ApplicationIndentifier.AI00:
                case ApplicationIndentifier.AI01:
                case ApplicationIndentifier.AI02:
                case ApplicationIndentifier.AI10:
                case ApplicationIndentifier.AI20:
                case ApplicationIndentifier.AI21:
                case ApplicationIndentifier.AI23x:
                case ApplicationIndentifier.AI250:
                    {
                        return GetValue(ai);
                    }
                case ApplicationIndentifier.AI11:
                case ApplicationIndentifier.AI13:
                case ApplicationIndentifier.AI15:
                case ApplicationIndentifier.AI17:
                    {
                        return GetDateValue(ai);
                    }
                case ApplicationIndentifier.AI37:
                case ApplicationIndentifier.AI310y:
                case ApplicationIndentifier.AI311y:
                case ApplicationIndentifier.AI315y:
                case ApplicationIndentifier.AI330y:
                    {
                        return GetDoubleValue(ai);
                    }
                // AI30 goes through GetDoubleValue too, so a count such as "12" comes back as 12.0
                // here while Qty30 returns the int 12.
                case ApplicationIndentifier.AI30:
                    {
                        return GetDoubleValue(ai);
                    }
                default:
                    {
                        return GetValue(ai);
                    }
            }
        }

        /// <summary>
        /// Returns 0 for a missing entry and for any text Int32.Parse rejects, so a stored 0 and a
        /// failure look the same to the caller.
        /// </summary>
        public int GetInt32Value(ApplicationIndentifier ai) 
        {
            try
            {
                string value = GetValue(ai);
                if (value == null)
                {
                    return 0;
                }
                return Int32.Parse(value);
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Parses with the invariant culture so the '.' that GetAIValue inserts for measurement AIs
        /// is read as the decimal separator; for example "0001.50" gives 1.5. Missing or
        /// unparseable text gives 0.
        /// </summary>
        public double GetDoubleValue(ApplicationIndentifier ai)
        {
            try
            {
                string value = GetValue(ai);
                if (value == null)
                {
                    return 0;
                }
                return Double.Parse(value,CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Returns default(DateTime) for a missing or unparseable value. For a value ending in
        /// "00", the first four digits are parsed as year and month, giving the first day of that
        /// month; adding one month and taking away one day lands on its last day, so month 02 of a
        /// non-leap year gives the 28th.
        /// </summary>
        public DateTime GetDateValue(ApplicationIndentifier ai)
        {
            try
            {
                string value = GetValue(ai);
                if (value == null)
                {
                    return new DateTime();
                }
                // GS1 dates are yyMMdd. A day of "00" means the last day of the month.
                if (value.Length == 6 && value.EndsWith("00"))
                    return DateTime.ParseExact(value.Substring(0, 4), "yyMM", CultureInfo.InvariantCulture).AddMonths(1).AddDays(-1);
                return DateTime.ParseExact(value, "yyMMdd", CultureInfo.InvariantCulture);
            }
            catch
            { }
            return new DateTime();
        }

        /// <summary>
        /// Copies the table's values into a new array; Hashtable keeps no order, so the result does
        /// not follow the order of the AIs in the barcode.
        /// </summary>
        public Entry[] GetEntries()
        {
            if (entries == null)
            {
                return new Entry[0];
            }

            Entry[] result = new Entry[entries.Values.Count];
            int index = 0;
            foreach (Entry val in entries.Values)
            {
                result[index] = val;
                index++;
            }

            return result;
        }

        /// <summary>
        /// GTIN - Глобальный номер товара - уникальный номер товара в базе данных товаров
        /// </summary>
        public string GTIN
        {
            // Prefers AI01 and falls back to AI02; returns null when neither is present.
            get 
            {
                if (Contains(ApplicationIndentifier.AI01))
                    return GetValue(ApplicationIndentifier.AI01);
                else
                    return GetValue(ApplicationIndentifier.AI02);
            }
        }

        /// <summary>
        /// Reads the same AI01 entry that GTIN prefers.
        /// </summary>
        public string SSCC14
        {
            get
            {
                return GetValue(ApplicationIndentifier.AI01);
            }
        }

        public string SSCC18
        {
            get
            {
                return GetValue(ApplicationIndentifier.AI00);
            }
        }


        /// <summary>
        /// UPC - Universal product code - штрихкод, используемый в Штатах
        /// </summary>
        public string Upc
        {
            // Strips leading zeros from GTIN with UPCfromGTIN; only when that gives null or empty
            // does it try the AI01 value again through SSCC14.
            get
            {
                var upc = UPCfromGTIN(GTIN);
                if (string.IsNullOrEmpty(upc))
                    return UPCfromGTIN(SSCC14);
                return upc;
            }
        }


        /// <summary>
        /// Возвращает колличество товара, указанное в штрихкоде
        /// </summary>
        /// <remarks>Должно быть целым положительным числом</remarks>
        public int Qty
        {
            get
            {
                // GetInt32Value turns a missing or non-numeric AI37 into 0.
                return GetInt32Value(ApplicationIndentifier.AI37);
            }
        }

        public int Qty30
        {
            get
            {
                return GetInt32Value(ApplicationIndentifier.AI30);
            }
        }



        /// <summary>
        /// Возвращает вес товара, указанный в штрихкоде
        /// </summary>
        public double WeightInKg
        {
            get
            {
                // The stored text already carries the decimal point that GetAIValue inserts when
                // the AI's enum value includes the AIy bits, so "3102" with "000150" reads as 1.5.
                return GetDoubleValue(ApplicationIndentifier.AI310y);
            }
        }

        /// <summary>
        /// Возвращает длину товара, указанную в штрихкоде
        /// </summary>
        public double LengthInMeters
        {
            get
            {
                return GetDoubleValue(ApplicationIndentifier.AI311y);
            }
        }
     
        /// <summary>
        /// Возвращает ширину товара, указанную в штрихкоде
        /// </summary>
        public double WidthInMeters
        {
            get
            {
                return GetDoubleValue(ApplicationIndentifier.AI312y);
            }
        }

        /// <summary>
        /// Возвращает глубину товара, указанную в штрихкоде
        /// </summary>
        public double DepthInMeters
        {
            get
            {
                return GetDoubleValue(ApplicationIndentifier.AI313y);
            }
        }

        /// <summary>
        /// Static shortcuts to enum values; AI.GTIN is AI02 and AI.WeightInKg is AI330y, whereas
        /// the GTIN and WeightInKg properties above read AI01 first and AI310y.
        /// </summary>
        public class AI
        {
            AI()
            {

            }
            public static ApplicationIndentifier GTIN { get { return ApplicationIndentifier.AI02; } }
            public static ApplicationIndentifier Qty { get { return ApplicationIndentifier.AI37; } }
            public static ApplicationIndentifier WeightInKg { get { return ApplicationIndentifier.AI330y; } }
            public static ApplicationIndentifier ProductionDate { get { return ApplicationIndentifier.AI11; } }
            public static ApplicationIndentifier PackagingDate { get { return ApplicationIndentifier.AI13; } }

        }

        /// <summary>
        /// Возвращает глобальный номер торговой единицы
        /// </summary>
        public string GCTIN
        {
            // AI8006 is read from raw data as "80" plus two more digits, followed by 18 characters
            // of content.
            get { return GetValue(ApplicationIndentifier.AI8006); }
        }

        /// <summary>
        /// Возвращает дату производства или пустую дату, если она не указана в штрихкоде
        /// </summary>
        public DateTime ProductionDate
        {
            get { return GetDateValue(ApplicationIndentifier.AI11); }
        }

        /// <summary>
        /// Возвращает дату истечения срока годности товара, указанную в штрих-коде, или пустую дату, если она не указана в штрихкоде
        /// </summary>
        public DateTime ExpiredDate
        {
            get { return GetDateValue(ApplicationIndentifier.AI17); }
        }

        /// <summary>
        /// Возвращает дату производства или null, если она не указана в штрихкоде
        /// </summary>
        public string ProductionDateString
        {
            // Raw yyMMdd text, without the day-"00" handling that GetDateValue applies.
            get { return GetValue(ApplicationIndentifier.AI11); }
        }

        /// <summary>
        /// Возвращает дату упаковки товара (складывания в коробку), указанную в штрихкоде
        /// </summary>
        public DateTime PackagingDate
        {
            get { return GetDateValue(ApplicationIndentifier.AI13); }
        }

        /// <summary>
        /// Возвращает дату упаковки товара (складывания в коробку), указанную в штрихкоде
        /// </summary>
        public string PackagingDateString
        {
            get { return GetValue(ApplicationIndentifier.AI13); }
        }

        /// <summary>
        /// Возвращает серийный номер товара из штрихкода
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return GetValue(ApplicationIndentifier.AI21);
            }
        }

        /// <summary>
        /// Разворачивает штрихкод
        /// </summary>
        /// <param name="barcode">Строка с данными штрихкода. Штрих-код должен быть в форме цифр. </param>
        /// Пример штрихкода: (02)9501101530003(37)12
        public static Ean128 Parse(string barcode)
        {
            // A barcode without '(' is taken for raw scanner data and rebuilt through Format;
            // barcode must not be null here, since IndexOf is called on it first.
            if (barcode.IndexOf('(') == -1)
                barcode = Ean128.Format(barcode); //если отсуствует '(' , то передали штриккод возможно не преобразованный в человекочитаемый вид
            // Format returns an empty string on any error, so raw data that cannot be read ends
            // here with null.
            if (String.IsNullOrEmpty(barcode))
                return null;
            // A barcode that yields no AI blocks also gives null, so callers get either null or an
            // instance with at least one entry.
            Hashtable ht = Split(barcode);
            if (ht == null || ht.Count == 0)
                return null;

            Ean128 e128= new Ean128();
            // SourceBarcode keeps the bracketed text, which for raw input is Format's output
            // rather than what was scanned.
            e128.SourceBarcode = barcode;
            e128.entries = ht;

            return e128;
        }

        /// <summary>
        /// Builds an instance from ready entries without any parsing or value conversion; a later
        /// entry with the same AI replaces an earlier one, and SourceBarcode is left null.
        /// </summary>
        public static Ean128 FromEntries(IEnumerable<Entry> entries)
        {
            Ean128 newEan = new Ean128();
            Hashtable newEntries = new Hashtable();
            foreach (Ean128.Entry val in entries)
            {
                newEntries[val.AI] = val;
            }

            newEan.entries = newEntries;

            return newEan;
        }

        /// <summary>
        /// Split ean128 into ai blocks, ["(01) 1444444 (21) 000452"] will be returned as {{01,1444444},{21,000452}}
        /// </summary>
        private static Hashtable Split(string barcode)
        {
            if (barcode == null || barcode.Length == 0)
                return null;

            Hashtable entrys = new Hashtable();
            // индекс, где хранится "текущее положение курсора"
            int index = 0;

            int innerIndex = 0;

            // Each pass takes one "(AI)value" block: the AI is the trimmed text between a '(' and
            // the next ')', and the value runs from there to the next '(' or to the end. For "(01)
            // 1444444 (21) 000452" the passes give "01" with "1444444" and "21" with "000452"; a
            // '(' inside a value would start a new block.
            while (true)
            {
                // найти 1ую открывающую скобку
                index = barcode.IndexOf("(", innerIndex);
                if (index == (-1))
                    break;
                // найти 1ую закрывающую скобку
                innerIndex = barcode.IndexOf(")", index);
                // An unclosed '(' stops the scan and keeps the blocks already read.
                if (innerIndex == (-1))
                    break;
                // получ код и значение
                string ai = barcode.Substring(index+1,innerIndex-index-1).Trim();
                string value;
                index = barcode.IndexOf("(", innerIndex+1);
                if (index == (-1))
                    value = barcode.Substring(innerIndex + 1);
                else
                    value = barcode.Substring(innerIndex + 1, index - innerIndex - 1);

                // Keys by enum value, so a repeated AI overwrites the earlier block, and every
                // unknown AI lands in the single None slot with a null value from GetAIValue.
                ApplicationIndentifier ai2 = AIFromString(ai);
                entrys[ai2] = new Entry(ai2, GetAIValue(ai, value.Trim()));
            }

            return entrys;
        }

        /// <summary>
        /// Drops five, two or one leading zeros, testing the longest run first; for
        /// "00012345678905" the five-zero test fails and "00" matches, giving "012345678905". Null
        /// and empty input come back unchanged.
        /// </summary>
        public static string UPCfromGTIN(string gtin)
        {
            if (gtin == null || gtin.Length == 0)
                return gtin;
            if (gtin.StartsWith("00000"))
                return gtin.Substring(5);
            if (gtin.StartsWith("00"))
                return gtin.Substring(2);
            if (gtin.StartsWith("0"))
                return gtin.Substring(1);

            return gtin;
        }

        /// <summary>
        /// Returns the raw text between "(02)" and the next '(' or the end, untrimmed and without
        /// GetAIValue's conversion; null when "(02)" is absent.
        /// </summary>
        public static string FindGTIN(string barcode)
        {
            int index = barcode.IndexOf("(02)");
            if (index == -1)
                return null;
            int innerIndex = barcode.IndexOf("(", index + 4);
            if (innerIndex == -1)
                innerIndex = barcode.Length;
            
            return barcode.Substring(index + 4, innerIndex - index - 4);
        }

        /// <summary>
        /// Parses ai prefics and extracts type of data, matching this type.
        /// </summary>
        public static ApplicationIndentifier AIFromString(string ai)
        {
            if (ai == null || ai.Length == 0)
                return ApplicationIndentifier.None;

            // Measurement AIs and AI 23 are matched by prefix before the exact comparisons, since
            // their last digits vary; "3102" gives AI310y and any AI starting with "23" gives
            // AI23x.
            if (ai.StartsWith("310"))
                return ApplicationIndentifier.AI310y;
            if (ai.StartsWith("311"))
                return ApplicationIndentifier.AI311y;
            if (ai.StartsWith("312"))
                return ApplicationIndentifier.AI312y;
            if (ai.StartsWith("313"))
                return ApplicationIndentifier.AI313y;
            if (ai.StartsWith("315"))
                return ApplicationIndentifier.AI315y;
            if (ai.StartsWith("330"))
                return ApplicationIndentifier.AI330y;
            if (ai.StartsWith("23"))
                return ApplicationIndentifier.AI23x;

            if (ai == "00")
                return ApplicationIndentifier.AI00;
            if (ai == "01")
                return ApplicationIndentifier.AI01;
            if (ai == "02")
                return ApplicationIndentifier.AI02;
            if (ai == "10")
                return ApplicationIndentifier.AI10;
            if (ai == "11")
                return ApplicationIndentifier.AI11;
            if (ai == "13")
                return ApplicationIndentifier.AI13;
            if (ai == "15")
                return ApplicationIndentifier.AI15;
            if (ai == "17")
                return ApplicationIndentifier.AI17;
            if (ai == "20")
                return ApplicationIndentifier.AI20;
            if (ai == "21")
                return ApplicationIndentifier.AI21;
            if (ai == "240")
                return ApplicationIndentifier.AI240;
            if (ai == "250")
                return ApplicationIndentifier.AI250;
            if (ai == "37")
                return ApplicationIndentifier.AI37;
            if (ai == "30")
                return ApplicationIndentifier.AI30;

            // AIs 90 to 99 each map to their own enum value, matching the entries for them in the
            // Format tables.
            if (ai == "90")
                return ApplicationIndentifier.AI90;
            if (ai == "91")
                return ApplicationIndentifier.AI91;
            if (ai == "92")
                return ApplicationIndentifier.AI92;
            if (ai == "93")
                return ApplicationIndentifier.AI93;
            if (ai == "94")
                return ApplicationIndentifier.AI94;
            if (ai == "95")
                return ApplicationIndentifier.AI95;
            if (ai == "96")
                return ApplicationIndentifier.AI96;
            if (ai == "97")
                return ApplicationIndentifier.AI97;
            if (ai == "98")
                return ApplicationIndentifier.AI98;
            if (ai == "99")
                return ApplicationIndentifier.AI99;
            if (ai == "8006")
                return ApplicationIndentifier.AI8006;

            // Any other text, including AIs that the Format tables know such as "400", maps to
            // None.
            return ApplicationIndentifier.None;
        }

        /// <summary>
        /// Converts ai value according to known value conversions
        /// </summary>
        /// <param name="aiString">ai prefix</param>
        /// <param name="rawvalue">raw value from ean128</param>
        public static string GetAIValue(string aiString, string rawvalue)
        {
            // The enum value comes from aiString and the field width or decimal count comes from
            // its last character, so the full AI text, for example "3102" and not "310", has to be
            // passed.
            ApplicationIndentifier ai = AIFromString(aiString);

            // Unknown AIs yield null, which Split then stores under None.
            if (ai == ApplicationIndentifier.None)
            {
                return null;
            }
            if (rawvalue == null || rawvalue.Length == 0)
            {
                return rawvalue;
            }

            // Tests whether every bit of AIx is also set in ai. In this branch the last AI digit
            // is the field width: with aiString "233" and raw "12" the width is 3 and the result
            // is "120", while a longer raw value is cut to its first three characters.
            if ((ai | ApplicationIndentifier.AIx) == ai)
            {
                int xx = Int32.Parse(aiString.Substring(aiString.Length - 1));
                if (rawvalue.Length < xx)
                {
                    return rawvalue + new string('0', xx - rawvalue.Length);
                }
                if (rawvalue.Length > xx)
                {
                    // temp fix for rf tracking labels
                    return rawvalue.Substring(0, xx);
                }
                return rawvalue;
            }

            // Same bit test for AIy, reached only after the AIx test fails. Here the last AI digit
            // counts the decimal places: "3102" with "000150" gives nn = 2 and the text "0001.50".
            if ((ai | ApplicationIndentifier.AIy) == ai)
            {
                int nn = Int32.Parse(aiString.Substring(aiString.Length - 1));
                
                return rawvalue.Substring(0, rawvalue.Length - nn) + '.' + rawvalue.Substring(rawvalue.Length - nn, nn);
            }

            return rawvalue;
        }

        /// <summary>
        /// Reads AI37 straight from bracketed text without building an instance; returns 0 when
        /// "(37)" is absent or the text does not parse as an int.
        /// </summary>
        public static int GetQty(string barcode)
        {
            int index = barcode.IndexOf("(37)");
            if (index == -1)
                return 0;
            int innerIndex = barcode.IndexOf("(", index + 4);

            if (innerIndex == -1)
                innerIndex = barcode.Length;

            string qty = barcode.Substring(index + 4, innerIndex - index - 4);
            try
            {
                return Int32.Parse(qty);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// True when Format, run without logging, produces non-empty output, which needs at least
        /// four characters and every AI in the data found in the tables.
        /// </summary>
        public static bool IsRawEAN128(string rawean)
        {

            if (string.IsNullOrEmpty(Format(rawean, false)))
                return false;
            return true;
        }

        /// <summary>
        /// Converts from raw ean128 data to human readable form
        /// </summary>
        public static string Format(string rawean, bool logErrors = true)
        {
            // Input shorter than four characters gives an empty string, the same result as any
            // other failure.
            if (String.IsNullOrEmpty(rawean) || rawean.Length < 4)
                return "";

            // Drops a leading "]C1" symbology identifier, compared without case, that a scanner
            // can put in front of GS1-128 data.
            if (rawean.Substring(0, 3).ToLower() == "]c1")
                rawean = rawean.Substring(3);

            string retval = "";
            int raweanPos = 0;

            // Each pass consumes one AI and its content. For "0112345678901231" followed by
            // "3712": "01" adds no digits and has fixed length 14, giving "(01)12345678901231";
            // then "37" reads its one-character minimum "1", takes "2" while under its maximum of
            // 8, stops at the end, and the result is "(01)12345678901231(37)12".
            while (raweanPos < rawean.Length)
            {
                try
                {
                    //retrieve ai prefix
                    string prefix = rawean.Substring(raweanPos, 2);

                    // A two-character prefix missing from aiAddLength ends the whole parse with
                    // "", so one unknown AI discards the AIs already formatted.
                    if (!aiAddLength.ContainsKey(prefix))
                    {
                        if (logErrors)
                        {
                            MelleVia.Log.Write("Не найдена информация о преффиксе в EAN128 - " + prefix);
                        }

                        return "";
                    }
                    int preflen = aiAddLength[prefix];

                    // Re-reads the AI at its full length, for example "3102" for prefix "31" with
                    // two added digits.
                    prefix = rawean.Substring(raweanPos, 2 + preflen);

                    retval += String.Format("({0})", prefix);
                    raweanPos += 2 + preflen;

                    int contentlen = 0;
                    // Looked up by the longest matching prefix of the full AI; 0 means no entry,
                    // which ends the parse.
                    contentlen = GetMinContentLen(prefix);
                    int maxcontentlen = GetMaxContentLen(prefix);

                    if (contentlen == 0)
                    {
                        if (logErrors)
                        {
                            MelleVia.Log.Write("Не найдена информация о минимальной длине содержимого в EAN128 - " + prefix);
                        }

                        return "";
                    }
                    if (maxcontentlen == 0)
                    {
                        if (logErrors)
                        {
                            MelleVia.Log.Write("Не найдена информация о максимальной длине содержимого в EAN128 - " + prefix);
                        }

                        return "";
                    }

                    // The minimum length is taken whatever the characters are; if fewer remain,
                    // Substring throws and the catch below returns "".
                    string content = rawean.Substring(raweanPos, contentlen);
                    raweanPos += contentlen;

                    // Reads further characters up to the maximum, stopping at the end of data, at
                    // a control character such as the group separator that ends a variable-length
                    // field, or at '#'. The stopping character is consumed but not copied, so the
                    // next pass starts right after it.
                    for (int i = 0; i < maxcontentlen - contentlen; i++)
                    {
                        if (raweanPos >= rawean.Length)
                            break;
                        char chr = rawean[raweanPos];
                        raweanPos++;
                        if ((Char.IsControl(chr)) || (chr == '#'))
                            break;

                        content += chr.ToString();
                    }

                    retval += content;
                }
                catch (Exception e)
                {
                    // Any out-of-range Substring, including a single trailing character where a
                    // two-character prefix is expected, lands here and gives "".
                    if (logErrors)
                    {
                        MelleVia.Log.Write("Ошибка парсинга EAN128 " + rawean, e);
                    }

                    return "";
                }
            }

            return retval;
        }


        /// <summary>
        /// Correspondence between EAN 128 preffix and number of digits in it
        /// </summary>
        static void FillAiAddLength()
        {
            // Keys "23", "24", "25", "40", "41" and "42" add one digit to the AI and keys "31" to
            // "36", "80" and "81" add two; the rest are plain two-digit AIs.
            aiAddLength["00"] = 0;
            aiAddLength["01"] = 0;
            aiAddLength["02"] = 0;
            aiAddLength["10"] = 0;
            aiAddLength["11"] = 0;
            aiAddLength["13"] = 0;
            aiAddLength["15"] = 0;
            aiAddLength["17"] = 0;
            aiAddLength["20"] = 0;
            aiAddLength["21"] = 0;
            aiAddLength["22"] = 0;
            aiAddLength["23"] = 1;
            aiAddLength["24"] = 1;
            aiAddLength["25"] = 1;
            aiAddLength["30"] = 0;
            aiAddLength["31"] = 2;
            aiAddLength["32"] = 2;
            aiAddLength["33"] = 2;
            aiAddLength["34"] = 2;
            aiAddLength["35"] = 2;
            aiAddLength["36"] = 2;
            aiAddLength["37"] = 0;
            aiAddLength["40"] = 1;
            aiAddLength["41"] = 1;
            aiAddLength["42"] = 1;
            aiAddLength["80"] = 2;
            aiAddLength["81"] = 2;

            // added by private agreement
            aiAddLength["90"] = 0;
            aiAddLength["91"] = 0;
            aiAddLength["92"] = 0;
            aiAddLength["93"] = 0;
            aiAddLength["94"] = 0;
            aiAddLength["95"] = 0;
            aiAddLength["96"] = 0;
            aiAddLength["97"] = 0;
            aiAddLength["98"] = 0;
            aiAddLength["99"] = 0;
        }

        static void FillAiContentLength()
        {
            // Where minimum and maximum are equal the field is fixed-length, and Format reads
            // exactly that many characters without looking for a separator.
            aiContentMinLength["00"] = 18; aiContentMaxLength["00"] = 18;
            aiContentMinLength["01"] = 14; aiContentMaxLength["01"] = 14;
            aiContentMinLength["02"] = 14; aiContentMaxLength["02"] = 14;
            aiContentMinLength["10"] =  1; aiContentMaxLength["10"] = 20;
            aiContentMinLength["11"] =  6; aiContentMaxLength["11"] =  6;
            aiContentMinLength["13"] =  6; aiContentMaxLength["13"] =  6;
            aiContentMinLength["15"] =  6; aiContentMaxLength["15"] =  6;
            aiContentMinLength["17"] =  6; aiContentMaxLength["17"] =  6;
            aiContentMinLength["20"] =  2; aiContentMaxLength["20"] =  2;
            aiContentMinLength["21"] =  1; aiContentMaxLength["21"] = 20;
            aiContentMinLength["22"] =  1; aiContentMaxLength["22"] = 29;
            aiContentMinLength["23"] =  1; aiContentMaxLength["23"] = 19;
            // Three- and four-digit keys cover AIs whose full form is longer than two digits; the
            // longest-prefix search finds them before any two-digit entry.
            aiContentMinLength["240"] = 1; aiContentMaxLength["240"]= 30;
            aiContentMinLength["250"] = 1; aiContentMaxLength["250"]= 30;
            aiContentMinLength["30"] = 1;  aiContentMaxLength["30"] = 8;
            aiContentMinLength["31"] =  6; aiContentMaxLength["31"] =  6;
            aiContentMinLength["32"] =  6; aiContentMaxLength["32"] =  6;
            aiContentMinLength["33"] =  6; aiContentMaxLength["33"] =  6;
            aiContentMinLength["34"] =  6; aiContentMaxLength["34"] =  6;
            aiContentMinLength["35"] =  6; aiContentMaxLength["35"] =  6;
            aiContentMinLength["36"] =  6; aiContentMaxLength["36"] =  6;
            aiContentMinLength["37"] = 1;  aiContentMaxLength["37"] = 8;
            aiContentMinLength["400"] = 1;  aiContentMaxLength["400"] = 29;
            aiContentMinLength["410"] =13;  aiContentMaxLength["410"] =13;
            aiContentMinLength["411"] =13;  aiContentMaxLength["411"] =13;
            aiContentMinLength["412"] =13;  aiContentMaxLength["412"] =13;
            aiContentMinLength["420"] = 4;  aiContentMaxLength["420"] = 12;
            aiContentMinLength["8001"] = 14;  aiContentMaxLength["8001"] = 14;
            aiContentMinLength["8002"] = 1;  aiContentMaxLength["8002"] = 20;
            aiContentMinLength["8003"] =15;  aiContentMaxLength["8003"] =30;
            aiContentMinLength["8004"] = 1;  aiContentMaxLength["8004"] = 30;
            aiContentMinLength["8005"] = 6;  aiContentMaxLength["8005"] =  6;
            aiContentMinLength["8006"] =18;  aiContentMaxLength["8006"] =  18;
            aiContentMinLength["8100"] = 6;  aiContentMaxLength["8100"] =  6;
            aiContentMinLength["8101"] =10;  aiContentMaxLength["8101"] = 10;
            aiContentMinLength["8102"] = 2;  aiContentMaxLength["8102"] =  2;
            
            // added by private agreement
            aiContentMinLength["90"] = 1;  aiContentMaxLength["90"] = 30;
            aiContentMinLength["91"] = 1;  aiContentMaxLength["91"] = 30;
            aiContentMinLength["92"] = 1;  aiContentMaxLength["92"] = 30;
            aiContentMinLength["93"] = 1;  aiContentMaxLength["93"] = 30;
            aiContentMinLength["94"] = 1;  aiContentMaxLength["94"] = 30;
            aiContentMinLength["95"] = 1;  aiContentMaxLength["95"] = 30;
            aiContentMinLength["96"] = 1;  aiContentMaxLength["96"] = 30;
            aiContentMinLength["97"] = 1;  aiContentMaxLength["97"] = 30;
            aiContentMinLength["98"] = 1;  aiContentMaxLength["98"] = 30;
            aiContentMinLength["99"] = 1;  aiContentMaxLength["99"] = 30;
        }


        static int GetMinContentLen(string aiPref)
        {
            // Tries the whole AI, then shorter prefixes down to two characters: "3102" tries
            // "3102", "310" and "31", and finds 6.
            for (int i = aiPref.Length; i >= 2; i--)
            {
                string prefix = aiPref.Substring(0, i);
                if (aiContentMinLength.ContainsKey(prefix))
                    return aiContentMinLength[prefix];
            }
            return 0;
        }

        /// <summary>
        /// Same longest-prefix search over the maximum table, with 0 when nothing matches.
        /// </summary>
        static int GetMaxContentLen(string aiPref)
        {
            for (int i = aiPref.Length; i >= 2; i--)
            {
                string prefix = aiPref.Substring(0, i);
                if (aiContentMaxLength.ContainsKey(prefix))
                    return aiContentMaxLength[prefix];
            }
            return 0;
        }

        /// <summary>
        /// Immutable pair of enum AI and converted value.
        /// </summary>
        public struct Entry
        {
            ApplicationIndentifier ai;
            string value;

            public Entry(ApplicationIndentifier ai, string value)
            {
                this.ai = ai;
                this.value = value;
            }

            public ApplicationIndentifier AI
            {
                get { return ai; }
            }

            public string Value
            {
                get { return value; }
            }

            /// <summary>
            /// Creates new entry from ai string (like "01", "10" etc.) and string value, corresponding to this ai
            /// </summary>
            public static Entry Create(string ai, string value)
            {
                // Accepts an optional "ai" prefix in any case, so "AI01" and "01" give the same
                // entry; the value goes through GetAIValue, so an unknown AI gives a None entry
                // with a null value.
                if (ai.StartsWith("ai", StringComparison.CurrentCultureIgnoreCase))
                {
                    ai = ai.Substring(2);
                }
                return new Entry(AIFromString(ai), GetAIValue(ai, value));
            }
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [Obsolete]
    public abstract class Epc: MelleVia.GS1.Epc
    {
        /// <summary>
        /// Passes the default EpcScheme value to the base constructor.
        /// </summary>
        protected Epc()
            :base(default(MelleVia.GS1.EpcScheme))
        {
        }
    }

	/// <summary>
	/// Символ системы кодирования GTIN
	/// </summary>
	public static class GTIN14
    {
        /// <summary>
        /// Получить контрольную сумму идентификации товара UPC или GTIN/EAN
        /// </summary>
        /// <param name="data">Первые 12 (или 13) цифр штрих-кода  (или строка str.Substring(0, 12) / str.Substring(0, 13))</param>
        /// <returns>Контрольное число</returns>
        public static int GetCheckSum(string data)
        {
            // Weights digits 3, 1, 3, ... from the rightmost, so the same code serves 12- and
            // 13-digit input, and characters other than '0' to '9' count as 0. For "03600029145"
            // the weighted sum is 58, 10 - 8 = 2, so the check digit is 2; a sum ending in 0 gives
            // 10, which becomes 0. Empty input gives 0, and more than 13 characters throws.
            if (data == null) throw new ArgumentNullException();
            if (data.Length > 13) throw new ArgumentOutOfRangeException("data.Length", String.Format("Data length (={0}) should be <= 13.", data.Length));
			int checkSum = 0;
			for (int i = 0; i < data.Length; i++)
			{
				// Для каждой цифры введённого номера вычислим значение, начиная с последней цифры.
				// Может появиться ситуация "12\0", данные будут обработаны как оканчивающиеся на нулевой символ,
				// поэтому на нём и остановим проверку, установив цифре с таким кодом значение 0. 
				// (Если появится код меньше нуля, или больше 9 - его понимать как '0')
				int digit = data[data.Length - 1 - i] - 48;
				if (digit < 0 || digit > 9) digit = 0;
				// Чётные цифры, начиная с последней, умножаем на три, нечётные - на единицу.
				checkSum += digit * ((i % 2 == 0) ? 3 : 1);
			}

			// Теперь, округляя результат в большую сторону до ближайшего десятка, 
			// вычтем из него исходное значение - получаем контрольное число, конец штрих-кода:

			// Round checksum up to the next multiple of 10:
			checkSum = 10 - (checkSum % 10);
			// Последняя операция: если контрольное число оказалось равно 10, то его следует заменить на 0.
			return (checkSum == 10) ? 0 : checkSum;
        }

        /// <summary>
        /// Получить контрольную сумму идентификации товара UPC или GTIN/EAN
        /// </summary>
        /// <param name="data">Первые 12 (или 13) цифр штрих-кода (или массив с десятичными представлениями на 12 (или 13) последних позициях. new int [] {.., 4, 6, 7} /new int [] {.., 0, 4, 6, 7}</param>
        /// <returns>Контрольное число</returns>
        public static int GetCheckSum(int[] data)
        {
            // Same weighting over integer digits; values outside 0 to 9 count as 0, so {1, 2}
            // gives 2*3 + 1 = 7 and check digit 3.
            if (data == null) throw new ArgumentNullException();
			if (data.Length > 13) throw new ArgumentOutOfRangeException("data.Length", String.Format("Data length (={0}) should be <= 13.", data.Length));
			int checkSum = 0;
			for (int i = 0; i < data.Length; i++)
			{
				// Для каждой цифры введённого номера вычислим значение, начиная с последней цифры.
				// Если в массиве появило отрицательное число, или больше 9-ти - интерпретируем его как 0.
				int digit = data[data.Length - 1 - i];
				if (digit < 0 || digit > 9) digit = 0;
				// Чётные цифры, начиная с последней, умножаем на три, нечётные - на единицу.
				checkSum += digit * ((i % 2 == 0) ? 3 : 1);
			}

			// Теперь, округляя результат в большую сторону до ближайшего десятка, 
			// вычтем из него исходное значение - получаем контрольное число, конец штрих-кода:

			// Round checksum up to the next multiple of 10:
			checkSum = 10 - (checkSum % 10);
			// Последняя операция: если контрольное число оказалось равно 10, то его следует заменить на 0.
			return (checkSum == 10) ? 0 : checkSum;
        }

    }
}
