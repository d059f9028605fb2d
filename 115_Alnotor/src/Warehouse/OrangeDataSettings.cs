/*
 * Holds the settings of an internal cash register model derived from CashRegister: a request
 * timeout, key and certificate file names with a certificate password, a base address for REST
 * calls, template file names for receipts, print strings and slips, and organization details.
 * Every property is a plain get/set pair over a private field, with no validation, events or
 * derived values. File names and the address have defaults, while the organization fields and
 * password start as null. The values only take effect in the code that reads them.
 */
using Alnotor.DataCollection.DataAccess;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using System.ComponentModel;
using Alnotor.DataCollection.Collections;
using Alnotor.Common;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Корневой класс обобщённой модели для работы с Orange Data ККМ.
    /// </summary>
    [EntityType(EntityTypeCode.Root)]
    [EntityBind("Alnotor.Warehouse.OrangeDataSettings")]
    [DisplayTypeName("ККМ OrangeDataSettings")]
    [ComVisible(false)]
    internal class OrangeDataSettings : CashRegister
    {

        
        /// <summary>
        /// Таймаут реста.
        /// </summary>        
        public int DefaultTimeout
        {
            // Returns the stored value as is; nothing limits it to a positive number.
            get { return _defaultTimeout; }
            set
            {
                // Any int is accepted, including zero or negative values, and is kept unchanged.
                _defaultTimeout = value;
            }
        }
        /// <summary>
        /// Starts at 10000 on every new instance until the setter overrides it.
        /// </summary>
        private int _defaultTimeout = 10000;


        /// <summary>
        /// Файл закрытого ключа
        /// </summary>        
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PrKeyFileName
        {
            get { return _prKeyFileName; }
            set
            {
                // Stores the name as given; no check is made that the file exists or can be read.
                _prKeyFileName = value;
            }
        }
        private string _certFilePath = "";
        /// <summary>
        /// The default is a bare file name with no directory part.
        /// </summary>
        private string _prKeyFileName = "private_key.xml";

        /// <summary>
        /// Файл сертификата.
        /// </summary>        
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string CertFileName
        {
            get { return _certFileName; }
            set
            {
                // Like the key file name, the value is stored without checking the file.
                _certFileName = value;
            }
        }
        /// <summary>
        /// Default certificate file name, also without any directory part.
        /// </summary>
        private string _certFileName = "client.pfx";

        /// <summary>
        /// Базовый Url для REST вызовов.
        /// </summary>        
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string BaseURL
        {
            get { return _baseURL; }
            set
            {
                // Any string is kept; nothing checks that it is a well-formed absolute address or
                // keeps the trailing slash that the default has.
                _baseURL = value;
            }
        }
        /// <summary>
        /// The default base address is fixed at construction and applies until the setter replaces
        /// it.
        /// </summary>
        private string _baseURL = "https://api.orangedata.ru:12003/api/v2/";


        /// <summary>
        /// Имя шаблона чека.
        /// </summary>        
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string ReceiptTeplateFileName
        {
            get { return _receiptTemplateFileName; }
            set
            {
                _receiptTemplateFileName = value;
            }
        }
        /// <summary>
        /// The receipt, print string and slip template defaults all use the same file extension and
        /// carry no directory.
        /// </summary>
        private string _receiptTemplateFileName = "CashRegisterReceipt.lbl";

        /// <summary>
        /// Имя шаблона строки печати.
        /// </summary>        
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string PrintStringTemplateFileName
        {
            get { return _printStringTemplateFileName; }
            set
            {
                _printStringTemplateFileName = value;
            }
        }
        private string _printStringTemplateFileName = "CashRegisterPrintString.lbl";


        /// <summary>
        /// Имя шаблона шлипа эквайринга.
        /// </summary>        
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string SlipTemplateFileName
        {
            get { return _slipTemplateFileName; }
            set
            {
                _slipTemplateFileName = value;
            }
        }
        /// <summary>
        /// As with the other template names, an empty or null value set here is stored unchanged.
        /// </summary>
        private string _slipTemplateFileName = "CashRegisterSlip.lbl";


        /// <summary>
        /// ИНН для запроса от компании 
        /// </summary>
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string INN
        {
            get { return _inn; }
                   
            set
            {
                // Stored without checking its length or whether it contains only digits.
                _inn = value;
            }
        }

        /// <summary>
        /// Адрес организации (строка из 256 символов)
        /// </summary>        
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Address
        {
            get { return _address; }
                    
            set
            {
                // The summary mentions a 256-character limit, but the setter does not enforce it,
                // so longer strings are stored whole.
                _address = value;
            }
        }
        /// <summary>
        /// Группа компаний в системе (токен доступа) 
        /// </summary>
        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Group
        {
            get { return _group; }
           
            set
            {
                // Assigned directly; an empty or null value is kept as is.
                _group = value;
            }
        }
        /// <summary>
        /// Пароль к файлу сертификата (строка)
        /// </summary>

        [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string CertPass
        {
            get { return _certPass; }
            
            set
            {
                // Kept in memory as an ordinary string field, exactly as passed in.
                _certPass = value;
            }
        }

        private string _certPass;
        private string _group;


       

        /// <summary>
        /// These organization fields and the two above have no initializer, unlike the file-name
        /// and address fields, so their properties return null on a new instance.
        /// </summary>
        private string _inn;
        private string _address;
    }
}
