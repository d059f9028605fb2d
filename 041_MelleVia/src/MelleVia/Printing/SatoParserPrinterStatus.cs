/*
 * Reads the two characters after the first "EN" in a status reply and maps the listed codes to
 * SatoErrorNumber values. A reply without "EN", or with an unlisted code, fails to parse.
 */
using System;

namespace MelleVia.Printing
{
    /// <summary>
    /// Хелпер для парсинга ответа.
    /// </summary>
    public class SatoParserPrinterStatus : SatoParser<SatoPrinterStatus>
    {
        public const string KEY_ERROR_NUMBER = "EN";

        protected override bool Parse(string responseSato)
        {
            int index = responseSato.IndexOf(KEY_ERROR_NUMBER);
            if (index > -1)
            {
                // If fewer than two characters follow "EN", Substring throws. GetStatus catches
                // this and reports Unknown.
                var errorNumberStr = responseSato.Substring(index + KEY_ERROR_NUMBER.Length, 2);
                // Example: a reply holding "EN14" gives PaperEnd, which GetStatus reports as
                // PaperOut.
                switch (errorNumberStr)
                {
                    case "00": 
                        _value = new SatoPrinterStatus(SatoErrorNumber.Online);
                        break;
                    case "01":
                        _value = new SatoPrinterStatus(SatoErrorNumber.Offline);
                        break;
                    case "03":
                        _value = new SatoPrinterStatus(SatoErrorNumber.Memmory);
                        break;
                    case "13":
                        _value = new SatoPrinterStatus(SatoErrorNumber.HeadOpen);
                        break;
                    case "14":
                        _value = new SatoPrinterStatus(SatoErrorNumber.PaperEnd);
                        break;
                    case "15":
                        _value = new SatoPrinterStatus(SatoErrorNumber.RibbonEnd);
                        break;
                }
            }
            // TryParse has already reset _value, so null here means no listed code was found.
            return (_value != null);
        }
    }

    public class SatoPrinterStatus
    {
        public SatoPrinterStatus(SatoErrorNumber errNum)
        {
            Error = errNum;
        }

        public SatoErrorNumber Error { get; private set; }
    }
}
