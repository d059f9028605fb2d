/*
 * Settings for a CashRegister subclass: a timeout, certificate and private key file names and
 * path, certificate password, group, base URL, INN, address and three label template file names.
 * Apart from plain read-write properties, it overrides GetAdvancedFilesToLoad to report the
 * certificate and key file names.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse
{

    public class OrangeDataSettings : CashRegister
    {
        #region Private fields
        /// <summary>
        /// The timeout is 10000 unless DefaultTimeout is set.
        /// </summary>
        private int _defaultTimeout = 10000;
        private string _certFilePath = "";
        private string _prKeyFileName = "private_key.xml";
        private string _certFileName = "client.pfx";
        /// <summary>
        /// _certPass, _group, _inn and _address have no initializer, so they stay null until
        /// assigned.
        /// </summary>
        private string _certPass;
        private string _group;
        /// <summary>
        /// The base URL has a built-in default; setting BaseURL replaces it entirely.
        /// </summary>
        private string _baseURL = "https://api.orangedata.ru:12003/api/v2/";
        private string _inn;
        private string _address;
        private string _receiptTemplateFileName = "CashRegisterReceipt.lbl";
        private string _printStringTemplateFileName = "CashRegisterPrintString.lbl";
        private string _slipTemplateFileName = "CashRegisterSlip.lbl";
        #endregion
        #region Public Properties

        public string BaseURL
        {
            get { return _baseURL; }
            set { _baseURL = value; }
        }

        public string INN
        {
            get { return _inn; }
            set { _inn = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string PrKeyFileName
        {
            get { return _prKeyFileName; }
            set { _prKeyFileName = value; }
        }

        public string CertFileName
        {
            get { return _certFileName; }
            set { _certFileName = value; }
        }

        public string CertPass
        {
            get { return _certPass; }
            set { _certPass = value; }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public int DefaultTimeout
        {
            get { return _defaultTimeout; }
            set { _defaultTimeout = value; }
        }

        public string CertFilePath
        {
            get { return _certFilePath; }
            set { _certFilePath = value; }
        }

        public string ReceiptTeplateFileName
        {
            get { return _receiptTemplateFileName; }
            set { _receiptTemplateFileName = value; }
        }

        public string PrintStringTemplateFileName
        {
            get { return _printStringTemplateFileName; }
            set { _printStringTemplateFileName = value; }
        }

        public string SlipTemplateFileName
        {
            get { return _slipTemplateFileName; }
            set { _slipTemplateFileName = value; }
        }
        #endregion

        /// <summary>
        /// Builds a new list on each call from the current property values: CertFileName first,
        /// then PrKeyFileName. It lists only the two file names and not CertFilePath. A name set to
        /// null is still added as a null entry.
        /// </summary>
        public override IEnumerable<string> GetAdvancedFilesToLoad()
        {
            return new List<string>()
            {
                CertFileName,
                PrKeyFileName
            };
        }
    }
}
