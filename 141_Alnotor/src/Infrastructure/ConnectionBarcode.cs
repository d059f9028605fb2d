/*
 * Builds the connection addresses that clients use to reach an application instance, including a
 * single QR payload with alternate hosts and a full list of HTTP, HTTPS and swagger addresses.
 * Both outputs start from the instance's cached settings and the shared MainServerSettings, and
 * then pass through converters registered per instance id. The converters live in one static
 * two-level dictionary, first by instance id and then by converter name, which every
 * ConnectionBarcode object reads. A converter can be added or removed at any time, and it affects
 * the next call of either method.
 */
namespace Alnotor.Infrastructure
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net;

  /// <summary>
  /// Генератор строки подключения для штрих-кода или QR-кода кода.
  /// </summary>
  public class ConnectionBarcode
  {
    /// <summary>
    /// Registers or replaces a converter under appInstanceId and name. An id entry holding null is
    /// replaced with a new dictionary, so a later lookup never finds null after this call.
    /// </summary>
    public static void AddConverter(string appInstanceId, string name, IConnectionBarcodeConverter converter)
    {
      Dictionary<string, IConnectionBarcodeConverter> dicConverters = null;
      if (!converters.ContainsKey(appInstanceId))
      {
        dicConverters = new Dictionary<string, IConnectionBarcodeConverter>();
        converters.Add(appInstanceId, dicConverters);
      }
      else
      {
        dicConverters = converters[appInstanceId];
        if (dicConverters == null)
        {
          dicConverters = new Dictionary<string, IConnectionBarcodeConverter>();
          converters[appInstanceId] = dicConverters;
        }
      }
      if (!dicConverters.ContainsKey(name))
      {
        dicConverters.Add(name, converter);
      }
      else
      {
        dicConverters[name] = converter;
      }
    }

    /// <summary>
    /// Does nothing when the id or the name is not registered, or when the id entry is null.
    /// </summary>
    public static void RemoveConverter(string appInstanceId, string name)
    {
      Dictionary<string, IConnectionBarcodeConverter> dicConverters = null;
      if (converters.ContainsKey(appInstanceId))
      {
        dicConverters = converters[appInstanceId];
        if (dicConverters != null)
        {
          if (dicConverters.ContainsKey(name))
          {
            dicConverters.Remove(name);
          }
        }
      }
    }

    /// <summary>
    /// The outer key is the AppInstance.Id and the inner key is the converter name. Both public
    /// methods read this dictionary during each call.
    /// </summary>
    private static Dictionary<string, Dictionary<string, IConnectionBarcodeConverter>> converters = new Dictionary<string, Dictionary<string, IConnectionBarcodeConverter>>();


    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="appInstance">Экземпляр приложения.</param>
    public ConnectionBarcode(AppInstance appInstance)
    {
      this.parentInstance = appInstance;
    }

    /// <summary>
    /// Посоедняющая строка для данного сервера.
    /// </summary>
    public string ConnectionString
    {
      get
      {
        return this.GenerateConnectionString();
      }
    }

    /// <summary>
    /// Родительский экземпляр приложения.
    /// </summary>
    private AppInstance parentInstance;

    /// <summary>
    /// Получить данные для генерации пользовательского QR-кода.
    /// </summary>
    /// <param name="silent">Не пытаться логировать не критические ошибки.</param>
    public string GetQRConnectionString(bool silent = false)
    {
      string rslt = string.Empty;
      // Device mode skips everything and returns an empty string. Remote server mode returns
      // ConnectionString directly and does not apply any converter.
      if (!this.parentInstance.CacheSettings.DeviceMode)
      {
        if (this.parentInstance.CacheSettings.RemoteServerMode)
        {
          rslt = this.ConnectionString;
        }
        else
        {
          string defaultPort;
          string mainIp = null;
          List<string> ips = new List<string>();
          string protocol;
          string parsedMainHost, mainPort;
          string resHost;
          resHost = string.Empty;
          try
          {
            if (!String.IsNullOrEmpty(MainServerSettings.Current.ExternalServerAddress))
            {
              mainIp = MainServerSettings.Current.ExternalServerAddress;
            }

            // Falls back to Dns.GetHostName when Environment.MachineName is empty.
            foreach (string foundedIp in MainServerSettings.HostIpByName(String.IsNullOrEmpty(Environment.MachineName) ? Dns.GetHostName() : Environment.MachineName, 10))
            {
              // With no external address configured, the first address starting with 192.168
              // becomes the main host and every other address becomes an alternate.
              if (mainIp == null && foundedIp.StartsWith("192.168"))
                mainIp = foundedIp;
              else
                ips.Add(foundedIp);
            }
            if (!String.IsNullOrEmpty(Environment.MachineName))
              ips.Add(Environment.MachineName);
            // The machine name goes last and the main host goes to index 0. Without a main host,
            // ips[0] is the first address found or the machine name.
            if (!String.IsNullOrEmpty(mainIp))
              ips.Insert(0, mainIp);

            // Хост и порт берем всегда из настроек, чтобы появилась возможноть сменить хост.
            if (MainServerSettings.Current.IsHttps)
            {
              protocol = "https";
              defaultPort = MainServerSettings.Current.HttpsPort.ToString();
            }
            else
            {
              protocol = "http";
              defaultPort = MainServerSettings.Current.Port.ToString();
            }
            // An address such as "ext.host:9000" splits into host "ext.host" and port "9000".
            string[] parsedMainAdr = ips[0].Split(new string[] { ":", " " }, StringSplitOptions.RemoveEmptyEntries); //Ip адрес может вернуться с портом, разделяем его
            if (parsedMainAdr.Length > 1)
              mainPort = parsedMainAdr[1];
            else
            {
              mainPort = defaultPort;
              defaultPort = string.Empty;
            }
            parsedMainHost = parsedMainAdr[0];
            resHost = protocol + "://" + parsedMainHost + ":" + mainPort + "/" + parentInstance.Id + "?altip=";
            // This Join overload starts at index 1, so the main host is not repeated in altip.
            resHost += string.Join(",", ips.Select(addr => String.IsNullOrEmpty(defaultPort) ? addr : addr + ":" + defaultPort).ToArray(), 1, ips.Count - 1);

            parentInstance.GetSettings();
          }
          catch (Exception ex)
          {
            // On any failure resHost stays empty, and that empty string still goes through the
            // converters.
            if (!silent)
              Log.Write(MultiLang.TR.Translate("AXsKQw-55", "Failed to generate QR code for connection"), ex, Log.LogType.Warning);
          }
          rslt = resHost;

          if (converters.ContainsKey(parentInstance.Id))
          {
            Dictionary<string, IConnectionBarcodeConverter> appConverters = converters[parentInstance.Id];
            if (appConverters != null)
            {
              string convertedRslt = rslt;
              // Each converter receives the previous converter's output. A converter that throws
              // resets the value to empty, and the following converters then receive an empty
              // string.
              foreach (KeyValuePair<string, IConnectionBarcodeConverter> converter in appConverters)
              {
                try
                {
                  convertedRslt = converter.Value.ConvertBarcode(convertedRslt);
                }
                catch (Exception ex)
                {
                  Log.Write(MultiLang.TR.Translate("AXsKSw-56", "Get connection string"), ex);
                  convertedRslt = string.Empty;
                }
              }
              rslt = convertedRslt;
            }
          }
        }
      }
      return rslt;
    }

    /// <summary>
    /// Сгенерировать текущую строку подключения.
    /// </summary>
    private string GenerateConnectionString()
    {
      string connectionString = string.Empty;
      try
      {
        AppInstanceSettings settings = this.parentInstance.CacheSettings;

        // Outside server mode the result is "machine:port/id" with no scheme. Both forms are
        // lowercased, including the instance id.
        if (!settings.ServerMode)
        {
          connectionString = string.Format("{0}:{1}/{2}", Environment.MachineName, MainServerSettings.Current.Port, this.parentInstance.Id).ToLower();
        }
        else
        {
          Uri baseUri = new Uri(settings.MSServerAddress.HttpView());
          // Port 10501 is used only when the parsed Uri reports a port of zero or less. A
          // configured ServerAppInstanceId takes priority over the parent's own Id.
          connectionString = string.Format("{0}://{1}:{2}/{3}", baseUri.Scheme, baseUri.Host, baseUri.Port > 0 ? baseUri.Port : 10501, String.IsNullOrEmpty(settings.ServerAppInstanceId) ? this.parentInstance.Id : settings.ServerAppInstanceId).ToLower();
        }
      }
      catch (Exception ex)
      {
        Log.Write(MultiLang.TR.Translate("AXsKSw-56", "Get connection string"), ex);
        connectionString = string.Empty;
      }

      return connectionString;
    }

    /// <summary>
    /// Получить все возможные строки подключения.
    /// </summary>
    public string[] GetAllConnectionStrings()
    {
      // Any exception is logged and turns the result into an empty array.
      try
      {
        AppInstanceSettings settings = this.parentInstance.CacheSettings;
        // Outside server mode this returns only ConnectionString, with no converters and no
        // swagger lines.
        if (!settings.ServerMode)
        {
          // Локальной сервер работает без слушателя
          return new string[] { ConnectionString };
        }

        List<string> connectionStrings = new List<string>();
        List<string> swaggerStrings = new List<string>();
        string uriString = this.ConnectionString;

        Uri baseUri = new Uri(uriString);

        if (settings.RemoteServerMode)
        {
          // Every address resolved for the configured host gets its own entry, and then the
          // configured address itself is added last.
          List<String> allHostsForUri = MainServerSettings.HostIpByName(baseUri.DnsSafeHost, 0);
          foreach (string ip in allHostsForUri)
          {
            string connString = string.Format("{0}://{1}:{2}/{3}", baseUri.Scheme, ip, baseUri.Port, settings.ServerAppInstanceId);
            connectionStrings.Add(connString);
            swaggerStrings.Add(connString + "/swagger");
          }

          // Использоваит текущий хост для адреса подключения.
          connectionStrings.Add(uriString);
          swaggerStrings.Add(uriString + "/swagger");
        }
        else
        {
          // The external address, if set, comes first, followed by the resolved addresses and
          // finally the configured host name.
          List<String> allHostsForUri = MainServerSettings.HostIpByName(baseUri.DnsSafeHost, 0);
          if (!string.IsNullOrEmpty(MainServerSettings.Current.ExternalServerAddress))
          {
            allHostsForUri.Insert(0, MainServerSettings.Current.ExternalServerAddress);
          }

          allHostsForUri.Add(baseUri.Host);
          if (MainServerSettings.Current.IsHttps)
          {
            // Добавляем строки подключения по HTTPS
            foreach (string ip in allHostsForUri)
            {
              string connString = string.Format("{0}://{1}:{2}/{3}", "https", ip, MainServerSettings.Current.HttpsPort, String.IsNullOrEmpty(settings.ServerAppInstanceId) ? this.parentInstance.Id : settings.ServerAppInstanceId);
              connectionStrings.Add(connString);
              swaggerStrings.Add(connString + "/swagger");
            }
          }

          // When the base address is HTTPS, a plain HTTP entry for the main host is added before
          // the per-host HTTP entries, so that host can appear twice.
          if (baseUri.Scheme == "https")
          {
            // Добавляем строку подключения по HTTP для основного хоста.
            string connString = string.Format("{0}://{1}:{2}/{3}", "http", baseUri.Host, MainServerSettings.Current.Port, String.IsNullOrEmpty(settings.ServerAppInstanceId) ? this.parentInstance.Id : settings.ServerAppInstanceId);
            connectionStrings.Add(connString);
            swaggerStrings.Add(connString + "/swagger");
          }

          // Строки подключения по HTTP
          foreach (string ip in allHostsForUri)
          {
            string connString = string.Format("{0}://{1}:{2}/{3}", "http", ip, MainServerSettings.Current.Port, String.IsNullOrEmpty(settings.ServerAppInstanceId) ? this.parentInstance.Id : settings.ServerAppInstanceId);
            connectionStrings.Add(connString);
            swaggerStrings.Add(connString + "/swagger");
          }
        }

        if (converters.ContainsKey(parentInstance.Id))
        {
          Dictionary<string, IConnectionBarcodeConverter> appConverters = converters[parentInstance.Id];
          if (appConverters != null)
          {
            foreach (KeyValuePair<string, IConnectionBarcodeConverter> converter in appConverters)
            {
              try
              {
                // Each converter returns the list that replaces the current one. A failing
                // converter is logged and the list stays as it was before that call.
                connectionStrings = converter.Value.AddAdditionalConnectionString(connectionStrings);
              }
              catch (Exception ex)
              {
                Log.Write(LR.Get("Can not get additional connection string."), ex);
              }
            }
          }
        }

        // Swagger addresses follow an empty separator line and a translated heading. They come
        // only from the strings built above, not from the ones the converters added.
        if (swaggerStrings.Count > 0)
        {
          connectionStrings.Add(string.Empty);
          connectionStrings.Add(MultiLang.TR.Translate("AXsKdg-57", "Access to swagger:"));
          connectionStrings.AddRange(swaggerStrings);
        }

        return connectionStrings.ToArray();
      }
      catch (Exception ex)
      {
        Log.Write(MultiLang.TR.Translate("AXsKeQ-58", "Getting connection strings"), ex);
        return new string[] { };
      }
    }
  }
}
