/*
 * Looks up the GS1 company prefix length for a GTIN through one shared Gepir4xService client. That
 * client is created once by the lazily built Instance and reused for every request.
 * GetCompanyPrefixLength returns -1 instead of throwing whenever no usable answer comes back.
 */
using System;
using MelleVia.org.gs1ru.gs46;

namespace MelleVia
{
    public class GEPIRService
    {
        #region Instance

        private static GEPIRService _instance;

        /// <summary>
        /// Возвращает единственный экземпляр класса для работы со статическим полем _instance
        /// </summary>
        public static GEPIRService Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GEPIRService();
                return _instance;
            }
        }

        #endregion

        /// <summary>
        /// Created in the private constructor with Timeout set to 5000, then reused by every call.
        /// </summary>
        private Gepir4xService _service;

        private GEPIRService()
        {
            _service = new Gepir4xService();
            _service.Timeout = 5000;
        }

        /// <summary>
        /// Запрашивает очередную информацию у сервера GEPIRService
        /// и анализирует ответ на предмет наличия длины префиксов
        /// </summary>
        /// <param name="gtin">gtin продукции.</param>
        public int GetCompanyPrefixLength(string gtin)
        {
            // Any exception while building the request or making the call is swallowed and becomes
            // -1 at the end.
            try
            {
                getKeyLicensee q = new getKeyLicensee();
                GepirRequestedKeyType qp = new GepirRequestedKeyType();
                q.getKeyLicensee1 = new GepirRequestedKeyType[] { qp };

                RequestedKeyCodeType codeType = new RequestedKeyCodeType();
                codeType.codeListVersion = "1";
                codeType.Value = "gtin";

                qp.requestedKeyCode = codeType;
                qp.requestedKeyValue = gtin;
                qp.requestedLanguage = new LanguageCodeType();
                qp.requestedLanguage.codeListVersion = "1";
                qp.requestedLanguage.Value = "ru";

                // Only a response with exactly one party and a non-empty prefix yields a length;
                // for example, a prefix "4601234" returns 7.
                getKeyLicenseeResponse r = _service.getKeyLicensee(q);
                if (r.gepirParty == null || r.gepirParty.Length != 1)
                    return -1;
                if (String.IsNullOrEmpty(r.gepirParty[0].gS1CompanyPrefix))
                    return -1;
                return r.gepirParty[0].gS1CompanyPrefix.Length;
            }
            catch (Exception)
            { }
            return -1;
        }
    }
}
