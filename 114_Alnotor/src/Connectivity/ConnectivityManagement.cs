/*
 * Loads, replaces and saves the server events book that holds the connectivity manager and its
 * connectors, and checks licenses before connectors serve remote calls or auto exchange. Update
 * reads the book from disk or builds an empty one. Update(xml) replaces it from XML text and can
 * deinitialize the old connectors and initialize the new ones. Persist writes it back, and Backup
 * copies the existing file first. Each load and save registers the ServerEvents type with the
 * warehouse serializer and hooks AssemblyResolve so that types can be found in the data service
 * bin folder. State is shared through BaseRuntimeContext.Current.ServerEvents and the static
 * ServerId.
 */
extern alias Model;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;
using Alnotor.Connectivity.OneC;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Infrastructure;
using Alnotor.Licensing;
using Alnotor.Parsing;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Plugins;
using ServerEvents = Model::Alnotor.Warehouse.ServerEvents;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// контроллер операций обмена со внешние системами
    /// </summary>
    public static class ConnectivityManagement
    {
        public static string ServerId;

        /// <summary>
        /// Derived from the current server events on every read. It is null when no events are set
        /// or when they do not implement IServerEventsEx, so callers check it for null before use.
        /// </summary>
        public static ConnectivityManager ConnectivityManager
        {
            get
            {
                var se = BaseRuntimeContext.Current.ServerEvents as IServerEventsEx;
                return se != null ? se.ConnectivityManager : null;
            }
        }

        /// <summary>
        /// Sets up ServerConnectorsManager with a strategy. When the book is a ServerEvents with
        /// NeedPersist set, it backs up and rewrites the file, and clears the flag only after both
        /// steps succeed. A failure is logged and the flag stays set.
        /// </summary>
        private static void InitServerConnectorsManager(IServerEvents serverEvents)
        {
            if (serverEvents is IServerEventsStrategy)
            {
                //Если серверные события реализуют интерфейс IServerEventsStrategy, то можно распространять действия по событиям
                ServerConnectorsManager.Intialize(serverEvents as IServerEventsStrategy);
            }
            else
            {
                //Иначе - нет
                ServerConnectorsManager.Intialize(new ServerEventsStrategyBase());
            }

            if ((serverEvents is ServerEvents) && ((ServerEvents)serverEvents).NeedPersist)
            {
                try
                {
					Backup();
					Persist();
					(serverEvents as ServerEvents).NeedPersist = false;
                }
				catch (Exception ex)
                {
                    Log.Write("Ошибка при сохранении справочника событий сервера.", ex);
                }
            }
        }

        /// <summary>
        /// Reloads the book from ServerEventsBookPath. When the file is absent, an empty
        /// ServerEvents is created in memory only and is not written. It is passed straight to
        /// Intialize rather than through InitServerConnectorsManager.
        /// </summary>
        public static void Update()
        {
            // Subscribed before deserialization so that types named in the file which the default
            // loader cannot find are looked up among the DLLs of the data service bin folder. It
            // is removed at the end.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

			// Registers the ServerEvents type under that name with the serializer's type provider,
			// so the book's content can be mapped to it.
			WarehouseModel.Serializer.TypeProvider.Add(typeof(ServerEvents), "ServerEvents", true);

            if (File.Exists(PathConfiguration.ServerEventsBookPath))
            {
                // A file whose content does not deserialize to IServerEvents gives null here, and
                // that null is then stored as the current server events.
                var ses = (WarehouseModel.Serializer.DeserializeFile(PathConfiguration.ServerEventsBookPath) as IServerEvents);

                BaseRuntimeContext.Current.ServerEvents = ses;

                InitServerConnectorsManager(ses);
            }
            else
            {
                var se = new ServerEvents();
                ServerConnectorsManager.Intialize(se);
                BaseRuntimeContext.Current.ServerEvents = se;
            }

            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        }

        /// <summary>
        /// The old ConnectivityManager is captured before the swap because the property reads
        /// whatever events are current. After the swap, when callDeinitInitLogic is true, each old
        /// connector is deinitialized and then all new connectors are initialized with true. The
        /// resolve handler is removed in finally, so a parse failure still unhooks it.
        /// </summary>
        public static void Update(string xml, bool callDeinitInitLogic = true)
        {
            ConnectivityManager oldConnector = null;
            try
            {
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                WarehouseModel.Serializer.TypeProvider.Add(typeof(ServerEvents), "ServerEvents", true);

                var se = WarehouseModel.Serializer.Deserialize(xml) as IServerEvents;
                // Unlike the file overload, a null result stops here with an exception, before the
                // current events are changed.
                if (se == null)
                    throw new Exception("Не удалось загрузить ServerEvents");

                oldConnector = ConnectivityManager;
                BaseRuntimeContext.Current.ServerEvents = se;

                InitServerConnectorsManager(se);

                if (callDeinitInitLogic)
                {
                    if (oldConnector != null)
                    {
                        foreach (IConnectivityBase connector in oldConnector.Connectors)
                        {
                            // Called on the manager of the new events, with each connector taken
                            // from the old manager.
                            ConnectivityManager.DeinitializeConnector(connector);
                        }
                    }

                    if (ConnectivityManager != null)
                        ConnectivityManager.InitializeAllConnectors(true);
                }
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            }
        }

        /// <summary>
        /// Overwrites ServerEventsBookPath with the current server events.
        /// InitServerConnectorsManager calls Backup just before this so the previous file is kept.
        /// </summary>
        public static void Persist()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            WarehouseModel.Serializer.TypeProvider.Add(typeof(ServerEvents), "ServerEvents", true);

            WarehouseModel.Serializer.Serialize(BaseRuntimeContext.Current.ServerEvents, PathConfiguration.ServerEventsBookPath);

            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        }

        /// <summary>
        /// Copies the existing book into the document backups folder under a timestamped name. It
        /// does nothing when backups are disabled or no book file exists, and IO errors are logged
        /// rather than thrown.
        /// </summary>
        public static void Backup()
        {
            if (!BaseRuntimeContext.Current.Configuration.EnableDocumentBackups)
                return;

            if (!File.Exists(PathConfiguration.ServerEventsBookPath))
                return;

            DateTime date = DateTime.Now;

            try
            {
                if (!Directory.Exists(PathConfiguration.DocumentBackupsPath))
                    Directory.CreateDirectory(PathConfiguration.DocumentBackupsPath);

                // Example name: Alnotor.Warehouse.ServerEvents_05.03.2024_14.07.09.xml. Two
                // backups within the same second share a name, and the second overwrites the
                // first.
                string DstFileName = Path.Combine(PathConfiguration.DocumentBackupsPath, "Alnotor.Warehouse.ServerEvents_" + date.ToString("dd.MM.yyyy_HH.mm.ss") + ".xml");
                File.Copy(PathConfiguration.ServerEventsBookPath, DstFileName, true);
            }
            catch (Exception ex)
            {
                Log.Write("Backup ServerEvents", ex);
            }
        }

        /// <summary>
        /// Scans the DLLs in the data service bin folder and loads the first one whose full name
        /// matches the request exactly, so version, culture and key must all agree. Returning null
        /// lets normal resolution fail.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            foreach (var fileName in Directory.GetFiles(BaseRuntimeContext.Current.AppInstance.Folders.DataServiceBinPath, "*.dll"))
            {
                var an = AssemblyName.GetAssemblyName(fileName);
                if (args.Name == an.FullName)
                    return Assembly.Load(an);
            }

            return null;
        }

        /// <summary>
        /// Startup entry point. It loads the book, records verGuid as ServerId, then initializes
        /// connectors, passing the InitializeConnectorsAtStartup setting.
        /// </summary>
        public static void InitServerEvents(Guid verGuid, AppInstance appInstance)
        {
            Update();
            ServerId = verGuid.ToString();

            //Инициализацию потом надо сделать по интерфейсу IConnectorServerBase.IsNeedInitialize
            if (ConnectivityManager != null)
                ConnectivityManager.InitializeAllConnectors(BaseRuntimeContext.Current.Configuration.InitializeConnectorsAtStartup);
        }
        /// <summary>
        /// Read through the current ConnectivityManager each time it is used.
        /// </summary>
        static AppInstance AppInstance { get { return ConnectivityManager.AppInstance; } }

        /// <summary>
        /// Connector ids whose demo-mode warning has already been logged, so the warning appears
        /// once per connector for the life of the process. Access is guarded by a lock on the list.
        /// </summary>
        static readonly List<string> ModulesInDemoMode = new List<string>();
        /// <summary>
        /// Проверяет лицензию для внешних вызовов через модуль.
        /// Возвращает пустую строку, если лицензия подтверждена, иначе описание ошибки.
        /// </summary>
        internal static string CheckLicenseForRemoteCalls(string deviceId, IConnectivityBase connector, string documentTypeName = null)
        {
            // Order of checks: a connector that needs no checks passes. Desktop device ids follow
            // the win-client rule unless the app description requires desktop payment. Otherwise
            // licenses are read, and each license's ExternalSystems is offered to the connector,
            // where the first that passes returns an empty string. Any exception becomes the
            // returned message.
            try
            {
                if (!connector.IsLicenseLimitationsCheckRequired())
                    return string.Empty;

                // Device ids starting with windows-client or WIN- are treated as desktop clients.
                if (deviceId != null && (deviceId.StartsWith("windows-client") || deviceId.StartsWith("WIN-")))
                {
                    var appDescr = AppInstance.GetAppDescription();

                    if (appDescr == null || !appDescr.DesktopReqPayment)
                        return Alnotor.Warehouse.DataStorage.CheckLicenseForWinClient(deviceId, null);
                }

                if (documentTypeName == null)
                    documentTypeName = "";

                // Reads licenses from both the platform license folder and the app's own license
                // folder, for this device as a terminal.
                var li = LicenseManager.CheckLicense(
                    new[]
                    {
                        FolderInfo.GetPlatformLicenseDir(),
                        AppInstance.Folders.LicenseFolder,
                    }, deviceId, AppInstance, documentTypeName, Alnotor.Warehouse.Environment.Instance.Id, LicenseManager.DeviceType.Terminal, true);

                if (AppInstance != null && AppInstance.App != null)
                {
                    // For this app id, finding licenses is enough, and external systems are not
                    // checked.
                    if (AppInstance.App.Id == Apps.Driver1CWiFiProf.Id)
                        return string.Empty;
                    else
                    {
                        if (AppInstance.App.Id == Apps.ZalvaVik.Id)
                        {
                            bool needCheckFurther = false;
                            // Only the first entry decides. If it is old-style, the method returns
                            // empty at once. If it is new-style, the loop breaks and the external
                            // systems check below runs. An empty list also goes on to that check.
                            foreach (var info in li)
                            {
                                if (!info.OldStyle)
                                {
                                    needCheckFurther = true;
                                    break;
                                }
                                if (!needCheckFurther)
                                    return string.Empty;
                            }
                        }
                    }
                }

                // Gathers one line per failing license file. If every license fails, or there are
                // none, the text is thrown and turned into the return value by the catch below.
                // For example, two failing files give two lines.
                var sb = new StringBuilder();
                foreach (var l in li)
                {
                    try
                    {
                        connector.CheckLicenseLimitations(l.AppLicenceData.ExternalSystems);
                        return string.Empty;
                    }
                    catch (Exception ex)
                    {
                        sb.AppendFormat("Файл лицензии '{0}': {1}\r\n", l.FilePath, ex.Message);
                    }
                }

                throw new LicensingException(sb.ToString());
            }
            catch (Exception ex)
            {
                // Errors are not rethrown; the caller gets the message text. Only the first
                // failure for each connector id is logged.
                bool isFirstIgnoreException = false;
                if (connector != null && !string.IsNullOrEmpty(connector.Id))
                {
                    lock (ModulesInDemoMode)
                    {
                        if (!ModulesInDemoMode.Contains(connector.Id))
                        {
                            isFirstIgnoreException = true;
                            ModulesInDemoMode.Add(connector.Id);
                        }
                    }
                }

                // The log text depends on whether a device id was given: with none it reports no
                // license found, otherwise it names the terminal.
                if (isFirstIgnoreException)
                    Log.Write(
                        string.IsNullOrEmpty(deviceId) ?
                        string.Format(@"Не обнаружено ни одной лицензии для '{0}'. Модуль работает в демо-режиме.", connector.Id) :
                        string.Format(@"Для терминала '{1}' внешние вызовы через модуль '{0}' работают в демо режиме, с измененными данными!", connector.Id, deviceId), ex);

                return ex.Message;
            }
        }

        /// <summary>
        /// Returns empty when auto exchange is licensed for the device, otherwise an error text.
        /// Desktop device ids follow the same win-client rule as remote calls. Every failure is
        /// logged, not only the first.
        /// </summary>
        internal static string CheckLicenseForAutoExchange(string deviceId)
        {
            try
            {
                if (deviceId != null && (deviceId.StartsWith("windows-client") || deviceId.StartsWith("WIN-")))
                {
                    var appDescr = AppInstance.GetAppDescription();

                    if (appDescr == null || !appDescr.DesktopReqPayment)
                        return Alnotor.Warehouse.DataStorage.CheckLicenseForWinClient(deviceId, null);
                }

                var li = LicenseManager.CheckLicense(
                    new[]
                    {
                        FolderInfo.GetPlatformLicenseDir(),
                        AppInstance.Folders.LicenseFolder,
                    }, deviceId, AppInstance, string.Empty, Alnotor.Warehouse.Environment.Instance.Id, LicenseManager.DeviceType.Terminal, true);

                // Only for this app is the per-device autoExchange flag required. The first
                // license whose terminal entry has it set returns success, and other apps pass
                // once CheckLicense returns.
                if (Main.AppInstance != null && Main.AppInstance.App != null && AppInstance.App.Id == Apps.Driver1CWiFiProf.Id)
                {
                    foreach (var info in li)
                    {
                        var deviceInfo = info.GetDevice(deviceId, Licensing.LicenseManager.DeviceType.Terminal);
                        if (deviceInfo != null && deviceInfo.GetBoolField("autoExchange", false))
                            return string.Empty;
                    }

                    throw new Exception("Лицензия обнаружена, но модуль автообмена согласно этой лицензии не подключен!");
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                Log.Write(string.Format(@"Лицензия на модуль автообмена для терминала '{0}' не подтверждена. Документы обрезаются до трех строк.", deviceId));
                return ex.Message;
            }
        }
    }
}
