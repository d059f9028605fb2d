/*
 * Holds a messaging connector's settings as plain properties and does no messaging itself: each
 * IConnector member returns an empty string, null, false or true, or does nothing. The properties
 * fall into groups set by the Category constants. The groups are broker address, queues and
 * credentials for two brokers; a web service with its send timeout; photo paths; kiosk messages
 * and code for route-list outcomes; document removal periods; SMTP notification; and the common
 * Id, Enabled, Timeout and TimeoutBehavaior. DisplayName and Description label each property in a
 * property grid. Every setter stores its value unchanged, with no check or conversion.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using System.Drawing.Design;

namespace Alnotor.Connectivity.ActiveMQ
{
    /// <summary>
    /// Коннектор к сервисам Пегаса через ActiveMQ или IBM WebSphere
    /// </summary>
    [ComVisible(false), DisplayTypeName("ActiveMQ")]
    public class ActiveMQConnector : IConnector
    {
        public enum ActiveMQModel
        {
            PointToPoint,
            PublisherSubscriber
        }

        /// <summary>
        /// Category attributes need compile-time constants, so the group names are const strings.
        /// Properties that share a constant appear under one heading in the grid, and changing a
        /// constant's text moves every property that uses it.
        /// </summary>
        private const string CATEGORY_ACTIVEMQ = "ActiveMQ";

        /// <summary>
        /// Gives the WebSphere properties a heading of their own. Their DisplayName texts repeat
        /// the ActiveMQ ones ("Адрес брокера", "Имя пользователя", "Пароль"), so only the category
        /// tells the two sets apart in the grid.
        /// </summary>
        private const string CATEGORY_IBMMQ = "IBM MQ";

        /// <summary>
        /// Used by the web service address, user, password and SendDirectTimeout.
        /// </summary>
        private const string CATEGORY_PEGAS = "Пегас";

        private const string CATEGORY_PHOTO = "Фотографии";

        private const string CATEGORY_CLIENT = "Киоск";

        private const string CATEGORY_REMOVE_DOCUMENTS = "Удаление документов";

        /// <summary>
        /// Only Timeout and TimeoutBehavaior carry this category.
        /// </summary>
        private const string CATEGORY_BEHAVIOR = "Поведение";

        /// <summary>
        /// Used by all seven SMTP properties, from SmtpUri through SmtpInterval.
        /// </summary>
        private const string CATEGORY_NOTIFY = "Уведомления";

        #region Свойства BrokerUri, QueueDownloadName, QueueUploadName, BrokerUser, BrokerPassword

        /// <summary>
        /// Per its Description this may be a server address or a local folder. The setter accepts
        /// any string, null included, and the field stays null until set.
        /// </summary>
        private string _strBrokerUri;
        /// <summary>
        /// URL брокера
        /// </summary>
        [DisplayName("Адрес брокера")]
        [Category(CATEGORY_ACTIVEMQ)]
        [Description("Адрес брокера (сервер или локальная папка).")]
        public string BrokerUri
        {
            get { return _strBrokerUri; }
            set { _strBrokerUri = value; }
        }

        /// <summary>
        /// Download and upload differ only by the arrow direction in their labels. The two queue
        /// names are stored independently, so nothing stops them from being equal or empty.
        /// </summary>
        private string _strQueueDownloadName;
        /// <summary>
        /// Очередь (Пегас->МС)
        /// </summary>
        [DisplayName("Имя очереди (Пегас->МС)")]
        [Category(CATEGORY_ACTIVEMQ)]
        [Description("Имя очереди (Пегас->МС)")]
        public string QueueDownloadName
        {
            get { return _strQueueDownloadName; }
            set { _strQueueDownloadName = value; }
        }

        private string _strQueueUploadName;
        /// <summary>
        /// Очередь (МС->Пегас)
        /// </summary>
        [DisplayName("Имя очереди (МС->Пегас)")]
        [Category(CATEGORY_ACTIVEMQ)]
        [Description("Имя очереди (МС->Пегас)")]
        public string QueueUploadName
        {
            get { return _strQueueUploadName; }
            set { _strQueueUploadName = value; }
        }

        private string _strBrokerUser;
        /// <summary>
        /// Имя пользователя брокера
        /// </summary>
        [DisplayName("Имя пользователя")]
        [Category(CATEGORY_ACTIVEMQ)]
        [Description("Имя пользователя.")]
        public string BrokerUser
        {
            get { return _strBrokerUser; }
            set { _strBrokerUser = value; }
        }

        /// <summary>
        /// The password sits in the field as given. The PasswordConverter is named by an
        /// assembly-qualified string, so the component model looks up that type only when a grid
        /// asks for this property's converter.
        /// </summary>
        private string _strBrokerPassword;
        /// <summary>
        /// Пароль к брокеру
        /// </summary>
        [DisplayName("Пароль")]
        [Category(CATEGORY_ACTIVEMQ)]
        [Description("Пароль.")]
        [TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
        public string BrokerPassword
        {
            get { return _strBrokerPassword; }
            set { _strBrokerPassword = value; }
        }

        #endregion

        #region Свойства WebSphereUri, WebSphereUpload, WebSphereDownload, WebSphereUser, WebSpherePassword

        /// <summary>
        /// Same set of settings as the ActiveMQ group but with separate fields. Filling in one
        /// broker leaves the other broker's values null.
        /// </summary>
        private string _strWebSphereUri;
        /// <summary>
        /// URL брокера
        /// </summary>
        [DisplayName("Адрес брокера")]
        [Category(CATEGORY_IBMMQ)]
        [Description("Адрес брокера (сервер или локальная папка)")]
        public string WebSphereUri
        {
            get { return _strWebSphereUri; }
            set { _strWebSphereUri = value; }
        }

        /// <summary>
        /// Like the download/upload pair above, the direction comes only from the arrow in the
        /// label, and both names are independent strings.
        /// </summary>
        private string _strWebSphereDownload;
        /// <summary>
        /// Очередь (РТСД->МС)
        /// </summary>
        [DisplayName("Имя очереди (РТСД->МС)")]
        [Category(CATEGORY_IBMMQ)]
        [Description("Имя очереди (РТСД->МС)")]
        public string WebSphereDownload
        {
            get { return _strWebSphereDownload; }
            set { _strWebSphereDownload = value; }
        }

        private string _strWebSphereUpload;
        /// <summary>
        /// Очередь (МС->РТСД)
        /// </summary>
        [DisplayName("Имя очереди (МС->РТСД)")]
        [Category(CATEGORY_IBMMQ)]
        [Description("Имя очереди (МС->РТСД)")]
        public string WebSphereUpload
        {
            get { return _strWebSphereUpload; }
            set { _strWebSphereUpload = value; }
        }

        private string _strWebSphereUser;
        /// <summary>
        /// Имя пользователя брокера
        /// </summary>
        [DisplayName("Имя пользователя")]
        [Category(CATEGORY_IBMMQ)]
        [Description("Имя пользователя.")]
        public string WebSphereUser
        {
            get { return _strWebSphereUser; }
            set { _strWebSphereUser = value; }
        }

        private string _strWebSpherePassword;
        /// <summary>
        /// Пароль к брокеру
        /// </summary>
        [DisplayName("Пароль")]
        [Category(CATEGORY_IBMMQ)]
        [Description("Пароль.")]
        [TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
        public string WebSpherePassword
        {
            get { return _strWebSpherePassword; }
            set { _strWebSpherePassword = value; }
        }

        #endregion

        #region Свойства WebServiceUri, WebServiceUser, WebServicePassword

        /// <summary>
        /// Address of the web service, grouped with its own user, password and send timeout rather
        /// than with either broker.
        /// </summary>
        private string _strWebServiceUri;
        /// <summary>
        /// URL веб-сервиса Пегаса
        /// </summary>
        [DisplayName("Адрес веб-сервиса")]
        [Category(CATEGORY_PEGAS)]
        [Description("Адрес веб-сервиса Пегаса")]
        public string WebServiceUri
        {
            get { return _strWebServiceUri; }
            set { _strWebServiceUri = value; }
        }

        private string _strWebServiceUser;
        /// <summary>
        /// Имя пользователя веб-сервиса
        /// </summary>
        [DisplayName("Имя пользователя")]
        [Category(CATEGORY_PEGAS)]
        [Description("Имя пользователя.")]
        public string WebServiceUser
        {
            get { return _strWebServiceUser; }
            set { _strWebServiceUser = value; }
        }

        private string _strWebServicePassword;
        /// <summary>
        /// Пароль к веб-сервису
        /// </summary>
        [DisplayName("Пароль")]
        [Category(CATEGORY_PEGAS)]
        [Description("Пароль.")]
        [TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
        public string WebServicePassword
        {
            get { return _strWebServicePassword; }
            set { _strWebServicePassword = value; }
        }

        /// <summary>
        /// The default 300000 ms is 300 s, or five minutes. The Description makes 0 mean no
        /// timeout; the setter does not reject negative values.
        /// </summary>
        private int _nSendDirectTimeout = 300000;
        /// <summary>
        /// Тайм-аут для прямой отправки
        /// </summary>
        [DisplayName("Тайм-аут отправки документа (мс)")]
        [Category(CATEGORY_PEGAS)]
        [Description("Тайм-аут в миллисекундах для ожидания отправки документа в Пегас, 0 - тайм-аут не используется")]
        public int SendDirectTimeout
        {
            get { return _nSendDirectTimeout; }
            set { _nSendDirectTimeout = value; }
        }

        #endregion

        #region PhotoPaths

        /// <summary>
        /// The value is held as one string, even though the grid edits it through a string editor
        /// and shows it with a collection-style converter.
        /// </summary>
        private string _strPhotoPaths;
        /// <summary>
        /// Пути сохранения фотографий
        /// </summary>
        [DisplayName("Пути сохранения фотографий")]
        [Category(CATEGORY_PHOTO)]
        [Description("Обмен фотографиями.")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        public string PhotoPaths
        {
            get { return _strPhotoPaths; }
            set { _strPhotoPaths = value; }
        }

        #endregion

        #region Свойства MessageRouteListSuccess, ExecuteRouteListSuccess, MessageRouteListFailed, ExecuteRouteListFailed

        /// <summary>
        /// Starts two success/failed pairs: a message text and a piece of kiosk code for each
        /// outcome of loading a route list. All four are edited with the StringEditor and are null
        /// until set.
        /// </summary>
        private string _strMessageRouteListSuccess;
        /// <summary>
        /// Сообщение киоску при успешной загрузке маршрутного листа
        /// </summary>
        [DisplayName("Сообщение при успешной загрузке МЛ")]
        [Category(CATEGORY_CLIENT)]
        [Description("Сообщение киоску при успешной загрузке маршрутного листа")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string MessageRouteListSuccess
        {
            get { return _strMessageRouteListSuccess; }
            set { _strMessageRouteListSuccess = value; }
        }

        /// <summary>
        /// Kept as an uninterpreted string here; this class never runs or parses it.
        /// </summary>
        private string _strExecuteRouteListSuccess;
        /// <summary>
        /// Код, выполняемый на киоске при успешной загрузке маршрутного листа
        /// </summary>
        [DisplayName("Выполнить при успешной загрузке МЛ")]
        [Category(CATEGORY_CLIENT)]
        [Description("Код, выполняемый на киоске при успешной загрузке маршрутного листа")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ExecuteRouteListSuccess
        {
            get { return _strExecuteRouteListSuccess; }
            set { _strExecuteRouteListSuccess = value; }
        }

        private string _strMessageRouteListFailed;
        /// <summary>
        /// Сообщение киоску при неудачной загрузке маршрутного листа
        /// </summary>
        [DisplayName("Сообщение при неудачной загрузке МЛ")]
        [Category(CATEGORY_CLIENT)]
        [Description("Сообщение киоску при неудачной загрузке маршрутного листа")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string MessageRouteListFailed
        {
            get { return _strMessageRouteListFailed; }
            set { _strMessageRouteListFailed = value; }
        }

        private string _strExecuteRouteListFailed;
        /// <summary>
        /// Код, выполняемый на киоске при неудачной загрузке маршрутного листа
        /// </summary>
        [DisplayName("Выполнить при неудачной загрузке МЛ")]
        [Category(CATEGORY_CLIENT)]
        [Description("Код, выполняемый на киоске при неудачной загрузке маршрутного листа")]
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ExecuteRouteListFailed
        {
            get { return _strExecuteRouteListFailed; }
            set { _strExecuteRouteListFailed = value; }
        }

        #endregion

        #region Свойства удаления документов

        /// <summary>
        /// The default is 2 days for completed documents. Any int is accepted, including 0 or
        /// negatives.
        /// </summary>
        private int _nPeriodRemoveDocuments = 2;
        /// <summary>
        /// Период, через сколько (в днях) удалять завершенные документы
        /// </summary>
        [DisplayName("Период для завершенных документов (дней)")]
        [Category(CATEGORY_REMOVE_DOCUMENTS)]
        [Description("Период, через сколько (в днях) удалять завершенные документы")]
        public int PeriodRemoveDocuments
        {
            get { return _nPeriodRemoveDocuments; }
            set { _nPeriodRemoveDocuments = value; }
        }

        /// <summary>
        /// The default of 3 days is one day longer than the completed-document period. Nothing here
        /// makes this value stay the larger of the two.
        /// </summary>
        private int _nPeriodRemoveAllDocuments = 3;
        /// <summary>
        /// Период, через сколько (в днях) удалять остальные документы (МЛ, и временно завершенные)
        /// </summary>
        [DisplayName("Период для остальных документов (дней)")]
        [Category(CATEGORY_REMOVE_DOCUMENTS)]
        [Description("Период, через сколько (в днях) удалять \"все\" документы (МЛ, и временно завершенные)")]
        public int PeriodRemoveAllDocuments
        {
            get { return _nPeriodRemoveAllDocuments; }
            set { _nPeriodRemoveAllDocuments = value; }
        }

        #endregion

        #region Свойства смтп-рассылки

        /// <summary>
        /// Server address of the SMTP group as a plain string. Any port or scheme it carries is not
        /// split out here.
        /// </summary>
        private string _strSmtpUri;
        /// <summary>
        /// Адрес почтового сервера
        /// </summary>
        [DisplayName("Адрес почтового сервера")]
        [Category(CATEGORY_NOTIFY)]
        [Description("Адрес почтового (SMTP) сервера")]
        public string SmtpUri
        {
            get { return _strSmtpUri; }
            set { _strSmtpUri = value; }
        }

        /// <summary>
        /// A bool field starts false, so SSL/TLS is off until this is set. The BooleanTypeConverter
        /// affects only how the grid shows and edits the value.
        /// </summary>
        private bool _fSmtpSsl;
        /// <summary>
        /// Ssl включен
        /// </summary>
        [DisplayName("Использовать Ssl/Tls")]
        [Category(CATEGORY_NOTIFY)]
        [Description("Использовать Ssl/Tls")]
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool SmtpSsl
        {
            get { return _fSmtpSsl; }
            set { _fSmtpSsl = value; }
        }

        /// <summary>
        /// Credentials for the mail server, kept apart from the broker and web service credentials.
        /// </summary>
        private string _strSmtpUsername;
        /// <summary>
        /// Имя пользователя
        /// </summary>
        [DisplayName("Имя пользователя")]
        [Category(CATEGORY_NOTIFY)]
        [Description("Имя пользователя")]
        public string SmtpUsername
        {
            get { return _strSmtpUsername; }
            set { _strSmtpUsername = value; }
        }

        private string _strSmtpPassword;
        /// <summary>
        /// Пароль
        /// </summary>
        [DisplayName("Пароль")]
        [Category(CATEGORY_NOTIFY)]
        [Description("Пароль")]
        [TypeConverter("Alnotor.Warehouse.Design.PasswordConverter, Alnotor.ZalvaVik.Design")]
        public string SmtpPassword
        {
            get { return _strSmtpPassword; }
            set { _strSmtpPassword = value; }
        }

        /// <summary>
        /// Sender and recipient are stored as entered; no address parsing or list splitting happens
        /// here.
        /// </summary>
        private string _strSmtpFrom;
        /// <summary>
        /// Адрес, от кого отправляется письмо
        /// </summary>
        [DisplayName("От кого")]
        [Category(CATEGORY_NOTIFY)]
        [Description("От кого")]
        public string SmtpFrom
        {
            get { return _strSmtpFrom; }
            set { _strSmtpFrom = value; }
        }

        private string _strSmtpTo;
        /// <summary>
        /// Адрес, кому отправляется письмо
        /// </summary>
        [DisplayName("Кому")]
        [Category(CATEGORY_NOTIFY)]
        [Description("Кому")]
        public string SmtpTo
        {
            get { return _strSmtpTo; }
            set { _strSmtpTo = value; }
        }

        /// <summary>
        /// 2 * 60 gives 120 minutes, two hours. The unit is minutes, unlike the millisecond
        /// timeouts and the day-based removal periods.
        /// </summary>
        private int _nSmtpInterval = 2 * 60;
        /// <summary>
        /// Интервал (в минутах), в течение которого письма по той же проблеме не отправляются повторно
        /// </summary>
        [DisplayName("Интервал отправки сообщений (минуты)")]
        [Category(CATEGORY_NOTIFY)]
        [Description("Интервал, в течении которого (в минутах) не отправляются повторно письма по той же проблеме")]
        public int SmtpInterval
        {
            get { return _nSmtpInterval; }
            set { _nSmtpInterval = value; }
        }

        #endregion

        #region Свойства Id, Enabled, Timeout, TimeoutBehavaior

        /// <summary>
        /// Has no Category attribute, so a property grid places it in its default group instead of
        /// one of the named sections.
        /// </summary>
        private string _strId;
        /// <summary>
        /// Идентификатор
        /// </summary>
        [Description("Идентификатор.")]
        public string Id
        {
            get { return _strId; }
            set { _strId = value; }
        }

        /// <summary>
        /// Browsable(false) hides it from the property grid, but it stays a public read/write
        /// property that code can set.
        /// </summary>
        private bool _fEnabled;
        /// <summary>
        /// Включен
        /// </summary>
        [Browsable(false)]
        public bool Enabled
        {
            get { return _fEnabled; }
            set { _fEnabled = value; }
        }

        /// <summary>
        /// Defaults to 0, which per its Description turns the timeout off. The value is in
        /// milliseconds.
        /// </summary>
        private int _nTimeout;
        /// <summary>
        /// Тайм-аут
        /// </summary>
        [Category(CATEGORY_BEHAVIOR)]
        [Description("Тайм-аут в миллисекундах, 0 - тайм-аут не используется")]
        public int Timeout
        {
            get { return _nTimeout; }
            set { _nTimeout = value; }
        }

        /// <summary>
        /// ThrowException is the default. The enum is written with its full namespace because the
        /// property below has the same name as the enum type.
        /// </summary>
        private TimeoutBehavaior _timeoutBehaviour = Alnotor.Connectivity.TimeoutBehavaior.ThrowException;
        [Category(CATEGORY_BEHAVIOR)]
        [TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
        [Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public TimeoutBehavaior TimeoutBehavaior
        {
            get { return _timeoutBehaviour; }
            set { _timeoutBehaviour = value; }
        }

        #endregion Свойства Id, Enabled, Timeout, TimeoutBehavaior

        #region IConnector Members

        /// <summary>
        /// Получить текст для дерева
        /// </summary>
        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            // Every action gets an empty tree label, whatever its method name.
            return string.Empty;
        }

        /// <summary>
        /// Получить результат метода
        /// </summary>
        public Type GetResultType(InvokeMethodAction action)
        {
            // Returns null for every action, so no result type is advertised for any call.
            return null;
        }

        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
        void IConnectivityBase.Initialize() { }
        /// <summary>
        /// Reports true even before Initialize is called, since Initialize has nothing to set up.
        /// </summary>
        bool IConnectivityBase.Initialized { get { return true; } }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        object IConnector.InvokeMethod(string methodName, object[] args) { return null; }
        bool IConnector.IsSupportDeviceInfoInArgs { get { return false; } }
        /// <summary>
        /// The connector declares no device-info arguments and no timeout handling of its own.
        /// </summary>
        bool IConnector.IsSelfTimeoutBehavior { get { return false; } }
        #endregion
    }
}
