/*
 * Drives the installed 1C executable at _info.Path to update processors and file databases from an
 * unpacked update archive, and to back up and restore their settings. The constructor picks the
 * database folder name and the helper processor file names from the platform version and
 * Common.DriverType. Every other method reads those fields. Settings pass between runs through
 * settings.xml in the temp folder: SaveSettings and LoadSettings run a helper processor that
 * writes or reads that file, then copy its config-folder node into _strConfigFolder, which
 * BackupFiles and RestoreFiles use next. GetArgs builds the command line for processor runs in the
 * main base, and HidePassword masks it before logging.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Windows.Forms;


namespace Alnotor.Update
{
	class OneC
	{
		/// <summary>
		/// Helper processors run in ENTERPRISE mode to write and read settings.xml. They stay null
		/// unless the constructor matched minor 1, 2 or 3 of major 8, and SaveSettings and
		/// LoadSettings throw NotSupportedException when they are empty.
		/// </summary>
		private string _strSaveSettings;
		private string _strLoadSettings;
		/// <summary>
		/// Subfolder name for this version and driver. UpdateBases uses it to filter archive files,
		/// and BackupFiles and RestoreFiles use it to complete the database path. It stays null
		/// when DriverType matches neither switch case.
		/// </summary>
		private string _strDBFolder;
		/// <summary>
		/// Processor file names that GetArgs places after /Execute, one for each OneCAction.
		/// </summary>
		private string _strUpdate;
		private string _strBackup;
		private string _strRestore;
		/// <summary>
		/// Search patterns for Directory.GetFiles: processors (*.epf) and file databases (*.1CD).
		/// </summary>
		private string _strProcessingMask;
		private string _strDatabaseMask;
		/// <summary>
		/// Refilled from settings.xml after each successful SaveSettings or LoadSettings run; it
		/// names the subfolder whose processors belong to the main configuration.
		/// </summary>
		private string _strConfigFolder;
		private OneCInfo _info;

		public OneC(OneCInfo info)
		{
			_info = info;
			// Major version 7 throws at once. Any major other than 7 or 8 falls through with every
			// field left null.
			switch (_info.Version.Major)
			{
				case 7:
					throw new NotSupportedException("версия 1С: " + _info.Version.ToString() + "не поддерживается");
				case 8:
					_strProcessingMask = "*.epf";
					_strDatabaseMask = "*.1CD";
					if (_info.Version.Minor == 1)
					{
						switch (Common.DriverType)
						{
							case (Common.driverType.WiFiProf):
								_strDBFolder = "ПРОФ 8.1";
								break;
							case (Common.driverType.Kiosk):
								_strDBFolder = "Киоск 8.1";
								break;
						}
						_strSaveSettings = "СохранитьНастройкиВXML81.epf";
						_strLoadSettings = "ВосстановитьНастройкиИзXML81.epf";
						_strUpdate = "ОбновитьОбработкуОбслуживания81.epf";
						_strBackup = "СохранитьРезервнуюКопиюОбработкиОбслуживания81.epf";
						_strRestore = "ВосстановитьРезервнуюКопиюОбработкиОбслуживания81.epf";
					}
					if (_info.Version.Minor == 2)
					{
						// The two conditions are exclusive and together cover every build. For
						// example, 8.2.13 selects the "8.2.13" folder, while 8.2.14 and later
						// select "8.2.14".
						if (_info.Version.Build <= 13)
						{
							switch (Common.DriverType)
							{
								case (Common.driverType.WiFiProf):
									_strDBFolder = "ПРОФ 8.2.13";
									break;
								case (Common.driverType.Kiosk):
									_strDBFolder = "Киоск 8.2.13";
									break;
							}
						}
						if (_info.Version.Build >= 14)
						{
							switch (Common.DriverType)
							{
								case (Common.driverType.WiFiProf):
									_strDBFolder = "ПРОФ 8.2.14";
									break;
								case (Common.driverType.Kiosk):
									_strDBFolder = "Киоск 8.2.14";
									break;
							}
						}
						// 8.2 and 8.3 share the same "82" helper processors; only the database
						// folder differs between them.
						_strSaveSettings = "СохранитьНастройкиВXML82.epf";
						_strLoadSettings = "ВосстановитьНастройкиИзXML82.epf";
						_strUpdate = "ОбновитьОбработкуОбслуживания82.epf";
						_strBackup = "СохранитьРезервнуюКопиюОбработкиОбслуживания82.epf";
						_strRestore = "ВосстановитьРезервнуюКопиюОбработкиОбслуживания82.epf";
					}

					if (_info.Version.Minor == 3)
					{
						switch (Common.DriverType)
						{
							case (Common.driverType.WiFiProf):
								_strDBFolder = "ПРОФ 8.3";
								break;
							case (Common.driverType.Kiosk):
								_strDBFolder = "Киоск 8.3";
								break;
						}
						_strSaveSettings = "СохранитьНастройкиВXML82.epf";
						_strLoadSettings = "ВосстановитьНастройкиИзXML82.epf";
						_strUpdate = "ОбновитьОбработкуОбслуживания82.epf";
						_strBackup = "СохранитьРезервнуюКопиюОбработкиОбслуживания82.epf";
						_strRestore = "ВосстановитьРезервнуюКопиюОбработкиОбслуживания82.epf";


					}
					break;
			}
		}

		/// <summary>
		/// обновление обработки 1с
		/// </summary>
		/// <param name="strArchiveDir"></param>
		/// <param name="product"></param>
		public void UpdateFiles(string strArchiveDir, Product product)
		{
			//---->21.04.14
			//Получаем информацию о выбранной базе в файле настроек
			XmlDocument xd = new XmlDocument();
			// Load throws if settings.xml is absent from the temp folder or is malformed, so this
			// file must be written before UpdateFiles is called.
			xd.Load(Path.Combine(Path.GetTempPath(), "settings.xml"));
			XmlNode xn = xd.SelectSingleNode("Параметры/ПапкаХраненияОбработокКонфигурации");
			string strBaseFolderName = xn.InnerText;
			// Empty text and the no-connection marker both mean there is no main configuration. A
			// null name makes every processor count as a standard one and later sends control to
			// the delete-only branch.
			if (String.IsNullOrEmpty(strBaseFolderName) || strBaseFolderName == "НетСоединенияСОсновнойБазой")
				strBaseFolderName = null;
			else
				Log.Write("\t\t1C main configuration: " + strBaseFolderName);
			//<----21.04.14


			Log.Write("\tUpdate 1C files");
			string[] listFiles = null;
			// The search is recursive, so processors in nested archive folders are found, and each
			// path keeps its subfolders relative to strArchiveDir.
			listFiles = Directory.GetFiles(strArchiveDir, _strProcessingMask, SearchOption.AllDirectories);
			List<string> listUpdFiles = new List<string>(listFiles);
					
			// This is set per file. It is true when the processor's folder, taken below the first
			// level, equals the main configuration folder; such files are replaced without asking.
			bool BaseConfig = false;
			foreach (string strFile in listUpdFiles) //копировать обработки в ...\1С\Программные обработки
			{
				//Получаем полный путь копирования
				string lname = strFile.Substring(strArchiveDir.Length + 1);
				// The +1 skips the separator after the archive root. For example, archive C:\Upd
				// and file C:\Upd\Proc\Main\a.epf give lname Proc\Main\a.epf, so the working copy
				// mirrors that path under InstallPath.
				string cname = Path.Combine(product.InstallPath, lname);

				//---->22.01.13
				//Путь к обработкам конфигурации
				string pname = Path.Combine(product.InstallPath, "Default1C");
				//Получаем путь типовой обработки
				string dname = lname.Substring(lname.IndexOf('\\') + 1);
				// dname drops the first folder of lname (Main\a.epf in the example), and pname is
				// the reference copy under InstallPath\Default1C. With strBaseFolderName "Main",
				// that file counts as the main configuration's.
				pname = Path.Combine(pname, dname);
				//Определяем обработка главной конфигурации или типовая
				if (Path.GetDirectoryName(dname) == strBaseFolderName)
					BaseConfig = true;
				else
					BaseConfig = false;
				//<----22.01.13

				Log.Write("\t\tNew file: " + strFile);
				Log.Write("\t\tBase file: " + pname);
				Log.Write("\t\tCurrent file: " + cname);
				// The check applies only when a reference copy exists; files without one are
				// copied unconditionally. A true result from CompareFiles is treated as the
				// working copy differing from the reference. For standard processors this asks the
				// user, and No skips both copies for that file.
				if (File.Exists(pname))
				{
					if (Common.CompareFiles(cname, pname) == true)
					{
						Log.Write("\t\tBase & Current is different");
						if (!BaseConfig) //если обработка из типовой конфигурации
						{
							DialogResult res = Common.MsgBox("Обнаружена измененная обработка 1С:" + "\r\n" + pname + "\r\n" + "Заменить на новую из обновления?", "Обработки 1С", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							if (res == DialogResult.No) continue;
						}
					}
				}
				// Both the working copy and the reference copy get the new file, so the next
				// update compares against the version installed now.
				Common.CopyFile(strFile, cname);
				Common.CopyFile(strFile, pname);
				Log.Write("\t\tFile is copied");
			}

			// Without a main configuration, the downloaded processors are only removed from the
			// archive folder.
			if (String.IsNullOrEmpty(strBaseFolderName)) //если не найдена Конфигурация основной базы
			{
				DeleteFiles(listUpdFiles);
			}
			else
			{
				//запуск основной конфигурации
				foreach (string strFile in listUpdFiles)
				{
					// strDirName is reduced to the file's last folder name, for example
					// ...\Proc\Main becomes Main. Only files in the main configuration folder go
					// on.
					string strDirName = Path.GetDirectoryName(strFile);
					strDirName = strDirName.Substring(strDirName.LastIndexOf('\\') + 1);
					if (strBaseFolderName != strDirName)
						continue;
					// The full folder path is restored here; it is used both for the version check
					// and as the /c argument.
					strDirName = Path.GetDirectoryName(strFile);
					// The folder path must contain the running minor version, for example "8.2"
					// when the platform is 8.2.x. Other minors skip this check.
					switch (_info.Version.Minor)
					{

						case 1:
							if (!strDirName.Contains("8.1")) continue;
							break;
						case 2:
							if (!strDirName.Contains("8.2")) continue;
							break;
						case 3:
							if (!strDirName.Contains("8.3")) continue;
							break;
					}

					// GetArgs returns null when settings are missing and the marker string when
					// the managed-application flag is set. Both cases return before DeleteFiles
					// runs, so the archive files remain.
					string args = GetArgs(strDirName, OneCAction.Update);
					if (args == null) return;
					if (args == "ControlApplication") return;

					Log.Write("\t\tUpdate args: " + HidePassword(args));
					ProcessStartInfo pi = new ProcessStartInfo();
					pi.FileName = _info.Path;
					pi.UseShellExecute = false;
					pi.WindowStyle = ProcessWindowStyle.Hidden;

					pi.Arguments = args;
					Process p = Process.Start(pi);
					p.WaitForExit();

					// A nonzero exit code throws before cleanup. On success, the break means only
					// the first matching file triggers a run, and the processor receives the
					// folder rather than the file.
					if (p.ExitCode != 0)
						throw new OneCException("Процесс 1С вернул ошибку: " + p.ExitCode.ToString());
					break;
				}

				DeleteFiles(listUpdFiles);			
			}
		}

		/// <summary>
		/// Removes every listed path through Common.DeleteFile, in list order.
		/// </summary>
		private void DeleteFiles(IList<string> listFiles)
		{
			foreach (string strFile in listFiles)
			{
				Common.DeleteFile(strFile);
			}
		}

		/// <summary>
		/// Replaces the text between ` /P"` and the last `" /Execute"` with ***. For example,
		/// `/N"u" /P"pw" /Execute"x.epf"` gives begin just after /P" and end at the closing quote,
		/// which yields `/P"***" /Execute"x.epf"`. If either marker is missing, or they are out of
		/// order, the input is returned unchanged.
		/// </summary>
		private static string HidePassword(string args)
		{
			if (String.IsNullOrEmpty(args)) return args;
			int begin = args.IndexOf(" /P\"");
			if (begin < 0) return args;
			begin += 4;
			int end = args.LastIndexOf("\" /Execute\"");
			if (end < begin) return args;
			return args.Substring(0, begin) + "***" + args.Substring(end);
		}

		/// <summary>
		/// Reads settings.xml again on every call. Returns null for an empty directory or a missing
		/// node, returns the marker "ControlApplication" when the managed-application flag is
		/// positive, and otherwise returns a full ENTERPRISE command line.
		/// </summary>
		private string GetArgs(string strDirectory, OneCAction action)
		{
			if (String.IsNullOrEmpty(strDirectory))
			{
				Log.Write("strDirectory empty");
				return null;
			}

			XmlDocument xd = new XmlDocument();
			xd.Load(Path.Combine(Path.GetTempPath(), "settings.xml"));			

			//===>21.04.14
			XmlNode xn = xd.SelectSingleNode("Параметры/УправляемоеПриложение");
			if (xn == null) 
			{
				Log.Write("Параметры/УправляемоеПриложение не найден");
				return null;
			}
			// Int32.Parse throws on non-numeric text. Any value above zero stops argument building
			// here.
			int ControlApplication = Int32.Parse(xn.InnerText);
			if (ControlApplication > 0)
			{
				Log.Write("ControlApplication = " + ControlApplication);
				return "ControlApplication";
			}
			//<====21.04.14			

			xn = xd.SelectSingleNode("Параметры/Константы.ТипОсновнойБД");
			if (xn == null) 
			{
				Log.Write("Параметры/Константы.ТипОсновнойБД не найден");
				return null;
			}
			
			// The number follows the enum order: 0 is Server and 1 is File. Any other value
			// matches no case, so no /S or /F part is added.
			ConnectionType connType = (ConnectionType)Int32.Parse(xn.InnerText);

			string args = "ENTERPRISE ";
			switch (connType)
			{
				case (ConnectionType.Server):
					xn = xd.SelectSingleNode("Параметры/Константы.СерверОсновнойБД");
					if (xn == null) 
					{
						Log.Write("Параметры/Константы.СерверОсновнойБД не найден");
						return null;
					}
					string strBaseServer = xn.InnerText;

					xn = xd.SelectSingleNode("Параметры/Константы.ИмяОсновнойБД");
					if (xn == null) 
					{
						Log.Write("Параметры/Константы.ИмяОсновнойБД не найден");
						return null;
					}
					string strBaseName = xn.InnerText;
					// Server bases are addressed as /S"server\base", for example /S"srv\Shop".
					args += ("/S\"" + strBaseServer + "\\" + strBaseName + "\" ");
					break;
				case (ConnectionType.File):
					xn = xd.SelectSingleNode("Параметры/Константы.ПутьКОсновнойБД");
					if (xn == null) 
					{
						Log.Write("Параметры/Константы.ПутьКОсновнойБД не найден");
						return null;
					}
					string strBasePath = xn.InnerText;

					// A file base needs an existing directory; the /F value is that folder, not
					// the .1CD file.
					if (!Directory.Exists(strBasePath))
					{
						Log.Write(strBasePath + " не существует");
						return null;
					}

					args += ("/F\"" + strBasePath + "\" ");
					break;
			}

			// /N and /P are always written, with empty quotes when the node is missing, so
			// HidePassword can still find its /P" marker.
			args += "/N\"";
			xn = xd.SelectSingleNode("Параметры/Константы.ПользовательОсновнойБД");
			if (xn != null)
			{
				string strBaseUser = xn.InnerText;
				args += strBaseUser + "\" ";
			}
			else
				args += "\" ";

			args += "/P\"";
			xn = xd.SelectSingleNode("Параметры/Константы.ПарольПользователяОсновнойБД");
			if (xn != null)
			{
				string strBasePassword = xn.InnerText;
				args += strBasePassword + "\" ";
			}
			else
				args += "\" ";
			args += "/Execute\"";

			//---->02.04.13
			string strProg = null;
			// Processor paths are resolved against Environment.CurrentDirectory, so the result
			// depends on the process's working directory.
			switch (action)
			{
				case OneCAction.Update:
					strProg = Path.Combine(Environment.CurrentDirectory, _strUpdate);
					break;
				case OneCAction.Backup:
					strProg = Path.Combine(Environment.CurrentDirectory, _strBackup);
					break;
				case OneCAction.Restore:
					strProg = Path.Combine(Environment.CurrentDirectory, _strRestore);
					break;
			}
			// strProg stays null only when action matches none of the three cases.
			if (string.IsNullOrEmpty(strProg))
				throw new NotSupportedException("версия 1С: " + _info.Version.ToString() + "не поддерживается");
			args += strProg + "\" ";
			//<----02.04.13

			args += "/c\"" + strDirectory + "\"";

			// A typical result is ENTERPRISE /F"D:\Base" /N"User" /P"pw"
			// /Execute"<dir>\<processor>.epf" /c"<install>\Main".
			Log.Write("OneC.GetArgs: " + HidePassword(args));
			return args;
		}
		/// <summary>
		/// обновление баз 1с
		/// </summary>
		/// <param name="strArchiveDir"></param>
		/// <param name="product"></param>
		public void UpdateBases(string strArchiveDir, Product product)
		{
			// Database updates run only for the WiFiProf and Kiosk driver types.
			if (!Common.fWiFiProf_Kiosk) return;//Если не ПРОФ или Киоск
						
			string[] listFiles = null;			
			List<string> listUpdFiles = new List<string>();
			ProcessStartInfo pi = new ProcessStartInfo();
			Log.Write("\tUpdate 1C databases");

			listFiles = Directory.GetFiles(strArchiveDir, _strDatabaseMask, SearchOption.AllDirectories);
			foreach (string strFile in listFiles) //создание листа путей обновляемых файлов
			{
				// Only database files whose full path contains this version's folder name are
				// updated, which keeps bases for other platform versions out.
				if (strFile.Contains(_strDBFolder))
					listUpdFiles.Add(strFile);
			}

			foreach (string strFileNew in listUpdFiles) 
			{
				// strDir is the folder of the new database, because /F expects a folder.
				string strDir = Path.GetDirectoryName(strFileNew);

				//Получаем полный путь копирования
				string lname = strFileNew.Substring(strArchiveDir.Length + 1);
				// strFileBase is the installed copy under InstallPath at the same relative path,
				// and strDBBase is its folder.
				string strFileBase = Path.Combine(product.InstallPath, lname);
				string strDBBase = Path.GetDirectoryName(strFileBase);				

				//---->22.01.13
				//Путь к типовой базе
				string pname = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				// The reference copies live under CommonApplicationData in a root chosen by driver
				// type, with the same relative path appended.
				switch (Common.DriverType)
				{
					case (Common.driverType.WiFiProf):
						pname = Path.Combine(pname, @"Alnotor\Driver1C");
						break;
					case (Common.driverType.Kiosk):
						pname = Path.Combine(pname, @"Alnotor\KioskDriver");
						break;
				}

				//Получаем путь к типовой базе 1С
				pname = Path.Combine(pname, lname);
				string strDBDefault = Path.GetDirectoryName(pname);
				//<----22.01.13



				Log.Write("\t\tNew file: " + strFileNew);
				Log.Write("\t\tBase file: " + strFileBase);
				Log.Write("\t\tCurrent file: " + pname);
				// Only databases that are already installed are replaced; new ones in the archive
				// are left untouched.
				if (File.Exists(strFileBase))
				{
					//Выгружаем конфигурации
					string strTemp = Common.CreateTempDir();
					string strTempFile1 = null;
					string strTempFile2 = null;
					string strTempFile3 = null;
					pi.FileName = _info.Path;
					pi.UseShellExecute = false;
					pi.WindowStyle = ProcessWindowStyle.Hidden;

					//====> 30.04.14					
					strTempFile3 = Path.Combine(strTemp, "base.cf");
					// Dumps the configurations as administrator with an empty password: base.cf
					// from the installed base, current.cf from the reference copy, and new.cf from
					// the update. On a nonzero exit the same process is started once more. A
					// second failure only logs and shows a message, and processing goes on.
					pi.Arguments = "config /F\"" + strDBBase + "\" /N\"Администратор\" /P\"\" /DumpCfg\"" + strTempFile3 + "\"";
					Process p = Process.Start(pi);
					p.WaitForExit();
					if (p.ExitCode != 0)
					{
						string rstr = "Ошибка при выгрузке конфигурации промежуточной базы 1С\r\n" + pi.Arguments + "\r\n1С вернул код: " + p.ExitCode + " ПЕРЕЗАПУСК!!!";
						Log.Write("\t\t" + rstr);
						p.Start();
						p.WaitForExit();
						if (p.ExitCode != 0)
						{
							rstr = "Ошибка при выгрузке конфигурации промежуточной базы 1С, 1С вернул код: " + p.ExitCode;
							Log.Write("\t\t" + rstr);
							Common.MsgBox(rstr, "Обновление баз 1С", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
						}
					}
					
					strTempFile1 = Path.Combine(strTemp, "current.cf");
					pi.Arguments = "config /F\"" + strDBDefault + "\" /N\"Администратор\" /P\"\" /DumpCfg\"" + strTempFile1 + "\"";
					p = Process.Start(pi);
					p.WaitForExit();
					if (p.ExitCode != 0)
					{
						string rstr = "Ошибка при выгрузке конфигурации промежуточной базы 1С\r\n" + pi.Arguments + "\r\n1С вернул код: " + p.ExitCode + " ПЕРЕЗАПУСК!!!";
						Log.Write("\t\t" + rstr);
						p.Start();
						p.WaitForExit();
						if (p.ExitCode != 0)
						{
							rstr = "Ошибка при выгрузке конфигурации промежуточной базы 1С, 1С вернул код: " + p.ExitCode;
							Log.Write("\t\t" + rstr);
							Common.MsgBox(rstr, "Обновление баз 1С", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
						}
					}

					strTempFile2 = Path.Combine(strTemp, "new.cf");
					pi.Arguments = "config /F\"" + strDir + "\" /N\"Администратор\" /P\"\" /DumpCfg\"" + strTempFile2 + "\"";
					p = Process.Start(pi);
					p.WaitForExit();
					if (p.ExitCode != 0)
					{
						string rstr = "Ошибка при выгрузке конфигурации промежуточной базы 1С\r\n" + pi.Arguments + "\r\n1С вернул код: " + p.ExitCode + " ПЕРЕЗАПУСК!!!";
						Log.Write("\t\t" + rstr);
						p.Start();
						p.WaitForExit();
						if (p.ExitCode != 0)
						{
							rstr = "Ошибка при выгрузке конфигурации промежуточной базы 1С, 1С вернул код: " + p.ExitCode;
							Log.Write("\t\t" + rstr);
							Common.MsgBox(rstr, "Обновление баз 1С", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
						}
					}

					// Compares the reference dump with the installed dump. A difference (true)
					// asks the user, and No skips this base.
					if (Common.CompareFiles(strTempFile1, strTempFile3) == true)
					{
						//Показываем диалог
						Log.Write("\t\tBase & Current is different");
						DialogResult res = Common.MsgBox("Обнаружена измененная база 1С:" + "\r\n" + strDBDefault + "\r\n" + "Заменить на новую из обновления?", "Базы 1С",
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

						if (res == DialogResult.No) continue;
					}
					//<==== 30.04.14

					Directory.Delete(strTemp, true);
					//Копируем
					if (!SaveSettings(strDBDefault)) continue; //Сохраняем настройки 1С из текущей базы для вызова обработки
					
					// Settings are saved from the reference base before it is overwritten and
					// loaded back into the new copy afterwards; a failed save skips the base. Both
					// copies are then replaced, and the archive file is deleted.
					Common.CopyFile(strFileNew, pname);
					Common.CopyFile(strFileNew, strFileBase);
					Log.Write("\t\tDatabase is copied");
					Common.DeleteFile(strFileNew); //Удаление базы из папки Обновления

					// This reads the settings.xml written by the SaveSettings call above, so the
					// order of the two calls matters.
					LoadSettings(strDBDefault); //Восстановление настроек 1С для новой базы
				}
			}
		}

		/// <summary>
		/// Runs the save processor on the given file base as administrator with an empty password,
		/// which writes settings.xml. Returns false on a nonzero exit or on any failure reading
		/// that file, including a missing node. On success, _strConfigFolder holds the node's text.
		/// </summary>
		private bool SaveSettings(string strDBPath)
		{
			if (String.IsNullOrEmpty(_strSaveSettings))
				throw new NotSupportedException("версия 1С: " + _info.Version.ToString() + "не поддерживается");

			ProcessStartInfo pi = new ProcessStartInfo();
			pi.FileName = _info.Path;
			pi.Arguments = "ENTERPRISE /F\"" + strDBPath + "\" /N\"Администратор\" /P\"\" /Execute\"" + _strSaveSettings + "\"";

			pi.UseShellExecute = false;
			pi.WindowStyle = ProcessWindowStyle.Hidden;
			Process p = Process.Start(pi);
			p.WaitForExit();

			if (p.ExitCode != 0)
			{
				Log.Write("OneC::SaveSettings process return: " + p.ExitCode);
				return false;
			}
			Log.Write("\t\tSettings saved");
			try
			{
				XmlDocument xd = new XmlDocument();
				xd.Load(Path.Combine(Path.GetTempPath(), "settings.xml"));
				XmlNode xn = xd.SelectSingleNode("Параметры/ПапкаХраненияОбработокКонфигурации");
				_strConfigFolder = xn.InnerText;
			}
			catch (Exception exc)
			{
				Log.Write("OneC::SaveSettings failed on load settings.xml", exc, Log.LogType.Error);
				return false;
			}	
			return true;
		}

		/// <summary>
		/// Mirrors SaveSettings, except that the processor reads settings.xml, so the caller must
		/// put that file in place first. UpdateBases does this through the preceding SaveSettings
		/// call, and RestoreFiles does it by copying the stored copy.
		/// </summary>
		private bool LoadSettings(string strDBPath)
		{
			if (String.IsNullOrEmpty(_strLoadSettings))
				throw new NotSupportedException("версия 1С: " + _info.Version.ToString() + "не поддерживается");

			ProcessStartInfo pi = new ProcessStartInfo();
			pi.FileName = _info.Path;
			pi.Arguments = "ENTERPRISE /F\"" + strDBPath + "\" /N\"Администратор\" /P\"\" /Execute\"" + _strLoadSettings + "\"";
			pi.UseShellExecute = false;
			pi.WindowStyle = ProcessWindowStyle.Hidden;
			Process p = Process.Start(pi);
			p.WaitForExit();

			if (p.ExitCode != 0)
			{
				Log.Write("OneC::LoadSettings process return: " + p.ExitCode);
				return false;
			}
			Log.Write("\t\tSettings loaded");
			try
			{
				XmlDocument xd = new XmlDocument();
				xd.Load(Path.Combine(Path.GetTempPath(), "settings.xml"));
				XmlNode xn = xd.SelectSingleNode("Параметры/ПапкаХраненияОбработокКонфигурации");
				_strConfigFolder = xn.InnerText;
			}
			catch (Exception exc)
			{
				Log.Write("OneC::LoadSettings failed on load settings.xml", exc, Log.LogType.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Saves the settings of the driver's own database and stores a copy of settings.xml in the
		/// install folder. Then, for WiFiProf only, it runs the backup processor over the main
		/// configuration's folder.
		/// </summary>
		public void BackupFiles(Product product)
		{
			if (!Common.fWiFiProf_Kiosk) return;//Если не ПРОФ или Киоск

			string strDBPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);			
			switch (Common.DriverType)
			{
				case (Common.driverType.WiFiProf):
					strDBPath = Path.Combine(strDBPath, @"Alnotor\Driver1C\Базы 1С");
					break;
				case (Common.driverType.Kiosk):
					strDBPath = Path.Combine(strDBPath, @"Alnotor\KioskDriver\Базы 1С");
					break;
			}

			strDBPath = Path.Combine(strDBPath, _strDBFolder);

			if (!SaveSettings(strDBPath)) return;
			Log.Write("\t\tConfig folder: " + _strConfigFolder);

			string strSettings = Path.Combine(Path.GetTempPath(), "settings.xml");
			// The stored name encodes the version, for example settings82.xml for 8.2.
			// RestoreFiles builds the same name to find it.
			string strFileName = "settings" + _info.Version.Major + _info.Version.Minor + ".xml";			
			string strDir = product.InstallPath;
			if (Common.DriverType == Common.driverType.WiFiProf) strDir = Path.Combine(strDir, "Обработки для 1С");
			string strDestFile = Path.Combine(strDir, strFileName);

			Common.CopyFile(strSettings, strDestFile);
			// Kiosk keeps the copy directly in InstallPath and stops after storing it.
			if (Common.DriverType == Common.driverType.Kiosk) return;

			if (_strConfigFolder == "НетСоединенияСОсновнойБазой" || String.IsNullOrEmpty(_strConfigFolder)) return;
			string strParamDir = Path.Combine(product.InstallPath, "Обработки для 1С");
			strParamDir = Path.Combine(strParamDir, _strConfigFolder);
			string args = GetArgs(strParamDir, OneCAction.Backup);
			// Null or marker arguments end the backup quietly, while a nonzero exit throws
			// OneCException.
			if (String.IsNullOrEmpty(args)) return;
			if (args == "ControlApplication") return;

			ProcessStartInfo pi = new ProcessStartInfo();
			pi.FileName = _info.Path;
			pi.Arguments = args;
			pi.UseShellExecute = false;
			pi.WindowStyle = ProcessWindowStyle.Hidden;
			Process p = Process.Start(pi);
			p.WaitForExit();

			if (p.ExitCode != 0)
				throw new OneCException("Процесс 1С вернул ошибку: " + p.ExitCode.ToString());
			Log.Write("\t\t1C files backuped");
		}

		/// <summary>
		/// Counterpart of BackupFiles: it puts stored settings back into the driver's database,
		/// then, for WiFiProf only, runs the restore processor over the main configuration's
		/// folder.
		/// </summary>
		public void RestoreFiles(Product product)
		{
			if (!Common.fWiFiProf_Kiosk) return;//Если не ПРОФ или Киоск

			string strDBPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);			
			switch (Common.DriverType)
			{
				case (Common.driverType.WiFiProf):
					strDBPath = Path.Combine(strDBPath, @"Alnotor\Driver1C\Базы 1С");
					break;
				case (Common.driverType.Kiosk):
					strDBPath = Path.Combine(strDBPath, @"Alnotor\KioskDriver\Базы 1С");
					break;
			}

			strDBPath = Path.Combine(strDBPath, _strDBFolder);

			string strFileName = "settings" + _info.Version.Major + _info.Version.Minor + ".xml";			
			string strDir = product.InstallPath;
			if (Common.DriverType == Common.driverType.WiFiProf) strDir = Path.Combine(strDir, "Обработки для 1С");
			string strSrcFile = Path.Combine(strDir, strFileName);

			string strSettings = Path.Combine(Path.GetTempPath(), "settings.xml");

			// If a stored copy exists, it is copied to the temp folder and loaded into the
			// database. Otherwise settings are saved fresh from the database, so _strConfigFolder
			// is filled either way.
			if (File.Exists(strSrcFile))
			{
				Common.CopyFile(strSrcFile, strSettings);
				if (!LoadSettings(strDBPath)) return;		
				Log.Write("\t\tConfig folder: " + _strConfigFolder);
			}
			else
			{
				if (!SaveSettings(strDBPath)) return;
			}

			if (Common.DriverType == Common.driverType.Kiosk) return;

			// The same rule as in BackupFiles applies: an empty or no-connection folder name skips
			// the processor run.
			if (_strConfigFolder == "НетСоединенияСОсновнойБазой" || String.IsNullOrEmpty(_strConfigFolder)) return;
			string strParamDir = Path.Combine(product.InstallPath, "Обработки для 1С");
			strParamDir = Path.Combine(strParamDir, _strConfigFolder);
			string args = GetArgs(strParamDir, OneCAction.Restore);
			if (String.IsNullOrEmpty(args)) return;
			if (args == "ControlApplication") return;

			ProcessStartInfo pi = new ProcessStartInfo();
			pi.FileName = _info.Path;
			pi.Arguments = args;
			pi.UseShellExecute = false;
			pi.WindowStyle = ProcessWindowStyle.Hidden;
			Process p = Process.Start(pi);
			p.WaitForExit();

			if (p.ExitCode != 0)
				throw new OneCException("Процесс 1С вернул ошибку: " + p.ExitCode.ToString());
			Log.Write("\t\t1C files backuped");
		}

		/// <summary>
		/// Values are parsed from the base-type node of settings.xml, and the declaration order
		/// fixes Server as 0 and File as 1.
		/// </summary>
		public enum ConnectionType
		{
			Server,
			File
		}

		/// <summary>
		/// Selects which processor GetArgs puts after /Execute.
		/// </summary>
		public enum OneCAction
		{
			Update,
			Backup,
			Restore
		}
		

		/// <summary>
		/// Parses text made of [name] sections followed by Connect= lines. For File= connections it
		/// maps the section name to the first quoted value. For example, [Shop] with
		/// Connect=File="D:\Shop"; gives Shop mapped to D:\Shop. It returns at the first section it
		/// cannot parse, and Add throws on a duplicate section name.
		/// </summary>
		private void GetBasesList(string strBasesFile)
		{
			TextReader tr = File.OpenText(strBasesFile);
			string content = tr.ReadToEnd();
			tr.Close();

			Dictionary<string, string> listFiles = new Dictionary<string, string>();
			int pos = 0;
			int sep = 0;
			while (true)
			{
				pos = content.IndexOf('[', pos);
				if (pos < 0) return;
				sep = content.IndexOf(']', pos);
				if (sep < 0) return;
				pos++;
				string baseName = content.Substring(pos, sep - pos);
				pos = content.IndexOf("Connect=", sep);
				if (pos < 0) return;
				// The value runs up to the next newline; a trailing \r stays in fileName but falls
				// outside the quotes that are extracted.
				sep = content.IndexOf('\n', pos);
				if (sep < 0) return;
				pos += 8;
				string fileName = content.Substring(pos, sep - pos);
				if (fileName.Contains("File="))
				{
					int begin = fileName.IndexOf('\"');
					if (begin < 0) return;
					begin++;
					int end = fileName.IndexOf('\"', begin);
					if (end < 0) return;
					listFiles.Add(baseName, fileName.Substring(begin, end - begin));
				}
			}

		}

	}

	/// <summary>
	/// Thrown when a processor run built by GetArgs exits with a nonzero code; it carries only the
	/// message.
	/// </summary>
	public class OneCException : Exception
	{
		public OneCException(string strMessage)
			: base(strMessage)
		{
		}
	}
}
