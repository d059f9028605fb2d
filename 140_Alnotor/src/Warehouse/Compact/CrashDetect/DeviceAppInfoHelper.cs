/*
 * Writes a plain-text report to the given path about the device, the app and, when an application
 * is loaded, its database, license, plugins and connection. CreateDeviceAppInfoFile builds every
 * line in one StringBuilder with labels localized by LR.Get, writes the whole report as a single
 * string, then calls Common.NotifyFileChanged. With no current app it stops after the device
 * section. Any exception is logged and not rethrown, so a failure before a write leaves no new
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Android.OS;
using Alnotor.Licensing;
using Alnotor.Warehouse.Compact.Plugins;

namespace Alnotor.Warehouse.Compact.CrashDetect
{
	public static class DeviceAppInfoHelper
	{
		public static void CreateDeviceAppInfoFile(string deviceAppInfoPath)
		{
			try
			{
				// Build values are lowercased with the invariant culture, so the report text does
				// not depend on the device locale.
				var manufacturer = Build.Manufacturer.ToLowerInvariant(); //Производитель устройства
				var model = Build.Model.ToLowerInvariant(); //Модель устройства
				var alnotorId = CommonDevice.Current.GetDeviceId(); // Alnotor Id устройства
				var androidVersion = CommonDevice.GetDeviceOperatingSystemVersion(); //Версия Андроид
				var firmwareVersion = CommonDevice.GetDeviceBuildNumber(); //Версия прошивки
				var app = Android.App.Application.Context.PackageName; //Название приложение, установленное на устройсте
				var appVersion = MainApp.ProgramVersion; //Версия приложения, установленное на устройсте

				var deviceInfoBuilder = new StringBuilder();
				deviceInfoBuilder.AppendLine($"{LR.Get("Device manufacturer")}: {manufacturer}");
				deviceInfoBuilder.AppendLine($"{LR.Get("Device model")}: {model}");
				deviceInfoBuilder.AppendLine($"{LR.Get("Device ID")}: {alnotorId}");
				deviceInfoBuilder.AppendLine($"{LR.Get("Android version")}: {androidVersion}");
				deviceInfoBuilder.AppendLine($"{LR.Get("Firmware version")}: {firmwareVersion}");
				deviceInfoBuilder.AppendLine($"{LR.Get("Application")}: {app}");
				deviceInfoBuilder.AppendLine($"{LR.Get("Application version")}: {appVersion}");

				if (MainApp.CurrentApp == null)
				{
					// With no current app, only the seven device lines are written. WriteAllLines
					// replaces any existing file rather than appending to it.
					File.WriteAllLines(deviceAppInfoPath, new string[] { deviceInfoBuilder.ToString() });
					Common.NotifyFileChanged(deviceAppInfoPath);
					return;
				}

				var xServerAddress = MainApp.CurrentApp.MSServerAddressWithoutProtocol;
				// The address counts as cloud only when it starts with one of two fixed host
				// names; a null address gives false.
				var isCloud = xServerAddress != null && (xServerAddress.StartsWith("cloud.provider.example") || xServerAddress.StartsWith("cloudtest.provider.example"));
				Warehouse.GlobalVars globalVars = Warehouse.GlobalVars.GetOne();
				var erpName = MainApp.CurrentApp.GetConnectedERPName();
				DeviceLicensingInfo foundDevice = null;
				var licenses = LicenseManager.GetAllLocalLicenses();

				// Информация о базе
				var baseName = Warehouse.Environment.Name; //Название базы
				var baseId = MainApp.CurrentApp.Id; //Идентификатор базы
				var product = $"{MainApp.CurrentApp.AppName} {MainApp.CurrentApp.AppVersionStr}"; // Программа
				// Only the label changes with the exchange type; the ERP line that follows is
				// always appended after it.
				var exchangeType = globalVars?.GetField("ExchangeType")?.ToString() == "OneC"
									? $"{LR.Get("Accounting System")}: "
									: $"{LR.Get("Exchange type")}: "; //Тип обмена
				// An empty ERP name shows a "No information" text; any other name is passed
				// through LR.Get.
				var erp = erpName == string.Empty ? $"{LR.Get("No information")}" : $"{LR.Get(erpName)}"; //ERP-система

				// Takes the first local license that matches both the app id and the configuration
				// id; Find returns null when none match.
				var licInfo = licenses.Find(x => x.IsCompatibleByAppId(MainApp.CurrentApp.AppId) && x.IsCompatibleByConfigId(Warehouse.Environment.Id));

				if (licInfo != null)
				{
					// The current device id is normalized before it is compared with each
					// supported device's clean id.
					foundDevice = licInfo.GetSupportedDevices().Find(x => x.CleanDeviceId == DeviceIdHelper.CleanAndNormalizeDeviceId(CommonDevice.Current.GetDeviceId()));
				}

				deviceInfoBuilder.AppendLine($"{LR.Get("Base name")}: {baseName}");
				deviceInfoBuilder.AppendLine($"{LR.Get("Base ID")}: {baseId}");
				deviceInfoBuilder.AppendLine($"{LR.Get("Product")}: {product}");
				deviceInfoBuilder.Append($"{exchangeType}");
				deviceInfoBuilder.AppendLine($"{erp}");
				deviceInfoBuilder.Append($"{LR.Get("License")}: "); //Проверить лицензию на устройстве
				// The report shows demo mode unless both a matching license and this device's
				// entry in that license were found.
				if (licInfo == null || foundDevice == null)
					deviceInfoBuilder.AppendLine($"{LR.Get("Unlicensed, demo mode")}");//Демо режим
				else
				{
					// A fixed prefix is removed from the license's application name.
					deviceInfoBuilder.Append($"{licInfo.Application.Replace("ZalvaVik: ", "")}, "); //Лицензия
					// An end date in year 9999 that has not yet passed is shown as perpetual; any
					// other date is printed as dd.MM.yyyy.
					if (foundDevice.EndDate >= DateTime.Now && foundDevice.EndDate.Year == 9999)
						deviceInfoBuilder.Append($"{LR.Get("Perpetual license")}"); //Вечная
					else
						deviceInfoBuilder.Append($"{LR.Get("Licensed until: ")}{foundDevice.EndDate:dd.MM.yyyy}"); //Лицензия на еу до
					// A support date in year 9999 means perpetual updates; in cloud exchange mode
					// that same date is also printed as the internet exchange limit.
					if (foundDevice.SupportUntilDate >= DateTime.Now && foundDevice.SupportUntilDate.Year == 9999)
					{
						//Вечное обновление
						if (MainApp.CurrentApp.IsCloudExchangeMode)
						{ //В облаке
							deviceInfoBuilder.AppendLine($", {LR.Get("Perpetual support for updates")} {LR.Get("Internet exchange until ")} {foundDevice.SupportUntilDate:dd.MM.yyyy}");
						}
						else //На сервере 
							deviceInfoBuilder.AppendLine($", {LR.Get("Perpetual support for updates")}");
					}
					else
					{//Без вечного
						// Without perpetual support, the wording depends on whether the support
						// date has passed. Cloud mode adds an internet exchange line that reuses
						// the support date.
						if (MainApp.CurrentApp.IsCloudExchangeMode)
						{//В облаке
							if (foundDevice.SupportUntilDate >= DateTime.Now)
							{ //Обновление действует
								deviceInfoBuilder.AppendLine($", {LR.Get("Support for updates until ")} {foundDevice.SupportUntilDate:dd.MM.yyyy} {LR.Get("Internet exchange until ")} {foundDevice.SupportUntilDate:dd.MM.yyyy}");
							}
							else //Обновление закончилось
								deviceInfoBuilder.AppendLine($", {LR.Get("Support for updates ended on ")} {foundDevice.SupportUntilDate:dd.MM.yyyy} {LR.Get("Internet exchange not available from ")} {foundDevice.SupportUntilDate:dd.MM.yyyy}");
						}
						else
						{ //На сервере
							if (foundDevice.SupportUntilDate >= DateTime.Now)
							{ //Обновление действует
								deviceInfoBuilder.AppendLine($", {LR.Get("Support for updates until ")} {foundDevice.SupportUntilDate:dd.MM.yyyy}");
							}
							else //Обновление закончилось
								deviceInfoBuilder.AppendLine($", {LR.Get("Support for updates ended on ")} {foundDevice.SupportUntilDate:dd.MM.yyyy}");
						}
					}
				}

				// Each plugin is shown as its two tuple items joined by a space, and plugins are
				// separated by commas.
				var plugins = PluginManagerBase.ListPlugins();
				deviceInfoBuilder.Append($"{LR.Get("Plugins")}: ");
				if (plugins == null || plugins.Count == 0)
					deviceInfoBuilder.AppendLine($"{LR.Get("Not found")}");
				else
					deviceInfoBuilder.AppendLine($"{string.Join(", ", plugins.Select(x => x.Item1 + " " + x.Item2))}");

				// A demo app gets a mode line with no trailing newline and skips all connection
				// details.
				if (MainApp.CurrentApp.IsDemo)
				{
					deviceInfoBuilder.Append($"{LR.Get("Mode")}: {LR.Get("Demo mode without data exchange")}");
				}
				else
				{
					deviceInfoBuilder.Append($"{LR.Get("Type of connection")}: ");
					// Connection type is chosen in this order: file-based exchange, then cloud
					// exchange mode, then a cloud server address, otherwise private network.
					if (MainApp.FolderBasedExchange)
					{
						deviceInfoBuilder.AppendLine($"{LR.Get("File exchange mode")}");
					}
					else
					{
						if (MainApp.CurrentApp.IsCloudExchangeMode)
						{//Подключение через облако
							deviceInfoBuilder.AppendLine($"{LR.Get("Via the internet")}");
						}
						else
						{
							if (isCloud)
							{
								deviceInfoBuilder.AppendLine($"{LR.Get("Cloud connection")}");
							}
							else //По локалке			
								deviceInfoBuilder.AppendLine($"{LR.Get("Private network")}");
						}
					}

					string serverAddress = null;

					if (isCloud)
					{
						var builder = new UriBuilder(MainApp.CurrentApp.MSServerAddress)
						{
							Scheme = Uri.UriSchemeHttps,
							Port = 443,
							Path = MainApp.CurrentApp.Id,
						};
						serverAddress = builder.ToString();
					}
					else if (MainApp.CurrentApp.IsCloudExchangeMode)
					{
						serverAddress = MainApp.CurrentAppCloud.DatabasePageUrl;
					}
					else
					{
						serverAddress = "http://" + MainApp.CurrentApp.MSServerIp + ":" + MainApp.CurrentApp.DataServerPort;
					}
					deviceInfoBuilder.AppendLine($"{LR.Get("Server address")}: {serverAddress}"); //Адрес сервера
					// The device IP line is added only outside cloud exchange mode, and it ends
					// without a newline.
					if (!MainApp.CurrentApp.IsCloudExchangeMode)
						deviceInfoBuilder.Append($"{LR.Get("IP address")}: {CommonDevice.Current.NetworkInfo.MainIP}");
				}

				File.WriteAllLines(deviceAppInfoPath, new string[] { deviceInfoBuilder.ToString() });
				Common.NotifyFileChanged(deviceAppInfoPath);
			}
			catch (Exception exception)
			{
				// Errors go only to the log, and the method returns normally.
				Log.Write("Error creating DeviceAppInfo file", exception);
			}
		}
	}
}
