using Alnotor.DataCollection;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using System.Security.Cryptography.X509Certificates;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Коннектор для работы Монитора маркетинированной продукции
    /// </summary>
    [ComVisible(false)]    

    [DisplayTypeNameAttribute("Для работы с сервисами ГИС МТ (маркировки и прослеживаемости продукции)")]
    public class MarcyroniaConnector : IConnector, IConnectivityBase
    {        
        #region IConnectivityBase implementation
        #region Job-related bits
        /// <summary>
        /// Отмечает, что коннектор будет использоваться для рантайма.
        /// </summary>
        [Browsable(false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Идентфикатор, который можно будет указать в скрипте при коннекте
        /// </summary>
        [Description("Идентификатор")]
        public string Id
        {
            // The setter discards the value, because the identifier is always derived from
            // ProductGroup. Assigning Id changes nothing.
            protected set { }
            get
            {
                // The value is recomputed on every read, so changing ProductGroup changes Id at
                // once.
                return getID();
            }
        }

        /// <summary>
        /// Время ожидания ответа в миллисекундах, 0 - не используется
        /// </summary>
        [Description("Время ожидания ответа в миллисекундах, 0 - не используется")]
        public int Timeout { get; set; }

        /// <summary>
        ///  идентификатор: в случае когда группа - обувь, то просто ISMPModule. Во всех других случаях - с приставкой "ProductGroup"
        /// </summary>
        private string getID()
        {
            // The shoes group keeps the bare identifier, so scripts that connect with that
            // identifier keep resolving to the shoes connector.
            if (ProductGroup == ProductGroup.shoes)
                return "ISMPModule";

            // ToString gives the enum member name, so renaming a member changes the identifier
            // scripts use to connect. Empty names cannot occur for enum members, so name[0] is
            // always present.
            string name = ProductGroup.ToString();
            // Only the first letter is raised: for example, tobacco gives "ISMPModuleTobacco" and
            // lp gives "ISMPModuleLp".
            name = char.ToUpper(name[0]) + name.Substring(1);

            return "ISMPModule" + name;
            
        }

        /// <summary>
        /// Если true - вернет mock-объекты сервиса ISMP. Для тестирования.
        /// </summary>
        [Description("Режим эмулятора")]
        public bool Emulator { get { return _emulator; } set { _emulator = value; } }
        /// <summary>
        /// A new connector starts in emulator mode, so it returns mock service objects until this
        /// is switched off explicitly.
        /// </summary>
        private bool _emulator = true;
        #endregion

        #region Settings

        /// <summary>
        /// Отпечаток сертификата используемого для авторизации в ГИС МТ
        /// </summary>
        [Description("Отпечаток сертификата УКЭП для доступа к ГИС МТ")]
        public string ISMPCertificateThumb { get; set; }
        
        /// <summary>
        /// Url сервиса подписи (который ``СУЗ который эмулируется``). Передается в Dualsource авторизацию как rootCertificateSubjectName
        /// </summary>
        [Description("URI сервиса подписи документов")]
        public string UriSignService { get; set; }

        /// <summary>
        /// Url подключения к сервцис ГИС (например https://domain.com/api/v3)
        /// </summary>
        [Description("Строка подключения к ГИС МТ")]
        public string ISMPConnectionUrl {
            // The getter returns whatever was stored, including null or an empty string, without
            // any check.
            get { return _ismpConnectionUrl; }
            set { _ismpConnectionUrl = value; }
        }
        /// <summary>
        /// The default address points to the demo environment, so a production setup must overwrite
        /// it.
        /// </summary>
        private string _ismpConnectionUrl = "https://demo.lp.crpt.tech/";


        /// <summary>
        /// тэг авторизации для вспомогательных сервисов
        /// </summary>
        [Description("Идентификатор (токен) авторизации СУЗ")]
        public string SUZClientToken { get; set; }
        
        /// <summary>
        /// тэг авторизации для вспомогательных сервисов для omsId
        /// </summary>
        [Description("Идентификатор OmsId для СУЗ")]
        public string SUZOmsId { get; set; }

        /// <summary>
        /// Строка подключения к вспомогательным сервисам
        /// </summary>
        [Description("Строка подключения к СУЗ")]
        public string SUZConnectionUrl { get; set; }

        /// <summary>
        /// Строка подключения к вспомогательному сервису СУЗ для авторизации
        /// </summary>
        [Category("Авторизация с динамическим токеном")]
        [Description("Строка подключения к серверу авторизации СУЗ")]
        public string SUZAuthConnectionUrl { get; set; }
        
        /// <summary>
        /// идентификатор соединения для авторизации
        /// </summary>
        [Category("Авторизация с динамическим токеном")]
        [Description("Идентификатор соединения для авторизации СУЗ")]
        public string SUZConnectionId { get; set; }
        #endregion


        #region Дополнительные данные по ИСМП

        /// <summary>
        /// помимо инн еще и номер договора. не путать с SUZUserAuthentificationData.ClientLogin
        /// </summary>
        [Description("Номер договора с оператором")]
        public string ContractNumber { get; set; }

        /// <summary>
        /// Дата действия договора
        /// </summary>
        [Description("Дата договора с оператором")]
        public DateTime? ContractDate { get; set; }

        /// <summary>
        /// контактное лицо
        /// </summary>
        [Description("Контактное лицо")]
        public string ContactPerson { get; set; }

        /// <summary>
        /// ИНН компании
        /// </summary>
        [Description("ИНН участника")]
        public string INN { get; set; }

        /// <summary>
        /// Идентификатор регистратора эмиссии
        /// </summary>
        [Description("Идентификатор регистратора эмиссии")]
        public string EmissionRegistrarId { get; set; }
        
        /// <summary>
        /// Идентификатор сответствующей этикетки в Центре идентификации кодов
        /// </summary>
        [Description("Идентификатор этикетки для печати")]
        public string LabelTemplateId { get; set; }

        /// <summary>
        /// Адрес отгрузки из его ЛК
        /// </summary>
        [Description("Адрес отгрузки")]
        public string DeliveryAddress { get; set; }

        /// <summary>
        /// кол-во дней-глубина поиска необработанных заказов
        /// </summary>
        [Description("Срок давности закзов для автоэмиссии (дней)")]
        public int CISAutoEmissionDayCount { get { return _CISAutoEmissionDayCount; } set { _CISAutoEmissionDayCount = value; } }
        /// <summary>
        /// By default, orders up to 7 days old are searched for auto-emission. The value is not
        /// range-checked, so zero or a negative number is stored as given.
        /// </summary>
        private int _CISAutoEmissionDayCount = 7;

        /// <summary>
        /// максимальное кол-во заказов обрабатываемых за один поиск
        /// </summary>
        [Description("Максимальное количество заказов для автоэмиссии за раз")]
        public int CISAutoEmissionDocCount { get { return _CISAutoEmissionDocCount; } set { _CISAutoEmissionDocCount = value; } }
        /// <summary>
        /// By default, at most 100 orders are processed per search. This value is also stored
        /// without any check.
        /// </summary>
        private int _CISAutoEmissionDocCount = 100;

        /// <summary>
        /// вводить наименование только тех коды обувки, для которых отправили заказ CISIntRequest
        /// </summary>
        [Description("Эмитировать только заказанные базой коды маркировки")]
        public bool EmitOnlyRequestedCIS { get; set; }
        #endregion

        /// <summary>
        /// фильтр выдачит только указанную продуктовую группу
        /// </summary>
        [LocalizedNameAttribute("ProductGroup", "")]
        [SummaryAttribute("Продуктовая группа", "")]
        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public ProductGroup ProductGroup { get; set; }
        #endregion

        /// <summary>
        /// This is an explicit interface implementation, so the value is reachable only through an
        /// IConnector reference and is not shown as a public property.
        /// </summary>
        string IConnector.TimeoutBehavaior { get { return _timeoutBehavaior; } set { _timeoutBehavaior = value; } }
        private string _timeoutBehavaior;

        /// <summary>
        /// текст для actionов, если коннектор регистрирует actions
        /// </summary>
        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            
            // This connector supplies no display text for any action, whatever action is passed.
            return "";
        }

        /// <summary>
        /// Возвращает тип данных, которые вернut action (чтобы знать, типизировать ли результат)
        /// </summary>
        public Type GetResultType(InvokeMethodAction action)
        {
            // A null result means no result type is reported for any action.
            return null;
        }       
    }
}
