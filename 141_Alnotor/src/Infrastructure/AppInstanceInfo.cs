using System;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Информация об запущенном приложении
    /// </summary>
    [Intellisense(ContextInfo = ContextInfo.Internal | ContextInfo.CreateClrObject)]
    public class AppInstanceInfo
    {
        /// <summary>
        /// Создает объект информации о запущенном инстансе
        /// </summary>
        [Intellisense(false)]
        public AppInstanceInfo()
        {
            IsDataServerEnabled = false;
            IsPrintServerEnabled = false;
        }

        /// <summary>
        /// не используется
        /// </summary>
        string name;
        public string Name {
            get { return name; }
            [Intellisense(false)]
            set { name = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает идентификатор экземпляра
        /// </summary>
        string id;
        public string Id {
            get { return id; }
            [Intellisense(false)]
            set { id = value; }
        }


        /// <summary>
        /// Краткое описание текущего экземпляра
        /// </summary>
        string comment;
        public string Comment
        {
            get { return comment; }
            [Intellisense(false)]
            set { comment = value; }
        }

        /// <summary>
        /// не используется
        /// </summary>
        [Intellisense(false)]
        public AppInstanceMode AppMode { get; set; }

        /// <summary>
        /// не используется
        /// </summary>
        [Intellisense(false)]
        public string MSServerIp { get; set; }

        /// <summary>
        /// Возвращает или устанавливает адрес сервера
        /// </summary>
        [Intellisense(false)]
        public string MSServerAddress { get; set; }

        /// <summary>
        /// Возвращает или устанавливает включение обработки данных для текущего экземпляра
        /// </summary>
        [Intellisense(false)]
        public bool IsDataServerEnabled { get; set; }

        /// <summary>
        /// Возвращает или устанавливает URL адрес обработки данных для текущего экземпляра
        /// </summary>
        [Intellisense(false)]
        public string DataServerUrl { get; set; }


        /// <summary>
        /// Возвращает или устанавливает номер порта обработки данных для текущего экземпляра
        /// </summary>
        [Intellisense(false)]
        public int DataServerPort { get; set; }

        /// <summary>
        /// Возвращает или устанавливает состояние обработки данных для текущего экземпляра
        /// </summary>
        [Intellisense(false)]
        public bool IsDataServerActive { get; set; }

        /// <summary>
        /// Использовать в обработке данных демо режим
        /// </summary>
        bool isDemo = false;
        [Intellisense(ContextInfo = ContextInfo.Internal)]
        public bool IsDemo {
            get { return isDemo; }
            [Intellisense(false)]
            set { isDemo = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает необходимость авторизации на сервере
        /// </summary>
        [Intellisense(false)]
        public bool HasServerAuth { get; set; }

        /// <summary>
        /// Возвращает или устанавливает необходимость использования https на сервере обработки данных
        /// </summary>
        [Intellisense(false)]
        public bool DataServerUseHttps { get; set; }

        /// <summary>
        /// Возвращает или устанавливает необходимость использования https на сервере печати
        /// </summary>
        [Intellisense(false)]
        public bool PrintServerUseHttps { get; set; }

        /// <summary>
        /// Возвращает протокол для использования. В зависимости от свойства DataServerUseHttps
        /// </summary>
        [Intellisense(false)]
        public string DataServerProtocol
        {
            get 
            {
                return DataServerUseHttps ?   "https" : "http";
            }
        }

        /// <summary>
        /// Не используется
        /// </summary>
        [Intellisense(false)]
        public string SafeDataServerUrl
        {
            // Returns DataServerUrl unchanged.
            get {  return  DataServerUrl; } 
        }

        /// <summary>
        /// Возвращает описание состояния обработки данных
        /// </summary>
        [Intellisense(ContextInfo = ContextInfo.Internal)]
        public string DataServerStatusDescription
        {
            get
            {
                // Enabled is checked before Active, so a disabled server reads "not used" even if
                // IsDataServerActive is set.
                if (!IsDataServerEnabled)
                    return MultiLang.TR.Translate("AZAyFg-203", "not used");
                else if (IsDataServerActive)
                    return MultiLang.TR.Translate("AZAyFw-204", "on");
                else
                    return MultiLang.TR.Translate("AZAyGQ-205", "off");
            }
        }

        /// <summary>
        /// Возвращает или устанавливает URL адрес для серверов печати, подключенных к текущему экземпляру
        /// </summary>
        [Intellisense(false)]
        public string PrintServerUrl { get; set; }

        /// <summary>
        /// Возвращает или устанавливает номер порта для серверов печати, подключенных к текущему экземпляру
        /// </summary>
        [Intellisense(false)]
        public int PrintServerPort { get; set; }

        /// <summary>
        /// Не используется
        /// </summary>
        [Intellisense(false)]
        public string SafePrintServerUrl
        {
            get { return PrintServerUrl; } 
        }

        /// <summary>
        /// Возвращает или устанавливает состояние сервера печати для текущего экземпляра
        /// </summary>
        [Intellisense(false)]
        public bool IsPrintServerActive { get; set; }

        /// <summary>
        /// Возвращает или устанавливает включение сервера печати для текущего экземпляра
        /// </summary>
        [Intellisense(false)]
        public bool IsPrintServerEnabled { get; set; }

        /// <summary>
        /// Возвращает описание состояния сервера печати
        /// </summary>
        [Intellisense(ContextInfo = ContextInfo.Internal)]
        public string PrintServerStatusDescription
        {
            get
            {
                // Same key ids as the data server texts, with different fallback strings.
                if (!IsPrintServerEnabled)
                    return MultiLang.TR.Translate("AZAyFg-203", "not used");
                else if (IsPrintServerActive)
                    return MultiLang.TR.Translate("AZAyFw-204", "included"); 
                else
                    return MultiLang.TR.Translate("AZAyGQ-205", "not included"); 
            }
        }


        /// <summary>
        /// AppId and AppName are public to Intellisense for reading only. Their setters are hidden.
        /// </summary>
        string appId;
        /// <summary>
        /// Возвращает или устанавливает идентификатор запущенного приложения
        /// </summary>
        public string AppId
        {
            get { return appId; }
            [Intellisense(false)]
            set { appId = value; }
        }


        string appName;
        /// <summary>
        /// Возвращает или устанавливает имя запущенного приложения
        /// </summary>
        public string AppName
        {
            get { return appName; }
            [Intellisense(false)]
            set { appName = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает краткое описание запущенного приложения
        /// </summary>
        [Intellisense(false)]
        public string AppComment { get; set; }

        /// <summary>
        /// Описание приложения
        /// </summary>
        [XmlSerializable(XmlSerializationType.Standard)]
        public AppDescription AppDescription { get; set; }

        /// <summary>
        /// Описание экземпляра приложения
        /// </summary>
        [XmlSerializable(XmlSerializationType.Standard)]
        public AppInstance AppInstance { get; set; }

        /// <summary>
        /// Настройки запущенного экземпляра
        /// </summary>
        [XmlSerializable(XmlSerializationType.Standard)]
        public AppInstanceSettings AppSettings { get; set; }

        /// <summary>
        /// Сериализация объекта 
        /// </summary>
        public string Serialize()
        {
            // Round trips through AppsManager. Deserialize casts the result, so XML for another
            // type throws InvalidCastException.
            return AppsManager.SaveObjectToString(this);
        }

        /// <summary>
        /// Десериализация объекта 
        /// </summary>
        /// <param name="strXml">XML документ для десереализации</param>
        public static AppInstanceInfo Deserialize(string strXml)
        {
            return (AppInstanceInfo)AppsManager.LoadObjectFromString(strXml);
        }

        /// <summary>
        /// The file an instance's info is kept in, in its folder (AppInstance's last good remote info).
        /// </summary>
        public const string appInfoName = "appInfo.xml";

        /// <summary>
        /// Reads an instance's info from its file.
        /// </summary>
        public static AppInstanceInfo Load(string fileName)
        {
            return (AppInstanceInfo)AppsManager.Serializer.DeserializeFile(fileName);
        }

        /// <summary>
        /// Возвращает строку подключения к серверу MS или IIS в зависимости 
        /// от того, какой режим подключения используется.
        /// </summary>
        [Intellisense(false)]
        public string GetConnectionString()
        {
            // Builds "address:port/Id", or just Id when no address can be found.
            string urlPart = "";

            // With no MSServerAddress the data server URL is used without a default port, so
            // DataServerUrl must not be null here.
            if (string.IsNullOrEmpty(MSServerAddress))
            {
                urlPart = DataServerUrl.ExtractAddressPort("");
            }
            else
            {
                try
                {
                    // 10501 is the default port for MSServerAddress. If parsing throws, the code
                    // falls back to DataServerUrl.
                    urlPart = MSServerAddress.ExtractAddressPort(10501.ToString());
                }
                catch
                {
                    urlPart = DataServerUrl.ExtractAddressPort("");
                }
            }

            // With no address part, the bare instance id is returned.
            if (String.IsNullOrEmpty(urlPart))
                return Id;

            return string.Format("{0}/{1}", urlPart, Id);
        }

        /// <summary>
        /// The instance exchanges through the cloud (the Android client's CloudLite connection; the handheld client's
        /// statistics, crash report and exchange animation read it). In no part: written from its callers; nothing in the
        /// WinForms client sets it.
        /// </summary>
        [Intellisense(false)]
        public bool IsCloudExchangeMode { get; set; }
    }
}
