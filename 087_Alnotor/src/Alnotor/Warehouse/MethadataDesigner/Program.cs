/*
 * Starts the designer's Windows Forms editor. After an optional wait for a restarting parent
 * process, it sets the default UI font, registers serialization namespaces, the log, add-in
 * assemblies and the assembly resolver. It then builds Settings from the per-machine or
 * application settings file, lets command-line switches adjust them, publishes them and runs
 * EditorMainForm behind a splash form. Any exception that escapes startup or the message loop is
 * logged and shown in a message box.
 */
namespace Alnotor.Warehouse.MethadataDesigner
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Drawing;
	using Alnotor.Common;
	using Alnotor.DataCollection;
	using Alnotor.DataCollection.DataAccess;
	using Alnotor.Infrastructure;
	using Alnotor.ZalvaVik.Design;
	using Alnotor.Warehouse.Design;

	public class Program
	{
		private static bool openWithoutSelectionServer = false;

		[DllImport("msvcrt.dll", EntryPoint = "_controlfp", CallingConvention = CallingConvention.Cdecl)]
		static extern int _controlfp(int flags, int operation);

		/// <summary>
		/// With arguments such as "Restart 1234", waits up to 5 seconds for process 1234 to exit. A
		/// bad id, or a process that no longer exists, throws; the exception is ignored and startup
		/// goes on at once.
		/// </summary>
		private static void CheckRestart(string[] args)
		{
			// В режиме рестарта ждем закрытия родительского процесса.
			if (args != null && args.Length >= 2 && args[0] == "Restart")
			{
				try
				{
					int parentProcessID = int.Parse(args[1]);
					var parentProcess = System.Diagnostics.Process.GetProcessById(parentProcessID);
					if (parentProcess != null)
						parentProcess.WaitForExit(5000);

				}
				catch { }
			}
		}

		[STAThread()]
		private static void Main(string[] args)
		{
			// Включить визуальные стили приложения
			Application.EnableVisualStyles();
			try
			{
				// Replaces Control's private static default font with the system message-box font
				// before any form exists. If the field is not found, fieldInfo is null and the
				// exception is swallowed, leaving the stock font.
				var t = typeof(System.Windows.Forms.Control);
				var fieldInfo = t.GetField("defaultFont", BindingFlags.Static | BindingFlags.NonPublic);
				fieldInfo.SetValue(null, System.Drawing.SystemFonts.MessageBoxFont);
			}
			catch { }

			CheckRestart(args);
			bool licLoaded = LR.Loaded;

			try
			{
				// Данные для сериализации данных сценария и расчета контрольной суммы
				SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
				SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse.Com");
				SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse.Compact");
				SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse.Design");
				SerializationContext.TryOutNamespaces.Add("System");
				SerializationContext.TryOutNamespaces.Add("System.Collections");
				SerializationContext.TryOutNamespaces.Add("System.Collections.Specialized");

				// Sets the thread's floating-point control word to the first value, under the mask
				// given by the second.
				_controlfp(0x9001F, 0xFFFFF);

				Cursor.Current = Cursors.WaitCursor;
				// Добавить возможность захвата ошибок
				InitializeLog();
				// Add-ins are loaded before settings are read and the main form is built, so they
				// are already in StorageConnector.ExtensionAssemblies.
				InitializeExtensions();
				AssemblyCommonPathResolver.Register();
				Settings settings = GetSettings();

				// Switches match case-insensitively, with or without a slash. "/id" consumes the
				// next argument: {"/ID", "Main"} sets AppId to "Main", and a trailing "/id" is
				// ignored. Any other argument, including "Restart" and its id, is skipped.
				for (int i = 0; i < args.Length; i++)
				{
					string arg = args[i].ToLower();
					if (arg == "/noaskdatasource" || arg == "noaskdatasource") // Не открывать Выбор сервера данных
						EditorMainForm.OpenWithoutSelectionServer = true;
					else if (arg == "/id" || arg == "id") // Сделать AppId конфигурации по умочанию, чтоб можно было перенаправить параметры
					{
						i++;
						if (i < args.Length)
							settings.AppId = args[i];
					}
				}

				SplashForm splashForm = new SplashForm();
				splashForm.Show();
				// Pumps pending messages so the splash form paints before the main form's
				// constructor runs.
				Application.DoEvents();

				// Published after the argument loop, so the global settings already carry the
				// command-line AppId.
				Settings.SetSettings(settings);
				EditorMainForm mainForm = new EditorMainForm(settings);
				splashForm.SetMainForm(mainForm);
				Application.Run(mainForm);
			}
			catch (Exception exp)
			{
				ProcessException(exp);
				MessageBox.Show(exp.Message + " " + exp.InnerException + " " + exp.StackTrace, "ZalvaVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary> Открывать Выбор сервера данных </summary>
		public static bool OpenWithoutSelectionServer
		{
			get { return openWithoutSelectionServer; }
		}

		/// <summary>
		/// If writing to the log fails, that failure is shown instead; the caller still reports the
		/// original exception.
		/// </summary>
		private static void ProcessException(Exception exp)
		{
			try
			{
				Log.Write(exp);
			}
			catch (Exception exCatched)
			{
				MessageBox.Show(MultiLang.TR.Translate("BLLqhQ-1", "Error when writing to the log file: ") + exCatched.Message + " " + exCatched.InnerException + " " + exCatched.StackTrace, "ZalvaVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private static void InitializeLog()
		{
			Log.Initialize(FolderInfo.GetLogFilePath(FolderInfo.LevelType.Local, FolderInfo.LogFunction.Panel, "", null), false, "All", false);
		}

		private static void InitializeExtensions()
		{
			var dirExtensions = Path.Combine(Application.StartupPath, "AddIns");
			if (Directory.Exists(dirExtensions))
			{
				// Each DLL is loaded separately, so one that fails shows a message and the rest
				// still load. With no AddIns folder, nothing is loaded.
				foreach (string fileName in Directory.GetFiles(dirExtensions, "*.dll"))
				{
					try
					{
						StorageConnector.ExtensionAssemblies.Add(Assembly.LoadFile(fileName));
					}
					catch (Exception exp)
					{
						MessageBox.Show(MultiLang.TR.Translate("BLLqhw-2", "Error loading the library ") + fileName + ":" + Environment.NewLine + exp.Message);
					}
				}
			}
		}

		/// <summary>
		/// Uses the user file when it exists. Otherwise it copies the application's settings.xml to
		/// the user path, or falls back to empty Settings. Every result is bound to the user path,
		/// and loaded settings have DataSources cleared.
		/// </summary>
		private static Settings GetSettings()
		{
			string userSettingsFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Control Panel");
			string userSettingsFilePath = Path.Combine(userSettingsFolderPath, "settings.xml");
			string applicationFolderPath = Application.StartupPath;
			string applicatioSettingsFilePath = Path.Combine(applicationFolderPath, "settings.xml");
			if (!Directory.Exists(userSettingsFolderPath))
			{
				try
				{
					Directory.CreateDirectory(userSettingsFolderPath);
				}
				catch(Exception exp)
				{
					Log.Write(string.Format("settingsPath = '{0}' ", userSettingsFolderPath), exp);
				}
			}

			// Файла настроек для пользователя нет. Файл общих настроек есть.
			if (!File.Exists(userSettingsFilePath) && File.Exists(applicatioSettingsFilePath))
			{
				// If the application file fails to load, the user is told and gets empty settings
				// bound to the user path.
				Settings userSettings = null;
				try
				{
					// Загрузить список библиотек последней версии, так как в них все новые способы доступа к данным.
					userSettings = Settings.LoadSettingsFromFile(applicatioSettingsFilePath);
					userSettings.DataSources.Clear();

					// Запоминаем место сохранения файла пользовательских настроек.
					userSettings.SetFilePath(userSettingsFilePath);

					// Пытаемся сохранить для пользователя, если получитсяы.
					try { Settings.SaveSettingsToFile(userSettingsFilePath, userSettings); }
					catch { }

				}
				catch (Exception exp)
				{
					Log.Write(string.Format("applicatioSettingsFilePath = '{0}' ", applicatioSettingsFilePath), exp);
					MessageBox.Show(MultiLang.TR.Translate("BLLqjg-3", "The settings file could not be loaded. Mistake: ") + exp.Message, "ZalvaVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
					userSettings = new Settings(userSettingsFilePath);
				}

				return userSettings;
			}

			string settingsFilePath = userSettingsFilePath;
			try
			{
				if (File.Exists(settingsFilePath))
				{
					Settings userSettings = Settings.LoadSettingsFromFile(settingsFilePath);
					userSettings.DataSources.Clear();
					return userSettings;
				}
				else
					return new Settings(settingsFilePath);
			}
			catch (Exception exp)
			{
				Log.Write(string.Format("settingsFilePath = '{0}' ", settingsFilePath), exp);
				MessageBox.Show(MultiLang.TR.Translate("BLLqjg-3", "The settings file could not be loaded. Mistake: ") + exp.Message, "ZalvaVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return new Settings(settingsFilePath);
			}
		}
	}
}
