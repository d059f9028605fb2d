/*
 * Web methods for label templates, the printers and cash-register books, system printers, label
 * printing, connectors, server events and remote method calls. Label templates are .lbl files
 * under PathConfiguration.LabelTemplatesPath, and every template path is checked by
 * CheckLabelTemplatePath before use. PrintLabelWithMapping narrows PrintersBook mappings down to
 * one printer id and hands it to PrintLabel. PrintLabel loads a template, preferring the printer
 * model's subfolder, and sends it through the lazily created static PrintingService. Connector
 * methods look connectors up in ServerEvents.ConnectivityManager.Connectors and store changes with
 * ServerEvents.Persist. Most methods log entry and exit with ProcessMessage and pass errors to
 * ProcessException, then either rethrow or return false or an empty string.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using RegistryExtension;
using PrintingService = Alnotor.Infrastructure.PrintingService;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.DataService;
using System.Reflection;
using System.Configuration;
using Alnotor.Warehouse.DataService.Authorization;
using Alnotor.Collections;
using Alnotor.Security;
using Alnotor.DataCollection.Xml;
using Alnotor.Connectivity;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace Alnotor.Warehouse
{
	public partial class DataStorage : System.Web.Services.WebService
	{
        [WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void SetLabelTemplate(string templateCode)
		{
			try
			{
				ProcessMessage("SetLabelTemplate вход ");

				// The `as` cast yields null for XML that deserializes to anything other than a
				// LabelTemplate, so such input ends in the ArgumentException below.
				LabelTemplate newTemplate = LoadObjectFromString(templateCode) as LabelTemplate;
				if (newTemplate == null) { throw new ArgumentException("Не этикетка.", templateCode); }
				if (newTemplate.Name == null || newTemplate.Name == "") { throw new ArgumentException("Этикетка не может иметь пустое имя.", templateCode); }

				// The path is checked against the label folder before any directory is created, so
				// a rejected name leaves nothing on disk. Only TemplateCode is written, not the
				// whole deserialized object.
				string templatePath = CheckLabelTemplatePath(Path.Combine(PathConfiguration.LabelTemplatesPath, newTemplate.FullName()) + ".lbl");
				if (!Directory.Exists(PathConfiguration.LabelTemplatesPath)) { Directory.CreateDirectory(PathConfiguration.LabelTemplatesPath); }
				SaveXmlContent(templatePath, newTemplate.TemplateCode);
            }
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("GetLabelTemplate выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
        public void SetLabelTemplates(string templateCollectionXml, bool isFoolCollection)
		{
			try
			{
				ProcessMessage("SetLabelTemplates вход ");

				LabelTemplateCollection newCollection = LoadObjectFromString(templateCollectionXml) as LabelTemplateCollection;
				if (newCollection == null) { throw new ArgumentException("Не удалось загрузить коллекцию этикеток (LabelTemplateCollection).", templateCollectionXml); }

				// удалить старые этикетки
				if (isFoolCollection)
				{
					// Pruning runs before any new template is saved. If a later save fails, the
					// removed labels stay removed.
					foreach (string path in GetLabelNames())
					{
						// An existing label survives only if FindByName finds its name in the
						// incoming collection. With an empty collection, every label returned by
						// GetLabelNames is removed.
						if (newCollection.FindByName(path) == null)
						{
							RemoveLabelInternal(path);
						}
					}
				}

				if (!Directory.Exists(PathConfiguration.LabelTemplatesPath)) { Directory.CreateDirectory(PathConfiguration.LabelTemplatesPath); }
                    foreach (LabelTemplate template in newCollection)
                    {
                        if (!string.IsNullOrEmpty(template.DirName))
                        {
                            // The subfolder named by DirName is checked against the label folder
                            // and created first, so the file write below has a directory to go
                            // into.
                            string path = CheckLabelTemplatePath(Path.Combine(PathConfiguration.LabelTemplatesPath,template.DirName));
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                        }
                        // An exception on one template stops the loop. Templates written before it
                        // stay on disk, and later ones are not written.
                        SaveXmlContent(CheckLabelTemplatePath(Path.Combine(PathConfiguration.LabelTemplatesPath, template.FullName()) + ".lbl"), template.TemplateCode);
                    }
                }
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("SetLabelTemplates выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		[AuthorizationPermit(RoleUserGroup.Operator)]
		public string GetPrintersBook()
		{
			try
			{
				ProcessMessage("GetPrintersBook вход ");
				// Returns the file's stored XML text as is, without going through the in-memory
				// PrintersBook.
				return LoadXmlContent(PathConfiguration.PrintersBookPath);
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("GetPrintersBook выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		[AuthorizationPermit(RoleUserGroup.Operator)]
		public string GetCashRegistersBook()
		{
			try
			{
				ProcessMessage("GetCashRegistersBook вход ");
				return LoadXmlContent(PathConfiguration.CashRegistersBookPath);
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("GetCashRegistersBook выход\r\n");
			}
		}

        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrator)]
        [AuthorizationPermit(RoleUserGroup.Manager)]
        [AuthorizationPermit(RoleUserGroup.Operator)]
        public string GetSystemPrinterNames()
        {
            try
            {
                ProcessMessage("GetPrinterNames вход ");

                StringCollection names = new StringCollection();

                // Each installed printer is probed with its own PrinterSettings. Invalid printers
                // are skipped, and a printer that throws is logged and skipped, so one faulty
                // entry does not empty the list.
                foreach (string name in PrinterSettings.InstalledPrinters)
                {
                    try
                    {
                        PrinterSettings testSettings = new PrinterSettings() { PrinterName = name };
                        if (!testSettings.IsValid) continue;

                        names.Add(name);
                    }
                    catch (Exception ex)
                    {
                        ProcessException(ex, "Ошибка получения принтера системы");
                    }
                }

                return SaveObjectToString(names);
            }
            catch (Exception e)
            {
                ProcessException(e);
                // Unlike its neighbours, this method reports an outer failure as an empty string
                // instead of rethrowing.
                return "";
            }
            finally
            {
                ProcessMessage("GetPrinterNames выход\r\n");
            }
        }


		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void SetPrintersBook(string xml)
		{
			try
			{
				ProcessMessage("SetPrintersBook вход ");
				// Deserialize must run before Persist. A failure in either step reaches the catch,
				// which calls Update before rethrowing.
				serializer.Deserialize(xml);
				PrintersBook.Persist();
			}
			catch (Exception e)
			{
				ProcessException(e);
				PrintersBook.Update();  // вернуть книгу в состояние до Deserialize()
				throw;
			}
			finally
			{
				ProcessMessage("SetPrintersBook выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void SetCashRegistersBook(string xml)
		{
			try
			{
				ProcessMessage("SetCashRegistersBook вход ");
				serializer.Deserialize(xml);
				CashRegistersBook.Persist();

			}
			catch (Exception e)
			{
				ProcessException(e);
				CashRegistersBook.Update();  // вернуть книгу в состояние до Deserialize()
				throw;
			}
			finally
			{
				ProcessMessage("SetCashRegistersBook выход\r\n");
			}
		}
        		
		/// <summary>
		/// The service is created once and kept in a static field, so the print server address is
		/// read only on the first call and later settings changes are not picked up.
		/// </summary>
		static PrintingService.PrintingService GetPrintingService()
		{
			// инициализировать сервис печати, если он еще не инициализирован
			if (printingService == null)
            {
                string printServerAddress = AppInstance.GetSettings().GetPrintServerAddress();
                printingService = new PrintingService.PrintingService ();
				printingService.Url = printServerAddress;
            }
			return printingService;
		}

		/// <summary>
		/// Looks first in the subfolder named after the trimmed printer model, then in the root.
		/// For example, "Box" with model " Z1 " tries LabelTemplatesPath\Z1\Box.lbl and, if that
		/// file is missing, LabelTemplatesPath\Box.lbl. The fallback is not checked for existence,
		/// so a missing file makes StreamReader throw.
		/// </summary>
		static string LoadLabelTemplate(string templateName, string printerModel)
		{
			string templatePath = null;
			if (!string.IsNullOrEmpty(printerModel))
			{
				templatePath = CheckLabelTemplatePath(Path.Combine(Path.Combine(PathConfiguration.LabelTemplatesPath, printerModel.Trim()), templateName + ".lbl"));
			}
			if (string.IsNullOrEmpty(templatePath) || !File.Exists(templatePath))
			{
				templatePath = CheckLabelTemplatePath(Path.Combine(PathConfiguration.LabelTemplatesPath, templateName + ".lbl"));
			}

			string templateCode;
			using (StreamReader streamReader = new StreamReader(templatePath))
				templateCode = streamReader.ReadToEnd();
			return templateCode;
		}

		/// <summary>
		/// Both paths are resolved with Path.GetFullPath, so ".." segments are collapsed before the
		/// prefix test. One separator is appended to the base so the test stops at a folder
		/// boundary. With base C:\Labels the prefix is "C:\Labels\", so C:\LabelsOld\x.lbl is
		/// rejected. An empty base means the current directory. The test ignores case, and the
		/// caller's original path is returned, not the full one.
		/// </summary>
		private static string CheckLabelTemplatePath(string path)
		{
			string baseFolder = PathConfiguration.LabelTemplatesPath;
			string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(path);
			if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException("Путь этикетки выходит за пределы папки этикеток.", "path");
			}
			return path;
		}

		/// <summary>
		/// Read from appSettings on every access. A missing or unparsable "directPrint" value makes
		/// bool.Parse throw; the error is logged and false is returned, so the XML path with
		/// DevModeData is the default.
		/// </summary>
		static bool DirectPrint
		{
			get
			{
				try { return bool.Parse(ConfigurationManager.AppSettings["directPrint"]); }
				catch (Exception ex) { Alnotor.Log.Write("DirectPrint", ex); return false; }
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		[AuthorizationPermit(RoleUserGroup.Operator)]
		public string GetPrintersInfo()
		{
			// Has no try block or entry/exit logging. Each printer is copied through ClonePrinter,
			// so the returned list carries no DevModeData.
			PrinterCollection result = new PrinterCollection();
			foreach (Printer printer in PrintersBook.Printers)
			{
				result.Add(ClonePrinter(printer));
			}
			return SaveObjectToString(result);
		}

		/// <summary>
		/// Only Id, PrinterName and ConnectionString are copied. Any other Printer property keeps
		/// whatever a new Printer has.
		/// </summary>
		private Printer ClonePrinter(Printer printer)
		{
			return new Printer() { 
				Id = printer.Id,
				PrinterName = printer.PrinterName,
				ConnectionString = printer.ConnectionString,
				DevModeData = null
			};
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		[AuthorizationPermit(RoleUserGroup.Operator)]
		public bool PrintLabelWithMapping(string warehouseId, string documentTypeName, string userName, string templateName, string[] keys, object[] values, int labelsCount)
		{
			try
			{
				ProcessMessage("PrintLabelWithMapping вход ");
				// A count of zero reports success without resolving a printer; other counts,
				// including negative ones, go on to printing.
				if (labelsCount == 0) { return true; }
				string printerId= string.Empty;
				// Each filter is applied to the previous step's result, and a filter that matches
				// nothing falls back to that previous set. Example: warehouse W1 matches three
				// mappings and no document type matches, so three remain; the user filter leaves
				// one; no label name matches, so that one mapping supplies the PrinterId.
				if (PrintersBook.PrinterMappings.Count > 0)
				{
					PrinterMappingCollection temp = PrintersBook.PrinterMappings.FindByWarehouseId(warehouseId);
					if (temp.Count == 0)
					{ temp = PrintersBook.PrinterMappings; }

					PrinterMappingCollection temp2 = temp.FindByDocumentTypeName(documentTypeName);
					if (temp2.Count == 0)
					{ temp2 = temp; }

					PrinterMappingCollection temp3 = temp2.FindByUserName(userName);
					if (temp3.Count == 0)
					{ temp3 = temp2; }

					PrinterMappingCollection temp4 = temp3.FindByLabelName(templateName);
					if (temp4.Count == 0)
					{ temp4 = temp3; }

					// When several mappings remain, the first in collection order wins.
					printerId = temp4[0].PrinterId;
				}
				else
				{
					// вывод по умолчанию на первый принтер
					if (PrintersBook.Printers.Count == 0) { Alnotor.Log.Write("Не зарегистрирован ни один принтер."); return false; }
					// With no mappings at all, output goes to the first registered printer.
					printerId = PrintersBook.Printers[0].Id;
				}
				return PrintLabel(printerId, templateName, keys, values, labelsCount);
			}
			catch (Exception e) 
			{
				ProcessException(e);
				return false; }
			finally 
			{
				ProcessMessage("PrintLabelWithMapping выход"); 
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		[AuthorizationPermit(RoleUserGroup.Operator)]
		public bool PrintLabel(string printerId, string templateName, string[] keys, object[] values, int count)
		{
			try
			{
				ProcessMessage("PrintLabel вход ");
				Printer printer = null;

                printer = PrintersBook.Printers.FindById(printerId);

				// An unknown printer id returns false without logging an error.
				if (printer == null) { return false; }
				
				PrintingService.PrintingService printer3 = GetPrintingService();
				// The template is chosen using the printer's model, so printers with different
				// models can print different layouts under the same template name.
				string templateCode = LoadLabelTemplate(templateName, printer.PrinterModel);

				// Direct printing sends only the template. The XML route also passes the printer's
				// stored DevModeData. Either way, the service's boolean result is returned.
				if (DirectPrint)
				{
					return printer3.PrintLabelDirectFromTemplate(printer.ConnectionString, templateCode, keys, values, count);
				}
				else
				{
					return printer3.PrintLabelFromXml(printer.ConnectionString, templateCode, keys, values, count, printer.DevModeData);
				}
			}
			catch (Exception e) 
			{
				ProcessException(e);
				return false; }
			finally 
			{ 
				ProcessMessage("PrintLabel выход"); 
			}
		}

        /// <summary>
        /// Восстанавливает ветки реестра, относящиеся к принтерам
        /// </summary>
        /// <param name="DevicesKey"> Данные ветки Devices</param>
        /// <param name="PrinterPortsKey"> Данные ветки PrinterPorts</param>
        /// <param name="WindowsKey"> Данные ветки Windows</param>
        /// <returns>true, если ветки восстановлены успешно</returns>
        [WebMethod]
        [AuthorizationPermit(RoleUserGroup.Administrator)]
        public bool SaveRegistryKeyForPrinters(byte[] DevicesKey, byte[] PrinterPortsKey, byte[] WindowsKey)
        {
            try
            {
                // Keys are restored in the order Devices, PrinterPorts, Windows. A failure stops
                // the remaining restores, leaves earlier ones in place and returns false. This
                // method does no entry/exit logging.
                RegistryKeyExtensions.RestoreRegistryKeyForPrinters("Devices", DevicesKey);
                RegistryKeyExtensions.RestoreRegistryKeyForPrinters("PrinterPorts", PrinterPortsKey);
                RegistryKeyExtensions.RestoreRegistryKeyForPrinters("Windows", WindowsKey);
            }
            catch (Exception e)
            {
                ProcessException(e);
                return false;
            }
            return true;
        }

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public string GetServerEventsBook()
		{
			try
			{
				ProcessMessage("GetServerEventsBook вход ");
				// Returns the stored XML text of the server events file rather than serializing
				// the live ServerEvents state.
				return LoadXmlContent(PathConfiguration.ServerEventsBookPath);
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("GetServerEventsBook выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public string GetConnector(string connectorId)
		{
			try
			{
				ProcessMessage("GetConnector вход ");
				IConnector connector = ServerEvents.ConnectivityManager.Connectors.FindById(connectorId) as IConnector;
				// A missing connector gives an empty string here, whereas the state, enable,
				// disable and initialize methods throw for the same case.
				if (connector == null) { return ""; }
				return SaveObjectToString(connector);
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("GetConnector выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void AddConnector(string connectorXml, bool replaceIfExist)
		{
			try
			{
				ProcessMessage("AddConnector вход ");
				IConnector connector = LoadObjectFromString(connectorXml) as IConnector;
				// Only a null Id is rejected; an empty string passes.
				if (connector.Id == null) { throw new Exception("Идентификатор коннектора для добавления не может быть пустым!"); }
				IConnector old = ServerEvents.ConnectivityManager.Connectors.FindById(connector.Id) as IConnector;
				// On replacement the old connector is disabled, disposed and removed before the
				// new one is added, so the collection never holds both under the same Id.
				if (old != null)
				{
					if (!replaceIfExist)
						throw new Exception(String.Format("коннектор с Ид='{0}' уже добавлен!", connector.Id));
					//отключить старый коннектор, задиспозить и удалить его из коллекции
					old.Enabled = false;
					if (old is IDisposable) { (old as IDisposable).Dispose(); }
					ServerEvents.ConnectivityManager.Connectors.Remove(old);
				}
				//включаем коннектор и добавляем его в коллекцию
				connector.Enabled = true;
				ServerEvents.ConnectivityManager.Connectors.Add(connector);
				ServerEvents.Persist();
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("AddConnector выход\r\n");
			}
		}
        
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public ConnectorState GetConnectorState(string connectorId)
		{
			try
			{
				ProcessMessage("GetConnectorState вход ");
				IConnector connector = ServerEvents.ConnectivityManager.Connectors.FindById(connectorId) as IConnector;
				if (connector == null) { throw new InvalidOperationException(String.Format("Connector with id: {0} was not found", connectorId)); }
				// The result always carries exactly one of IsEnabled/IsDisabled and one of
				// IsInitialized/IsNotInitialized. An enabled, uninitialized connector gives
				// IsEnabled | IsNotInitialized.
				ConnectorState result = ConnectorState.None;
				if (connector.Enabled) { result |= ConnectorState.IsEnabled; }
				else { result |= ConnectorState.IsDisabled; }
				if (connector.Initialized) { result |= ConnectorState.IsInitialized; }
				else { result |= ConnectorState.IsNotInitialized; }
				return result;
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("GetConnectorState выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void EnableConnector(string connectorId)
		{
			try
			{
				ProcessMessage("EnableConnector вход ");
				IConnector connector = ServerEvents.ConnectivityManager.Connectors.FindById(connectorId) as IConnector;
				if (connector == null) { throw new InvalidOperationException(String.Format("Connector with id: {0} was not found", connectorId)); }
				// Only the flag changes and is persisted; the connector is neither initialized nor
				// disposed.
				connector.Enabled = true;
				ServerEvents.Persist();
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("EnableConnector выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void DisableConnector(string connectorId)
		{
			try
			{
				ProcessMessage("DisableConnector вход ");
				IConnector connector = ServerEvents.ConnectivityManager.Connectors.FindById(connectorId) as IConnector;
				if (connector == null) { throw new InvalidOperationException(String.Format("Connector with id: {0} was not found", connectorId)); }
				// Only the flag changes and is persisted; the connector is not disposed and stays
				// in the collection.
				connector.Enabled = false;
				ServerEvents.Persist();
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("DisableConnector выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void InitializeConnector(string connectorId)
		{
			try
			{
				ProcessMessage("InitializeConnector вход ");
				IConnector connector = ServerEvents.ConnectivityManager.Connectors.FindById(connectorId) as IConnector;
				if (connector == null) { throw new InvalidOperationException(String.Format("Connector with id: {0} was not found", connectorId)); }
                // The handler lets assemblies the connector needs resolve from DataServiceBinPath
                // while Initialize runs. It is detached again right after.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
				connector.Initialize();
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("InitializeConnector выход\r\n");
			}
		}

        /// <summary>
        /// Reads the assembly name of each DLL in the bin folder on every request and loads the one
        /// whose full display name equals the requested name exactly. Returning null leaves the
        /// resolution failed.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            foreach (var assemblyPath in Directory.GetFiles(
                AppInstance.Folders.DataServiceBinPath, "*.dll"))
            {
                var assemblyName = AssemblyName.GetAssemblyName(assemblyPath);
                if (args.Name == assemblyName.FullName)
                    return Assembly.Load(assemblyName);
            }
            return null;
        }

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void DeinitializeConnector(string connectorId)
		{
			try
			{
				ProcessMessage("DeinitializeConnector вход ");
				IConnector connector = ServerEvents.ConnectivityManager.Connectors.FindById(connectorId) as IConnector;
				if (connector == null) { throw new InvalidOperationException(String.Format("Connector with id: {0} was not found", connectorId)); }
				// Only disposes the connector. Enabled, collection membership and the persisted
				// book are left unchanged.
				if (connector is IDisposable) { (connector as IDisposable).Dispose(); }
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("DeinitializeConnector выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void SetServerEvent(string eventName, string eventCall)
		{
			ProcessMessage("SetServerEvent вход ");
			try
			{
				// eventName must match a public static property of ServerEvents. An unknown name
				// returns silently without persisting. A property whose type cannot take a string
				// makes SetValue throw, which leads to Update and a rethrow.
				PropertyInfo prop = typeof(ServerEvents).GetProperty(eventName, BindingFlags.Static | BindingFlags.Public);
				if (prop == null) { return; }
				prop.SetValue(null, eventCall, null);
				ServerEvents.Persist();
			}
			catch (Exception e)
			{
				ProcessException(e);
				ServerEvents.Update();  // вернуть книгу в исходное состояние
				throw;
			}
			finally
			{
				ProcessMessage("SetServerEvent выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public void SetServerEventsBook(string xml)
		{
			try
			{
				ProcessMessage("SetServerEventsBook вход ");

				// запомнить ConnectorState для каждого коннектора
				Hashtable states = new Hashtable();
				// States are read through GetConnectorState, which logs its own entry and exit,
				// and are keyed by connector Id. Dispose errors are swallowed so every connector
				// gets released before the book is replaced.
				foreach (IConnector connector in ServerEvents.ConnectivityManager.Connectors)
				{
					ConnectorState state = GetConnectorState(connector.Id);
					states[connector.Id] = state;
					try
					{
						// вызвать Dispose (если поддерживается)
						if (connector is IDisposable)
							(connector as IDisposable).Dispose();
					}
					catch 
					{
						// подавить ошибки при вызове Dispose()
					}
				}

				// десериализовать ServerEvents
				serializer.Deserialize(xml);
				// Persisting straight after Deserialize stores the new book even if a later
				// reinitialization step fails.
				ServerEvents.Persist();

				// пересоздать активные коннекторы
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
				// Only connectors whose Id existed before the reload and were then initialized or
				// enabled get Initialize again. For example, A (enabled, not initialized) is
				// initialized, while B (disabled, not initialized) and any new Id are not. The
				// saved states decide only this step; their Enabled flags are not reapplied.
				foreach (IConnector connector in ServerEvents.ConnectivityManager.Connectors)
				{
					if (states.ContainsKey(connector.Id))
					{
						ConnectorState state = (ConnectorState)states[connector.Id];
						if (((state & ConnectorState.IsInitialized) == ConnectorState.IsInitialized) || ((state & ConnectorState.IsEnabled) == ConnectorState.IsEnabled))
						{
							try
							{
								// Initialization errors are swallowed per connector so one failure
								// does not stop the others from being restarted.
								connector.Initialize();
							}
							catch
							{
								// подавить ошибки инициализации коннектора
							}
						}
					}
				}
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
			}
			catch (Exception e)
			{
				ProcessException(e);
				ServerEvents.Update();  // вернуть книгу в состояние до Deserialize()
				throw;
			}
			finally
			{
				ProcessMessage("SetServerEventsBook выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		public string GetServerSession(string sessionId)
		{
			try
			{
				ProcessMessage("GetServerSession вход ");
				ServerSession serverSession = ServerSession.Get(sessionId);
				if (serverSession != null)
				{
					return SaveObjectToString(serverSession);
				}
				else
				{
					// An unknown session id yields null rather than an error.
					return null;
				}
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("GetServerSession выход\r\n");
			}
		}

		/// <summary>
		/// Each session gets a fresh GUID id. The client IP is filled only when an HTTP request is
		/// available through ContextSafe, so sessions created outside a request have no IP.
		/// </summary>
		static ServerSession AddServerSession(DeviceInfo dInfo)
		{
			ServerSession session = new ServerSession();
			session.Id = Guid.NewGuid().ToString();
			session.DeviceInfo = dInfo;
			if ((ContextSafe != null) && (ContextSafe.Request != null))
			{
				session.ClientIP = ContextSafe.Request.UserHostAddressSafe();
			}
			session.ServerAppInstanceId = AppInstance.Id;
			ServerSession.Add(session);
			return session;
		}

		static void RemoveCurrentServerSession()
		{
			// Removes the session registered for the calling thread, as opposed to the removal by
			// Id in InvokeRemoteMethod.
			ServerSession.Remove(Thread.CurrentThread);
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Manager)]
		[AuthorizationPermit(RoleUserGroup.Operator)]
		public string InvokeRemoteMethod(string methodPath, string invokeArgs, string deviceInfoXml)
		{
			string result = null;
			ServerSession session = null;
			try
			{
				ProcessMessage("InvokeRemoteMethod вход ", deviceInfoXml);

				// A session is created for every call and removed by its Id in the finally block,
				// including on the early returns inside the result handling.
				DeviceInfo dInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
				session = AddServerSession(dInfo);

				// By default the method receives the raw argument string as its only argument.
				object[] methodArgs = new object[] { invokeArgs };
				//ПРИНУДИТЕЛЬНО определяем аргументы как InvokeArgs - иначе методы вызываются в виде "message(<UserName>Ф И О</UserName>)" вместо "message(Ф И О)"
				{
					// XML arguments that parse to InvokeArgs are passed as that object instead.
					// Values of type SessionId are overwritten with the serialized current
					// session, so the called method gets the session's data rather than a marker.
					if (invokeArgs != null && invokeArgs.StartsWith("<?xml"))
					{
						try
						{
							InvokeArgs args = LoadObjectFromString(invokeArgs) as InvokeArgs;
							if (args != null)
							{
								object[] newArgs = new object[1];
								//заменяем SessionId на ServerSession session
								foreach (var key in args.ArgList.Keys)
								{
									var value = args.ArgList[key];
									if (value is SessionId)
									{
										value = SaveObjectToString(session);
										args.ArgList[key] = value;
									}
								}
								newArgs[0] = args;
								methodArgs = newArgs;
							}
						}
						catch
						{
							// при ошибке разбора аргументы передаются строкой
						}
					}

				}
				// The extra message includes the full argument text, so it is built only when
				// ProcessMessages is on.
				if (ProcessMessages) { ProcessMessage("InvokeRemoteMethod " + methodPath + "(\"" + invokeArgs + "\")"); }

				bool isDemo = false;
				// isDemo is set by ServerEvents.Invoke, and the result handling below copies it
				// into the returned InvokeResult.
				object obj = ServerEvents.Invoke(methodPath,
					methodArgs,
					session.DeviceInfo,
					out isDemo);

				// A null result is returned as null. An InvokeResult is serialized, with IsDemo
				// set in demo mode. Anything else is wrapped in an InvokeResult with Wrapped =
				// true. For example, 42 becomes { Result = 42, Wrapped = true }.
				if (obj == null) { result = null; }
				else
				{
					if (obj is InvokeResult)
					{
						if (isDemo) { (obj as InvokeResult).IsDemo = isDemo; }
						result = SaveObjectToString(obj);
					}
					else
					{
						// спец. преобразования для отладки
						InvokeResult invRes = null;
						// An XML string is first deserialized. If it already holds an
						// InvokeResult, it is returned unchanged unless demo mode requires IsDemo
						// to be set; any other object becomes the wrapped Result.
						if ((obj is string) && ((obj as string).StartsWith("<?xml")))
						{
							try
							{
								object o = LoadObjectFromString(obj as string);
								if (o != null)
								{
									if (o is InvokeResult)
									{
										if (isDemo)
										{
											invRes = o as InvokeResult;
											invRes.IsDemo = isDemo;
											return SaveObjectToString(invRes);
										}
										return obj as string;
									}
									else
									{
										invRes = new InvokeResult();
										invRes.Result = o;
										invRes.Wrapped = true;
									}
								}
							}
							catch (Exception exc)
							{
								// If the XML cannot be parsed, the raw string itself is wrapped so
								// the caller still gets an InvokeResult.
								Alnotor.Log.Write("cannot deserialize remote result " + obj, exc);
								invRes = new InvokeResult();
								invRes.Result = obj;
								invRes.Wrapped = true;
							}
						}
						else
						{
							invRes = new InvokeResult();
							invRes.Result = obj;
							invRes.Wrapped = true;
						}
						if (isDemo) { invRes.IsDemo = isDemo; }
						result = SaveObjectToString(invRes);
					}
				}

			}
			catch (Exception e)
			{
				// The log entry carries the method path and arguments; the exception is then
				// rethrown.
				ProcessException(e, "Метод: " + methodPath + ", Аргументы: " + invokeArgs);
				throw;
			}
			finally
			{
				if (session != null)
					ServerSession.Remove(session.Id);
				ProcessMessage("InvokeRemoteMethod выход\r\n", deviceInfoXml);
			}

			return result;
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Administrator)]
		[AuthorizationPermit(RoleUserGroup.Operator)]
		public object InvokeServerMethod(string name)
		{
			try
			{
				ProcessMessage("InvokeServerMethod вход ");
				// Unknown names, and entries that are not a Type, return null. Otherwise a new
				// instance is created on each call and its Invoke result is returned. Unlike its
				// neighbours, this method does not list the Manager role.
				if (!serverMethodNameToType.ContainsKey(name))
					return null;

				Type method = serverMethodNameToType[name] as Type;
				if (method == null)
					return null;
				else
					return (Activator.CreateInstance(method) as IServerMethod).Invoke();
			}
			catch (Exception e)
			{
				ProcessException(e);
				throw;
			}
			finally
			{
				ProcessMessage("InvokeServerMethod выход\r\n");
			}
		}
	}
}
