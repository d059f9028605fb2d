/*
 * Holds the settings for the OrangeData fiscal service cash register, with file names and a base
 * address preset as defaults, and creates the matching cash register object. Every property is a
 * plain read/write field with no checks, so callers may overwrite any default, including with null
 * or empty values.
 */
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.KKM.OrangeData;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Класс хранит данные, позволяющие инициализировать ввд-вывод ФЗ от орандж дата
    /// </summary>
    public class OrangeDataSettings : CashRegister
    {
        /// <summary>
        /// Starts at 10000 until DefaultTimeout is set; any int, zero or negative included, is
        /// stored as given.
        /// </summary>
        private int _defaultTimeout = 10000;
        /// <summary>
        /// Empty until set, unlike the certificate and key file names, which have preset defaults.
        /// </summary>
        private string _certFilePath = "";

        private string _prKeyFileName = "private_key.xml";
        private string _certFileName = "client.pfx";
        private string _baseURL = "https://api.orangedata.ru:12003/api/v2/";

        /// <summary>
        /// The certificate password, group, INN and address start as null until a caller assigns
        /// them.
        /// </summary>
        private string _certPass;
        private string _group;
        private string _inn;
        private string _address;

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

        /// <summary>
        /// The three template file names below (receipt, print string, slip) each have a preset
        /// default used until they are overwritten.
        /// </summary>
        private string _receiptTemplateFileName = "CashRegisterReceipt.lbl";
        public string ReceiptTeplateFileName
        {
            get { return _receiptTemplateFileName; }
            set { _receiptTemplateFileName = value; }
        }

        private string _printStringTemplateFileName = "CashRegisterPrintString.lbl";
        public string PrintStringTemplateFileName
        {
            get { return _printStringTemplateFileName; }
            set { _printStringTemplateFileName = value; }
        }

        private string _slipTemplateFileName = "CashRegisterSlip.lbl";
        public string SlipTemplateFileName
        {
            get { return _slipTemplateFileName; }
            set { _slipTemplateFileName = value; }
        }

        /// <summary>
        /// Returns a new instance on every call; none of this object's fields are passed to it
        /// here.
        /// </summary>
        public override Compact.CashRegister CreateCashRegister()
        {
            return new OrangeDataServiceCashRegister();
        }
    }
}
