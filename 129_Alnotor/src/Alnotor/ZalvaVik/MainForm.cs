/*
 * Runs the desktop side of data exchange with a handheld terminal by driving a Synchronizer from
 * one form. The constructor creates working folders under the common application data folder,
 * copies and reads the configuration, and subscribes to the synchronizer's progress and completion
 * events. An exchange can start in three ways: the toolbar buttons, a two-second timer that runs
 * one synchronization per device connection, and file watchers that start an upload when
 * "update.txt" changes in a configured exchange folder. The synchronizer's event handlers use
 * Invoke to pass results to the form's thread, which writes them to the log box, the progress bar
 * and the result panel. Main shows an already open window instead of starting a second copy, and
 * minimizing hides the form until the tray icon restores it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Alnotor.Warehouse;
using Microsoft.Win32;

namespace Alnotor.ZalvaVik
{
	/// <summary>
	/// Exchange folders are held in static fields so that the static GetDownloadsFolder can resolve
	/// them without a form instance.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Returns the handle of a top-level window as an int; zero means no window matched, and
		/// Main relies on that to detect a running copy.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(int hWnd, int nCmdShow);

		/// <summary>
		/// Show command passed to ShowWindow to display a window found by FindWindow.
		/// </summary>
		private const int SW_SHOW = 5;

		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton syncButton;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem exitItem;
		private System.Windows.Forms.ToolBarButton uploadButton;
		private System.Windows.Forms.ToolBarButton downloadButton;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.MenuItem codeMenuItem;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label resultLabel;
		private System.Windows.Forms.PictureBox resultPictureBox;
		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Stays null until LoadOptions succeeds, and SaveOptions does nothing while it is null.
		/// </summary>
		private Alnotor.Special.Configuration.ConfigurationFile cf = null;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.ContextMenu trayMenu;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem exchangeParamsItem;
		private System.Windows.Forms.RichTextBox richTextBox;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.MenuItem autorunMenuItem;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// One watcher per existing exchange folder; ListenToFiles disposes and rebuilds the whole
		/// list whenever the folder settings are loaded or saved.
		/// </summary>
		System.Collections.Generic.List<FileSystemWatcher> watchers = new System.Collections.Generic.List<FileSystemWatcher>();

		/// <summary>
		/// Sequence number for debouncing file change events: each event takes the next value, and
		/// only the event that still holds the latest value after its delay goes on to upload.
		/// </summary>
		private int lastChange;
		private ExchangeFormat currentFormat = ExchangeFormat.Xls;

		private static string defaultFolder;
		private static IDictionary terminalFolders;
		private Image okImage;
		private Image errorImage;

		private Synchronizer synchronizer;
		/// <summary>
		/// Main must set this before the form is built, because the constructor passes it to
		/// Array.IndexOf, which throws on a null array.
		/// </summary>
		private static string[] _startupArgumens;
		public static string[] StartupArgumens
		{
			get { return MainForm._startupArgumens; }
			set { MainForm._startupArgumens = value; }
		}

		public MainForm()
		{
			this.InitializeComponent();

			// "/minimized" is the flag written into the autorun registry value, so a start at
			// logon begins hidden.
			if (Array.IndexOf(MainForm.StartupArgumens, "/minimized") != -1)
				this.WindowState = FormWindowState.Minimized;

			// The help menu is hidden whenever this resource string exists and is non-empty.
			if (LocalizationResources.GetString("Synchronizer\\nohelp") != null && LocalizationResources.GetString("Synchronizer\\nohelp") != "")
				this.menuItem9.Visible = false;

			// Either image may be null if the embedded resource cannot be loaded; ShowInfoPanel
			// then shows no picture.
			this.errorImage = this.LoadImageFromResource("ErrorCircle.png");
			this.okImage = this.LoadImageFromResource("OKShield.png");
			// Collapses the result panel at startup so the log box fills the space below the
			// progress bar.
			this.HideInfoPanel();

			string licenseFolder = Path.Combine(Application.StartupPath, LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:60"));
			string convertFolder = Path.Combine(MainForm.GetDriverAppDataFolder(), LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:61"));
			string downloadArchiveFolder = Path.Combine(MainForm.GetDriverAppDataFolder(), LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:62"));

			string uploadFolder = Path.Combine(MainForm.GetDriverAppDataFolder(), "UploadDocuments");
			string downloadFolder = Path.Combine(MainForm.GetDriverAppDataFolder(), "DownloadDocuments");
			string uploadTemplateBaseFolder = Path.Combine(convertFolder, LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:66"));
			string uploadTemplateFolder = Path.Combine(uploadFolder, "Archive");
			string downloadTemplateFolder = Path.Combine(downloadFolder, "Archive");
			string downloadSharedFolder = Path.Combine(GetDriverAppDataFolder(), @"Templates\Download");


			// Errors go both to the shared log under the common application data folder and to a
			// second file beside the executable.
			string log4NetFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Logs\driversync_errors.log");
			Log.Initialize(log4NetFolder);

			Log.SecondFilePath = Path.Combine(Application.StartupPath, "errors.log");

			// A failure to create any folder is only logged and the constructor continues, so
			// later steps may meet missing folders.
			try
			{
				// Создадим папки для результатов работы программы, если их не было
				if (!Directory.Exists(licenseFolder))
					Directory.CreateDirectory(licenseFolder);
				if (!Directory.Exists(convertFolder))
					Directory.CreateDirectory(convertFolder);
				if (!Directory.Exists(downloadArchiveFolder))
					Directory.CreateDirectory(downloadArchiveFolder);
				if (!Directory.Exists(uploadFolder))
					Directory.CreateDirectory(uploadFolder);
				if (!Directory.Exists(downloadFolder))
					Directory.CreateDirectory(downloadFolder);
				if (!Directory.Exists(downloadSharedFolder))
					Directory.CreateDirectory(downloadSharedFolder);
				
				if (!Directory.Exists(uploadTemplateBaseFolder))
					Directory.CreateDirectory(uploadTemplateBaseFolder);
				if (!Directory.Exists(uploadTemplateFolder))
					Directory.CreateDirectory(uploadTemplateFolder);
				if (!Directory.Exists(downloadTemplateFolder))
					Directory.CreateDirectory(downloadTemplateFolder);
			}
			catch (Exception ex)
			{
				Log.Write("Создание папок", ex);
			}

			// Licenses are looked up in two folders: one beside the executable and one under the
			// common application data folder.
			this.synchronizer = new Synchronizer(new string[] { licenseFolder, GetDriverAppDataLicenseFolder() });
			// Must run after the synchronizer exists, because it sets synchronizer options and
			// starts the file watchers, whose handlers read the synchronizer.
			this.LoadOptions();
			this.synchronizer.UploadFolder = uploadFolder;
			this.synchronizer.DownloadFolder = downloadFolder;
			this.synchronizer.UploadConvertFolder = convertFolder;
			this.synchronizer.UploadArchiveFolder = uploadTemplateFolder;
			this.synchronizer.DownloadArchiveFolder = downloadTemplateFolder;
			
			this.synchronizer.ProgressChanged += new ProgressEventHandler(synchronizer_ProgressChanged);
			this.synchronizer.WorkCompleted += new WorkCompletedEventHandler(synchronizer_WorkCompleted);

			// Syncs the autorun menu check mark with the current registry state.
			this.autorunMenuItem_IfChecked();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The timer is enabled from InitializeComponent, so this flag keeps it from starting
			// an exchange until the form has loaded.
			this.enableAutoExchange = true;
		}

		private bool firstStart = true;
		/// <summary>
		/// Set in OnLoad; timer1_Tick does nothing while it is false.
		/// </summary>
		private bool enableAutoExchange = false;
		/// <summary>
		/// Set when a synchronization starts and cleared when the timer sees the device gone, so
		/// the timer runs one automatic exchange per connection.
		/// </summary>
		private bool exchangeWasDone = false;

		private void LoadOptions()
		{
			// The working config is a copy named after the executable plus ".config", kept in the
			// shared data folder rather than the program folder.
			string configFilePath = MainForm.GetDriverAppDataFolder() + "\\" + 
				Path.GetFileName(Application.ExecutablePath) + ".config";

			// On first run the config beside the executable is copied over; if that copy throws,
			// the method returns and leaves cf, defaultFolder and terminalFolders unset.
			if (!File.Exists(configFilePath))
			{
				string originalFilePath = Application.ExecutablePath + ".config";
				try
				{
					// Копируем конфиг из папки программы в папку AppData
					if (File.Exists(originalFilePath))
						File.Copy(originalFilePath, configFilePath);
				}
				catch
				{
					MessageBox.Show("Не найден файл конфигурации по пути " + configFilePath + 
						". Корректная работа утилиты невозможна.");
					return;
				}
			}

			this.cf = new Alnotor.Special.Configuration.ConfigurationFile(configFilePath);

			string exchangeFolder = (string)this.cf.AppSettings["exchangefolder"];
			defaultFolder = exchangeFolder;

			// Missing or empty defaults to true; otherwise Convert.ToBoolean needs "true" or
			// "false" in any case and throws on other text.
			string sustainArchive = this.cf.AppSettings["sustainarchive"];
			if (sustainArchive == null || sustainArchive.Length == 0)
				this.synchronizer.SustainArchive = true;
			else
				this.synchronizer.SustainArchive = Convert.ToBoolean(sustainArchive);

			// Missing or empty defaults to false.
			string notDeleteDocs = this.cf.AppSettings["notdeletedocs"];
			if (string.IsNullOrEmpty(notDeleteDocs))
				this.synchronizer.NotDeleteDocs = false;
			else
				this.synchronizer.NotDeleteDocs = Convert.ToBoolean(notDeleteDocs);

			// Each setting named "pda:" plus a terminal id maps that terminal to its own exchange
			// folder, e.g. "pda:T1" becomes terminalFolders["T1"].
			terminalFolders = new Hashtable();
			foreach (string key in this.cf.AppSettings.Keys)
				if (key.StartsWith("pda:"))
					terminalFolders[key.Substring("pda:".Length)] = this.cf.AppSettings[key];

			// Запрашиваем обновления по файлам
			this.ListenToFiles();
		}

        /// <summary>
        /// Replaces all watchers: first the default folder, then one for each per-terminal folder.
        /// The wait cursor is reset in finally even if creating a watcher throws.
        /// </summary>
        void ListenToFiles()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                foreach (var fsw in this.watchers)
                    fsw.Dispose();
                this.watchers.Clear();

                ListenToFiles(defaultFolder);
                foreach (DictionaryEntry folder in terminalFolders)
                {
                    ListenToFiles(folder.Value as string);
                    
                }
            }
            finally
            {
                this.Cursor = null;
            }
        }

        private void ListenToFiles(string folder)
        {
            // Folders that do not exist, including a null path, are skipped without a watcher and
            // without an error.
            if(!Directory.Exists(folder))
                return;

			// Watches only files named update.txt, and only for changes to write or creation time.
			FileSystemWatcher fsw = new FileSystemWatcher(folder, "update.txt");
			fsw.NotifyFilter = (NotifyFilters.LastWrite | NotifyFilters.CreationTime);
			fsw.Changed += new FileSystemEventHandler(fsw_Changed);
			fsw.EnableRaisingEvents = true;
			this.watchers.Add(fsw);
    }

        private void fsw_Changed(object sender, FileSystemEventArgs e)
        {
            // Change events are ignored while no device is connected or a download is running.
            if (!Alnotor.Warehouse.Terminal.DevicePresent) return; // устройство не подключено
            if (this.synchronizer.IsDownloading) return; // идет процесс выгрузки

            // The delegate's BeginInvoke runs OnFileChanged on a thread-pool thread, so the
            // watcher callback returns at once while the handler sleeps and retries.
            new FileSystemEventHandler(OnFileChanged).BeginInvoke(sender, e, null, null);
        }

        void OnFileChanged(object sender, FileSystemEventArgs e)
        {

            // Checked again because a download may have started since the event was queued.
            if (this.synchronizer.IsDownloading) return;

            // Debounce: if three events arrive within 1.5 s they take numbers 1, 2 and 3, and
            // after the sleep only the handler holding 3 still matches lastChange and continues.
            int changeOrder = ++this.lastChange;
            Thread.Sleep(1500);

            if (changeOrder != this.lastChange)
                return;

            // Up to 10 attempts 500 ms apart. Opening the file for read/write fails while its
            // writer still holds it, so success means the file is complete.
            int tryCount = 0;

            while (tryCount < 10)
            {
                try
                {
                    // Проверка на то, что все файлы записаны на диск (что они не заблокированы)
                    using (FileStream fs = new FileStream(e.FullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 8, FileOptions.RandomAccess))
                    { }
                    // Invoke runs Upload on the form's thread and blocks until it returns; Upload
                    // itself returns at once if the synchronizer is busy.
                    this.Invoke(new ThreadStart(Upload));
                    break;
                }
                catch
                {
                    Thread.Sleep(500);
                }

                tryCount++;
            }
        }

		/// <summary>
		/// Writes the settings back into the config, replacing every "pda:" entry with the current
		/// terminal folders, then rebuilds the watchers because the folders may have changed.
		/// </summary>
		private void SaveOptions()
		{
			if (this.cf == null)
				return;

			this.cf.AppSettings["exchangefolder"] = defaultFolder;
			this.cf.AppSettings["sustainarchive"] = this.synchronizer.SustainArchive.ToString();
			this.cf.AppSettings["notdeletedocs"] = this.synchronizer.NotDeleteDocs.ToString();

			// The keys are copied into an ArrayList first because entries are removed inside the
			// loop, and the live key collection must not change while it is enumerated.
			foreach (string key in new ArrayList(this.cf.AppSettings.Keys))
				if (key.StartsWith("pda:"))
					this.cf.AppSettings.Remove(key);

			foreach (DictionaryEntry terminal in terminalFolders)
				this.cf.AppSettings["pda:" + (string)terminal.Key] = (string)terminal.Value;

			this.cf.SaveDocument();

			this.ListenToFiles();
		}
		
		public ExchangeFormat CurrentFormat
		{
			get { return this.currentFormat; }
			set { this.currentFormat = value; }
		}


		/// <summary>
		/// Loads an embedded image whose resource name is the fixed namespace prefix plus fileName;
		/// a missing resource or a load failure returns null.
		/// </summary>
		private Image LoadImageFromResource(string fileName)
		{
			try
			{
				Stream stream = this.GetType().
					Assembly.GetManifestResourceStream(
					"Alnotor.ZalvaVik.Synchronizer.Images." + fileName);

				if (stream != null)
				{
					return Image.FromStream(stream);
				}
			}
			catch { }

			return null;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.syncButton = new System.Windows.Forms.ToolBarButton();
			this.uploadButton = new System.Windows.Forms.ToolBarButton();
			this.downloadButton = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.codeMenuItem = new System.Windows.Forms.MenuItem();
			this.autorunMenuItem = new System.Windows.Forms.MenuItem();
			this.exchangeParamsItem = new System.Windows.Forms.MenuItem();
			this.exitItem = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.resultLabel = new System.Windows.Forms.Label();
			this.resultPictureBox = new System.Windows.Forms.PictureBox();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.trayMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.richTextBox = new System.Windows.Forms.RichTextBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.resultPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.AutoSize = false;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.syncButton,
																					   this.uploadButton,
																					   this.downloadButton});
			this.toolBar.ButtonSize = new System.Drawing.Size(40, 40);
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList1;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(720, 28);
			this.toolBar.TabIndex = 0;
			this.toolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// syncButton
			// 
			this.syncButton.ImageIndex = 0;
			this.syncButton.Name = "syncButton";
			this.syncButton.Text = "Синхронизировать";
			// 
			// uploadButton
			// 
			this.uploadButton.ImageIndex = 1;
			this.uploadButton.Name = "uploadButton";
			this.uploadButton.Text = "На терминал";
			this.uploadButton.Visible = false;
			// 
			// downloadButton
			// 
			this.downloadButton.ImageIndex = 2;
			this.downloadButton.Name = "downloadButton";
			this.downloadButton.Text = "С терминала";
			this.downloadButton.Visible = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem1,
																					 this.menuItem5,
																					 this.menuItem9});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem4,
																					  this.codeMenuItem,
																					  this.autorunMenuItem,
																					  this.exchangeParamsItem,
																					  this.exitItem});
			this.menuItem1.Text = "Файл";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 0;
			this.menuItem4.Text = "Установка программы терминала...";
			this.menuItem4.Visible = false;
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// codeMenuItem
			// 
			this.codeMenuItem.Index = 1;
			this.codeMenuItem.Text = "Получить идентификатор терминала...";
			this.codeMenuItem.Click += new System.EventHandler(this.codeMenuItem_Click);
			// 
			// autorunMenuItem
			// 
			this.autorunMenuItem.Index = 2;
			this.autorunMenuItem.Text = "Автозапуск при старте Windows";
			this.autorunMenuItem.Click += new System.EventHandler(this.autorunMenuItem_Click);
			// 
			// exchangeParamsItem
			// 
			this.exchangeParamsItem.Index = 3;
			this.exchangeParamsItem.Text = "Параметры обмена...";
			this.exchangeParamsItem.Click += new System.EventHandler(this.exchangeParamsItem_Click);
			// 
			// exitItem
			// 
			this.exitItem.Index = 4;
			this.exitItem.Text = "Выход";
			this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem6,
																					  this.menuItem7,
																					  this.menuItem8});
			this.menuItem5.Text = "Папки";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 0;
			this.menuItem6.Text = "На терминал";
			this.menuItem6.Visible = false;
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.Text = "С терминала";
			this.menuItem7.Visible = false;
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.Text = "Лицензии терминалов";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 2;
			this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem10});
			this.menuItem9.Text = "Справка";
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 0;
			this.menuItem10.Text = "О программе...";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.progressBar.Location = new System.Drawing.Point(4, 32);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(712, 24);
			this.progressBar.TabIndex = 2;
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 337);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(720, 16);
			this.statusBar.TabIndex = 3;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel1.Controls.Add(this.resultLabel);
			this.panel1.Controls.Add(this.resultPictureBox);
			this.panel1.Location = new System.Drawing.Point(4, 60);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(712, 36);
			this.panel1.TabIndex = 4;
			this.panel1.Visible = false;
			// 
			// resultLabel
			// 
			this.resultLabel.Location = new System.Drawing.Point(44, 8);
			this.resultLabel.Name = "resultLabel";
			this.resultLabel.Size = new System.Drawing.Size(408, 23);
			this.resultLabel.TabIndex = 1;
			// 
			// resultPictureBox
			// 
			this.resultPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("resultPictureBox.Image")));
			this.resultPictureBox.Location = new System.Drawing.Point(2, 2);
			this.resultPictureBox.Name = "resultPictureBox";
			this.resultPictureBox.Size = new System.Drawing.Size(32, 32);
			this.resultPictureBox.TabIndex = 0;
			this.resultPictureBox.TabStop = false;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenu = this.trayMenu;
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "Обмен данными с ТСД";
			this.notifyIcon.Visible = true;
			this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
			// 
			// trayMenu
			// 
			this.trayMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem2,
																					 this.menuItem3});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "Развернуть";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "Выход";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// richTextBox
			// 
			this.richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.richTextBox.DetectUrls = false;
			this.richTextBox.Location = new System.Drawing.Point(4, 100);
			this.richTextBox.MaxLength = 50000;
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.ReadOnly = true;
			this.richTextBox.Size = new System.Drawing.Size(712, 236);
			this.richTextBox.TabIndex = 5;
			this.richTextBox.Text = "";
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 2000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(720, 353);
			this.Controls.Add(this.richTextBox);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.toolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Драйвер 1С: Терминальный обмен данными с ТСД";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.resultPictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Single-instance check by window title: if a window with the localized title exists, it
		/// is shown and this process exits without creating a form.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
            int iHandle = MainForm.FindWindow(null, LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:514"));
			if (iHandle != 0)
			{
				bool flag = MainForm.ShowWindow(iHandle, SW_SHOW);
			}
			else
			{
				MainForm.StartupArgumens = args;
				Application.EnableVisualStyles();
				Application.DoEvents();
				Application.Run(new MainForm());
			}
		}

		/// <summary>
		/// Moves the log box up into the panel's place and stretches it down to 8 pixels above the
		/// status bar.
		/// </summary>
		private void HideInfoPanel()
		{
			this.panel1.Visible = false;
			this.richTextBox.Location = this.panel1.Location;
			this.richTextBox.Size = new Size(this.panel1.Width, this.statusBar.Top - this.progressBar.Bottom - 8);
		}

		/// <summary>
		/// Shows the panel with the success or error image and pushes the log box down to start one
		/// pixel below it.
		/// </summary>
		private void ShowInfoPanel(bool success, string message)
		{
			this.panel1.Visible = true;
			this.richTextBox.Location = new Point(this.panel1.Left, this.panel1.Bottom + 1);
			this.richTextBox.Size = new Size(this.panel1.Width, this.statusBar.Top - this.panel1.Bottom - 6);

			Image image;
			if (success)
				image = this.okImage;
			else
				image = this.errorImage;

			this.resultPictureBox.Image = image;
			this.resultLabel.Text = message;
		}

		/// <summary>
		/// Only the first activation checks for the device-connection software; if it is missing,
		/// the user can choose Yes to open its download page in the browser.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated (e);

			if (this.firstStart)
			{
				this.firstStart = false;
				if (!this.CheckActiveSync())
				{
                    DialogResult result = MessageBox.Show(LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:578"),
						this.Text, MessageBoxButtons.YesNo);

					if (result == DialogResult.Yes)
						System.Diagnostics.Process.Start(
							"http://www.microsoft.com/downloads/details.aspx?FamilyID=38ed3bd1-4c31-4a11-ac55-feb06b004bbc&DisplayLang=ru");
				}
			}
		}

		/// <summary>
		/// Looks for an App Paths registry entry first in the normal view and then under
		/// Wow6432Node for 32-bit installs on 64-bit Windows; any exception counts as not found.
		/// </summary>
		private bool CheckActiveSync()
		{
			RegistryKey remoteParentKey = null;
			try
			{
				remoteParentKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\CEAppMgr.exe");
			}
			catch
			{}

			if (remoteParentKey == null)
			{
				try
				{
					remoteParentKey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\CEAppMgr.exe");
				}
				catch
				{}
			}
			if (remoteParentKey == null)
                return false;
            return true;
		}

		/// <summary>
		/// Returns the folder set for this terminal id, or the default folder for an id with no
		/// entry. LoadOptions must have filled terminalFolders first.
		/// </summary>
		internal static string GetDownloadsFolder(string terminalId)
		{
			if (terminalFolders.Contains(terminalId))
				return terminalFolders[terminalId] as string;
			else
				return defaultFolder;
		}

        /// <summary>
        /// Creates the shared data folder if needed on every call, so callers can combine paths
        /// under it at once.
        /// </summary>
        private static string GetDriverAppDataFolder()
        {
            string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Driver1CSync");
            if (!Directory.Exists(appDataFolder))
                Directory.CreateDirectory(appDataFolder);

            return appDataFolder;
        }

		/// <summary>
		/// Shared license folder, created on demand; the constructor passes it to the synchronizer
		/// as its second license location.
		/// </summary>
		public static string GetDriverAppDataLicenseFolder()
		{
            string appDataLicenceFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Driver1CSync\Лицензии терминалов");

            if (!Directory.Exists(appDataLicenceFolder))
                Directory.CreateDirectory(appDataLicenceFolder);

            return appDataLicenceFolder;
		}

        /// <summary>
        /// Grants the local users the right to change the shared ProgramData\Alnotor tree, inherited
        /// by subfolders and files.
        /// </summary>
        private void GenerateBaseDataPath()
        {
            string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor");

            if (!Directory.Exists(appDataFolder))
                Directory.CreateDirectory(appDataFolder);

            // The current ACL is read and the new rule added to it, so existing entries on the
            // folder are kept.
            System.Security.AccessControl.DirectorySecurity ds = Directory.GetAccessControl(appDataFolder);

            System.Security.Principal.SecurityIdentifier users = new System.Security.Principal.SecurityIdentifier(
                System.Security.Principal.WellKnownSidType.BuiltinUsersSid, null);

            ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(
                users, System.Security.AccessControl.FileSystemRights.Modify,
                System.Security.AccessControl.InheritanceFlags.ContainerInherit
                | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.None,
                System.Security.AccessControl.AccessControlType.Allow));
            Directory.SetAccessControl(appDataFolder, ds); 
        }

		/// <summary>
		/// Starts a full exchange unless one is running. Toolbar buttons stay disabled until
		/// OnWorkCompleted re-enables them, and exchangeWasDone is set only if BeginSynchronize
		/// does not throw.
		/// </summary>
		private void Synchronize()
		{
			if (this.synchronizer.IsBusy) return;

			this.progressBar.Value = 0;
			this.syncButton.Enabled = false;
			this.uploadButton.Enabled = false;
			this.downloadButton.Enabled = false;
            this.statusBar.Text = LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:606");

			// AddMessage already adds one line break when the log has text, so the extra "\r\n"
			// leaves a blank line between runs.
			if (this.richTextBox.TextLength > 0)
                this.AddMessage("\r\n" + DateTime.Now.ToString("dd.MM.yy HH:mm:ss"), false);
			else
				this.AddMessage(DateTime.Now.ToString("dd.MM.yy HH:mm:ss"), false);
			
			this.HideInfoPanel();

			try
			{
				this.synchronizer.BeginSynchronize();
				this.exchangeWasDone = true;
			}
			catch (Exception ex)
			{
				this.AddException(ex);
			}
		}

        /// <summary>
        /// Same start sequence as Synchronize but for an upload only, without a timestamp and
        /// without marking the exchange done; the file watcher path also calls it.
        /// </summary>
        private void Upload()
        {
            if (this.synchronizer.IsBusy) return;

            this.progressBar.Value = 0;
            this.syncButton.Enabled = false;
            this.uploadButton.Enabled = false;
            this.downloadButton.Enabled = false;
            this.statusBar.Text = LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:627");

            this.HideInfoPanel();

            try
            {
                this.synchronizer.BeginUpload();
            }
            catch (Exception ex)
            {
                this.AddException(ex);
            }
        }

		/// <summary>
		/// Download-only counterpart of Upload.
		/// </summary>
		private void Download()
		{
			if (this.synchronizer.IsBusy) return;

			this.progressBar.Value = 0;
			this.syncButton.Enabled = false;
			this.uploadButton.Enabled = false;
			this.downloadButton.Enabled = false;
			this.statusBar.Text = LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:643");

			this.HideInfoPanel();

			try
			{
				this.synchronizer.BeginDownload();
			}
			catch (Exception ex)
			{
				this.AddException(ex);
			}
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == this.syncButton)
				this.Synchronize();
			else if(e.Button == this.uploadButton)
				this.Upload();
			else if(e.Button == this.downloadButton)
				this.Download();
		}

        /// <summary>
        /// Logs the exception message, then writes it to the log box in bold red, followed by the
        /// stack trace and each inner exception's message and trace in regular dark red text one
        /// point smaller.
        /// </summary>
        private void AddException(Exception e)
        {
            string message = LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:663") + e.Message;

			Log.Write(message);

			// Putting the caret at the end makes the color and font that follow apply to the text
			// appended next.
			this.richTextBox.Select(this.richTextBox.TextLength, 0);
			this.richTextBox.SelectionColor = Color.Red;
			this.richTextBox.SelectionFont = new Font(this.richTextBox.Font, FontStyle.Bold);
            this.richTextBox.AppendText(message);

			message = Environment.NewLine + e.StackTrace;

			Exception inner = e.InnerException;
			while (inner != null)
			{
				message += "inner 1: " + inner.Message + inner.StackTrace;
				inner = inner.InnerException;
			}

			var regularFont = new Font(
				richTextBox.Font.FontFamily, 
				richTextBox.Font.SizeInPoints - 1, 
				FontStyle.Regular);
			
			this.richTextBox.Select(this.richTextBox.TextLength, 0);
			this.richTextBox.SelectionColor = Color.DarkRed;
			this.richTextBox.SelectionFont = regularFont;
			this.richTextBox.AppendText(message);
			this.richTextBox.ScrollToCaret();
		}

		/// <summary>
		/// Adds one line to the log box, in bold red for errors or plain black otherwise, then
		/// resets the formatting so later appends are not colored.
		/// </summary>
		private void AddMessage(string text, bool error)
		{
			if (this.richTextBox.TextLength > 0)
				this.richTextBox.AppendText(Environment.NewLine);

			this.richTextBox.Select(this.richTextBox.TextLength, 0);
			if (error)
			{
				this.richTextBox.SelectionColor = Color.Red;
				this.richTextBox.SelectionFont = new Font(this.richTextBox.Font, FontStyle.Bold);
			}
			else
			{
				this.richTextBox.SelectionColor = Color.Black;
				this.richTextBox.SelectionFont = this.richTextBox.Font;
			}

			this.richTextBox.AppendText(text);
			this.richTextBox.SelectionColor = Color.Black;
			this.richTextBox.SelectionFont = this.richTextBox.Font;
			this.richTextBox.ScrollToCaret();
		}

		/// <summary>
		/// Progress above the bar's maximum is capped, e.g. 120 with Maximum 100 shows as 100.
		/// </summary>
		private void OnProgressChanged(object sender, ProgressInfo e)
		{
			this.AddMessage(e.Message, e.IsError);
			int progress = e.Progress;
			if (e.Progress > this.progressBar.Maximum)
				progress = this.progressBar.Maximum;

			this.progressBar.Value = progress;
		}

		/// <summary>
		/// Completions described as "GetTerminalId" only report errors and leave the buttons alone.
		/// Any other completion re-enables the buttons, fills the bar and shows a success or
		/// failure panel; a missing device id also opens the terminal id dialog.
		/// </summary>
		private void OnWorkCompleted(object sender, WorkCompleteInfo e)
		{
			if (e.Description == "GetTerminalId")
			{
				if (e.Result is Exception)
				{
					this.AddException(e.Result as Exception);
				}
			}
			else
			{
				this.syncButton.Enabled = true;
				this.uploadButton.Enabled = true;
				this.downloadButton.Enabled = true;
				this.progressBar.Value = 100;

				WorkCompleteInfo info = e as WorkCompleteInfo;
				if(info.Result is Exception)
				{
					var exception = info.Result as Exception;
					this.AddException(info.Result as Exception);
                    this.ShowInfoPanel(false, LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:742"));
                    this.statusBar.Text = LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:743");

					if(info.Result is Alnotor.Licensing.MissingDeviceIdException)
					{
						TerminalIdForm form = new TerminalIdForm(this.synchronizer);
                        form.Description = LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:748");

						// The dialog is modal, so this handler and the Invoke call that reached it
						// wait until the user closes it.
						form.ShowDialog(this);
					}

				}
				else
				{
                    this.AddMessage(LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:756"), false);
                    this.ShowInfoPanel(true, LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:757"));
                    this.statusBar.Text = LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:758");
				}
			}
		}

		/// <summary>
		/// Invoke is synchronous, so the synchronizer's thread waits until the form has handled the
		/// progress report.
		/// </summary>
		private void synchronizer_ProgressChanged(object sender, ProgressInfo e)
		{
			this.Invoke(
				new ProgressEventHandler(this.OnProgressChanged),
				new object[] { sender, e });
		}

		/// <summary>
		/// Invoke is synchronous, so the synchronizer's thread waits until the completion has been
		/// handled on the form's thread.
		/// </summary>
		private void synchronizer_WorkCompleted(object sender, WorkCompleteInfo e)
		{
			this.Invoke(
				new WorkCompletedEventHandler(this.OnWorkCompleted),
				new object[] { sender, e });
		}

		private void codeMenuItem_Click(object sender, EventArgs e)
		{
			TerminalIdForm form = new TerminalIdForm(this.synchronizer);
			form.ShowDialog(this);
		}

		private void exitItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			this.Show();
			this.WindowState = FormWindowState.Normal;
		}

		private void menuItem3_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Minimizing hides the form from the taskbar; the tray icon's double-click or its restore
		/// menu item brings it back.
		/// </summary>
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			if(FormWindowState.Minimized == this.WindowState)
				this.Hide();
		}

		private void notifyIcon_DoubleClick(object sender, System.EventArgs e)
		{
			this.Show();
			this.WindowState = FormWindowState.Normal;
		}

		/// <summary>
		/// Launches Setup.exe from the program folder; menuItem4_Click writes any failure to the
		/// log box.
		/// </summary>
		private void RunClientSetup()
		{
			System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "Setup.exe"));
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.RunClientSetup();
			}
			catch(Exception ex)
			{
                AddMessage(LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:820") + ex.Message, true);
			}			
		}

		/// <summary>
		/// Only OK applies the dialog's values; SaveOptions then writes them to the config and
		/// rebuilds the file watchers.
		/// </summary>
		private void exchangeParamsItem_Click(object sender, System.EventArgs e)
		{
			var form = new ExchangeParamsForm();
			form.DefaultFolder = MainForm.defaultFolder;
			form.TerminalFolders = MainForm.terminalFolders;
			form.SustainArchive = this.synchronizer.SustainArchive;
			form.NotDeleteDocs = this.synchronizer.NotDeleteDocs;

			var result = form.ShowDialog();
			if (result == DialogResult.OK)
			{
				MainForm.defaultFolder = form.DefaultFolder;
				MainForm.terminalFolders = form.TerminalFolders;
				this.synchronizer.SustainArchive = form.SustainArchive;
				this.synchronizer.NotDeleteDocs = form.NotDeleteDocs;
				this.SaveOptions();
			}
			else
			{ }
		}

		/// <summary>
		/// Opens the folder, named by a localized resource, under the shared data folder in
		/// Explorer.
		/// </summary>
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			string convertFolder = Path.Combine(GetDriverAppDataFolder(), LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:841"));
			Process.Start("explorer.exe", convertFolder);
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			string downloadsFolder = Path.Combine(GetDriverAppDataFolder(), LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:848"));
			Process.Start("explorer.exe", downloadsFolder);
		}

		/// <summary>
		/// Opens the license folder beside the executable, not the shared license folder.
		/// </summary>
		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			string downloadsFolder = Path.Combine(Application.StartupPath, LocalizationResources.GetString("Synchronizer\\Alnotor.ZalvaVik.Synchronizer\\MainForm.cs:855"));
			Process.Start("explorer.exe", downloadsFolder);
		}

		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			var form = new AboutForm();
			form.ShowDialog();
		}

		/// <summary>
		/// Every 2 s: while the device is connected and no exchange has run since it appeared,
		/// start one; once it is gone, clear the flag. So plugging in syncs once, later ticks
		/// return, and unplugging then replugging syncs again.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if (this.synchronizer.IsBusy || !this.enableAutoExchange)
				return;

			// The timer stays off while the tick runs, so a slow handler cannot re-enter; finally
			// turns it back on, including after the early return.
			this.timer1.Enabled = false;

			try
			{
				if (Synchronizer.DevicePresent)
				{
					if (this.exchangeWasDone)
						return;

					this.Synchronize();
				}
				else if (this.exchangeWasDone)
					this.exchangeWasDone = false;
			}
			catch (Exception ex)
			{
				this.AddException(ex);
			}
			finally
			{
				this.timer1.Enabled = true;
			}
		}

		/// <summary>
		/// The menu item is checked when the current user's Run key holds a value named
		/// Driver1CSync; any failure, including a missing key, leaves the check mark unchanged.
		/// </summary>
		private void autorunMenuItem_IfChecked()
		{
			try
			{
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(
					@"Software\Microsoft\Windows\CurrentVersion\Run"))
				{
					this.autorunMenuItem.Checked = Array.IndexOf(
						rk.GetValueNames(), "Driver1CSync") != -1;
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Toggles autorun: adds the Run value with the quoted executable path plus /minimized, or
		/// deletes it if present. The check mark flips only when the registry change succeeds.
		/// </summary>
		private void autorunMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(
					@"Software\Microsoft\Windows\CurrentVersion\Run", true))
				{
					if (Array.IndexOf(rk.GetValueNames(), "Driver1CSync") == -1)
					{
						string filepath = typeof(MainForm).Assembly.CodeBase;
						if (filepath.StartsWith("file:///"))
							filepath = filepath.Substring("file:///".Length);

						rk.SetValue("Driver1CSync", 
							"\"" + filepath + "\" /minimized", RegistryValueKind.String);
					}
					else rk.DeleteValue("Driver1CSync");
				}

				this.autorunMenuItem.Checked = !this.autorunMenuItem.Checked;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, ex.GetType().FullName);
			}
		}
	}
}
