using System.Diagnostics;
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Web.Services.Discovery;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceProcess;

using Alnotor.Reflect;
using MultiLang;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Serialization;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

using Newtonsoft.Json;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Описание приложения (XML-серализация)
	/// </summary>
	[Alnotor.Reflect.ReflectionAlias("ОписаниеПриложенияСМАРТС")]
	[ComVisible(true)]
	[Guid("8D7D48EC-2138-4FE3-9423-03611A85FD61")]
	[ProgId("Alnotor.Infrastructure.AppDescription")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class AppDescription
	{
		/// <summary>
		/// Имя файла описания приложения по умолчанию
		/// </summary>
		public const string DefaultAppDescriptionFileName = "AppDescription.xml";

		/// <summary>
		/// идентификатор приложения
		/// </summary>
		private string _appId;
		[Alnotor.Reflect.ReflectionAlias("ИдПриложения")]
		public string AppId
		{
			get { return _appId; }
			set { _appId = value; }
		}

		/// <summary>
		/// идентификатор приложения для обновления
		/// </summary>
		private string _updateId;
		[Alnotor.Reflect.ReflectionAlias("ИдПриложенияДляОбновления")]
		public string UpdateId
		{
			get { return _updateId; }
			set { _updateId = value; }
		}

		/// <summary>
		/// имя приложения
		/// </summary>
		string appName;
		[Alnotor.Reflect.ReflectionAlias("ИмяПриложения")]
		public string AppName
		{
			// An empty or null stored name falls back to the registered App's name, then to the
			// translated "Unknown".
			get
			{
				if (!string.IsNullOrEmpty(appName))
					return appName;
				App app = Apps.FindById(AppId);
				if (app != null)
					return app.Name;
				return TR.T("Unknown");
			}
			set
			{
				// An empty string is stored as null so that the getter falls back to the registry
				// lookup.
				if (value == "")
					value = null;
				appName = value;
			}
		}

		/// <summary>
		/// Признак обязательности регистрации на десктопе
		/// </summary>
		public bool DesktopReqPayment { get; set; }

		/// <summary>
		/// Версия приложения
		/// </summary>
		private Version _appVersion = new Version(1, 0);

		/// <summary>
		/// Версия приложения
		/// </summary>
		public Version AppVersion
		{
			get { return _appVersion; }
			set { _appVersion = value; }
		}

		/// <summary>
		/// Версия клиента
		/// </summary>
		private Version _clientVersion = new Version(1, 0);

		/// <summary>
		/// Версия клиента
		/// </summary>
		public Version ClientVersion
		{
			get { return _clientVersion; }
			set { _clientVersion = value; }
		}

		/// <summary>
		/// Версия панели
		/// </summary>
		private Version _panelVersion = new Version(1, 0);

		/// <summary>
		/// Версия панели
		/// </summary>
		public Version PanelVersion
		{
			get { return _panelVersion; }
			set { _panelVersion = value; }
		}

		/// <summary>
		/// Версия основного сервера
		/// </summary>
		private Version _mainServerVersion = new Version(1, 0);

		/// <summary>
		/// Версия основного сервера
		/// </summary>
		public Version MainServerVersion
		{
			get { return _mainServerVersion; }
			set { _mainServerVersion = value; }
		}

		/// <summary>
		/// Версия сервера
		/// </summary>
		private Version _appServerVersion = new Version(1, 0);

		/// <summary>
		/// Версия сервера
		/// </summary>
		public Version AppServerVersion
		{
			get { return _appServerVersion; }
			set { _appServerVersion = value; }
		}

		/// <summary>
		/// минимальная версия Meta-платформы, на которой должно работать приложение
		/// </summary>
		private Version _minPlatformVersion = new Version(1, 0);

		/// <summary>
		/// минимальная версия Meta-платформы, на которой должно работать приложение
		/// </summary>
		public Version MinPlatformVersion
		{
			get { return _minPlatformVersion; }
			set { _minPlatformVersion = value; }
		}

		/// <summary>
		/// минимальная версия Meta-платформы, на которой должно работать приложение
		/// </summary>
		private Version _minPlatform35Version = new Version(1, 0);

		/// <summary>
		/// минимальная версия Meta-платформы, на которой должно работать приложение
		/// </summary>
		public Version MinPlatform35Version
		{
			get { return _minPlatform35Version; }
			set { _minPlatform35Version = value; }
		}

		/// <summary>
		/// идентификатор конфигурации
		/// </summary>
		private string _configId;
		public string ConfigId
		{
			get { return _configId; }
			set { _configId = value; }
		}

		/// <summary>
		/// Поддержка управления с мобильного устройтва в режиме сервер/клиент
		/// </summary>
		private bool _serverModeSupported = true;
		public bool ServerModeSupported
		{
			get { return _serverModeSupported; }
			set { _serverModeSupported = value; }
		}

		/// <summary>
		/// Поддержка управления с мобильного устройства в реальном времени
		/// </summary>
		private bool onlineCallsSupported = true;
		public bool OnlineCallsSupported
		{
			get { return onlineCallsSupported; }
			set { onlineCallsSupported = value; }
		}

		/// <summary>
		/// Поддержка обработки данных в фоновом режиме
		/// </summary>
		private bool _batchModeSupported = true;
		public bool BatchModeSupported
		{
			get { return _batchModeSupported; }
			set { _batchModeSupported = value; }
		}
		
		/// <summary>
		/// Номер порта по умолчанию
		/// </summary>
		public int DefaultServerPort { get; set; }
		/// <summary>
		/// Ссылка на дистрибутив на странице загрузки
		/// </summary>
		public string AppLink { get; set; }
		/// <summary>
		/// Ссылка на страницу "Поддержка"
		/// </summary>
		public string AppSupportLink { get; set; }
		/// <summary>
		/// Ссылка на страницу "Обновления" приложения
		/// </summary>
		public string AboutLicLink { get; set; }
		/// <summary>
		/// Ссылка на архив с версиями обновлений, прошедших тестирование
		/// </summary>
		public string AppVersionsLink { get; set; }
		/// <summary>
		/// Описание приложения
		/// </summary>
		private string _comment;
		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}
		/// <summary>
		/// Имя главного модуля приложения
		/// </summary>
		public string MainModule { get; set; }
		/// <summary>
		/// Путь к папке с архивами для обновления
		/// </summary>
		public string UpdatesPath { get; set; }
		/// <summary>
		/// Ссылка на апк приложения в "Play Маркете"
		/// </summary>
		public string PlayApkLink { get; set; }
		/// <summary>
		/// Ссылка на апк для обновления
		/// </summary>
		public string ApkUpdateLink { get; set; }
		/// <summary>
		/// Конфигурация
		/// </summary>
		public CTag Ctag { get; set; }

		/// <summary>
		/// Поддержка QR-кода при подключении
		/// </summary>
		private bool connectionQRCode = true;
		public bool ConnectionQRCode
		{
			get { return connectionQRCode; }
			set { connectionQRCode = value; }
		}

		/// <summary>
		/// Строка названия приложения и его версии для вывода в отчёт
		/// </summary>
		/// <returns></returns>
		public string GetDisplayString()
		{
			return String.Format("{0} v.{1}", AppName, AppVersion.ToString());
		}

		//переопределяем ф-ю, д-я использовалась, при присвоении значения, у экземпляра создваемой формы
		public override string ToString()
		{
			return GetDisplayString();
		}

		/// <summary>
		/// Возвращает путь к папке для новой базы на основе идентификатора приложения с небольшими вариациями при наличии базы
		/// </summary>
		/// <param name="rootPath">Корень, в котором должны создаваться базы</param>
		/// <param name="max_try">Максимальное колиество попыток</param>
		/// <returns>Полный путь на основе идентификатора приложения</returns>
		/// <remarks>При манипуляциях с созданием новой базы: проверять это значение не обязательно. Если база есть, по данному пути будет указан вопрос о её замене</remarks>
		const int MAX_PATH_TRY = 10000;
		/// <summary>
		/// Tries rootPath\AppId, then AppId_1, AppId_2 and so on, returning the first folder that
		/// does not exist; for example, with AppId and AppId_1 present, the result is AppId_2.
		/// After MAX_PATH_TRY taken names it returns an empty string.
		/// </summary>
		public string GetDefaultNewDatabasePath(string rootPath)
		{
			int i = 0;
			String result = "";
			result = Path.Combine(rootPath, AppId);
			while (Directory.Exists(result))
			{
				++i;
				if (i > MAX_PATH_TRY)
					return "";
				result = Path.Combine(rootPath, String.Format("{0}_{1}", AppId, i));
			}
			return result;
		}


		/// <summary>
		/// Создаёт описание из файла приложения, сохранённого на сервере или десктоп-папке
		/// </summary>
		/// <param name="stream">Поток, из которого идет чтение</param>
		/// <returns></returns>
		public static AppDescription LoadFromStream(Stream stream)
		{
			try
			{
				// читаем XML-документ
				XmlDocument doc = new XmlDocument();
				doc.Load(stream);

				// The signature is checked before deserialization so that content is not parsed
				// from an unverified file.
				if (!VerifyAppDescriptionSignedFile(doc))
					throw new Exception(TR.T("Failed to verify application description file."));

				XmlElement elem = doc.DocumentElement["Object"];
				if (elem == null)
					throw new Exception(TR.T("Application descrition file is corrupted or has wrong format."));

				string data = elem.InnerXml;

				return (AppDescription)AppsManager.Serializer.Deserialize(data);
			}
			catch (Exception ex)
			{
				// Every failure, including a bad signature or wrong format, is rewrapped with the
				// original as InnerException.
				throw new Exception(TR.T("Error downloading application description file."), ex);
			}
		}

		/// <summary>
		/// Создаёт описание из файла приложения, сохранённого на сервере или десктоп-папке
		/// </summary>
		/// <param name="path">Файл описания ("AppDescription.xml")</param>
		/// <returns></returns>
		public static AppDescription LoadFromFile(string path)
		{
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return LoadFromStream(fs);
			}
		}

		/// <summary>
		/// Создаёт описание из файла приложения, из имеющейся конфигурации
		/// </summary>
		/// <param name="folderpath">Путь к конфигурации, где можно найти файл "AppDescription.xml"</param>
		/// <returns></returns>
		public static AppDescription LoadFromFolder(string folderpath)
		{
			if (!Directory.Exists(folderpath))
				throw new Exception(String.Format(TR.T("Folder '{0}' does not exist."), folderpath));
			string path = Path.Combine(folderpath, DefaultAppDescriptionFileName);
			if (!File.Exists(path))
				throw new Exception(String.Format(TR.T("No application descrition file in folder '{0}'."), folderpath));
			return LoadFromFile(path);
		}

		/// <summary>
		/// Получает и сохраняет файл с сервера 
		/// </summary>
		/// <param name="folderpath">папка с приложением</param>
		/// <param name="uri">адрес сервера</param>
		/// <param name="appId">id приложения</param>
		public static void SaveFromServer(string folderpath, string uri, string appId )
		{
			try
			{
				ManagerService mannager = ManagerService.CreateManagerService(uri);
				mannager.Timeout = 30000;
				byte[] buf = mannager.GetServerAppDescriptionFileById(appId);
				// A null or empty response leaves any existing file in place; download errors are
				// only logged, never thrown.
				if (buf != null && buf.Length != 0)
				{
					// FileMode.Create overwrites the existing description file.
					using (FileStream f = new FileStream(Path.Combine(folderpath, DefaultAppDescriptionFileName), FileMode.Create))
						f.Write(buf, 0, buf.Length);
				}
			}
			catch (Exception ex)
			{
				Log.Write(TR.T("Unable to download AppDescription from server"), ex);
			}
		}
		/// <summary>
		/// Requires an "Object" child with Id="sign" and a valid signature under the embedded RSA
		/// public key; any missing part returns false rather than throwing.
		/// </summary>
		public static bool VerifyAppDescriptionSignedFile(XmlDocument signedAppDescriptionDoc)
		{
			// ищем блок с данными
			XmlElement elem = signedAppDescriptionDoc.DocumentElement["Object"];
			if (elem == null || elem.Attributes["Id"] == null || elem.Attributes["Id"].Value != "sign")
				return false;

			// загружаем подпись
			SignedXml signedXml = new SignedXml();
			// The signature element is read from the document root, so the signed file must keep
			// its Signature there.
			signedXml.LoadXml(signedAppDescriptionDoc.DocumentElement);

			// загружаем открытый ключ
			XmlDocument keyDoc = new XmlDocument();
			keyDoc.LoadXml(publicKey);
			RSACryptoServiceProvider key = new RSACryptoServiceProvider(new CspParameters() { Flags = CspProviderFlags.UseMachineKeyStore });
			key.FromXmlString(publicKey);

			return signedXml.CheckSignature(key);
		}

		private static readonly string publicKey = TR.T(@"<KeyInfo>
				<KeyValue xmlns=""http://www.w3.org/2000/09/xmldsig#"">
                    <RSAKeyValue>
                      <Modulus>x4bPcTSwUAwoksix62IhX4hVA4yUldL1exnf2UgUYfasXl1/rfUjNovf/daLZpKpP9dwFl/EkCV3rBUogpmzU32U382ETiD+bhCUO8H6pDH2P7kZx53U5tGxtRx1wLNYOsBHBVN2uqXHcV6zP6PMOHNV+d8cDwvLW+r8koOTXq8=</Modulus>
                      <Exponent>AQAB</Exponent>
                    </RSAKeyValue>
				</KeyValue>
			</KeyInfo>");
	}

	public class CTag
	{
		public string Value { get; set; }
	}

	/// <summary>
	/// Объект для удобного доступа к AppDescription из шаблона и настроек по умолчанию
	/// </summary>
	public class AppDescriptionTemplateReference
	{
		private AppDescription _appDescr;
		private AppInstanceSettings defaultSettings = null;

		private string _templateFileName;

		public AppDescriptionTemplateReference(string strTemplateFileName)
		{
			_templateFileName = strTemplateFileName;
			_appDescr = AppTemplateFile.GetAppDescription(_templateFileName);			
		}

		public AppDescriptionTemplateReference(AppDescription descr, string fileName)
		{
			_appDescr = descr;
			_templateFileName = fileName;
		}

		public AppDescription AppDescription
		{
			get { return _appDescr; }
		}

		public AppInstanceSettings DefaultSettings
		{
			get
			{
				// Loaded lazily on first access; a failed load is logged and returns null, and
				// because the field stays null the load is retried on the next access.
				if (defaultSettings == null)
					try
					{
						defaultSettings = AppTemplateFile.GetDefaultSettings(_templateFileName);
					}
					catch (Exception ex)
					{
						Log.Write(String.Format(TR.T("Failed to download default settings from the '{0}' app template"), _templateFileName), ex);
					}
				return defaultSettings;
			}
		}

		public string TemplateFileName
		{
			get { return _templateFileName; }
		}


		public string DisplayString
		{
			get
			{
				// Returns an empty string when the template gave no description, so display never
				// throws.
				if (this.AppDescription == null)
					return "";
				else
					return this.AppDescription.GetDisplayString();
			}
		}


		public override string ToString()
		{
			return DisplayString;
		}

		/// <summary>
		/// Returns false on any error, which is logged; tic is set when the callback loaded, even
		/// if the install later failed.
		/// </summary>
		public bool InstallByTemplate(AppInstance appInstance, AppInstanceSettings settings, InstallationProcessCallBack callback, out TemplateInstallCallbacks tic)
		{
			tic = null;
			try
			{
				FolderInfo.CreateDirWithFullRights(appInstance.Folder);
				tic = AppTemplateFile.GetTemplateInstallCallbackFromAssembly(this.TemplateFileName);
				if (tic != null)
				{
					Exception ex;
					// A false result with no exception cancels installation silently; with an
					// exception it is rethrown and logged by the catch.
					if (!tic.OnBeforeInstall(appInstance, settings, false, out ex))
					{
						if (ex != null)
							throw ex;
						else
							return false;
					}
				}
				AppTemplateFile.ExtractTemplate(this.TemplateFileName, appInstance.Folder, callback, tic);
				// Custom settings from the extracted template are merged into settings before they
				// are saved, so extraction must come first.
				settings.LoadCustomSettingsFile(appInstance.Folders.CustomSettingsPath);
				AppInstanceSettings.SaveSettings(settings, appInstance.Folder, false);
				return true;
			}
			catch (Exception ex)
			{
				Log.Write(TR.T("Template installation error"), ex);
				return false;
			}
		}

		/// <summary>
		/// Opens appres.resources for read and write to detect a lock. A missing file counts as
		/// updatable. On an IO error the locking processes are added to msg when they can be found;
		/// the lookup's own errors are ignored.
		/// </summary>
		bool CanUpdate(AppInstance appInstance, ref string msg, ref Exception exc)
		{
			string dbfile = Path.Combine(appInstance.Folder, "appres.resources");
			string resmsg = TR.T("Unable to update database!");
			if (File.Exists(dbfile))
			{
				try
				{
					using (System.IO.FileStream fs = new FileStream(dbfile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 8, FileOptions.RandomAccess))
					{
						//нормальный режим работы
					}
				}
				catch (System.IO.IOException ex)
				{
					string lockers = null;
					try
					{
						lockers = Alnotor.ZalvaVik.FileUtil.WhoIsLockingStr(dbfile);
					}
					catch (Exception)
					{
					}
					if (lockers != null)
					{
						resmsg = resmsg + "\r\n" + String.Format(TR.T("Files already opened by process {0}"), lockers);
						msg = resmsg;
					}
					exc = ex;
					return false;
				}
				catch (System.Exception ex)
				{
					exc = ex;
					msg = resmsg;
					return false;
				}
			}
			return true;
		}

		public bool UpdateByTemplate(AppInstance appInstance, bool backupBeforeUpdate, bool silent, InstallationProcessCallBack callback, out string msg)
		{
			msg = "";
			Exception exc = null;
			if (!CanUpdate(appInstance, ref msg, ref exc))
			{
				if (silent)
					Log.Write(msg, exc, Log.LogType.Warning);
				else
					MessageBox.Show(String.Format(msg + "\r\n{0}", exc.Message), TR.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;
			}
			ManagerService mannager = null;
			bool dataServerWasStopped = false;
			bool inUpdate = false;
			String backupfolder = "";
			TemplateInstallCallbacks tic = null;
			try
			{
				if (appInstance.CacheSettings.RemoteServerMode)
					throw new Exception(TR.T("Database remote updating not supported."));
				// The data server is stopped only in local server mode and when the Windows
				// service is running; otherwise the update proceeds with no stop.
				if (appInstance.CacheSettings.LocalServerMode && CheckWindowsServiceRunning("Zalvavikserver"))
				{
					mannager = ManagerService.CreateManagerService(appInstance.CacheSettings.MSServerAddress);
					// The 60 second timeout covers only the stop request.
					mannager.Timeout = 60000; // 60 сек - общий таймаут запроса на остановку сервера данных; Останов может долго идти, если открыто много соединений
					try
					{
						mannager.StopDataServer(appInstance.Id);
						dataServerWasStopped = true;
					}
					catch (Exception e)
					{
						Log.Write(TR.T("Stopping data service"), e);
						if (silent)
							throw new Exception(TR.T("Failed to stop data server before starting update"), e);
						if (System.Windows.Forms.MessageBox.Show(TR.T("Failed to stop data server for starting update! Do it manually before continuing!"),
							"", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Stop) != DialogResult.OK)
							return false;
					}
				}
				// File access is checked before the backup, since a locked file would make both
				// backup and extraction fail.
				if (!BackupTools.EnsureFileAccess(appInstance, silent))
					return false;
				if (backupBeforeUpdate && (!BackupTools.BackupDB(appInstance, false, ref backupfolder, silent)))
					throw new Exception(TR.T("Failed to back up database folder before updating."));
							
				Exception preUpdExcept;
				// Выполняем pre-upadte действия
				tic = AppTemplateFile.GetTemplateInstallCallbackFromAssembly(this.TemplateFileName);
				if (tic != null)				
					if (!tic.OnBeforeUpdate(appInstance, appInstance.CacheSettings, out preUpdExcept))
						throw new Exception(TR.T("Failed to execute pre-update actions!"), preUpdExcept);
					else
						if (preUpdExcept != null)
							if (silent)
								Log.Write(TR.T("Not all pre-update actions executed successfully!"), preUpdExcept, Log.LogType.Warning);
							else
								MessageBox.Show(String.Format(TR.T("Not all pre-update actions executed successfully!\r\n{0}"), preUpdExcept.Message), TR.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

				// Далее идёт обновление файлов, после которого пре-апдейтнутую версию сервиса останавливать нельзя
				inUpdate = true;

				// Если есть файл с приращениями - используем его, если нет - работаем по старинке.
				if (tic != null)
				{					
					AppTemplateFile.ExtractByXml(this.TemplateFileName, "OnUpdate.xml", appInstance.Folder, tic);
					Exception onUpdateException;
					// A false result aborts and rolls back; a true result with an exception means
					// partial success and is only reported.
					if (!tic.Update(appInstance, appInstance.CacheSettings, out onUpdateException))
						throw new Exception(TR.T("Failed to run update processor!"), onUpdateException);
					else
						if (onUpdateException != null)
						{							
							Log.Write(TR.T("Not all update actions executed successfully!"), onUpdateException, Log.LogType.Warning);
							if (!silent)
								MessageBox.Show(String.Format(TR.T("Not all update actions executed successfully!\r\n{0}"), onUpdateException.Message), TR.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					// теперь закончил
					inUpdate = false;

					Exception afterUpdEx;
					try
					{
						// после обновления переконфигурируем
						tic.OnAfterUpdate(appInstance, appInstance.CacheSettings, true, out afterUpdEx);
					}
					catch (Exception ex)
					{
						afterUpdEx = ex;
					}
					if (afterUpdEx != null)
					{
						Log.Write(TR.T("Failed to execute processor action after successful update"), afterUpdEx);
						if (!silent)
							MessageBox.Show(String.Format(TR.T("Failed to execute action after  successful update of ZalvaVik database!\r\n{0}"), afterUpdEx.Message), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

				}
				else // старинный способ
				{
					// When no processor is present, incremental extraction by OnUpdate.xml is
					// tried first and the full template is extracted only if that returns false.
					if (!AppTemplateFile.ExtractByXml(this.TemplateFileName, "OnUpdate.xml", appInstance.Folder, null))
						AppTemplateFile.ExtractTemplate(this.TemplateFileName, appInstance.Folder, callback, null);
					// теперь закончил
					inUpdate = false;
				}
				return true;
			}
			catch (Exception ex)
			{
				// The failure handler is called only when files were being changed by the update
				// processor, with false telling it the update did not complete.
				if (inUpdate && tic != null)
				{
					Exception afterUpdEx;
					try
					{
						// после обновления переконфигурируем или подготавливаем к переконфигурированию, если не удалось
						tic.OnAfterUpdate(appInstance, appInstance.CacheSettings, false, out afterUpdEx);
					}
					catch (Exception e)
					{
						afterUpdEx = e;
					}
					if (afterUpdEx != null)
					{
						Log.Write(TR.T("Failed to execute processor action after unsuccessful update"), afterUpdEx);
						if (!silent)
							MessageBox.Show(String.Format(TR.T("Failed to execute the action after unsuccessful ZalvaVik database update!\r\n{0}"), afterUpdEx.Message),
								TR.T("Update error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}

				Log.Write(TR.T("ZalvaVik database update failed."), ex);
				msg = ex.Message;
				if (!silent)
					MessageBox.Show(String.Format(TR.T("ZalvaVik database update failed!\r\n{0}{1}"), ex.Message, ex.InnerException != null ? "\r\n" + ex.InnerException.Message : ""),
						TR.T("Update error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				try
				{
					// Во избежание удаления лога при откатывании, закрывать файл лога после бэкапа нельзя, надо его закрыть до него, чтобы не получилось использование файла
					// и в этом случае возможно использование файла лога устаревшей версии сервиса
					// Но если мы произошли ошибки именно во время обновления файлов, сервис был обновлен и не отвечает на остановку старой версии, то откатывать надо вручную
					if (inUpdate && !String.IsNullOrEmpty(backupfolder) && (!BackupTools.RestoreBackup(appInstance, false, backupfolder, silent)))
					{
						Log.Write(String.Format(TR.T("Failed to roll back data from '{0}' to '{1}' after unsuccessful update."), backupfolder, appInstance.Folder));
						if (!silent)
							MessageBox.Show(String.Format(TR.T("Failed to roll back data from '{0}' to '{1}' after unsuccessful update! Do it manually!"), backupfolder, appInstance.Folder),
								"", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						// Clearing mannager after a failed rollback keeps the data server stopped,
						// so it does not start on a half-restored database.
						mannager = null;
					}
				}
				catch (System.Exception e)
				{
					Log.Write(String.Format(TR.T("Failed to roll back data from '{0}' to '{1}' after unsuccessful update."), backupfolder, appInstance.Folder), e);
					if (!silent)
						MessageBox.Show(String.Format(TR.T("Failed to roll back data from '{0}' to '{1}' after unsuccessful update! Do it manually!"), backupfolder, appInstance.Folder),
							"", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					// Same rule as above: when restore throws, the data server is deliberately not
					// restarted.
					mannager = null;						
				}

				// The server is restarted only if this method stopped it; a stop that failed and
				// was done manually by the user is not undone here.
				if (mannager != null && dataServerWasStopped)
					try
					{
						mannager.StartDataServer(appInstance.Id);
					}
					catch
					{
					}
				appInstance.Refresh();
			}
		}

		/// <summary>
		/// Any error, such as the service not existing, is logged at Debug level and treated as not
		/// running.
		/// </summary>
		private bool CheckWindowsServiceRunning(string serviceName)
		{
			try
			{
				ServiceController serviceController = new ServiceController(serviceName);
				if (serviceController.Status == ServiceControllerStatus.Running)
					return true;
				else
					return false;
			}
			catch (Exception ex)
			{
				Log.Write(String.Format(TR.T("Failed to check service '{0}'"), serviceName), ex, Log.LogType.Debug);
				return false;
			}
		}
	}
}
