/*
 * Drives a desktop utility that exchanges documents with a terminal, either from the window or
 * unattended when started with command-line switches. Main parses the switches into static fields
 * and stops if a window with the same title already exists; otherwise it sets up logging and runs
 * the form. The constructor loads a per-machine config file, creates the working folder tree, and
 * builds one Synchronizer plus an XLS and a CSV converter that share it, with the chosen format
 * deciding which converter is attached. Exchanges run in the background: the Begin calls return at
 * once, and progress and completion events are marshalled back to the UI thread. Those events
 * update the log box, the progress bar and, in console mode, the process exit code and whether the
 * form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Alnotor.Licensing;
using Special.Configuration;

namespace Alnotor.ZalvaVik
{
	/// <summary>
	/// Main window of the terminal data exchange utility.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Win32 ShowWindow command that shows a window in its current size and position; Main uses
		/// it to show an already running instance.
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
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Folder where converted documents from the terminal are written; it comes from config,
		/// defaults under the app data folder, and can be changed in the exchange parameters
		/// dialog.
		/// </summary>
		private string downloadConvertFolder;
		/// <summary>
		/// Folder where documents to be sent to the terminal are picked up; its archive subfolder
		/// is derived from it, so both must be updated together.
		/// </summary>
		private string uploadConvertFolder;
		/// <summary>
		/// Line handed to the CSV converter as CheckLine; it is kept as an empty string rather than
		/// null when the config has no value.
		/// </summary>
		private string checkLine;

		/// <summary>
		/// Images from the embedded resources for the result panel; either can be null if the
		/// resource is missing.
		/// </summary>
		private System.Drawing.Image okImage;
		private System.Drawing.Image errorImage;

		/// <summary>
		/// Single engine that runs every exchange; it is shared with both converters and with the
		/// terminal id dialog.
		/// </summary>
		private Synchronizer synchronizer;

        /// <summary>
        /// Unattended run mode chosen by Main from the command line; None means a normal
        /// interactive start.
        /// </summary>
        public enum ConsoleMode
        {
            None = 0,
            FullExchange = 1,
            OnlyUpload = 2,
            OnlyDownload = 3
        }

        /// <summary>
        /// Exit code returned by Main; set to 1 by any error in console mode and never reset back
        /// to 0.
        /// </summary>
        private static int returnConsoleValue = 0;
        /// <summary>
        /// These static settings are written by Main before the form exists and read by the
        /// constructor, OnLoad and OnWorkCompleted.
        /// </summary>
        private static ConsoleMode consoleMode = ConsoleMode.None;
        private static bool consoleShowInTray = true;
        /// <summary>
        /// Defaults: close after a clean exchange, stay open after an error, show the tray icon.
        /// </summary>
        private static bool consoleCloseAfterExchange = true;
        private static bool consoleCloseAfterError = false;

        [DllImport("Kernel32.dll")]
        public static extern bool AllocConsole();
        [DllImport("Kernel32.dll")]
        public static extern bool FreeConsole();

        /// <summary>
        /// Used only by Main to detect and show an already running instance by its window title.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(int hWnd, int nCmdShow);

        private XlsConverter xlsConverter = null;
        private CsvConverter csvConverter = null;
        /// <summary>
        /// Settings file loaded by LoadOptions; the constructor and SetExcangeFormat need it to be
        /// loaded first.
        /// </summary>
        private Special.Configuration.ConfigurationFile cf = null;
        /// <summary>
        /// Backing field of CurrentFormat; assign through the property so the synchronizer's
        /// converter stays in step.
        /// </summary>
        private ExchangeFormat currentFormat = ExchangeFormat.Xls;
        /// <summary>
        /// Makes the check in OnActivated run only on the first activation.
        /// </summary>
        private bool firstStart = true;

		public MainForm()
		{
		    try
		    {
		        //
				// Required for Windows Form Designer support
				//
				InitializeComponent();

                // Also makes sure the per-machine app data folder exists before anything else uses
                // it.
                string appDataFolder = GetAppDataFolder();

                // A non-empty resource value here hides one top-level menu.
                string hiddenTemplatesFolder = LocalizationResources.GetString("Synchronizer\\nohelp");
                if (hiddenTemplatesFolder != null && hiddenTemplatesFolder != "")
                    menuItem9.Visible = false;

                errorImage = LoadImageFromResource("ErrorCircle.png");
                okImage = LoadImageFromResource("OKShield.png");

                // Starts with the result panel hidden and the log box taking its space.
                HideInfoPanel();

                // Must run before the settings below are read; it throws if no config file can be
                // found, which lands in the outer catch.
                LoadOptions();

                //это папка, куда прога копируется на десктоп - тут лицензии, которые надо смержить с лицензиями на терминале
                string licensesForDevicesFolder =
                    Path.Combine(Application.StartupPath, Resource.ЛицензииТерминалов);
                
                //это папка, куда программа копирует "лицензионные" файлы с десктопа
                string externalLicenseFilesFolder =
                    Path.Combine(appDataFolder, Resource.ЛицензииТерминалов);

                downloadConvertFolder = cf.AppSettings["downloadConvertFolder"];
                uploadConvertFolder = cf.AppSettings["uploadConvertFolder"];
                checkLine = cf.AppSettings["checkLine"];
                if (checkLine == null || checkLine == "")
                    checkLine = "";
                // A missing or unparsable value both give false.
                bool notDeleteCompletedDocuments;
                if (string.IsNullOrEmpty(cf.AppSettings["notDeleteCompletedDocuments"]))
                    notDeleteCompletedDocuments = false;
                else if (!Boolean.TryParse(cf.AppSettings["notDeleteCompletedDocuments"], out notDeleteCompletedDocuments))
                    notDeleteCompletedDocuments = false;

                // если настроек не сохранено, то используем дефолт
                if (downloadConvertFolder == null || downloadConvertFolder == "")
                    downloadConvertFolder = Path.Combine(appDataFolder, Resource.СТерминала);
                if (uploadConvertFolder == null || uploadConvertFolder == "")
                    uploadConvertFolder = Path.Combine(appDataFolder, Resource.НаТерминал);
                
                // These working folders are always under the app data folder and are not
                // configurable, unlike the two convert folders.
                string uploadFolder = 
                    Path.Combine(appDataFolder, "UploadDocuments");
                string downloadFolder = 
                    Path.Combine(appDataFolder, "DownloadDocuments");
                string uploadConvertArchiveFolder = 
                    Path.Combine(uploadConvertFolder, Resource.Архив);
                string uploadArchiveFolder = 
                    Path.Combine(uploadFolder, "Archive");
                string downloadArchiveFolder = 
                    Path.Combine(downloadFolder, "Archive");
                string downloadTemplatesFolder = 
                    Path.Combine(appDataFolder, @"Templates\Download");
                string uploadTemplatesFolder = 
                    Path.Combine(appDataFolder, @"Templates\Upload");
                // Folders are created one by one; the first failure skips the rest and is only
                // logged, so startup continues.
                try 
                {
                    if ( !Directory.Exists(externalLicenseFilesFolder) )
                        Directory.CreateDirectory(externalLicenseFilesFolder);
                    if ( !Directory.Exists(uploadConvertFolder) )
                        Directory.CreateDirectory(uploadConvertFolder);
                    if ( !Directory.Exists(downloadConvertFolder) )
                        Directory.CreateDirectory(downloadConvertFolder);					
                    if ( !Directory.Exists(uploadFolder) )
                        Directory.CreateDirectory(uploadFolder);
                    if ( !Directory.Exists(downloadFolder) )
                        Directory.CreateDirectory(downloadFolder);
                    if ( !Directory.Exists(downloadTemplatesFolder) )
                        Directory.CreateDirectory(downloadTemplatesFolder);
                    if ( !Directory.Exists(uploadConvertArchiveFolder) )
                        Directory.CreateDirectory(uploadConvertArchiveFolder);
                    if ( !Directory.Exists(uploadArchiveFolder) )
                        Directory.CreateDirectory(uploadArchiveFolder);
                    if ( !Directory.Exists(downloadArchiveFolder) )
                        Directory.CreateDirectory(downloadArchiveFolder);
                    if ( !Directory.Exists(licensesForDevicesFolder) )
                        Directory.CreateDirectory(licensesForDevicesFolder);
                }
                catch (Exception ex)
                {
                    Log.Write(Resource.СозданиеПапок, ex);
                }
                // The synchronizer gets both license folders: one next to the executable and one
                // under the app data folder.
                synchronizer = new Synchronizer(licensesForDevicesFolder,externalLicenseFilesFolder);

                xlsConverter = new XlsConverter(synchronizer);
                xlsConverter.UploadTemplatesFolder = uploadTemplatesFolder;
                xlsConverter.DownloadTemplatesFolder = downloadTemplatesFolder;
                xlsConverter.UploadConvertFolder = uploadConvertFolder;
                xlsConverter.DownloadConvertFolder = downloadConvertFolder;
                xlsConverter.UploadConvertArchiveFolder = uploadConvertArchiveFolder;
                
                // The same CSV converter serves both the semicolon and the comma formats;
                // CurrentFormat switches its Separator.
                csvConverter = new CsvConverter(synchronizer);
                csvConverter.DownloadTemplatesFolder = downloadTemplatesFolder;
                csvConverter.UploadTemplatesFolder = uploadTemplatesFolder;
                csvConverter.UploadConvertFolder = uploadConvertFolder;
                csvConverter.DownloadConvertFolder = downloadConvertFolder;
                csvConverter.UploadConvertArchiveFolder = uploadConvertArchiveFolder;
                csvConverter.CheckLine = checkLine;

                synchronizer.UploadFolder = uploadFolder;
                synchronizer.DownloadFolder = downloadFolder;
                synchronizer.UploadConvertFolder = uploadConvertFolder;
                synchronizer.UploadArchiveFolder = uploadArchiveFolder;
                synchronizer.DownloadArchiveFolder = downloadArchiveFolder;                
                synchronizer.NotDeleteCompletedDocuments = notDeleteCompletedDocuments;

                // These events are raised by the synchronizer and forwarded to the UI thread by
                // the two handlers below.
                synchronizer.ProgressChanged += new ProgressEventHandler(synchronizer_ProgressChanged);
                synchronizer.WorkCompleted += new WorkCompletedEventHandler(synchronizer_WorkCompleted);

                // Must come after the synchronizer and both converters exist, because the
                // CurrentFormat setter attaches one of them.
                SetExcangeFormat();


                // In console mode the window starts minimized and out of the taskbar, and the tray
                // icon follows the tray or notray switch.
                if (consoleMode != ConsoleMode.None)
                {
                    WindowState = FormWindowState.Minimized;
                    ShowInTaskbar = false;
                    notifyIcon.Visible = consoleShowInTray;
                }
                else
                {
                    notifyIcon.Visible = true;
                }
		    }
		    catch (Exception ex)
		    {
                // Any startup failure is logged and reported, but the form is still created;
                // fields set after the failure point stay null.
                Log.Write(ex);
                MessageBox.Show(Resource.ОшибкаПриИнициализацииПрограммыПодробнееСмErrorsLogTxt, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
		    }
		}

        private static string GetAppDataFolder()
        {
            // Per-machine folder under the common application data location, created on demand;
            // used both for settings and for working folders.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\SyncUtil");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            return folder;
        }

        private void LoadOptions()
        {
            // The editable config lives in the app data folder under the executable's file name
            // plus ".config".
            string configPath = Path.Combine(GetAppDataFolder(), Path.GetFileName(Application.ExecutablePath) + ".config");

            // On first run the config shipped next to the executable is copied there; an existing
            // copy is never overwritten.
            if ( !File.Exists(configPath) )
            {
                string appConfigPath = Application.ExecutablePath + ".config";
                if ( File.Exists(appConfigPath) )
                    File.Copy(appConfigPath, configPath);
            }

            // With neither file present there is nothing to load, so startup is aborted with an
            // exception.
            if (!File.Exists(configPath))
            {
                throw new Exception(Resource.ФайлНастроекПриложенияНеНайденПоПути + configPath);
            }

            cf = new Special.Configuration.ConfigurationFile(configPath);
        }

        private void SaveOptions()
        {
            // Maps the current format to its stored string: Xls is "xls", Csv is "csv", anything
            // else is "csvcomma"; SetExcangeFormat reads it back.
            if (CurrentFormat == ExchangeFormat.Xls)
                cf.AppSettings["exchangeformat"] = "xls";
            else if (CurrentFormat == ExchangeFormat.Csv)
                cf.AppSettings["exchangeformat"] = "csv";
            else
                cf.AppSettings["exchangeformat"] = "csvcomma";

            // Writes every changed app setting to disk, not only the format.
            cf.SaveDocument();
        }

        private void SetExcangeFormat()
        {
            // Guards against being called before LoadOptions.
            if (cf == null)
                throw new Exception(Resource.НеЗагруженФайлНастроек);

            string exchangeformat = cf.AppSettings["exchangeformat"];
            // An empty value or "xls" means XLS, "csvcomma" means comma CSV, and any other value,
            // including "csv", means semicolon CSV.
            if (exchangeformat == "" || exchangeformat == "xls")
                CurrentFormat = ExchangeFormat.Xls;
            else if (exchangeformat == "csvcomma")
                CurrentFormat = ExchangeFormat.CsvComma;
            else
                CurrentFormat = ExchangeFormat.Csv;
        }

        /// <summary>
        /// Setting this attaches the matching converter to the synchronizer; it does not save the
        /// choice, which SaveOptions does.
        /// </summary>
        public ExchangeFormat CurrentFormat
        {
            get
            {
                return currentFormat;
            }
            set
            {
                currentFormat = value;
                if (value == ExchangeFormat.Xls)
                    synchronizer.DataConverter = xlsConverter;
                else if (value == ExchangeFormat.Csv)
                {
                    synchronizer.DataConverter = csvConverter;
                    // For example Csv sets ';' and CsvComma sets ',' on the same converter
                    // instance.
                    csvConverter.Separator = ';';
                }
                else
                {
                    synchronizer.DataConverter = csvConverter;
                    csvConverter.Separator = ',';
                }
            }
        }

        private Image LoadImageFromResource(string fileName)
        {
            try
            {
                // Resource names are this namespace prefix plus the file name; a missing resource
                // gives a null stream.
                Stream s = GetType().Assembly.GetManifestResourceStream("Alnotor.ZalvaVik.Synchronizer.Images." + fileName);
                if (s != null)
                {
                    return Image.FromStream(s);
                }
            }
            catch { }

            // Returns null when the resource is missing or cannot be read as an image.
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
			// Always passes on to the base form so its own cleanup runs.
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
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resultPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.syncButton,
            this.uploadButton,
            this.downloadButton});
            this.toolBar.ImageList = this.imageList1;
            this.toolBar.Name = "toolBar";
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // syncButton
            // 
            resources.ApplyResources(this.syncButton, "syncButton");
            this.syncButton.Name = "syncButton";
            // 
            // uploadButton
            // 
            resources.ApplyResources(this.uploadButton, "uploadButton");
            this.uploadButton.Name = "uploadButton";
            // 
            // downloadButton
            // 
            resources.ApplyResources(this.downloadButton, "downloadButton");
            this.downloadButton.Name = "downloadButton";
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
            resources.ApplyResources(this.mainMenu, "mainMenu");
            // 
            // menuItem1
            // 
            resources.ApplyResources(this.menuItem1, "menuItem1");
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem4,
            this.codeMenuItem,
            this.exchangeParamsItem,
            this.exitItem});
            // 
            // menuItem4
            // 
            resources.ApplyResources(this.menuItem4, "menuItem4");
            this.menuItem4.Index = 0;
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // codeMenuItem
            // 
            resources.ApplyResources(this.codeMenuItem, "codeMenuItem");
            this.codeMenuItem.Index = 1;
            this.codeMenuItem.Click += new System.EventHandler(this.codeMenuItem_Click);
            // 
            // exchangeParamsItem
            // 
            resources.ApplyResources(this.exchangeParamsItem, "exchangeParamsItem");
            this.exchangeParamsItem.Index = 2;
            this.exchangeParamsItem.Click += new System.EventHandler(this.exchangeParamsItem_Click);
            // 
            // exitItem
            // 
            resources.ApplyResources(this.exitItem, "exitItem");
            this.exitItem.Index = 3;
            this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
            // 
            // menuItem5
            // 
            resources.ApplyResources(this.menuItem5, "menuItem5");
            this.menuItem5.Index = 1;
            this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem6,
            this.menuItem7,
            this.menuItem8});
            // 
            // menuItem6
            // 
            resources.ApplyResources(this.menuItem6, "menuItem6");
            this.menuItem6.Index = 0;
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // menuItem7
            // 
            resources.ApplyResources(this.menuItem7, "menuItem7");
            this.menuItem7.Index = 1;
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem8
            // 
            resources.ApplyResources(this.menuItem8, "menuItem8");
            this.menuItem8.Index = 2;
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // menuItem9
            // 
            resources.ApplyResources(this.menuItem9, "menuItem9");
            this.menuItem9.Index = 2;
            this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem10});
            // 
            // menuItem10
            // 
            resources.ApplyResources(this.menuItem10, "menuItem10");
            this.menuItem10.Index = 0;
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.resultLabel);
            this.panel1.Controls.Add(this.resultPictureBox);
            this.panel1.Name = "panel1";
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            // 
            // resultPictureBox
            // 
            resources.ApplyResources(this.resultPictureBox, "resultPictureBox");
            this.resultPictureBox.Name = "resultPictureBox";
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
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.ContextMenu = this.trayMenu;
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // trayMenu
            // 
            this.trayMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem3});
            resources.ApplyResources(this.trayMenu, "trayMenu");
            // 
            // menuItem2
            // 
            resources.ApplyResources(this.menuItem2, "menuItem2");
            this.menuItem2.Index = 0;
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            resources.ApplyResources(this.menuItem3, "menuItem3");
            this.menuItem3.Index = 1;
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // richTextBox
            // 
            resources.ApplyResources(this.richTextBox, "richTextBox");
            this.richTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.toolBar);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.Name = "MainForm";
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.resultPictureBox)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

        /// <summary>
        /// Case-insensitive match of a switch given bare or with a leading slash, e.g. "/FULL" or
        /// "full" both match "full"; value must be lowercase.
        /// </summary>
        private static bool ContainsArgument(string[] args, string value)
        {
            foreach (string s in args)
            {
                string ss = s.ToLower();
                // Matching is exact, so "noclose" does not also match "close".
                if (ss == value || ss == "/" + value)
                    return true;
            }

            return false;
        }



		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static int Main(string[] args) 
		{
            // Mode priority is full, then upload, then download; the other switches only count
            // when a mode was chosen.
            if (args != null && args.Length > 0)
            {
                if (ContainsArgument(args, "full"))
                    consoleMode = ConsoleMode.FullExchange;
                else if (ContainsArgument(args, "upload"))
                    consoleMode = ConsoleMode.OnlyUpload;
                else if (ContainsArgument(args, "download"))
                    consoleMode = ConsoleMode.OnlyDownload;

                if (consoleMode != ConsoleMode.None)
                {
                    // When both forms of a switch are given the positive one wins, e.g. "noclose
                    // close" leaves closing on, because it is checked second.
                    if (ContainsArgument(args, "noclose"))
                        consoleCloseAfterExchange = false;
                    if (ContainsArgument(args, "close"))
                        consoleCloseAfterExchange = true;
                    if (ContainsArgument(args, "nocloseerr"))
                        consoleCloseAfterError = false;
                    if (ContainsArgument(args, "closeerr"))
                        consoleCloseAfterError = true;
                    if (ContainsArgument(args, "notray"))
                        consoleShowInTray = false;
                    if (ContainsArgument(args, "tray"))
                        consoleShowInTray = true;
                }
            }

            // A window with this title means another instance is running; it is shown and this
            // process exits with 0 without running its own switches.
            int hWndOfAlreadyStartedApp = FindWindow(null, Resource.ОбменДаннымиСТерминалом);
            if (hWndOfAlreadyStartedApp != 0)
            {
                bool b = ShowWindow(hWndOfAlreadyStartedApp, SW_SHOW);
                return 0;
            }

            // Logging goes to a per-machine file with a second copy next to the executable.
            string logFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Alnotor\Logs\syncutil_errors.log");
            Log.Initialize(logFilePath);
            Log.SecondFilePath = Path.Combine(Application.StartupPath, "errors.log.txt");
            Application.EnableVisualStyles();
            Application.DoEvents();
            Application.Run(new MainForm());

            // 0 unless an error occurred during a console run.
            return returnConsoleValue;
		}

        /// <summary>
        /// Hides the result panel and lets the log box fill the space down to 8 pixels above the
        /// status bar; e.g. status bar top 400 and progress bar bottom 100 gives a height of 292.
        /// </summary>
        private void HideInfoPanel()
        {
            panel1.Visible = false;
            richTextBox.Location = panel1.Location;
            richTextBox.Size = new Size(panel1.Width, statusBar.Top - progressBar.Bottom - 8);
        }

        /// <summary>
        /// Shows the result panel with the OK or error image and message, and moves the log box 1
        /// pixel below it so it still ends above the status bar.
        /// </summary>
        private void ShowInfoPanel(bool success, string message)
        {
            panel1.Visible = true;

            richTextBox.Location = new Point(panel1.Left, panel1.Bottom + 1);
            richTextBox.Size = new Size(panel1.Width, statusBar.Top - panel1.Bottom - 6);

            Image image;
            if (success)
            {
                image = okImage;
            }
            else
            {
                image = errorImage;
            }

            resultPictureBox.Image = image;
            resultLabel.Text = message;
        }

        /// <summary>
        /// Only the first activation checks for the desktop sync software and offers to open its
        /// download page.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (firstStart)
            {
                firstStart = false;

                if (!CheckActiveSync())
                {
                    DialogResult result = 
                        MessageBox.Show(Resource.MicrosoftActiveSyncНеУстановленОткрытьСтраницуЗагрузкиНаСайтеПроизводителя, Text, MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                        System.Diagnostics.Process.Start("http://www.microsoft.com/downloads/details.aspx?FamilyID=38ed3bd1-4c31-4a11-ac55-feb06b004bbc&DisplayLang=ru");
                }
            }
        }

        /// <summary>
        /// In console mode the exchange starts as soon as the form loads, with no user action.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            switch (consoleMode)
            {
                case ConsoleMode.FullExchange:
                    Synchronize();
                    break;
                case ConsoleMode.OnlyUpload:
                    Upload();
                    break;
                case ConsoleMode.OnlyDownload:
                    Download();
                    break;
            }
        }

        /// <summary>
        /// Returns true if an App Paths entry for CEAPPMGR.EXE exists in either the native or the
        /// 32-bit registry view; access errors count as not found.
        /// </summary>
        private bool CheckActiveSync()
        {
            Microsoft.Win32.RegistryKey key = null;

            try
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\CEAPPMGR.EXE");
            }
            catch { }

            if (key == null)
            {
                try
                {
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\CEAPPMGR.EXE");
                }
                catch { }
            }

            if (key == null)
                return false;

            return true;
        }

        /// <summary>
        /// Ignored while an exchange is running; otherwise disables all three buttons until
        /// OnWorkCompleted re-enables them.
        /// </summary>
        private void Synchronize()
        {
            if (synchronizer.IsBusy)
                return;

            progressBar.Value = 0;
            syncButton.Enabled = false;
            uploadButton.Enabled = false;
            downloadButton.Enabled = false;
            statusBar.Text = Resource.Синхронизация;

            // AddMessage already starts a new line when the log is not empty, so the extra line
            // break here leaves a blank line before the timestamp.
            if (richTextBox.TextLength > 0)
                AddMessage("\r\n" + DateTime.Now.ToString("dd.MM.yy HH:mm:ss"), false);
            else
                AddMessage(DateTime.Now.ToString("dd.MM.yy HH:mm:ss"), false);

            HideInfoPanel();

            // Returns at once; results arrive through the ProgressChanged and WorkCompleted
            // events.
            synchronizer.BeginSynchronize();
        }

        /// <summary>
        /// Same guard and button handling as Synchronize, but no timestamp is added to the log.
        /// </summary>
        private void Upload()
        {
            if (synchronizer.IsBusy)
                return;

            progressBar.Value = 0;
            syncButton.Enabled = false;
            uploadButton.Enabled = false;
            downloadButton.Enabled = false;
            statusBar.Text = Resource.Выгрузка;

            HideInfoPanel();

            synchronizer.BeginUpload();
        }

        private void Download()
        {
            if (synchronizer.IsBusy)
                return;

            progressBar.Value = 0;
            syncButton.Enabled = false;
            uploadButton.Enabled = false;
            downloadButton.Enabled = false;
            statusBar.Text = Resource.Загрузка;

            HideInfoPanel();

            synchronizer.BeginDownload();
        }

		/// <summary>
		/// Routes each toolbar button to its operation; all three share the busy guard.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == syncButton)
				Synchronize();
			else if (e.Button == uploadButton)
				Upload();
			else if (e.Button == downloadButton)
				Download();
		}

		/// <summary>
		/// Writes an exception in red bold to the log box, echoes it to the console in console mode
		/// and to the log file once logging is initialized.
		/// </summary>
		private void AddException(Exception e)
		{
			string message = " " + string.Format(Resource.Ошибка0, e.Message);

			if (consoleMode != ConsoleMode.None)
				Console.WriteLine(message);

			if (Log.IsInitialized)
				Log.Write(e);

			richTextBox.Select(richTextBox.TextLength, 0);
			richTextBox.SelectionColor = System.Drawing.Color.Red;
			richTextBox.SelectionFont = new Font(richTextBox.Font, FontStyle.Bold);
			richTextBox.AppendText(message + Environment.NewLine);
			richTextBox.ScrollToCaret();
		}

		/// <summary>
		/// Appends text on a new line, red bold for errors and black normal otherwise, then
		/// restores the default style for later text.
		/// </summary>
		private void AddMessage(string text, bool error)
		{
			if (consoleMode != ConsoleMode.None)
				Console.WriteLine(text);

			if (richTextBox.TextLength > 0)
				text = "\r\n" + text;

			richTextBox.Select(richTextBox.TextLength, 0);
			if (error)
			{
				richTextBox.SelectionColor = System.Drawing.Color.Red;
				richTextBox.SelectionFont = new Font(richTextBox.Font, FontStyle.Bold);
			}
			else
			{
				richTextBox.SelectionColor = System.Drawing.Color.Black;
				richTextBox.SelectionFont = richTextBox.Font;
			}
			
			richTextBox.AppendText(text);
			richTextBox.SelectionColor = System.Drawing.Color.Black;
			richTextBox.SelectionFont = richTextBox.Font;
			richTextBox.ScrollToCaret();
		}

		/// <summary>
		/// Runs on the UI thread via synchronizer_ProgressChanged; an error step sets the console
		/// exit code even if the exchange later succeeds.
		/// </summary>
		private void OnProgressChanged(object sender, ProgressInfo e)
		{
			AddMessage(e.Message, e.IsError);

			if (consoleMode != ConsoleMode.None && e.IsError)
                returnConsoleValue = 1;

			// Caps the value at the bar's maximum, e.g. 120 with a maximum of 100 shows 100.
			int progress = e.Progress;
			if (e.Progress > progressBar.Maximum)
				progress = progressBar.Maximum;

			progressBar.Value = progress;
		}

		/// <summary>
		/// Runs on the UI thread via synchronizer_WorkCompleted; the result is an Exception on
		/// failure.
		/// </summary>
		private void OnWorkCompleted(object sender, WorkCompleteInfo e)
		{
		    // This completion only reports an error; it does not re-enable buttons or change the
		    // progress or result panel.
		    if (e.Description == "GetTerminalId")
		    {
		        if (e.Result is Exception)
		        {
		            AddException(e.Result as Exception);
                    if (consoleMode != ConsoleMode.None)
                        returnConsoleValue = 1;
                }
		    }
		    else
		    {
		        syncButton.Enabled = true;
		        uploadButton.Enabled = true;
		        downloadButton.Enabled = true;

		        // Если процентаж не дошел 100% до окончания процесса
		        progressBar.Value = 100;

		        WorkCompleteInfo info = e;

		        if (info.Result is Exception)
		        {
		            Exception ex = info.Result as Exception;
		            AddException(info.Result as Exception);
		            // надо вывести ошибку
		            ShowInfoPanel(false, Resource.ПриСинхронизацииВозниклиОшибки);
		            statusBar.Text = Resource.Ошибка1;
		            if (consoleMode != ConsoleMode.None)
		            {
		                returnConsoleValue = 1;
		                // если идет консоленый обмен, мы не можем показать формы
		            }
		            else
		            {
		                // In interactive mode a missing device id opens the terminal id dialog
		                // straight away.
		                if (info.Result is MissingDeviceIdException)
		                {
		                    TerminalIdForm terminalIdForm = new TerminalIdForm(synchronizer);
		                    terminalIdForm.Description = Resource.ОтсутствиеЛицензии;
		                    terminalIdForm.ShowDialog(this);
		                }
		            }
		        }
		        else
		        {
		            AddMessage(Resource.СинхронизацияЗавершена, false);
		            ShowInfoPanel(true, Resource.СинхронизацияУспешноЗавершена);

		            statusBar.Text = Resource.СинхронизацияУспешноЗавершена;
		        }
		    }
            // In console mode the form closes by the exit code: with 0 it follows the close
            // switch, with 1 the closeerr switch; closing ends Application.Run.
            if (consoleMode != ConsoleMode.None)
            {
                if (returnConsoleValue == 0)
                {
                    if (consoleCloseAfterExchange)
                        Close();
                }
                else
                {
                    if (consoleCloseAfterError)
                        Close();
                }
            }
		}
		
		/// <summary>
		/// Invoke blocks the synchronizer's caller until the handler has finished on the UI thread,
		/// so the event may come from a background thread.
		/// </summary>
		private void synchronizer_ProgressChanged(object sender, ProgressInfo e)
		{
			Invoke(new ProgressEventHandler(OnProgressChanged), new object[] {
																				 sender,
																				 e
																			 });
		}

		private void synchronizer_WorkCompleted(object sender, WorkCompleteInfo e)
		{
			Invoke(new WorkCompletedEventHandler(OnWorkCompleted), new object[] {
																					sender,
																					e
																				});
		}

		/// <summary>
		/// Opens the terminal id dialog on demand with the shared synchronizer.
		/// </summary>
		private void codeMenuItem_Click(object sender, System.EventArgs e)
		{
			TerminalIdForm form = new TerminalIdForm(synchronizer);
			form.ShowDialog(this);
		}

		private void exitItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Tray menu item that restores the window hidden by MainForm_Resize.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			Show();
			WindowState = FormWindowState.Normal;
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Minimizing hides the form, leaving only the tray icon to bring it back.
		/// </summary>
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			if (FormWindowState.Minimized == WindowState)
				Hide();
		}

		private void notifyIcon_DoubleClick(object sender, System.EventArgs e)
		{
			Show();
			WindowState = FormWindowState.Normal;
		}

        /// <summary>
        /// Starts the setup program in a subfolder of the executable's folder; a missing file
        /// throws to the caller.
        /// </summary>
        private void RunClientSetup()
        {
            System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, @"Client Installer\Setup.exe"));
        }

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
            try
            {
                RunClientSetup();
            }
            catch (Exception ex)
            {
                // Failure is reported in the log box as an error instead of a message box.
                AddMessage(Resource.НеУдалосьЗапуститьУстановкуКлиента + ex.Message, true);
            }
		}

		/// <summary>
		/// Fills the dialog from the current settings and, on OK, applies and stores only the
		/// values that changed.
		/// </summary>
		private void exchangeParamsItem_Click(object sender, System.EventArgs e)
		{
			ExchangeParamsForm form = new ExchangeParamsForm();

            form.CurrentFormat = this.CurrentFormat;
			form.ToTerminalPath = uploadConvertFolder;
			form.FromTerminalPath = downloadConvertFolder;
			form.CheckLine = checkLine;
            form.NotDeleteCompletedDocuments = synchronizer.NotDeleteCompletedDocuments;

            DialogResult res = form.ShowDialog();
            if (res == DialogResult.OK)
            {
                bool needSaveOptions = false;

                if (CurrentFormat != form.CurrentFormat)
                {
                    // The format is not written here; SaveOptions below writes it from
                    // CurrentFormat.
                    CurrentFormat = form.CurrentFormat;
                    needSaveOptions = true;
                }

                if (uploadConvertFolder != form.ToTerminalPath)
                {
                    uploadConvertFolder = form.ToTerminalPath;
                    // The archive folder follows the upload folder, so both converters and the
                    // synchronizer are updated and the archive folder is created.
                    string uploadConvertArchiveFolder = Path.Combine(uploadConvertFolder, Resource.Архив);
                    xlsConverter.UploadConvertFolder = uploadConvertFolder;
                    csvConverter.UploadConvertFolder = uploadConvertFolder;
                    synchronizer.UploadConvertFolder = uploadConvertFolder;
                    xlsConverter.UploadConvertArchiveFolder = uploadConvertArchiveFolder;
                    csvConverter.UploadConvertArchiveFolder = uploadConvertArchiveFolder;
                    try
                    {
                        if (!Directory.Exists(uploadConvertArchiveFolder))
                            Directory.CreateDirectory(uploadConvertArchiveFolder);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(Resource.СозданиеПапок, ex);
                    }

                    cf.AppSettings["uploadConvertFolder"] = uploadConvertFolder;
                    needSaveOptions = true;
                }

                // The download folder is only passed to the converters.
                if (downloadConvertFolder != form.FromTerminalPath)
                {
                    downloadConvertFolder = form.FromTerminalPath;
                    xlsConverter.DownloadConvertFolder = downloadConvertFolder;
                    csvConverter.DownloadConvertFolder = downloadConvertFolder;

                    cf.AppSettings["downloadConvertFolder"] = downloadConvertFolder;
                    needSaveOptions = true;
                }

                if (checkLine != form.CheckLine)
                {
                    checkLine = form.CheckLine;
                    csvConverter.CheckLine = checkLine;

                    cf.AppSettings["checkLine"] = checkLine;
                    needSaveOptions = true;
                }

                if (synchronizer.NotDeleteCompletedDocuments != form.NotDeleteCompletedDocuments)
                {
                    synchronizer.NotDeleteCompletedDocuments = form.NotDeleteCompletedDocuments;

                    cf.AppSettings["notDeleteCompletedDocuments"] = form.NotDeleteCompletedDocuments.ToString();
                    needSaveOptions = true;
                }

                // The config is saved once for all changes, and not at all if nothing changed.
                if (needSaveOptions)
                    SaveOptions();
            }
		}

        private void menuItem6_Click(object sender, System.EventArgs e)
        {
            // Opens the current upload folder in Windows Explorer.
            System.Diagnostics.Process.Start("explorer.exe", uploadConvertFolder);
        }

        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", downloadConvertFolder);
        }

        private void menuItem8_Click(object sender, System.EventArgs e)
        {
            // Same path the constructor builds for the licenses kept next to the executable.
            string licensesForDevicesFolder =
                Path.Combine(Application.StartupPath, Resource.ЛицензииТерминалов);
            System.Diagnostics.Process.Start("explorer.exe", licensesForDevicesFolder);
        }

        /// <summary>
        /// Shows the about dialog modally.
        /// </summary>
        private void menuItem10_Click(object sender, EventArgs e)
        {
            AboutForm form = new AboutForm();
            form.ShowDialog();
        }
	}
}
