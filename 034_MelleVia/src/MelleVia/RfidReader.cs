using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Collections.Concurrent;

using System.Security.Cryptography;
using MelleVia.Helpers;
using Alnotor;
using MelleVia.Etc;
namespace MelleVia
{
#region Классы считывателя

/// <summary>
/// Абстрактный класс считывателя, от него наследуются классы реализации
/// </summary>
#if !WindowsCE
[ComVisible(true)]
[Guid("89DA8E4F-873B-4dd0-B849-1CA4BE86CCA5")]
[ClassInterface(ClassInterfaceType.None)]
#endif
public abstract partial class RfidReader:
	MarshalByRefObject,
	IRfidReader,
	IDisposable
	
{
    /// <summary>
    /// Объект хранит URL текущий
    /// </summary>
    protected string _url;

    /// <summary>
    /// Отображаемое имя считывателя
    /// </summary>
    protected string _displayName;

    #region Абстрактные члены

    /// <summary>
    /// Идентификатор (серийный номер) считывателя
    /// </summary>
    public abstract string Id { get; }

    /// <summary>
    /// Подключен ли считыватель
    /// </summary>
    public abstract bool IsConnected { get; }

    /// <summary>
    /// Реализация подключения к считывателю с логином и паролем
    /// </summary>
    protected abstract void ConnectWithPasswordImpl(string userName, string password);

    /// <summary>
    /// Возвращает возможности считывателя
    /// </summary>
    public abstract RfidReaderCapabilities GetCapabilities();

    public abstract RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword);

    public abstract void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword);

    public abstract void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword);

    public abstract void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock);

    public abstract RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword);

    public abstract RfidTag.TID_BANK ReadTID(string tagId, int accessPassword);

    public abstract RfidTagCollection ReadTIDs(int readTime, int accessPassword);

    public abstract RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword);

    public abstract RfidTagCollection ReadUSERs(int readTime, int accessPassword);

    public abstract void EnableAntenna(int antennaId);

    public abstract void DisableAntenna(int antennaId);

    /// <summary>
    /// Устанавливает мощность передатчика на заданной антенне
    /// </summary>
    public abstract decimal SetTransmitPower(int antennaId, int powerLevel);

    /// <summary>
    /// Реализация отключения от считывателя
    /// </summary>
    protected abstract void DisconnectImpl();

    /// <summary>
    /// Таймаут операций считывателя
    /// </summary>
    public abstract int Timeout { get; set; }

    /// <summary>
    /// Data writing routine (Low Level - try it at your own risk)
    /// </summary>
    public abstract void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout = 7000);

    #endregion

    /// <summary>
    /// Создает считыватель по заданному URL и регистрирует его в общем списке
    /// </summary>
    /// <param name="strUrl">URL считывателя</param>
    protected RfidReader(string strUrl)
    {
        lock (readers)
        {
            _url = strUrl;
            for (int i = 0; i < readers.Count; i++)
            {
                RfidReader existing = readers[i];
                if (UrlsExactEquals(strUrl, existing.Url))
                {
                    readers.RemoveAt(i);
                    i--;
                }
            }
            readers.Add(this);
            WasConnected = false;
        }
    }

    public RfidReader()
    {
        WasConnected = false;
    }

    /// <summary>
    /// Отображаемое имя считывателя
    /// </summary>
    public virtual string DisplayName
    {
        get
        {
            return _displayName;
        }
    }

    /// <summary>
    /// Строковый адрес считывателя. Формат: manufacturer[:protocol[:device]][:port]. Например: \"atid\" или \"nec:eth:/\"
    /// </summary>
    public virtual string Url
    {
        get
        {
            return _url;
        }
    }
    #region Поддержка считывателей извне

    private static string GetAssemblyHomeDir(Assembly ass)
    {
        Uri uri = new Uri(typeof(RfidReader).Assembly.CodeBase);
        return System.IO.Path.GetDirectoryName(uri.LocalPath);
    }
    
    private static List<RfidReadersSupport> supportedList = new List<RfidReadersSupport>();

    internal static void LoadSupportAssemblies()
    {
        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

        foreach (String fileOn in Directory.GetFiles(GetAssemblyHomeDir(typeof(RfidReader).Assembly), "MelleVia.*.dll"))
        {
            try
            {
                foreach (Type type in Assembly.LoadFrom(fileOn).GetTypes())
                {
                    if (typeof(RfidReadersSupport).IsAssignableFrom(type))
                        supportedList.Add(Activator.CreateInstance(type) as RfidReadersSupport);
                }
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка при загрузке dll " + fileOn, ex);
            }
        }

        AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
    }

    private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        System.Reflection.AssemblyName lookingFor = new System.Reflection.AssemblyName(args.Name);
        String fileToLoad = lookingFor.Name + ".dll";

        Assembly ownerAssembly = Assembly.GetExecutingAssembly();
        string path = "";
        if (ownerAssembly != null)
        {
            path = Path.Combine(GetAssemblyHomeDir(ownerAssembly), fileToLoad);
            if (!File.Exists(path))
                path = ""; 
        }     
            
        if(string.IsNullOrEmpty(path))
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileToLoad);
       
        return Assembly.LoadFile(path);
    }
    #endregion

    internal static readonly Regex oldold_urlRegex = new Regex(
        "^(https?://)?((?<model>\\w*?)(\\[(?<login>\\w+?),(?<password>\\w*?)\\])?\\@)?(?<ip>\\d\\d\\d?\\.\\d\\d?\\d?\\.\\d\\d?\\d?\\.\\d\\d?\\d?)(\\:(?<port>\\d+))?$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    internal static readonly Regex old_urlRegex = new Regex(
        "^(?<manufacturer>\\w+?)\\s*(:\\s*(?<model>\\w+\\d+?))?\\s*(:\\s*(?<protocol>usb|(llrp://)?(?<ip>\\d\\d?\\d?\\.\\d\\d?\\d?\\.\\d\\d?\\d?\\.\\d\\d?\\d?)(\\:(?<port>\\d+))?))(\\s+login\\s?=\\s?(?<login>\\w+?)\\s*(,\\s*(password\\s*=\\s*(?<password>\\w*?)))?)?$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    internal static readonly Regex urlRegex = new Regex(
        "^(?<manufacturer>\\w+?)\\s*(:\\s*(?<model>\\w(\\w|\\-)*?))?\\s*(:\\s*(?<protocol>usb|COM\\d\\d?|welverex\\[([A-F]|\\d)+\\]|(llrp://)?(?<ip>\\d\\d?\\d?\\.\\d\\d?\\d?\\.\\d\\d?\\d?\\.\\d\\d?\\d?)(\\:(?<port>\\d+))?))(\\s+login\\s?=\\s?(?<login>\\w+?)\\s*(,\\s*(password\\s*=\\s*(?<password>\\S*?)))?)?$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    internal static readonly Regex urlRemoteRegex = new Regex(
        "^(?<location>\\w+?)\\s*(:\\s*(?<manufacturer>\\w+?))(\\s+mode\\s?=\\s?(?<mode>\\w+?)?)?$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);

    private static VirtualModeProperties virtualMode = new VirtualModeProperties();

    /// <summary>
    /// Список созданных считывателей
    /// </summary>
    internal static readonly List<RfidReader> readers = new List<RfidReader>();

    static RfidReader()
    {
        LoadSupportAssemblies();
    }

    /// <summary>
    /// Валидация url считывателя
    /// </summary>
    /// <param name="url">url считывателя</param>
    /// <returns>Валидный/невалидный адрес</returns>
	public static bool IsUrlValid(string url)
	{
        if (url == null)
            return false;
        return
            url.Equals("virtual") ||
            urlRegex.IsMatch(url) ||
            urlRemoteRegex.IsMatch(url) ||
            old_urlRegex.IsMatch(url) ||
            oldold_urlRegex.IsMatch(url);
	}

    /// <summary>
    /// Сравнивает адрес hostname:port
    /// </summary>
    /// <param name="url">Сравниваемый URL</param>
    /// <returns>Равны ли адреса</returns>
    public bool AddressEquals(string url)
    {
        if (string.IsNullOrEmpty(url))
            return false;
        return ParseUrl(Url).AddressEquals(ParseUrl(url));
    }

    /// <summary>
    /// Разбирает URL. Возможные варианты:
    /// "reader.example:2008 null"
    /// "reader.example 2008 null"
    /// "reader.example 2008 user=user, pass=pass"
    /// </summary>
    /// <param name="url">URL</param>
    /// <returns>Разобранный URL</returns>
	public static ReaderUrl ParseUrl(string url)
    {
        if (url == null)
            throw new ArgumentNullException("url");

        if ("virtual".Equals(url))
        {
            return new ReaderUrl()
            {
                Model = "virtual",
                Manufacturer = "none"
            };
        }

        Match matchOldOld = oldold_urlRegex.Match(url);
        if (matchOldOld.Success)
        {
            return ParseOldUrl(matchOldOld);
        }


        Match matchOld = old_urlRegex.Match(url);
        if (matchOld.Success)
        {
            return ParseNewUrl(matchOld);
        }

        Match match = urlRegex.Match(url);
        if (match.Success)
        {
            return ParseNewUrl(match);
        }

        Match matchRemote = urlRemoteRegex.Match(url);
        if (matchRemote.Success)
        {
            return ParseNewUrl(matchRemote);
        }

        throw new ArgumentException(String.Format(SR.Invalid_url, url), "url");

	}
	/// <summary>
	/// URL распознан, возможно разовый захват ресурсов
	/// </summary>
	/// <param name="m"></param>
	/// <returns></returns>
	protected static ReaderUrl ParseOldUrl(Match m)
	{
	    string protocol = "";
				
		IPAddress ip = IPAddress.Parse(m.Groups["ip"].ToString());

        int port = 0;
				
		Group g;

		g = m.Groups["protocol"];
		if (g != null)
			protocol = g.ToString();

        g = m.Groups["port"];
        if (g != null && g.Length > 0)
            port = int.Parse(g.ToString());				

		string model = "";

		g = m.Groups["model"];
		if (g != null)
			model = g.ToString();

		string login = null;
		string pass = null;

		g = m.Groups["login"];
		if (g != null && g.Length > 0)
		{
			login = g.ToString();
			g = m.Groups["password"];
			if (g != null && g.Length > 0)
				pass = g.ToString();
		    if (pass == null)
		        pass = "";
		}
				
		ReaderUrl result = new ReaderUrl();
		
		result.Manufacturer = "motorola";
		result.Protocol = protocol;
		result.EndPoint = new IPEndPoint(ip, port);
        result.Model = model;
		result.Login = login;
		result.Password = pass;

		return result;
	}

	/// <summary>
	/// URL распознан, возможно разовый захват ресурсов
	/// </summary>
	/// <param name="m"></param>
	/// <returns></returns>
    protected static ReaderUrl ParseNewUrl(Match m)
	{

        IPAddress ip = null;
        int port = 0;
        ReaderUrl result = new ReaderUrl();

        Group g;

        g = m.Groups["location"];
        if (g != null)
            result.Location = g.ToString();

        g = m.Groups["mode"];
        if (g != null)
            result.Mode = g.ToString();

        result.Manufacturer = m.Groups["manufacturer"].ToString();
        g = m.Groups["model"];
        if (g != null)
            result.Model = g.ToString();

        g = m.Groups["protocol"];
        if (g != null)
            result.Protocol = g.ToString();

        g = m.Groups["ip"];
        if (g != null)
            IPAddress.TryParse(g.ToString(), out ip);

        g = m.Groups["port"];
        if (g != null && g.Length > 0)
            port = int.Parse(g.ToString());

        if (ip != null)
            result.EndPoint = new IPEndPoint(ip, port);

        g = m.Groups["login"];
        if (g != null && g.Length > 0)
        {
            result.Login = g.ToString();
            g = m.Groups["password"];
            if (g != null && g.Length > 0)
                result.Password = g.ToString();
            if (result.Password == null)
                result.Password = "";
        }
        return result;
	}

    /// <summary>
    /// Настройки виртуального режима
    /// </summary>
    public static VirtualModeProperties VirtualMode
    {
        get { return virtualMode; }
    }

    /// <summary>
    /// Производитель
    /// </summary>
    public virtual string Manufacturer
    {
        get { return String.Empty; }
    }

    /// <summary>
    /// Модель
    /// </summary>
    public virtual string Model
    {
        get { return String.Empty; }
    }

    private string _deviceId;
    /// <summary>
    /// Идентификатор устройства
    /// </summary>
    public string DeviceId
    {
        get
        {
            if (_deviceId != null)
                return _deviceId;

            if (string.IsNullOrEmpty(Id))
                return string.Empty;

            if (string.IsNullOrEmpty(Manufacturer) || string.IsNullOrEmpty(Model))
                _deviceId = string.Empty;
            else
            {
                string crc = CRC5.GetCRCAsCharString(Manufacturer + '-' + Model + '-' + Id);
                _deviceId = '#' + Manufacturer + '-' + Model + '-' + crc + '-' + Id;
            }

            return _deviceId;
        }
    }

    /// <summary>
    /// Проверить, имеется ли доступ к заданному считывателю
    /// </summary>
    /// <param name="id">Серийный номер, идентификатор считывателя</param>
    public static Boolean? IsLicensed(String id)
    {
        if (virtualMode.Enabled)
            return true;
        if (string.IsNullOrEmpty(id))
            return false;
        // эту фразу нельзя изменить, на неё завязана работа определенных фич в программах наших клиентов
        if (id == "virtual")
        {
            return true; // для демо-считывателя лицензия проверяется на уровне кода
        }
        if (id.IndexOf('<') != -1)
        {
            return null;
        }
        return _license.CheckLocalLicense(id, false);
    }

    /// <summary>
    /// Определяет подключен ли считыватель
    /// </summary>
    public virtual bool IsLoggedIn
    {
        get { return IsConnected; }
    }

    /// <summary>
    /// Был ли считыватель подключен в момент его использования 
    /// </summary>
    [ComVisible(false)]
    public bool WasConnected { get; set; }

    private static RfidReader GetRemoteReader(ReaderUrl url)
    {
        if (String.IsNullOrEmpty(url.Location))
            throw new ArgumentException("Попытка подключения к удаленному считывателю по локальному URL", "url");
        if (!url.Location.Equals("remote", StringComparison.InvariantCultureIgnoreCase))
            throw new ArgumentException("Попытка подключения к удаленному считывателю по локальному URL", "url");
        // нас хотят подключить к удаленному ридеру
        return new RfidRemoteReader(url);
    }

    /// <summary>
    /// Возвращает объект считывателя по заданному URL. 
    /// В случае если в уже есть объект, соответствующий ему, то вернется он 
    /// </summary>
    /// <param name="url">URL считывателя</param>
    /// <returns>Объект считывателя</returns>
    public static RfidReader GetReader(string url)
    {
        if (url == null)
            throw new ArgumentNullException("url");
        // сперва всматриваемся в урл - это локальный или нет. Если локальный, то все ок, готовимся создавать и возвращать его
        RfidReader.ReaderUrl parsedUrl = ParseUrl(url);

        foreach (RfidReader reader in readers)
        {
            if (RfidReader.UrlsExactEquals(url, reader.Url))
                return reader;
        }

        if (VirtualMode.Enabled || "demo".Equals(url, StringComparison.InvariantCultureIgnoreCase) ||
            "virtual".Equals(url, StringComparison.InvariantCultureIgnoreCase))
        {
            return new VirtualRfidReader(url);
        }		
        
        if (!String.IsNullOrEmpty(parsedUrl.Location) && parsedUrl.Location.Equals("remote", StringComparison.InvariantCultureIgnoreCase))
            return GetRemoteReader(parsedUrl); //URL указывает на удаленный ридер			
			

        // а теперь начинаем раздавать этот урл всем поддерживаемым драйверам.
        foreach (RfidReadersSupport rs in supportedList)
        {
            if (rs.IsUrlSupported(parsedUrl))
            {
                RfidReader newReader = rs.CreateReader(parsedUrl);
                if (newReader == null)
                    throw new RfidException("CreateReader(url) == null");
                return newReader;
            }
        }
	   
        throw new ArgumentException(String.Format(SR.Reader_not_supported, url), "url");
    }

    /// <summary>
    /// Удаляет считыватель из списка
    /// </summary>
    /// <param name="reader">Считыватель</param>
    /// <returns></returns>
    public static bool RemoveReader(RfidReader reader)
    {
        if (readers.Contains(reader))
        {
            readers.Remove(reader);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Кодирует пароль для использования в урлах
    /// </summary>
    /// <param name="income"></param>
    /// <returns></returns>
    public static string EncodePass(string income)
    {
        string ret = income;
        if (income != null && income.Length > 0 && income.Substring(0, 1) != "\\")
        {
            byte[] b = Encoding.Default.GetBytes(income);
            ret = "\\" + Convert.ToBase64String(b);
        }
        return ret;
    }

    /// <summary>
    /// Проверяет, не существует ли уже данный считыватель, заданный строкой
    /// с определенными параметрами
    /// </summary>
    /// <param name="url">Сравниваемый параметр -- другой URI</param>
    /// <param name="exUrl">Возвращает фактический адрес, сохраненный в классе</param>
    /// <returns></returns>
    protected static bool ReaderIsBusyMe(string url, out string exUrl)
    {
        foreach (RfidReader reader in readers)
        {
            if (RfidReader.ParseUrl(url).AddressEquals(RfidReader.ParseUrl(reader.Url)) && reader.IsConnected)
            {
                exUrl = reader.Url;
                return true;
            }
        }
        exUrl = null; 
        return false;
    }

    /// <summary>
    /// Раскодирует пароль для использования в урлах
    /// </summary>
    /// <param name="income"></param>
    /// <returns></returns>
    public static string DecodePass(string income)
    {
        string ret = income;
        if (income != null && income.Length > 0 && income.Substring(0, 1) == "\\")
        {
            ret = Encoding.Default.GetString(Convert.FromBase64String(income.Substring(1,
                income.Length - 1)));
        }
        return ret;
    }

    /// <summary>
    /// Сравнивает адреса считывателей
    /// </summary>
    /// <param name="newUrl">Определяет новый считыватель</param>
    /// <param name="storedUrl">Сравниваемый считыватель</param>
    public static bool UrlsExactEquals(string newUrl, string storedUrl)
    {
        bool result = true;
        ReaderUrl newURI = RfidReader.ParseUrl(newUrl);
        ReaderUrl oldURI = RfidReader.ParseUrl(storedUrl);
        if (newURI == null)
            throw new ArgumentNullException("url");

        if (newURI.EndPoint != null && oldURI.EndPoint != null)
        {
            result = newURI.EndPoint.Address.Equals(oldURI.EndPoint.Address);
        }
        else if (newURI.EndPoint != null || oldURI.EndPoint != null)
        {
            if (newURI.EndPoint == null || oldURI.EndPoint == null)
                result = false;
        }
        if (newURI.Location != null && oldURI.Location != null)
        {
            if (!string.Equals(newURI.Location, oldURI.Location, StringComparison.InvariantCultureIgnoreCase))
                result = false;
        }
        else if (newURI.Location != null || oldURI.Location != null)
        {
            result = false;
        }
        if (newURI.Manufacturer != null && oldURI.Manufacturer != null)
        {
            if (!string.Equals(newURI.Manufacturer, oldURI.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
                result = false;
        }

        if (newURI.Protocol != null && oldURI.Protocol != null)
        {
            if (!string.Equals(newURI.Protocol, oldURI.Protocol, StringComparison.InvariantCultureIgnoreCase))
                result = false;
        }

        if (newURI.Login != null && oldURI.Login != null)
        {
            if (!string.Equals(newURI.Login, oldURI.Login, StringComparison.InvariantCulture))
                result = false;
        }
        else if (newURI.Login != null || oldURI.Login != null)
        {
            result = false;
        }

        if (newURI.Password != null && oldURI.Password != null)
        {
            if (!string.Equals(newURI.Password, oldURI.Password, StringComparison.InvariantCulture))
                result = false;
        }
        else if (newURI.Password != null || oldURI.Password != null)
        {
            result = false;
        }
        return result;
    }

    #region Подключение / отключение
    /// <summary>
    /// Возвращает считыватель подключенный по заданному URL.
    /// В случае, если считыватель не найден среди существующих, то вызывается RfidReader.GetReader(),
    /// т.е. создается новый объект
    /// </summary>
    /// <param name="url">URL считывателя</param>
    /// <returns>Подключенный считыватель</returns>
    public static RfidReader ConnectToReader(string url)
    {
        return ConnectToReader(url, null, null);
    }

    /// <summary>
    /// Возвращает считыватель подключенный по заданному URL.
    /// В случае, если считыватель не найден среди существующих, то вызывается RfidReader.GetReader(),
    /// т.е. создается новый объект, к нему подключаемся с заданным логином и паролем.
    /// </summary>
    /// <param name="url">URL считывателя</param>
    /// <param name="userName">Логин</param>
    /// <param name="password">Пароль</param>
    /// <returns>Подключенный считыватель</returns>
    public static RfidReader ConnectToReader(string url, string userName, string password)
    {
        RfidReader reader = RfidReader.GetReader(url);
        reader.ConnectWithPassword(userName, password);
        return reader;
    }

    /// <summary>
    /// Метод отключает все существующие считыватели.
    /// </summary>
    /// <returns></returns>
    public static void DisconnectAllReaders()
    {
        lock (RfidReader.readers)
        {
            foreach (RfidReader reader in readers)
                reader.Disconnect();
            readers.Clear();
        }
    }

    /// <summary>
    /// Подключанием к текущему считывателю. С параметрами, которые имеются у считывателя
    /// актуальными
    /// </summary>
    public void Connect()
    {
        ConnectWithPassword(null, null);
    }

    /// <summary>
    /// Подключение к считывателю с заданием логина и пароля
    /// </summary>
    /// <param name="userName">Логин считывателя</param>
    /// <param name="password">Пароль считывателя</param>
    public void ConnectWithPassword(string userName, string password)
    {
        WasConnected = IsConnected;
        ConnectWithPasswordImpl(userName, password);
        OnConnectWithPassword(WasConnected);
    }

    /// <summary>
    /// Вызывается после метода ConnectWithPassword(), когда считыватель подключен
    /// </summary>
    /// <param name="wasConnected">Статус подключения считывателя до метода ConnectWithPassword()</param>
    protected virtual void OnConnectWithPassword(bool wasConnected)
    {
        WasConnected = true;
    }

    /// <summary>
    /// Интервал между чтениями в милисекундах установлен в ноль (дребезг не фильтруется)
    /// </summary>
    public bool AllowRepetitiveReads
    {
        get { return _nDueTime == 0; }
        set 
        {
            _nDueTime = Int32.MaxValue;
            if (value)
                _nDueTime = 0;
        }
    }

    /// <summary>
    /// Объект может использоватся для задания параметров сбора меток в метод LookupTags
    /// </summary>
    public LookupTagParams LookupTagParams
    {
        get { return lookupTagParams; }
    }

    private LookupTagParams lookupTagParams = new LookupTagParams();

    /// <summary>
    /// Объект содержит параметры переопределяющие параметры сбора данных у отдельных считывателей
    /// </summary>
    public static LookupTagParams LookupTagGlobalParams
    {
        get { return RfidReader.lookupTagGlobalParams; }
    }

    private static LookupTagParams lookupTagGlobalParams = new LookupTagParams();

    #endregion
    #region События
    #region Static-события
    /// <summary>
    /// Статическое событие изменения статуса подключения считывателя
    /// </summary>
    public static event RfidReaderStatusChanged Static_StatusChanged;

    /// <summary>
    /// Статическое событие изменения метки
    /// </summary>
    public static event RfidReadEventHandler Static_TagRead;

    /// <summary>
    /// Статическое событие изменения метки
    /// </summary>
    public static event RfidTagChangedEventHandler Static_TagChanged;

    /// <summary>
    /// Статическое событие появления метки
    /// </summary>
    public static event RfidTagAppearedEventHandler Static_TagAppeared;

    /// <summary>
    /// Статическое событие исчезновения метки
    /// </summary>
    public static event RfidTagDisappearedEventHandler Static_TagDisappeared;

    /// <summary>
    /// Вызывается при изменении статуса подключения считывателя
    /// </summary>
    /// <param name="readerUrl">URL подключенного считывателя</param>
    public static void Static_OnReaderStatusChanged(string readerUrl)
    {
        if(Static_StatusChanged != null)
            Static_StatusChanged(readerUrl);
    }

    /// <summary>
    /// Вызывается при успешном получении метки
    /// </summary>
    /// <param name="sender">Объект-источник метки</param>
    /// <param name="e">Параметры метки</param>
    internal static void Static_OnSuccessfulRead(RfidReader sender, RfidReadEventArgs e)
    {
        if (Static_TagRead != null)
            Static_TagRead(sender, e);
    }

    /// <summary>
    /// Вызывается при успешном изменении метки
    /// </summary>
    /// <param name="sender">Объект-источник метки</param>
    /// <param name="e">Параметры метки</param>
    internal static void Static_OnSuccessfulChanged(RfidReader sender, RfidTagChangedEventArgs e)
    {
        if (Static_TagChanged != null)
            Static_TagChanged(sender, e);
    }

    /// <summary>
    /// Вызывается при появлении новой метки
    /// </summary>
    /// <param name="sender">Объект-источник метки</param>
    /// <param name="e">Параметры метки</param>
    internal static void Static_OnTagAppeared(RfidReader sender, RfidTagAppearedEventArgs e)
    {
        if (Static_TagAppeared != null)
            Static_TagAppeared(sender, e);
    }

    /// <summary>
    /// Вызывается при исчезновении метки
    /// </summary>
    /// <param name="sender">Объект-источник метки</param>
    /// <param name="e">Параметры метки</param>
    internal static void Static_OnTagDisappeared(RfidReader sender, RfidTagDisappearedEventArgs e)
    {
        if (Static_TagDisappeared != null)
            Static_TagDisappeared(sender, e);
    }
    #endregion

    #region Локальные события
    /// <summary>
    /// Событие, возникающее при успешном чтении
    /// </summary>
    public event RfidReadEventHandler TagRead;

    /// <summary>
    /// Событие, возникающее при успешном изменении метки
    /// </summary>
    public event RfidTagChangedEventHandler TagChanged;

    /// <summary>
    /// Событие, возникающее при появлении новой метки
    /// </summary>
    public event RfidTagAppearedEventHandler TagAppeared;

    /// <summary>
    /// Событие, возникающее при исчезновении метки
    /// </summary>
    public event RfidTagDisappearedEventHandler TagDisappeared;

    public event RfidTagButtonEventHandler ButtonPressed;

    protected void OnButtonPressed(int buttonCode, ButtonState state)
    {
        if (ButtonPressed != null)
        {
            ButtonPressed(this, new RfidButtonEventArgs(buttonCode, state));
        }
    }
    #endregion

    /// <summary>
    /// Возвращает текущее значение времени, после которого считается, что метка исчезла
    /// </summary>
    protected virtual double TagLostTime
    {
        get { return 2d * _nDueTime; }
    }

    /// <summary>
    /// Успешное окончание получения данных (Событие-обработчик на успешное окончание работы считывателя)
    ///  --------- Эталонная реализация -----------
    /// </summary>
    protected void OnReadComplete()
    {
	    string tag_;
        tag_ = "OnReadComplete.";
        Log.Write(tag_ + " Start", Log.LogType.Debug);
        try
        {
            // Монопольная блокировка одного потока для обработки OnReadComplete
            lock (lock_onReadComplete)
            {
                Log.Write(tag_ + " lock_onReadComplete lock", Log.LogType.Debug);
                // Чтобы не блокируюсь в цикле.
                _eventReadComplete.Set();
                Log.Write(tag_ + " _eventReadComplete setted", Log.LogType.Debug);

                // Если разрешается повторное считывание меток, то порождается событие на считанную метку и событие удаляется
                if (AllowRepetitiveReads)
                {
                    OnSuccessfulRead(new RfidReadEventArgs(new RfidTag[] { event_Tags_lastTag }));
                    Log.Write(tag_ + " lock_onReadComplete will unlock. AllowRepetitiveReads. Next return", Log.LogType.Debug);
                    return;
                }

                int key = 0;
                if (event_Tags_lastTag.TID != null)
                {
                    key = event_Tags_lastTag.TID.BinaryString.GetHashCode();
                }
                else
                {
                    key = event_Tags_lastTag.TagId.GetHashCode();
                }

                RfidTag tag;

                if (event_tagsLookupDict.TryGetValue(key, out tag))
                {
                    DateTime firstTimeSeen;
                    if (!ca.TryGetValue(key, out firstTimeSeen))
                        firstTimeSeen = tag.FirstTimeSeen;

                    if ((event_Tags_lastTag.LastTimeSeen - firstTimeSeen).TotalMilliseconds < _nDueTime)
                    {
                        Log.Write(tag_ + " lock_onReadComplete will unlock. < _nDueTime. Next return", Log.LogType.Debug);
                        return;
                    }

                    ca[key] = event_Tags_lastTag.LastTimeSeen;

                    tag.LastTimeSeen = event_Tags_lastTag.LastTimeSeen;
                    tag.PeakRSSI = event_Tags_lastTag.PeakRSSI;
                    tag.SeenCount++;

                    OnSuccessfulChanged(new RfidTagChangedEventArgs(new RfidTag[] { tag }));

                    RemoveDisappeared(tag);

                    if (AllowRepetitiveReads == false)
                    {
                        Log.Write(tag_ + " lock_onReadComplete will unlock. NOT AllowRepetitiveReads. Next return", Log.LogType.Debug);
                        return;
                    }
                }
                else
                {
                    tag = event_Tags_lastTag;

                    if (!License.CheckLocalLicense(Id, true))
                    {
                        tag = License.CreateDemoTag(this, tag);
                    }

                    lock (event_tagsLookupDict)
                    {
                        Log.Write(tag_ + " event_tagsLookupDict lock", Log.LogType.Debug);
#if WindowsCE
                        if(!event_tagsLookupDict.ContainsKey(key))
                            event_tagsLookupDict.Add(key, tag);
#else
						event_tagsLookupDict.TryAdd(key, tag);
#endif
                    }
                    Log.Write(tag_ + " event_tagsLookupDict unlock", Log.LogType.Debug);
                    OnTagAppeared(new RfidTagAppearedEventArgs(new RfidTag[] { tag }));
                }

                RemoveDisappeared(tag);

                OnSuccessfulRead(new RfidReadEventArgs(new RfidTag[] { tag }));
            }
        }
        catch (Exception e)
        {
            Log.Write("OnReadComplete", e);
            throw (e);
        }
        finally
        {
            Log.Write(tag_ + " lock_onReadComplete unlock. Finally. End", Log.LogType.Debug);
        }
    }

    /// <summary>
    /// Ищет "пропавшие" метки и удаляет их из списка всех существующих
    /// </summary>
    /// <param name="tag">Проверяемая метка. Если эта метка есть, то остальные будут установлены как пропавшие</param>
    private void RemoveDisappeared(RfidTag tag)
    {
        List<int> _removedKeys = new List<int>();
        foreach (KeyValuePair<int, RfidTag> kvp in event_tagsLookupDict)
        {
            if ((tag.LastTimeSeen - kvp.Value.LastTimeSeen).TotalMilliseconds > TagLostTime)
            {
                OnTagDisappeared(new RfidTagDisappearedEventArgs(new RfidTag[] { kvp.Value }));
                _removedKeys.Add(kvp.Key);
            }
        }
        foreach (int removedkey in _removedKeys)
        {
            RfidTag rem = null;
            event_tagsLookupDict.TryRemove(removedkey, out rem);
        }
    }

    /// <summary>
    /// Порождает событие успешного чтения
    /// </summary>
    /// <param name="e">Метки</param>
    protected virtual void OnSuccessfulRead(RfidReadEventArgs e)
    {
        List<RfidTag> newTags = null;
        if (this._nDueTime > 0)
        {
            newTags = lookupTags_cache.Put(e.Tags, this._nDueTime, _lookupTagsAsync_dueTime);
        }
        else
        {
            newTags = new List<RfidTag>(e.Tags); 
        }
        if (newTags.Count > 0)
        {
            if (Api.Static_DetailedLog)
                Log.Write("RfidReader.OnSuccessfulRead Tag");
            RfidReadEventArgs newE = new RfidReadEventArgs(newTags.ToArray());
            try
            {
                if (TagRead != null)
                    TagRead(this, newE);
                e.Skip |= newE.Skip;
            }
            catch { }
            try
            {
                Static_OnSuccessfulRead(this, newE);
                e.Skip |= newE.Skip;
            }
            catch (Exception)
            {
            }
        }

    }

    protected virtual void OnSuccessfulChanged(RfidTagChangedEventArgs e)
    {
        try
        {
            if (TagChanged != null)
                TagChanged(this, e);
        }
        catch { }
        try
        {
            Static_OnSuccessfulChanged(this, e);
        }
        catch { }
    }

    protected virtual void OnTagAppeared(RfidTagAppearedEventArgs e)
    {
        try
        {
            if (TagAppeared != null)
                TagAppeared(this, e);
        }
        catch { }
        try
        {
            Static_OnTagAppeared(this, e);
        }
        catch { }
    }

    protected virtual void OnTagDisappeared(RfidTagDisappearedEventArgs e)
    {
        try
        {
            if (Api.Static_DetailedLog)
                Log.Write("OnTagDisappeared: " + (2 * this._nDueTime).ToString());
            if (TagDisappeared != null)
                TagDisappeared(this, e);
        }
        catch (Exception ex) { Log.Write(ex); }
        try
        {
            Static_OnTagDisappeared(this, e);
        }
        catch { }
    }


    /// <summary>
	/// Вызывается перед запуском чтения меток, очищает кэш прочитанных меток
	/// </summary>
	/// <param name="e">Параметры события</param>
    protected virtual void OnLookupTagsBeginned(EventArgs e)
    {
        lookupTags_cache.Clear();
    }
	
    #endregion

    #region Методы, об'являемые производными классами

    /// <summary>
    /// При SupportedProtocols = RfidProtocols.Protocol.EPC и Protocol = RfidProtocol.EPC отдает EPC в заданной
    /// таймером readTime продолжительности. Вариант с задернкой после запуска считывания. В данном варианте у считывателя выставляется
    /// время неповторной выдачи.
    /// </summary>
    /// <param name="readTime">Продолжительность чтения в милисекундах</param>
    /// <returns>Собирает массив считанных меток. Метку появляется в массиве 1 раз после срабатывания readTime</returns>
	public RfidTagCollection LookupTags(int readTime)
	{
		return LookupTags(readTime, 0, false, false, false);
	}

    /// <summary>
    /// При SupportedProtocols = RfidProtocols.Protocol.EPC и Protocol = RfidProtocol.EPC отдает EPC в заданной
    /// таймером readTime продолжительности. Вариант с задернкой после запуска считывания. В данном варианте у считывателя выставляется
    /// время неповторной выдачи.
    /// </summary>
    /// <param name="readTime">Продолжительность чтения в милисекундах</param>
    /// <returns> ID считывания</returns>
    public string LookupTagsBegin(int readTime)
    {
        return LookupTagsBegin(readTime, 0, false, false, false);
    }


    /// <summary>
    /// При SupportedProtocols = RfidProtocols.Protocol.EPC и Protocol = RfidProtocol.EPC отдает EPC в заданной
    /// таймером readTime продолжительности. Вариант с задернкой после запуска считывания. В данном варианте у считывателя выставляется
    /// таймер неповторной выдачи.
    /// </summary>
    /// <param name="readTime">Продолжительность чтения в милисекундах</param>
    /// <param name="dueTime">Временной параметр, после которого информация о метке начнет возвращаться</param>
    /// <returns> ID считывания</returns>
    public string LookupTagsBegin(int readTime, int dueTime)
    {
        return LookupTagsBegin(readTime, 0, false, false, false, dueTime);
    }

    /// <summary>
    /// При SupportedProtocols = RfidProtocols.Protocol.EPC и Protocol = RfidProtocol.EPC отдает EPC в заданной
    /// таймером readTime продолжительности. Вариант с задернкой после запуска считывания. В данном варианте у считывателя выставляется
    /// таймер неповторной выдачи.
    /// </summary>
    /// <param name="readTime">Продолжительность чтения в милисекундах</param>
    /// <param name="dueTime">Временной параметр, после которого информация о метке начнет возвращаться</param>
    /// <returns> ID считывания</returns>
    public string LookupTagsBegin(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime)
    {
        OnLookupTagsBeginned(EventArgs.Empty);
        return LookupTagsBegin_Impl(readTime, (uint)password, readTid, readUser, readReserved, dueTime);
    }

    public string LookupTagsBegin(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime, int session)
    {
        OnLookupTagsBeginned(EventArgs.Empty);
        return LookupTagsBegin_Impl(readTime, (uint)password, readTid, readUser, readReserved, dueTime, session);
    }

    public string LookupTagsBegin(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime, int session,
        uint tidReadWordsCount, uint userReadWordsCount)
    {
        OnLookupTagsBeginned(EventArgs.Empty);
        return LookupTagsBegin_Impl(readTime, (uint)password, readTid, readUser, readReserved, dueTime, session,
            tidReadWordsCount, userReadWordsCount);
    }

    /// <summary>
    /// При SupportedProtocols = RfidProtocols.Protocol.EPC и Protocol = RfidProtocol.EPC отдает EPC в заданной
    /// таймером readTime продолжительности. Вариант с задернкой после запуска считывания. В данном варианте у считывателя выставляется
    /// таймер неповторной выдачи.
    /// </summary>
    /// <param name="readTime">Продолжительность чтения в милисекундах</param>
    /// <returns> ID считывания</returns>
    public string LookupTagsBegin(int readTime, int password, bool readTid, bool readUser, bool readReserved)
    {
        return LookupTagsBegin(readTime, password, readTid, readUser, readReserved, Int32.MaxValue);
    }

    /// <summary>
    /// При SupportedProtocols = RfidProtocols.Protocol.EPC и Protocol = RfidProtocol.EPC отдает EPC без ограничения
    /// продолжительности. В данном варианте у считывателя выставляется
    /// время неповторной выдачи.
    /// </summary>
    /// <param name="dueTime">Временной параметр, после которого информация о метке начнет возвращаться</param>
    /// <returns> ID считывания</returns>
    public string LookupTagsBeginInfinite(int password, bool readTid, bool readUser, bool readReserved, int dueTime)
    {
        OnLookupTagsBeginned(EventArgs.Empty);
        return LookupTagsBegin_Impl(-1, (uint)password, readTid, readUser, readReserved, dueTime);
    }

    public string CallLookupTagsBegin_Impl(int readTime, uint password, bool readTid, bool readUser, bool readReserved, int dueTime)
    {
        return LookupTagsBegin_Impl(readTime, password, readTid, readUser, readReserved, dueTime);
    }

    /// <summary>
    /// Позволяет запросить метку по идентификатору. 
    /// </summary>
    /// <param name="tagid">Идентификатор метки</param>
    /// <returns>Метку</returns>
    public RfidTag FetchTag(string tagid)
    {
        return FetchTag(tagid, null);
    }

    public RfidTag FetchTag(string tagid, string commandId)
    {
        return lookupTags_cache.FetchTag(tagid, commandId);
    }


    /// <summary>
    /// Позволяет запросить все накопленные метки 
    /// </summary>
    /// <returns>Все прочитанные метки</returns>
    public RfidTag[] FetchTags()
    {
        return FetchTags(null);
    }

    public RfidTag[] FetchTags(string commandId)
    {
        return lookupTags_cache.FetchTags(commandId);
    }

    /// <summary>
    /// Вызывается при окончании чтения. Статическое событие
    /// </summary>
    public static event LookupTagsEndedEventHandler Static_LookupTagsEnded;

    internal static void Static_OnLookupTagsEnded(RfidReader sender, LookupTagsEndedEventArgs e)
    {
        if (Static_LookupTagsEnded != null)
        {
            new System.Threading.Thread(delegate(object o)
            {
                Static_LookupTagsEnded(sender, e);
            }).Start();
        }
    }

    protected void CheckConnection()
    {
        if (!IsConnected)
            throw new InvalidOperationException(SR.RFID_reader_is_not_connected);
    }

    /// <summary>
    /// Событие о завершении LookupTags. args.Tags - прочитанные метки, args.EndType -
    /// причина остановки чтения.
    /// </summary>
    public event LookupTagsEndedEventHandler LookupTagsEnded;

    protected virtual void OnLookupTagsEnded(LookupTagsEndedEventArgs e)
    {
        try
        {
            if (LookupTagsEnded != null)
            {
                new System.Threading.Thread(delegate(object o)
                {
                    LookupTagsEnded(this, e);
                }).Start();
            }
        }
        catch { }
        try
        {
            Static_OnLookupTagsEnded(this, e);
        }
        catch { }
    }

    /// <summary>
    /// Метод, необходимый в основном для реализации MRREmu.
    /// Генерирует событие LookupTagsEnded с теми параметрами, которые
    /// пришли в e.
    /// </summary>
    /// <param name="e"></param>
    public void RaiseLookupTagsEnded(LookupTagsEndedEventArgs e)
    {
        if (LookupTagsEnded != null)
            LookupTagsEnded(this, e);
    }

    /// <summary>
    /// Метод берет делегаты у события LookupTagsEnded,
    /// который был бы раскрыт при вызове RaiseLookupTagsEnded.
    /// 
    /// Затем, отдаёт список делегатов.
    /// 
    /// Необходимо разработчику самому раскрывать вызовы делегатов.
    /// </summary>
    /// <returns></returns>
    protected System.Delegate[] GetLookupTagsEndedDelegates()
    {
        if (LookupTagsEnded == null)
            return null;

        return LookupTagsEnded.GetInvocationList();
    }

    protected System.Delegate[] GetTagReadDelegates()
    {
        if (TagRead == null)
            return null;

        return TagRead.GetInvocationList();
    }

    /// <summary>
    /// Метод позволяет вызвать событие reader.TagRead с параметрами e
    /// </summary>
    /// <param name="e"></param>
    public void RaiseTagRead(RfidReadEventArgs e)
    {
        if (TagRead != null)
            TagRead(this, e);
    }

    /// <summary>
    /// Метод позволяет вызвать событие reader.TagChanged с параметрами e
    /// </summary>
    /// <param name="e"></param>
    public void RaiseTagChanged(RfidTagChangedEventArgs e)
    {
        if (TagChanged != null)
            TagChanged(this, e);
    }

    /// <summary>
    /// Метод позволяет вызвать событие reader.TagAppeared с параметрами e
    /// </summary>
    /// <param name="e"></param>
    public void RaiseTagAppeared(RfidTagAppearedEventArgs e)
    {
        if (TagAppeared != null)
            TagAppeared(this, e);
    }

    /// <summary>
    /// Метод позволяет вызвать событие reader.TagDisappeared с параметрами e
    /// </summary>
    /// <param name="e"></param>
    public void RaiseTagDisappeared(RfidTagDisappearedEventArgs e)
    {
        if (TagDisappeared != null)
            TagDisappeared(this, e);
    }

    /// <summary>
    /// Статическое событие успешной записи
    /// </summary>
    public static event RfidWriteEventHandler Static_TagWrite;

    /// <summary>
    /// Вызывается при успешной записи
    /// </summary>
    /// <param name="sender">Объект-источник метки</param>
    /// <param name="e">Параметры метки</param>
    internal static void Static_OnSuccessfulWrite(RfidReader sender, RfidWriteEventArgs e)
    {
        if (Static_TagWrite != null)
            Static_TagWrite(sender, e);
    }

    /// <summary>
    /// Событие, возникающее при успешной записи метки
    /// </summary>
    public event RfidWriteEventHandler TagWrite;

    /// <summary>
    /// Вызывается при успешной записи метки (никакого съема информации не происходит)
    /// </summary>
    protected virtual void OnSuccessfulWrite(RfidWriteEventArgs e)
    {
        try
        {
            if (TagWrite != null)
                TagWrite(this, e);
        }
        catch { }
        try
        {
            Static_OnSuccessfulWrite(this, e);
        }
        catch { }
    }

    [Obsolete]
    public RfidTag.EPCUII_BANK ReadEPC(string tagId, int accessPassword)
    {
		return ReadEPCUII(tagId, accessPassword);
    }

    [Obsolete]
	public void WriteEPC(string tagId, MelleVia.GS1.Epc epc, int accessPassword)
    {
        WriteEPCUII(tagId, epc, accessPassword);
    }

    public void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword)
    {
        WriteEPCUIIforTID(tagId, tid, epcuii, accessPassword, false);
    }

    /// <summary>
    /// Default implementation for Write with transmit power setup.
    /// </summary>
    public virtual void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, 
        bool _lock, int writePower)
    {
        Dictionary<int, int> origPower = _setTransmitPowerForAllEnabledAntenna(writePower);
        try
        {
            this.WriteEPCUIIforTID(tagId, tid, epcuii, accessPassword, _lock);
        }
        finally
        {
            _resoreTransmitPower(origPower);
        }
    }

    private void _resoreTransmitPower(Dictionary<int, int> powerLevels)
    {
        foreach (KeyValuePair<int, int> pair in powerLevels)
        {
            SetTransmitPower(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Default implementation for Write with unknown pc field size, we use epcuii length
    /// (pc bits will not be pretty validated)
    /// </summary>
    public virtual void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, short pcBits, ObjectIdentity epcuii,
        int accessPassword, bool _lock)
    {
        var filter = CreateFilterForWrite(tagId, tid);
        
        RfidTag.EPCUII_BANK newEpc = new RfidTag.EPCUII_BANK(epcuii, (ushort)pcBits);
        MelleVia.Etc.TagDataForWriting data =
            MelleVia.Etc.TagDataForWriting.CreateForPCAndTagId(newEpc.BinaryString.Substring(4), 
                (uint)(accessPassword));
            
        this.WriteLowLevel(filter, data, 7000, _lock);
    }

    public virtual MelleVia.Etc.TargetTagFilter CreateFilterForWrite(string tagId, RfidTag.TID_BANK tid)
    {
        return MelleVia.Etc.TargetTagFilter.CreateByTID(tid.BinaryString, 0u);
    }

    public virtual void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid,
        RfidTag.EPCUII_BANK.PC_FIELD pcBits, ObjectIdentity epcuii, int accessPassword, bool _lock)
    {
        // We assume that user wants to update epc bits, so we create fake, but valid pc field for generic method
        short fullpc = RfidTag.EPCUII_BANK.PC_FIELD.CreatePCBits(epcuii.BinaryString.Length / 4, 
            pcBits.UMI, pcBits.XI, !(epcuii.IsGs1EPC), 0); 
        WriteEPCUIIforTID(tagId, tid, fullpc, epcuii, accessPassword, _lock);
    }


    private Dictionary<int, int> _setTransmitPowerForAllEnabledAntenna(int transmitPower)
    {
        var origPower = new Dictionary<int, int>();
        foreach (var antenna in this.GetCapabilities().Antennas)
        {
            if (antenna.IsConnected == true && antenna.IsEnabled == true)
            {
                origPower.Add(antenna.Id, (int)Math.Round(antenna.TransmitPower, MidpointRounding.AwayFromZero));
                this.SetTransmitPower(antenna.Id, transmitPower);
            }
        }
        return origPower;
    }

    [Obsolete]
    public void WriteEPCforTID(string tagId, RfidTag.TID_BANK tid, MelleVia.GS1.Epc epc, int accessPassword)
    {
        WriteEPCUIIforTID(tagId, tid, epc, accessPassword);
    }

    /// <summary>
    /// Устанавливает мощность передатчика на всех антеннах.
    /// </summary>
    /// <param name="powerLevel">Мощность для установки</param>
    /// <returns>Возвращает 0</returns>
    public virtual uint SetTransmitPower(int powerLevel)
    {
        RfidAntennaInfoCollection ai = GetCapabilities().Antennas;
        if (ai.Count == 0)
            return 0;
        foreach (RfidAntennaInfo i in ai)
        {
            try
            {
                SetTransmitPower(i.Id, powerLevel);
            }
            catch { }
        }
        return 0;
    }

    /// <summary>
    /// Отключает считыватель.
    /// </summary>
    public void Disconnect()
	{
        if (!IsConnected)
            return;
        LookupTagsEnd();
        DisconnectImpl();
        WasConnected = false;
    }


    /// <summary>
    /// Отключает считыватель
    /// </summary>
    public virtual void Dispose()
    {		
        Disconnect();
    }
	#endregion

    #region Методы класса

    /// <summary>
    /// Статическое свойство появления нового считывателя
    /// </summary>
    public static event ReaderFoundEventHandler ReaderFound;
    private static void OnReaderFound(RfidReader reader)
    {
        if (ReaderFound != null)
        {
            try
            {
                ReaderFound(reader);
            }
            catch { }
        }
    }

    /// <summary>
    /// Возвращает все считыватели, подключенные к компьютеру
    /// </summary>
    /// <returns>коллекция считывателей или null если ничего не подключено</returns>
    public static RfidReaderCollection LookupReaders()
    {
        return LookupReaders_Private(false, false);
    }

    /// <summary>
    /// Печать находит только локально подключенные считыватели.
    /// </summary>
    /// <returns>коллекция считывателей или null если ничего не подключено</returns>
    public static RfidReaderCollection LookupLocalReaders()
    {
        return LookupReaders_Private(false, true);
    }

    /// <summary>
    /// Возвращает все считыватели, подключенные к компьютеру и порождает статические события появления каждого нового считывателя. Неблокирующей вызов.
    /// </summary>
    public static void LookupReadersBegin()
    {
        LookupReaders_Private(true, false);
    }

    /// <summary>
    /// Метод для поиска считывателей.
    /// </summary>
    /// <param name="async">Опрашивать считыватели в асинхронном режиме</param>
    /// <param name="onlyLocals">Опрашивать только считыватели, подключенные к компьютеру</param>
    /// <returns>Коллекция найденных считывателей</returns>
    private static RfidReaderCollection LookupReaders_Private(bool async, bool onlyLocals)
    {
        RfidReaderCollection result = new RfidReaderCollection();
        if (virtualMode.Enabled)
        {
            VirtualRfidReader newReader = new VirtualRfidReader("virtual");
            result.Add(newReader);
            if (async)
                OnReaderFound(newReader);
        }

        ReaderFoundEventHandler readerFound = null;
        if (async)
            readerFound = ReaderFound;
        var assemblyName = Assembly.GetExecutingAssembly().Location + ".config";
        string workmode = null;

        if (File.Exists(assemblyName))
        {
            var configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                new System.Configuration.ExeConfigurationFileMap { ExeConfigFilename = assemblyName },
                System.Configuration.ConfigurationUserLevel.None);
            workmode = configuration.AppSettings.Settings["lookup"].Value;
        }

        List<WS_Discovery_Device> listDevices = null;
        List<IPAddress> listIPAddresses = null;

        bool fWSDiscovery = false;
        if (!onlyLocals)
        {
            if (workmode == "WS-Discovery")
            {
                fWSDiscovery = true;

                if (Api.Static_DetailedLog)
                    Log.Write("Lookup: WS-Discovery");

                listDevices = WS_Discovery.Discover(WS_Discovery.DEVICE_TYPE_RFID, 5000);
            }
            else
            {
                listIPAddresses = new List<IPAddress>();
                foreach (NetworkInterface i in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (i.NetworkInterfaceType != NetworkInterfaceType.Loopback && i.OperationalStatus == OperationalStatus.Up)
                    {
                        if (Api.Static_DetailedLog)
                            Log.Write(String.Format("Network interface: {0} {1}", i.Name, i.Description));
                        foreach (UnicastIPAddressInformation ai in i.GetIPProperties().UnicastAddresses)
                        {
                            if (IPAdress_Extension.IsAdressLocal(ai.Address) || IPAdress_Extension.IsSubnetLocal(ai.IPv4Mask))
                            {
                                if (Api.Static_DetailedLog)
                                    Log.Write("Unicast address: " + ai.Address);
                                IEnumerable<IPAddress> subnet = IPAdress_Extension.EnumerateSubnet(ai.Address, ai.IPv4Mask);
                                listIPAddresses.AddRange(subnet);
                            }
                        }
                    }
                }
            }
        }
        // One worker a driver; with no driver installed PLINQ still needs a degree of at least one.
        supportedList.AsParallel().WithDegreeOfParallelism(Math.Max(1, supportedList.Count)).ForAll(support =>
        {
            if (fWSDiscovery)
            {
                if (listDevices != null)
                {
                    try
                    {
                        RfidReaderCollection lkpReaders = support.LookupReaders(listDevices, readerFound);
                        if (lkpReaders != null)
                            result.AddRange(lkpReaders);
                    }
                    catch { }
                }
            }
            else
            {
                if (listIPAddresses != null)
                {
                    try
                    {
                        RfidReaderCollection lkpReaders = support.LookupReaders(listIPAddresses, readerFound);
                        if (lkpReaders != null)
                            result.AddRange(lkpReaders);
                    }
                    catch { }
                }
            }

            LookupServerReaders(ref result, async);

            lock (lockObject)
            {
                try
                {
                    RfidReaderCollection lkpReaders = support.LookupLocalReaders(readerFound);
                    if (lkpReaders != null)
                        result.AddRange(lkpReaders);
                }
                catch { }
            }
        });

        return result;
    }

    private static readonly object lockObject = new object();

    /// <summary>
    /// Метод для добавления в список считывателей тех, кто физически есть на сервере, но пока не был найден и не обозначен клиенту.
    /// </summary>
    /// <param name="readers">Коллекция считывателей компьютера</param>
    /// <param name="async">Асинхронный ли режим?</param>
    private static void LookupServerReaders(ref RfidReaderCollection readers, bool async)
    {
        if (String.IsNullOrEmpty(RfidRemoteReader.ServerAddress))
            return;


        ReaderFoundEventHandler readerFound = null;

        if (async)
            readerFound = ReaderFound;
        try
        {
            RfidServiceApi remoteApi = RfidServiceApi.CreateRemoteApi();
	  
            string xml = remoteApi.GetReaders();

            MelleVia.Server.RfidServerReaderInfoList curServerReaders =
                (MelleVia.Server.RfidServerReaderInfoList)MelleVia.Server.RfidServerObjectSerializer.DeserializeObject(xml);
           
            foreach (MelleVia.Server.RfidServerReaderInfo ri in curServerReaders)
            {
                if (ri.Availability)
                {
                    try
                    {
                        RfidRemoteReader newReader = new RfidRemoteReader(RfidReader.ParseUrl("remote:" + ri.ServerReaderName));
                        readers.Add(newReader);
                        if(readerFound != null)
                            readerFound(newReader);
                    }
                    catch{}
                }
            }        
        }
        catch
        {}
    }
    #endregion

    public override string ToString()
    {
        return DisplayName;
    }

    public virtual void WriteLowLevel(TargetTagFilter filter, TagDataForWriting data, int timeout, bool _lock)
    {
        if (_lock)
            throw new NotImplementedException("WriteLowLevel (lock)");

        WriteLowLevel(filter, data, timeout);
    }

    /// <summary>
    /// Возвращает отдает привычное для локального Windows значение даты. 
    /// ЕСLI mode = Utc, ТО ЗНАЧЕНИЕ КОНВЕРТИРОВАНО В ПРИВЫЧНОЕ! Иначе меняем kind на utc, и выдаем его локальным
    /// </summary>
    protected DateTime UTCSafeToLocal(DateTime dt)
    {
        switch (dt.Kind)
        {
            case DateTimeKind.Utc:
                return dt.ToLocalTime();

            case DateTimeKind.Local:
                return dt.ToUniversalTime().ToLocalTime();

            default: //  unspecified
                return DateTime.SpecifyKind(dt, DateTimeKind.Utc).ToLocalTime();
        }
    }
    /// <summary>
    /// Обрабатывает tidHeader и отдает его значение в словах
    /// </summary>
    /// <param name="tidHeader"></param>
    /// <returns></returns>
    protected byte DetermineTidLengthInWord(string tidHeader)
    {
        if (!String.IsNullOrEmpty(tidHeader))
            return (byte)(RfidTag.TID_BANK.GetTIDLengthInBit(tidHeader) / 16);
        return 0;
    }

    [ComVisible(false)]
    public RfidLookupParamsInternal InternalLookupParams
    {
        get { return _rfidLookupInternalParams; }
    }

    /// <summary>
    /// Объект содержит параметры, которые определяют актуальные для запущенного потока
    /// параметры. Класс является глубокой копией класса LookupTagParams.
    /// </summary>
    protected RfidLookupParamsInternal _rfidLookupInternalParams = new RfidLookupParamsInternal();

    protected virtual void EnterInventory()
    {
        string tag_ = "EnterInventory.";
        Log.Write(tag_ + " Start", Log.LogType.Debug);
        if (_reader_Actions_Inventory_Perform_flag)
            throw new InvalidOperationException(SR.Inventory_is_in_progress);
        lock (this)
        {
            Log.Write(tag_ + " Reader lock", Log.LogType.Debug);
            if (_reader_Actions_Inventory_Perform_flag)
            {
                Log.Write(tag_ + " Reader will unlock. Next throw", Log.LogType.Debug);
                throw new InvalidOperationException(SR.Inventory_is_in_progress);
            }

            _reader_Actions_Inventory_Perform_flag = true;
            if (Api.Static_DetailedLog)
                Log.Write("EnterInventory");
        }
        Log.Write(tag_ + " Reader unlock", Log.LogType.Debug);

        ThreadPool.QueueUserWorkItem(new WaitCallback(this.DisappearThread));

        Log.Write(tag_ + " End", Log.LogType.Debug);
    }


    private EventWaitHandle _eventStop = new EventWaitHandle(false, EventResetMode.AutoReset);
    private EventWaitHandle _eventReadComplete = new EventWaitHandle(false, EventResetMode.AutoReset);

    private void DisappearThread(object objParam)
    {
        string tag_ = "DisappearThread.";
        Log.Write(tag_ + " Start", Log.LogType.Debug);

        // Если считыватель не отображает пропадание метки, или времени ожидания бесконечно, то скидываемся.
        if (_nDueTime == Int32.MaxValue || _nDueTime == 0)
        {
            Log.Write(tag_ + " End", Log.LogType.Debug);
            return;
        }
        WaitHandle[] waitHandles = new WaitHandle[2] { this._eventStop, this._eventReadComplete };
        Dictionary<int, RfidTag> removingTags = new Dictionary<int, RfidTag>();
        int waitTime = (int)TagLostTime;

        while (true)
        {
            Log.Write(tag_ + " WaitHandle.WaitAny", Log.LogType.Debug);
            int nWait = WaitHandle.WaitAny(waitHandles, waitTime);
            Log.Write(tag_ + " WaitHandle.WaitAny nWait", Log.LogType.Debug);
            if (nWait == 0)
            {
                Log.Write(tag_ + " End", Log.LogType.Debug);
                return;
            }
            if (nWait == 1)
                continue;

            removingTags.Clear();
            lock (event_tagsLookupDict)
            {
                Log.Write(tag_ + " event_tagsLookupDict lock", Log.LogType.Debug);
                foreach (KeyValuePair<int, RfidTag> kvp in this.event_tagsLookupDict)
                {
                    TimeSpan ts = DateTime.Now - kvp.Value.LastTimeSeen;
                    if (ts.TotalMilliseconds <= TagLostTime)
                    {
                        Log.Write(tag_ + " event_tagsLookupDict will unlock. Continue", Log.LogType.Debug);
                        continue;
                    }
                    removingTags.Add(kvp.Key, kvp.Value);
                }

                foreach (KeyValuePair<int, RfidTag> kvpRem in removingTags)
                {
#if WindowsCE
                    event_tagsLookupDict.Remove(kvpRem.Key);
#else
                    RfidTag rem = null;
                    event_tagsLookupDict.TryRemove(kvpRem.Key, out rem);
#endif
                }
            }
            Log.Write(tag_ + " event_tagsLookupDict unlock", Log.LogType.Debug);
            foreach (KeyValuePair<int, RfidTag> kvp in removingTags)
            {
                this.OnTagDisappeared(new RfidTagDisappearedEventArgs(new RfidTag[] { kvp.Value }));
            }
        }
    }

    protected virtual void LeaveInventory()
    {
        string tag_ = "LeaveInventory.";
        Log.Write(tag_ + " Start", Log.LogType.Debug);
        if (!_reader_Actions_Inventory_Perform_flag)
        {
            Log.Write(tag_ + " End", Log.LogType.Debug);
            return;
        }
        lock (this)
        {
            Log.Write(tag_ + " Reader lock", Log.LogType.Debug);
            _reader_Actions_Inventory_Perform_flag = false;
            if (Api.Static_DetailedLog)
                Log.Write("LeaveInventory");
        }
        Log.Write(tag_ + " Reader unlock", Log.LogType.Debug);
        _eventStop.Set();
        Log.Write(tag_ + " _eventStop setted. End", Log.LogType.Debug);
    }

    protected virtual void LookupTags_Prepare(int readTime, bool fReadTid, bool fReadUser, bool fReadReserved, int nDueTime, int session,
        uint tidReadWordsCount, uint userReadWordsCount)
    {
        string tag_ = "LookupTags_Prepare.";
        Log.Write(tag_ + " Start", Log.LogType.Debug);

        lock (this.event_syncRoot)
        {
            Log.Write(tag_ + " event_syncRoot lock", Log.LogType.Debug);
            this.event_tagsLookupDict.Clear();
            this.ca.Clear();
            this.event_Tags_lastTag = null;

            this.InternalLookupParams.ReadTid = fReadTid;
            this.InternalLookupParams.ReadUser = fReadUser;
            this.InternalLookupParams.ReadReserved = fReadReserved;
            this.InternalLookupParams.DueTime = nDueTime;
            this.InternalLookupParams.Session = session;
            this.InternalLookupParams.TidWordsCount = tidReadWordsCount;
            this.InternalLookupParams.UserWordsCount = userReadWordsCount;
            this._nDueTime = this.InternalLookupParams.DueTime;
        }
        Log.Write(tag_ + " event_syncRoot unlock", Log.LogType.Debug);

        this.HardwarePrepareLookupInternal();

        Log.Write(tag_ + " End", Log.LogType.Debug);
    }

    /// <summary>
    /// Метод отвечает за команды запуска сдора данных ридера и определяет таймер останова считывания.
    /// </summary>
    /// <param name="readTime">Время чтения в миллисекундах</param>
    /// <param name="password">Пароль доступа</param>
    /// <param name="readTid">Читать TID</param>
    /// <param name="readUser">Читать User</param>
    /// <param name="readReserved">Читать Reserved</param>
    /// <param name="dueTime">Time till returning the same tag (should affect notify repetition)</param>
    /// <returns></returns>
    protected virtual string LookupTagsBegin_Impl(int readTime, uint password, bool readTid, bool readUser, bool readReserved, 
        int dueTime, int session = 0, uint tidReadWordsCount = 8, uint userReadWordsCount = 32)
    {
        string tag_ = "LookupTagsBegin_Impl.";
        Log.Write(tag_ + " Start", Log.LogType.Debug);
        this.CheckConnection();
        Log.Write(tag_ + " Reader connected", Log.LogType.Debug);

        lock (this)
        {
            Log.Write(tag_ + " Reader lock", Log.LogType.Debug);
            lock (RfidReader._successfulRead_Lock)
            {
                Log.Write(tag_ + " Successful read lock", Log.LogType.Debug);
				this.EnterInventory();
                this._lookupTagsAsync_stopTimer_endType = LookupTagsEndType.TimeElapsed;
                try
                {
                    DateTime dtStart = DateTime.Now;

                    this.LookupTags_Prepare(readTime, readTid, readUser, readReserved, dueTime, session,
                        tidReadWordsCount, userReadWordsCount);

                    if (this._lookupTagsAsync_stopTimer != null)
                        this._lookupTagsAsync_stopTimer.Dispose();

                    this._lookupTagsAsync_command = new RfidReadCommand();
                    this._lookupTagsAsync_dueTime = readTime;

                    this.HardwareLookupTagsBegin(true, password);

                    int nSpentTime = (int)(DateTime.Now - dtStart).TotalMilliseconds;


                    if (readTime >= 0)
                    {
                        // Расчитываем оставшееся время с учетом сделанной работы
                        int due = Math.Max(1, readTime - nSpentTime);

                        _lookupTagsAsync_stopTimer = new System.Threading.Timer(delegate(object state)
                        {
                            Timer timer = _lookupTagsAsync_stopTimer;
                            _lookupTagsAsync_stopTimer = null;
                            if (timer != null)
                            {
                                timer.Dispose();
                            }
                            HardwareStopInventory();
                            this.LeaveInventory();

                            if (_lookupTagsAsync_stopTimer_endType != LookupTagsEndType.Exception)
                                OnLookupTagsEnded(new LookupTagsEndedEventArgs(this, _lookupTagsAsync_stopTimer_endType));
                        }, null, due, -1);
                    }
                }
                catch (Exception e)
                {
                    this._lookupTagsAsync_stopTimer_endType = LookupTagsEndType.Exception;
                    this.HardwareStopInventory();
                    this.LeaveInventory();
                    Api.Static_Exception = e;
                    OnLookupTagsEnded(new LookupTagsEndedEventArgs(this, _lookupTagsAsync_stopTimer_endType));

                    throw;
                }
                string strReadCommandId = _lookupTagsAsync_command.Id;
                Log.Write(tag_ + " Reader and successful read will unlock. Next return. End", Log.LogType.Debug);
                return strReadCommandId;
            }
        }
    }

    public virtual RfidTagCollection LookupTagsEnd()
    {
        string tag_ = "LookupTagsEnd.";
        Log.Write(tag_ + " Start", Log.LogType.Debug);

        lock (this)
        {
            Log.Write(tag_ + " Reader lock", Log.LogType.Debug);
            try
            {
                if (_lookupTagsAsync_stopTimer != null)
                {
                    _lookupTagsAsync_stopTimer_endType = LookupTagsEndType.Halted;
                    _lookupTagsAsync_stopTimer.Change(0, -1);
                }
                HardwareStopInventory();
                return new RfidTagCollection();
            }
            finally
            {
                HardwareStopInventory();
                LeaveInventory();
                Log.Write(tag_ + " Reader will unlock. Finally. End.", Log.LogType.Debug);
            }
        }
    }

    [Obsolete("Использовать с интервалом и сессией")]
    public virtual RfidTagCollection LookupTags(int readTime, uint password, bool readTid, bool readUser, bool readReserved)
    {
        return LookupTags(readTime, (int)password, readTid, readUser, readReserved, Int32.MaxValue);
    }

    [Obsolete("Использовать с сессией")]
    public virtual RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime)
    {
        return LookupTags(readTime, password, readTid, readUser, readReserved, dueTime, 0);
    }

    public virtual RfidTagCollection LookupTags(int readTime, int password, bool readTid, bool readUser, bool readReserved, int dueTime,
        int nSession)
    {
        string tag_ = "LookupTags.";
        Log.Write(tag_ + " Start", Log.LogType.Debug);
        this.CheckConnection();
        Log.Write(tag_ + " Connected", Log.LogType.Debug);

        lock (this)
        {
            Log.Write(tag_ + " Reader lock", Log.LogType.Debug);
            lock (RfidReader._successfulRead_Lock)
            {
                Log.Write(tag_ + " _successfulRead_Lock lock", Log.LogType.Debug);
                LookupTagsEndType endType = LookupTagsEndType.TimeElapsed;

                try
                {
                    this.EnterInventory();
                    DateTime dtStart = DateTime.Now;
                    this.LookupTags_Prepare(readTime, readTid, readUser, readReserved, dueTime, nSession, 
                        8, 32);
                    try
                    {
                        HardwareLookupTagsBegin(false, (uint)password);
                    }
                    catch (Exception e)
                    {
                        endType = LookupTagsEndType.Exception;
                        Api.Static_Exception = e;
                        throw;
                    }
                    int nSpentTime = (int)(DateTime.Now - dtStart).TotalMilliseconds;

                    Thread.Sleep(Math.Max(1, readTime - nSpentTime));
                    
                    return HardwareLookupCollectTags(dueTime);
                }
                catch (Exception e)
                {
                    endType = LookupTagsEndType.Exception;
                    Api.Static_Exception = e;
                    throw;
                }
                finally
                {
                    this.HardwareStopInventory();
                    this.OnLookupTagsEnded(new LookupTagsEndedEventArgs(this, endType));
                    this.LeaveInventory();
                    Log.Write(tag_ + " _successfulRead_Lock unlock, reader unlock. Finally. End", Log.LogType.Debug);
                }
            }
        }
    }

    public virtual bool LookupTagsInProgress
    {
        get { return _reader_Actions_Inventory_Perform_flag; }
    }

    #region Параметры, определяющие режим работы класса
    /// <summary>
    /// heartbeat					Remember info about last tag 
    /// = 0							No filtering
    /// = Int32.MaxValue			Remember info about all tags
    /// If DueTie comes out, tag disappear and seen again if new info has to be notified,
    /// when disappeards the timer restarts.
    /// </summary>    
    protected int _nDueTime = 0;
    protected bool _reader_Actions_Inventory_Perform_flag = false;



    /// <summary>
    /// Object store last tag event arguments
    /// </summary>
    protected RfidTag event_Tags_lastTag = null;
    protected object event_syncRoot = new object();

    protected ConcurrentDictionary<int, RfidTag> event_tagsLookupDict = new ConcurrentDictionary<int, RfidTag>();
    protected ConcurrentDictionary<int, System.DateTime> ca = new ConcurrentDictionary<int, System.DateTime>();


    /// <summary>
    /// Объект содержит информацию времени завершения исполнения статус потока
    /// </summary>
    protected LookupTagsEndType _lookupTagsAsync_stopTimer_endType = LookupTagsEndType.NotEnded;
    /// <summary>
    /// Объект позволяет отследить время исполнения потока чтения данных с метки
    /// </summary>
    protected object _lockLookupTagsAsync_stopTimer = new object();

	/// <summary>
	/// Объект хранит информацию о потоке, с которым ассоциируется чтение
	/// </summary>
	
	protected System.Threading.Timer _lookupTagsAsync_stopTimer = null;

	/// <summary>
	/// Объект хранит информацию о запущенной команде
	/// </summary>
    protected RfidReadCommand _lookupTagsAsync_command = null;
    /// <summary>
    /// Объект хранит информацию о паузе полученных результатов
    /// </summary>
    protected int _lookupTagsAsync_dueTime = 0;

    /// <summary>
    /// Объект для запрета одновременного разбора нескольких считанных меток в параллельных потоках.
    /// </summary>
    private object lock_onReadComplete = new object();

    protected static object _successfulRead_Lock = new object();

    private RfidTagCache lookupTags_cache = new RfidTagCache();
    #endregion




    // Лицензионный фильтр отсутствующих лицензий
    protected static RfidLicense License { get { return _license; } }

    private static readonly RfidLicense _license = new RfidLicense();
	
	/// <summary>
	/// Интервал проверки соединения со считывателем
	/// </summary>
    protected virtual int ConnectionCheckTime
    {
        get { return 10000; }
    }

    private MelleVia.Helpers.RepeatingAsyncFunction _checkFunction;

    private event ReaderConnectionLostEventHandler _connectionLost;

    /// <summary>
    /// Возникает, когда соединение с считывателем было потеряно. 
    /// Результаты не гарантированны для считывателей, поддерживающих не USB-подключение. 
    /// RepeatingAsyncFunction.ExceptionHandler задается через этот метод на каждый этап мониторинга, что позволяет
    /// задавать обработчик ошибок для возможного отключения мониторинга ConnectionLost
    /// Переключение статуса мониторинга отмечается событием в Api.
    /// </summary>
    public event ReaderConnectionLostEventHandler ConnectionLost
    {
        add
        {
#if WindowsCE
            if (_connectionLost == null || _connectionLost.GetInvocationList().Length == 0)
#else
            if (_connectionLost == null || _connectionLost.GetInvocationList().GetLength(0) == 0)
#endif
            {
                if (_checkFunction == null)
                {
                    _checkFunction = new RepeatingAsyncFunction(ConnectionMonitor, ConnectionCheckTime);
                }

                _checkFunction.Start(true); // Спровоцируем событие, если мы появимся на свет в отключенном состоянии
            }
            _connectionLost += value;
        }

        remove
        {
#if WindowsCE
            if (_connectionLost != null && _connectionLost.GetInvocationList().Length == 1)
#else
            if (_connectionLost != null && _connectionLost.GetInvocationList().GetLength(0) == 1)
#endif
            {
                _checkFunction.Stop();
            }
            _connectionLost -= value;
        }
    }
    /// <summary>
    /// Событие контроля генерации исключений Monitoring. Задается пользователем для задания обработчика исключений мониторинга.
    /// RepeatingAsyncFunction.ExceptionHandler задается через этот метод на каждый этап мониторинга, что позволяет
    /// задавать обработчик ошибок для возможного отключения мониторинга ConnectionLost
    /// Переключение статуса мониторинга отмечается событием в Api.
    /// </summary>
    public event Action<Exception, RepeatingAsyncFunction> ConnectionMonitoringException
    {
        add
        {
            if (_checkFunction == null)
            {
                _checkFunction = new RepeatingAsyncFunction(ConnectionMonitor, ConnectionCheckTime);
            }
            _checkFunction.ExceptionHandler += value;
        }

        remove
        {
            if (_checkFunction != null)
            {
                _checkFunction.ExceptionHandler -= value;
            }
        }
    }
    void ConnectionMonitor()
    {
        if (!CheckConnectionToReader())
        {
            if (_connectionLost != null)
            {
				_connectionLost(new ReaderConnectionLostEventArgs { RfidReader = this });
            }
        }
    }

    protected virtual bool CheckConnectionToReader()
    {
        return true;
    }

	/// <summary>
	/// Обработчик события потери соединения с считывателем
	/// </summary>
	public delegate void ReaderConnectionLostEventHandler(ReaderConnectionLostEventArgs reader);

	private class LookupStopTimer
	{
	}

	/// <summary>
	/// Аргументы события потери соединения с считывателем
	/// </summary>
	public class ReaderConnectionLostEventArgs : EventArgs
	{
		/// <summary>
		/// Считватель, связь с которым была потеряна
		/// </summary>
		public RfidReader RfidReader { get; set; }
	}

	/// <summary>
	/// Интерфейс для разных драйверов считывателей
	/// </summary>
	protected abstract class RfidReadersSupport
	{
		public abstract bool IsUrlSupported(ReaderUrl url);
		public abstract RfidReader CreateReader(ReaderUrl url);

		/// <summary>
		/// Возвращает все считыватели, подключенные к компьютеру или в удаленном режиме
		/// </summary>
		/// <param name="listIPAddresses">Список IP-адресов</param>
		/// <param name="readerFound">Событие на обнаружение нового считывателя</param>
		/// <returns>коллекция считывателей или null если ничего не подключено</returns>
        public virtual RfidReaderCollection LookupReaders(List<IPAddress> listIPAddresses,
			ReaderFoundEventHandler readerFound)
		{
			return new RfidReaderCollection();
		}
        public virtual RfidReaderCollection LookupReaders(List<WS_Discovery_Device> listWSDDevices,
            ReaderFoundEventHandler readerFound)
        {
            return new RfidReaderCollection();
        }

		/// <summary>
		/// Печать находит только локально подключенные считыватели
		/// </summary>
		/// <param name="readerFound">Событие на обнаружение нового считывателя</param>
		/// <returns>коллекция считывателей или null если ничего не подключено</returns>
		public virtual RfidReaderCollection LookupLocalReaders(ReaderFoundEventHandler readerFound)
		{
			return new RfidReaderCollection();
		}
	}
	/// <summary>
	/// Вспомагательный класс для преобразования адресов
	/// </summary>
	[ComVisible(false)]
	public class ReaderUrl
	{
		/// <summary>
		/// Локация
		/// </summary>
		public string Location { get; set; }

		/// <summary>
		/// Производитель. raw, symbol, motorola, 
		/// </summary>
		public string Manufacturer { get; set; }

		/// <summary>
		/// Наименование протокола
		/// </summary>
		public string Protocol { get; set; }

		/// <summary>
		/// Модель считывателя
		/// </summary>
		public string Model { get; set; }

		/// <summary>
		/// endpoint памяти, соответствующий адресу
		/// </summary>
		public IPEndPoint EndPoint { get; set; }

		/// <summary>
		/// Имя пользователя для подключения
		/// </summary>
		public string Login { get; set; }

		/// <summary>
		/// Пароль
		/// </summary>
		public string Password { get; set; }

        /// <summary>
        /// Режим
        /// </summary>
        public string Mode { get; set; }

		/// <summary>
		/// Возвращает урл того же типа, но без данных о расположении считывателя
		/// </summary>
		/// <returns>Урл</returns>
		public string GetLocalUrl()
		{
			ReaderUrl localUrl = ParseUrl(ToString());
			localUrl.Location = null;
			return localUrl.ToString();
		}

        public bool AddressEquals(ReaderUrl url)
        {
            if (url == null)
                throw new ArgumentNullException("url");

            if (url.EndPoint != null && this.EndPoint != null)
            {
                return url.EndPoint.Address.Equals(this.EndPoint.Address);
            }
            else if (url.EndPoint != null || this.EndPoint != null)
            {
                if (url.EndPoint == null || this.EndPoint == null)
                    return false;
            }
            if (url.Location != null && this.Location != null)
            {
                if (!string.Equals(url.Location, this.Location, StringComparison.InvariantCultureIgnoreCase))
                    return false;
            }
            else if (url.Location != null || this.Location != null)
            {
                return false;
            }

            if (url.Mode != null && this.Mode != null)
            {
                if (!string.Equals(url.Mode, this.Mode, StringComparison.InvariantCultureIgnoreCase))
                    return false;
            }
            else if (url.Mode != null || this.Mode != null)
            {
                return false;
            }

            if (url.Manufacturer != null && this.Manufacturer != null)
            {
                if (!string.Equals(url.Manufacturer, this.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
                    return false;
            }
            return true;
        }

		/// <summary>
		/// Проверяет, что это тот же считыватель
		/// </summary>
		/// <param name="obj">Сравниваемый считыватель</param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			ReaderUrl newUrl = obj as ReaderUrl;
			if (newUrl == null)
				return base.Equals(obj);

			if (newUrl.Location != null && this.Location != null)
			{
				if (!string.Equals(newUrl.Location, this.Location, StringComparison.InvariantCultureIgnoreCase))
					return false;
			}

			if (newUrl.Mode != null && this.Mode != null)
			{
				if (!string.Equals(newUrl.Mode, this.Mode, StringComparison.InvariantCultureIgnoreCase))
					return false;
			}

			if (newUrl.Manufacturer != null && this.Manufacturer != null)
			{
				if (!string.Equals(newUrl.Manufacturer, this.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
					return false;
			}

			if (newUrl.Protocol != null && this.Protocol != null)
			{
				if (!string.Equals(newUrl.Protocol, this.Protocol, StringComparison.InvariantCultureIgnoreCase))
					return false;
			}

			if (newUrl.Model != null && this.Model != null)
			{
				if (!string.Equals(newUrl.Model, this.Model, StringComparison.InvariantCultureIgnoreCase))
                    return false;
			}

			if (newUrl.EndPoint != null && this.EndPoint != null)
			{
				if (!newUrl.EndPoint.Address.Equals(this.EndPoint.Address))
					return false;
				if (newUrl.EndPoint.Port != this.EndPoint.Port)
					return false;
			}

			if (newUrl.Login != null && this.Login != null)
			{
				if (!string.Equals(newUrl.Login, this.Login, StringComparison.InvariantCultureIgnoreCase))
					return false;
			}

			if (newUrl.Password != null && this.Password != null)
			{
				if (!string.Equals(newUrl.Password, this.Password, StringComparison.InvariantCultureIgnoreCase))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Переводит URL в строку. Поля остаются прежними.
		/// </summary>
		/// <returns>Строка, которую нужно ввести в поле считывателя сбора данных для конвертации URL в строку</returns>
		public override string ToString()
		{
			return ToString(true);
		}
		/// <summary>
		/// Переводит URL в строку. Поля остаются прежними.
		/// </summary>
		/// <param name="encodePassword">Кодировать пароль? Для передачи через Интернет пароль нужно кодировать</param>
		/// <returns>Строка, которую нужно ввести в поле считывателя сбора данных для конвертации URL в строку</returns>
		public string ToString(bool encodePassword)
		{
			StringBuilder url = new StringBuilder();

			if (!string.IsNullOrEmpty(this.Location))
				url.Append(this.Location);

			if (!string.IsNullOrEmpty(this.Manufacturer))
			{
				if (url.Length > 0)
					url.Append(":");
				url.Append(this.Manufacturer);
			}

			if (!string.IsNullOrEmpty(this.Model))
			{
				url.Append(':').Append(this.Model);
			}

			if (!string.IsNullOrEmpty(this.Protocol))
				url.Append(':').Append(this.Protocol);
			else if (this.EndPoint != null)
				url.Append(":llrp://").Append(this.EndPoint);

            bool addedLogin = false;
			if (!string.IsNullOrEmpty(this.Login))
			{
                addedLogin = true;
				url.Append(" login=").Append(this.Login);
				if (!string.IsNullOrEmpty(this.Password))
				{
					url.Append(", password=");
					if (encodePassword)
						url.Append(RfidReader.EncodePass(this.Password));
					else
						url.Append(this.Password);
				}
			}

            if (!string.IsNullOrEmpty(this.Mode))
            {
                if(addedLogin)
                    url.Append(",");
                url.Append(" mode=").Append(this.Mode);
            }

			return url.ToString();
		}
	}
	#endregion
}
}
