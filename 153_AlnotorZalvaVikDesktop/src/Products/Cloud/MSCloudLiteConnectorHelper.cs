/*
 * Manages the Internet-exchange connector stored in the server's event settings and calls remote
 * methods on it. The connector id depends on whether the application runs as the MDLP cloud.
 * HasConnector, AddConnector, GetSettings and SetSettings each fetch the server events from
 * App.Connector and find the connector by that id. When they change it, they write the whole
 * server-event set back with SetServerEvents. The registration and device calls all go through
 * InvokeMethod: it serializes an InvokeArgs to XML, calls ConnectorName:method on the server, and
 * turns an Error entry in the reply into an InvalidOperationException.
 */
using System.Collections.Generic;
using System.Text;
using Alnotor.Warehouse;
using Alnotor.Connectivity.CloudLite;
using System.Linq;
using Alnotor.Connectivity;
using System.Windows;
using System.Reflection;
using System;
using System.Security.Cryptography;
using MD5 = System.Security.Cryptography.MD5;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud
{
    internal static class MSCloudLiteConnectorHelper
    {
		private const string CONNECTOR_NAME = "MedusaCloudConnector1";
		private const string CONNECTOR_NAME_CLOUDLITE = "InternetExchangeConnector";
		/// <summary>
		/// MDLP cloud uses CONNECTOR_NAME; every other mode uses CONNECTOR_NAME_CLOUDLITE.
		/// </summary>
		private static string ConnectorName
		{
			get
			{
				if (!AppOptions.IsMdlpCloud(App.AppDescription))
					return CONNECTOR_NAME_CLOUDLITE;
				else
					return CONNECTOR_NAME;
			}
		}

        public static bool HasConnector
        {
            get
            {
                try
                {
                    var serverEvents = App.Connector.GetServerEvents();
                    // Missing server events, or any failure, count as having a connector. In that
                    // case CheckConnectorExist neither adds one nor asks the user.
                    if (serverEvents == null)
                        return true;
                    return serverEvents.ConnectivityManager.Connectors.FindById(ConnectorName) != null;
                }
                catch
                {
                    return true;
                }
            }
        }

        public static void CheckConnectorExist(Window parent)
        {
            if (!HasConnector)
            {
                // With the available-gate option set, the connector is added without asking;
                // otherwise the user confirms in a Yes/No box.
                if (MSCloudLiteConnectionSettings.IsAvailableGateOptionSet())
                {

                    AddConnector();
                }
                else
                {
                    if (MessageBox.Show(parent, MultiLang.TR.Translate("A1GenQ-1940", "There is no Internet exchange connector in the database. Add automatically?"),
                        MultiLang.TR.Translate("A1GVrQ-1929", "Connect device via Internet"),
                        MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        AddConnector();
                    }
                }
            }
        }

        public static void AddConnector()
        {
			var connector = App.Connector;
			var serverEvents = connector.GetServerEvents();
			if (serverEvents == null)
				return;
			// Any connector with the same id is removed first, so adding again replaces it rather
			// than duplicating it.
			IConnectivityBase oldConnector = serverEvents.ConnectivityManager.Connectors.FindById(ConnectorName);
			if (oldConnector != null)
				serverEvents.ConnectivityManager.Connectors.Remove(oldConnector);

			IConnectivityBase dataExchange = new CloudLiteConnector();
            dataExchange.Enabled = true;
            ((CloudLiteConnector)dataExchange).ConnectionUrl = "https://cloud-gateway.example/";
            ((CloudLiteConnector)dataExchange).DocumentAddedHandler = "ОбменИнтернетПоДобавлениюДокумента";
            ((CloudLiteConnector)dataExchange).NewExternalDocumentListHandler = "";
            ((CloudLiteConnector)dataExchange).ProductsUploadedHandler = "";
			serverEvents.ConnectivityManager.Connectors.Add((Alnotor.Connectivity.IConnectivityBase)dataExchange);
			connector.SetServerEvents(serverEvents);
        }
        
		public static Dictionary<string, object> GetSettings()
		{
			var settings = new Dictionary<string, object>();
			try
			{
				var connector = App.Connector;
				var serverEvents = connector.GetServerEvents();
				if (serverEvents == null)
					return settings;
				IConnectivityBase oldConnector = serverEvents.ConnectivityManager.Connectors.FindById(ConnectorName);
				if (oldConnector != null)
				{
					// Snapshots every readable public instance property of the connector, keyed by
					// property name; a missing connector gives an empty dictionary.
					var connectorProps = oldConnector.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
					foreach (var propertyInfo in connectorProps)
					{
						if (propertyInfo.CanRead)
							settings.Add(propertyInfo.Name, propertyInfo.GetValue(oldConnector, null));
					}
				}
			}
			catch (Exception exc)
			{
				// Errors are shown to the user instead of being thrown, and whatever was collected
				// before the error is still returned.
				MessageBox.Show(MultiLang.TR.Translate("A1Ge1w-1942", "Error getting settings from the connector! The server may be unavailable! ") + exc.Message);
			}
			return settings;
		}

		public static void SetSettings(Dictionary<string, object> settings)
        {
			var connector = App.Connector;
            var serverEvents = connector.GetServerEvents();
			if (serverEvents == null)
				throw new Exception(MultiLang.TR.Translate("A1Ge4Q-1943", "Unable to save settings to ZalvaVik server"));
            IConnectivityBase oldConnector = serverEvents.ConnectivityManager.Connectors.FindById(ConnectorName);
            if (oldConnector != null)
            {
                try
                {
                    // Only properties that are both readable and writable, and whose names appear
                    // in the dictionary, are changed. A dictionary from GetSettings can therefore
                    // be edited and passed back, and extra keys are ignored.
                    var connectorProps = oldConnector.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                    foreach (var propertyInfo in connectorProps)
                    {
                        if (propertyInfo.CanWrite && propertyInfo.CanRead && settings.ContainsKey(propertyInfo.Name))
                            propertyInfo.SetValue(oldConnector, settings[propertyInfo.Name], null);
                    }
                    connector.SetServerEvents(serverEvents);
                }
                catch (Exception ex)
                {
                    // The original exception is logged and replaced with a translated message for
                    // the caller.
                    Log.Write(MultiLang.TR.Translate("A1Ge4Q-1943", "Unable to save settings to ZalvaVik server"), ex, Log.LogType.Error);
                    throw new Exception(MultiLang.TR.Translate("A1Ge4Q-1943", "Unable to save settings to ZalvaVik server"));
                }
            }
            else
                throw new Exception(MultiLang.TR.Translate("A1Ge5g-1944", "There is no Internet exchange connector in the database."));
        }

        internal static string GetSafeStringFromSettings(Dictionary<string, object> settings, string name)
        {
            // A null dictionary, a missing key or a failed conversion all give an empty string; a
            // null value also converts to an empty string.
            if (settings == null || !settings.ContainsKey(name))
                return "";
            try
            {
                return Convert.ToString(settings[name]);
            }
            catch
            {
            }
            return "";
        }

		internal static string CreateRegisterDataString(string connectionUrl, string publicKey, string token)
		{
			string publickKeyString = publicKey;

			// Strips line breaks and the PEM header and footer, leaving only the key body.
			// Example: token "t", key "-----BEGIN PUBLIC KEY-----\nABC\n-----END PUBLIC KEY-----"
			// and URL "u" give "t@ABC@u".
			publickKeyString = publickKeyString
				.Replace("\n", "")
				.Replace("\r", "")
				.Replace("-----BEGIN PUBLIC KEY-----", "")
				.Replace("-----END PUBLIC KEY-----", "");

			return string.Join("@", token, publickKeyString, connectionUrl);
		}

		internal static string GetHashFromString(string input)
		{
			using (MD5 md5 = MD5.Create())
			{
				// ASCII encoding turns any non-ASCII character into '?', so inputs that differ
				// only in such characters hash alike. The 16 hash bytes become 32 lowercase hex
				// digits; for example, byte 0x0A becomes "0a".
				byte[] hashBytes = md5.ComputeHash(Encoding.ASCII.GetBytes(input));
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < hashBytes.Length; i++)
				{
					sb.Append(hashBytes[i].ToString("x2"));
				}
				return sb.ToString();
			}
		}


		private static string GetMethodFullName(string methodName)
		{
			var myInfo = GetSettings()["Id"];

			// The remote method is addressed as connector id, a colon, then the method name.
			return String.Format("{0}:{1}", ConnectorName, methodName);
		}

		private static T InvokeMethod<T>(string method, InvokeArgs args)
		{
			var connector = App.Connector;
			var argsXml = connector.ToXml(args);
			var resultXml = connector.InvokeRemoteMethod(GetMethodFullName(method), argsXml);
			var result = connector.FromXml(resultXml) as Alnotor.Warehouse.InvokeResult;
			// A reply that does not deserialize into InvokeResult is treated as an error with a
			// fixed message. Otherwise a non-empty Error string becomes the exception message.
			var error = result != null ? result.GetString("Error") : MultiLang.TR.Translate("A1Gc1Q-1939", "Error calling the connector method");
			if (!string.IsNullOrEmpty(error))
				throw new InvalidOperationException(error);
			if (result != null)
				return (T)result.Result;
			return default(T);
		}

		internal static MSCloudLiteServerSettings CheckConnection(string connectionUrl)
		{
			InvokeArgs args = new InvokeArgs();
			args["URL"] = connectionUrl;
			var checkString = InvokeMethod<string>("ПроверитьСоединение", args);
			// A reply of the form token@key is split into the server settings: "abc@XYZ" gives
			// Token "abc" and PublicKey "XYZ", and parts after a second '@' are dropped. A reply
			// without '@' is rejected.
			if (!string.IsNullOrEmpty(checkString) && checkString.Contains("@"))
			{
				var checkArray = checkString.Split(new[] { '@' });
				return new MSCloudLiteServerSettings { Token = checkArray[0], PublicKey = checkArray[1] };
			}
			throw new InvalidOperationException(MultiLang.TR.Translate("A1GgDw-1946", "Incorrect connector data!"));
		}

		internal static string GetRegisterData(string connectionUrl, string dataId)
		{
			InvokeArgs args = new InvokeArgs();
			args["URL"] = connectionUrl;
			args["DataId"] = dataId;

			return InvokeMethod<string>("ПолучитьШтрихкодРегистрации", args);
		}

		internal static void SetRegisterData(string connectionUrl, string dataId, string registerData)
		{
			InvokeArgs args = new InvokeArgs();
			args["URL"] = connectionUrl;
			args["DataId"] = dataId;
			args["BarcodeRegisterData"] = registerData;

			var result = InvokeMethod<bool>("УстановитьШтрихкодРегистрации", args);

			// The remote call reports success as a bool, and false is turned into an exception, so
			// callers see either success or a throw.
			if (!result)
				throw new InvalidOperationException(MultiLang.TR.Translate("A1Ggkg-1947", "Error setting the registration barcode!"));
		}

		internal static void ClearRegisterData(string connectionUrl, string dataId)
		{
			InvokeArgs args = new InvokeArgs();
			args["URL"] = connectionUrl;
			args["DataId"] = dataId;

			var result = InvokeMethod<bool>("ОчиститьШтрихкодРегистрации", args);

			if (!result)
				throw new InvalidOperationException(MultiLang.TR.Translate("A1GguA-1948", "Error deleting the registration barcode!"));
		}

		internal static void UnRegister(string connectionUrl, string deviceId)
		{
			InvokeArgs args = new InvokeArgs();
			args["URL"] = connectionUrl;
			args["DeviceId"] = deviceId;

			var result = InvokeMethod<bool>("УдалитьУстройство", args);

			if (!result)
				throw new InvalidOperationException(MultiLang.TR.Translate("A1GgxQ-1949", "Error deleting the device!"));
		}

		internal static void Register(string connectionUrl, string sessionKey, string deviceId)
		{
			InvokeArgs args = new InvokeArgs();
			args["URL"] = connectionUrl;
			args["SessionKey"] = sessionKey;
			args["DeviceId"] = deviceId;

			var result = InvokeMethod<bool>("ЗарегистрироватьУстройство", args);

			if (!result)
				throw new InvalidOperationException ( MultiLang.TR.Translate("A1Gg0w-1951", "Device registration error!"));
		}
		
		internal static List<MSCloudLiteDeviceInfo> GetDevices(string connectionUrl, string sessionKey)
		{
			var ret = new List<MSCloudLiteDeviceInfo>();

			InvokeArgs args = new InvokeArgs();
			args["URL"] = connectionUrl;
			args["SessionKey"] = sessionKey;

			var result = InvokeMethod<string>("СписокУстройство", args);

			if(!string.IsNullOrEmpty(result))
            {
				// The reply lists devices separated by '|', each written as id@flag, where flag
				// "1" marks a new device. An entry with three parts keeps its middle part with a
				// leading '@': "@abc@1" splits into "", "abc", "1" and gives DeviceId "@abc",
				// IsNew true. By contrast, "abc@0" gives DeviceId "abc", IsNew false.
				foreach (var item in result.Split(new[] { '|' }))
				{
					var deviceArray = item.Split(new[] { '@' });
					if (deviceArray.Length > 2)
						ret.Add(new MSCloudLiteDeviceInfo { DeviceId = "@" + deviceArray[1], IsNew = deviceArray[2] == "1" });
					else
						ret.Add(new MSCloudLiteDeviceInfo { DeviceId = deviceArray[0], IsNew = deviceArray[1] == "1" });
				}
			}

			// An empty reply yields an empty list rather than null.
			return ret;
		}
	}
}
