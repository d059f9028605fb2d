/*
 * Runs a Windows Forms updater window that first checks the updater itself, then the configured
 * product, for newer versions. It then walks the user through download, backup, service stop and
 * start, configuration merge, OneC base updates, file copy and DLL re-registration, or restores a
 * chosen backup archive. Long work runs on worker threads or an async download while the UI thread
 * spins Application.DoEvents until the matching AutoResetEvent is set, and each result comes back
 * through System.Environment.ExitCode as a ThreadExit value that the caller must read right after
 * its wait. Progress appears as step rows in listViewUpdate, added up front by AddItem and marked
 * one by one by SetStatus through _nUpdateIndex, so the rows added must match the order of
 * SetStatus calls. _status records the current phase so the catch in UpdateProduct can pick an
 * error message or roll back to the last backup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MRG.Controls.UI;

namespace Alnotor.Update
{
	/// <summary>
	/// Form class
	/// </summary>
	public class MainForm : Form
	{
		#region Static variables 

		/// <summary>
		/// Reference DPI for the designed sizes; the constructor scales by actual DPI divided by
		/// this value, so at 120 DPI a width of 600 becomes 600 / 96 * 120 = 750.
		/// </summary>
		const float _flDPI = 96;

		/// <summary>
		/// Status-to-caption table filled once in the constructor; step rows take their text from
		/// it, so passing a Status without an entry throws KeyNotFoundException. Because it is
		/// static and filled with Add, a second constructor run in the same process would throw on
		/// duplicate keys.
		/// </summary>
		public static Dictionary<Status, string> dictStatus = new Dictionary<Status, string>();

		#endregion

		#region Enums

		/// <summary>
		/// Workflow phases; UpdateProduct sets _status to these as it moves on, and its catch
		/// switches on the value to choose a message or a rollback.
		/// </summary>
		public enum Status
		{
			Download = 0, // Загрузка
			Backup = 1, // Копирование в резервную папку
			StopServices = 2, // Остановка сервисов
			MergeConfigs = 3, // Обновление конфигурации
			OneC = 4, // 1C
			CopyFiles = 5, // Копирование файлов    
			ReregisterDlls = 6, // Перерегистрация dll
			StartServices = 7, // Запуск сервисов
			UpdateRemoteDevices = 8, // Обновление удаленных устройств
			Ready = 9, // Готово
			Restore = 10, // Восстановление
			Error = 11, // Ошибка
			Rollback = 12, // Откат изменений при неудачной установке хотфикса
			Search = 13, // Поиск обновлений
		};

		/// <summary>
		/// Values are used directly as indexes into imageListStatus, whose images are keyed in the
		/// same order, so reordering either list changes the icons; SetStatus treats rows showing
		/// Info as section headers.
		/// </summary>
		public enum StatusImage
		{
			Empty = 0,
			Info = 1,
			Success = 2,
			Run = 3,
			Pause = 4,
			Warning = 5,
			Error = 6,
		}

		/// <summary>
		/// Result codes that workers and the download callback write to
		/// System.Environment.ExitCode; Update means a newer version was found.
		/// </summary>
		public enum ThreadExit
		{
			Success = 0,
			Update = 1,
			Error = 2,
		}

		/// <summary>
		/// Fifteen int fields laid out in declaration order, matching the native TCP statistics
		/// record of DWORD counters that GetTcpStatistics fills by position, so the field order
		/// must not change.
		/// </summary>
		private struct MIB_TCPSTATS
		{
			public int dwRtoAlgorithm;
			public int dwRtoMin;
			public int dwRtoMax;
			public int dwMaxConn;
			public int dwActiveOpens;
			public int dwPassiveOpens;
			public int dwAttemptFails;
			public int dwEstabResets;
			public int dwCurrEstab;
			public int dwInSegs;
			public int dwOutSegs;
			public int dwRetransSegs;
			public int dwInErrs;
			public int dwOutRsts;
			public int dwNumConns;
		}

		#endregion

		#region Native functions

		/// <summary>
		/// Milliseconds since system start as a 32-bit value, which wraps after about 49.7 days;
		/// used to log uptime.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetTickCount")]
		private static extern uint GetTickCount();

		/// <summary>
		/// Called once by the constructor, which logs the record's fields by reflection.
		/// </summary>
		[DllImport("iphlpapi.dll", EntryPoint = "GetTcpStatistics")]
		private static extern int GetTcpStatistics(ref MIB_TCPSTATS pStats);

		#endregion

		#region Form variables

		//
		// Form variables
		//

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBoxArchive;
		private System.Windows.Forms.Button RestoreArchiveBtn;
		private System.Windows.Forms.Button CreateArchiveBtn;
		private System.Windows.Forms.Button CheckPersonalUpdatesBtn;
		private System.Windows.Forms.Button UpdateRemoteDevicesBtn;
		private LoadingCircle waitSpinner;
		private System.Windows.Forms.Button UpdateBtn;
		private System.Windows.Forms.ListView listViewUpdate;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ImageList imageListStatus;
		private System.Windows.Forms.Label labelCurrentVersion;
		/// <summary>
		/// Row of listViewUpdate that the next SetStatus call marks; reset to 0 whenever the step
		/// list is rebuilt, and moved past header rows and after each finished step.
		/// </summary>
		private int _nUpdateIndex = 0;
		private System.Windows.Forms.ImageList imageListButton;
		private System.Windows.Forms.Button AdvancedModeBtn;
		private System.Windows.Forms.Button ReadyBtn;
		private System.Windows.Forms.LinkLabel linkLabelCheckUpdateAgain;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel_1;
		private System.Windows.Forms.Panel panel_2;
		private System.Windows.Forms.Label labelDoNotNeedUpdate;
		private System.Windows.Forms.RichTextBox richTextBoxDesc;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelNewVersion;
		private System.Windows.Forms.Panel panel_3;
		private System.Windows.Forms.ProgressBar progressBarUpdate;
		private System.Windows.Forms.ListView archivesList;
		private System.Windows.Forms.ColumnHeader archiveDateTime;
		private System.Windows.Forms.ColumnHeader archiveVersion;
		private System.Windows.Forms.ColumnHeader archiveComment;
		private System.Windows.Forms.Panel panelAdvancedMode;
		private System.Windows.Forms.ContextMenuStrip menuArchiveList;
		private System.Windows.Forms.ToolStripMenuItem miArchiveUpdate;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem miArchiveOpenFolder;
		private System.Windows.Forms.MenuStrip menuMain;
		private System.Windows.Forms.ToolStripMenuItem miSettings;
		private System.Windows.Forms.ToolStripMenuItem miProxy;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelHeader;
		/// <summary>
		/// Current workflow phase; UpdateProduct's catch chooses its message or a rollback from it.
		/// </summary>
		private Status _status;
		/// <summary>
		/// The updater itself as a Product, built from the running executable's folder and
		/// ProductVersion; MainForm_Shown checks it before the main product.
		/// </summary>
		private Product _productMyself;
		/// <summary>
		/// Normal and enlarged window sizes, both DPI-scaled in the constructor;
		/// AdvancedModeBtn_Click switches between them.
		/// </summary>
		private Size sizeFormNormal;
		private Size sizeFormAdvanced;
		/// <summary>
		/// Takes the place of progressBarUpdate in its parent panel during construction, so all
		/// progress code writes to this bar, including its Text caption.
		/// </summary>
		private TextProgressBar _pbUpdate;

		/// <summary>
		/// True while the enlarged size with the archive group is shown.
		/// </summary>
		private bool _fAdvancedMode = false;
		private bool[] _fControlStates = new bool[7];
		/// <summary>
		/// Each event is set in the finally block of its worker and consumed by a WaitOne(0)
		/// polling loop on the UI thread; AutoResetEvent resets on the successful wait, so the next
		/// run starts unsignalled.
		/// </summary>
		private AutoResetEvent _eventCheckUpdate = new AutoResetEvent(false);
		private AutoResetEvent _eventBackupRestore = new AutoResetEvent(false);
		private AutoResetEvent _eventReregisterDlls = new AutoResetEvent(false);
		/// <summary>
		/// True until the first Shown pass has checked the updater; then cleared so the recursive
		/// call and all later checks use Common.product.
		/// </summary>
		private bool _fUpdateMyself = true;
		/// <summary>
		/// Set during the file-changing part of UpdateProduct; while true, MainForm_FormClosing
		/// refuses any close.
		/// </summary>
		private bool _fUpdating = false;
		/// <summary>
		/// Set once the user agrees to close; UpdateProduct's download wait returns false when it
		/// sees it.
		/// </summary>
		private bool _fClosed = false;
		/// <summary>
		/// Set by CloseBtn_Click so MainForm_FormClosing closes without asking.
		/// </summary>
		private bool _fCloseSilent = false;

		#endregion

		#region Designer

		/// <summary>
		/// Disposes the components container, which owns the context menu and image lists created
		/// with it, before the base form cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// panel_1 (spinner), panel_2 (version and description) and panel_3 (step list and progress
		/// bar) share one location and size, and the code switches between them with BringToFront;
		/// the archive group starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.groupBoxArchive = new System.Windows.Forms.GroupBox();
			this.archivesList = new System.Windows.Forms.ListView();
			this.archiveDateTime = new System.Windows.Forms.ColumnHeader();
			this.archiveVersion = new System.Windows.Forms.ColumnHeader();
			this.archiveComment = new System.Windows.Forms.ColumnHeader();
			this.menuArchiveList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miArchiveUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.miArchiveOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.RestoreArchiveBtn = new System.Windows.Forms.Button();
			this.CreateArchiveBtn = new System.Windows.Forms.Button();
			this.UpdateRemoteDevicesBtn = new System.Windows.Forms.Button();
			this.CheckPersonalUpdatesBtn = new System.Windows.Forms.Button();
			this.waitSpinner = new MRG.Controls.UI.LoadingCircle();
			this.UpdateBtn = new System.Windows.Forms.Button();
			this.imageListButton = new System.Windows.Forms.ImageList(this.components);
			this.listViewUpdate = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
			this.labelCurrentVersion = new System.Windows.Forms.Label();
			this.AdvancedModeBtn = new System.Windows.Forms.Button();
			this.ReadyBtn = new System.Windows.Forms.Button();
			this.linkLabelCheckUpdateAgain = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel_1 = new System.Windows.Forms.Panel();
			this.panel_2 = new System.Windows.Forms.Panel();
			this.labelDoNotNeedUpdate = new System.Windows.Forms.Label();
			this.richTextBoxDesc = new System.Windows.Forms.RichTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.labelNewVersion = new System.Windows.Forms.Label();
			this.panel_3 = new System.Windows.Forms.Panel();
			this.progressBarUpdate = new System.Windows.Forms.ProgressBar();
			this.panelAdvancedMode = new System.Windows.Forms.Panel();
			this.menuMain = new System.Windows.Forms.MenuStrip();
			this.miSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.miProxy = new System.Windows.Forms.ToolStripMenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelHeader = new System.Windows.Forms.Label();
			this.groupBoxArchive.SuspendLayout();
			this.menuArchiveList.SuspendLayout();
			this.panel_1.SuspendLayout();
			this.panel_2.SuspendLayout();
			this.panel_3.SuspendLayout();
			this.panelAdvancedMode.SuspendLayout();
			this.menuMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxArchive
			// 
			this.groupBoxArchive.Controls.Add(this.archivesList);
			this.groupBoxArchive.Controls.Add(this.RestoreArchiveBtn);
			this.groupBoxArchive.Controls.Add(this.CreateArchiveBtn);
			this.groupBoxArchive.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxArchive.Location = new System.Drawing.Point(0, 0);
			this.groupBoxArchive.Name = "groupBoxArchive";
			this.groupBoxArchive.Size = new System.Drawing.Size(567, 236);
			this.groupBoxArchive.TabIndex = 3;
			this.groupBoxArchive.TabStop = false;
			this.groupBoxArchive.Text = "Архивы версий драйвера";
			this.groupBoxArchive.Visible = false;
			// 
			// archivesList
			// 
			this.archivesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.archiveDateTime,
				this.archiveVersion,
				this.archiveComment});
			this.archivesList.ContextMenuStrip = this.menuArchiveList;
			this.archivesList.Dock = System.Windows.Forms.DockStyle.Top;
			this.archivesList.FullRowSelect = true;
			this.archivesList.GridLines = true;
			this.archivesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.archivesList.HideSelection = false;
			this.archivesList.Location = new System.Drawing.Point(3, 16);
			this.archivesList.Name = "archivesList";
			this.archivesList.Size = new System.Drawing.Size(561, 183);
			this.archivesList.TabIndex = 1;
			this.archivesList.UseCompatibleStateImageBehavior = false;
			this.archivesList.View = System.Windows.Forms.View.Details;
			this.archivesList.SelectedIndexChanged += new System.EventHandler(this.archivesList_SelectedIndexChanged);
			// 
			// archiveDateTime
			// 
			this.archiveDateTime.Text = "Дата/Время";
			this.archiveDateTime.Width = 120;
			// 
			// archiveVersion
			// 
			this.archiveVersion.Text = "Версия";
			this.archiveVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.archiveVersion.Width = 70;
			// 
			// archiveComment
			// 
			this.archiveComment.Text = "Комментарий";
			this.archiveComment.Width = 345;
			// 
			// menuArchiveList
			// 
			this.menuArchiveList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miArchiveUpdate,
				this.toolStripMenuItem1,
				this.miArchiveOpenFolder});
			this.menuArchiveList.Name = "menuArchiveList";
			this.menuArchiveList.Size = new System.Drawing.Size(157, 54);
			// 
			// miArchiveUpdate
			// 
			this.miArchiveUpdate.Name = "miArchiveUpdate";
			this.miArchiveUpdate.Size = new System.Drawing.Size(156, 22);
			this.miArchiveUpdate.Text = "Обновить";
			this.miArchiveUpdate.Click += new System.EventHandler(this.miArchiveUpdate_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(153, 6);
			// 
			// miArchiveOpenFolder
			// 
			this.miArchiveOpenFolder.Name = "miArchiveOpenFolder";
			this.miArchiveOpenFolder.Size = new System.Drawing.Size(156, 22);
			this.miArchiveOpenFolder.Text = "Открыть папку";
			this.miArchiveOpenFolder.Click += new System.EventHandler(this.miArchiveOpenFolder_Click);
			// 
			// RestoreArchiveBtn
			// 
			this.RestoreArchiveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.RestoreArchiveBtn.Enabled = false;
			this.RestoreArchiveBtn.Location = new System.Drawing.Point(321, 210);
			this.RestoreArchiveBtn.Name = "RestoreArchiveBtn";
			this.RestoreArchiveBtn.Size = new System.Drawing.Size(240, 25);
			this.RestoreArchiveBtn.TabIndex = 1;
			this.RestoreArchiveBtn.Text = "Восстановить драйвер из архива";
			this.RestoreArchiveBtn.UseVisualStyleBackColor = true;
			this.RestoreArchiveBtn.Click += new System.EventHandler(this.RestoreArchiveBtn_Click);
			// 
			// CreateArchiveBtn
			// 
			this.CreateArchiveBtn.Location = new System.Drawing.Point(6, 210);
			this.CreateArchiveBtn.Name = "CreateArchiveBtn";
			this.CreateArchiveBtn.Size = new System.Drawing.Size(240, 25);
			this.CreateArchiveBtn.TabIndex = 5;
			this.CreateArchiveBtn.Text = "Создать архив текущей версии драйвера";
			this.CreateArchiveBtn.UseVisualStyleBackColor = true;
			this.CreateArchiveBtn.Click += new System.EventHandler(this.CreateArchiveBtn_Click);
			// 
			// UpdateRemoteDevicesBtn
			// 
			this.UpdateRemoteDevicesBtn.Location = new System.Drawing.Point(12, 625);
			this.UpdateRemoteDevicesBtn.Name = "UpdateRemoteDevicesBtn";
			this.UpdateRemoteDevicesBtn.Size = new System.Drawing.Size(155, 25);
			this.UpdateRemoteDevicesBtn.TabIndex = 15;
			this.UpdateRemoteDevicesBtn.Text = "Обновить ТСД";
			this.UpdateRemoteDevicesBtn.UseVisualStyleBackColor = true;
			this.UpdateRemoteDevicesBtn.Click += new System.EventHandler(this.UpdateRemoteDevicesBtn_Click);
			// 
			// CheckPersonalUpdatesBtn
			// 
			this.CheckPersonalUpdatesBtn.Location = new System.Drawing.Point(427, 625);
			this.CheckPersonalUpdatesBtn.Name = "CheckPersonalUpdatesBtn";
			this.CheckPersonalUpdatesBtn.Size = new System.Drawing.Size(155, 25);
			this.CheckPersonalUpdatesBtn.TabIndex = 4;
			this.CheckPersonalUpdatesBtn.Text = "Персональные обновления";
			this.CheckPersonalUpdatesBtn.UseVisualStyleBackColor = true;
			this.CheckPersonalUpdatesBtn.Click += new System.EventHandler(this.CheckPersonalUpdatesBtn_Click);
			// 
			// waitSpinner
			// 
			this.waitSpinner.Active = true;
			this.waitSpinner.Color = System.Drawing.Color.Red;
			this.waitSpinner.Dock = System.Windows.Forms.DockStyle.Fill;
			this.waitSpinner.InnerCircleRadius = 5;
			this.waitSpinner.Location = new System.Drawing.Point(0, 0);
			this.waitSpinner.Margin = new System.Windows.Forms.Padding(12);
			this.waitSpinner.Name = "waitSpinner";
			this.waitSpinner.NumberSpoke = 12;
			this.waitSpinner.OuterCircleRadius = 11;
			this.waitSpinner.Padding = new System.Windows.Forms.Padding(10);
			this.waitSpinner.RotationSpeed = 100;
			this.waitSpinner.Size = new System.Drawing.Size(570, 224);
			this.waitSpinner.SpokeThickness = 2;
			this.waitSpinner.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
			this.waitSpinner.TabIndex = 5;
			// 
			// UpdateBtn
			// 
			this.UpdateBtn.Enabled = false;
			this.UpdateBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.UpdateBtn.ImageIndex = 2;
			this.UpdateBtn.Location = new System.Drawing.Point(469, 353);
			this.UpdateBtn.Name = "UpdateBtn";
			this.UpdateBtn.Size = new System.Drawing.Size(112, 25);
			this.UpdateBtn.TabIndex = 20;
			this.UpdateBtn.Tag = "false";
			this.UpdateBtn.Text = "Обновить";
			this.UpdateBtn.UseVisualStyleBackColor = true;
			this.UpdateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
			// 
			// imageListButton
			// 
			this.imageListButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListButton.ImageStream")));
			this.imageListButton.TransparentColor = System.Drawing.Color.Magenta;
			this.imageListButton.Images.SetKeyName(0, "Expand");
			this.imageListButton.Images.SetKeyName(1, "Collapse");
			// 
			// listViewUpdate
			// 
			this.listViewUpdate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewUpdate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1});
			this.listViewUpdate.FullRowSelect = true;
			this.listViewUpdate.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewUpdate.Location = new System.Drawing.Point(0, 0);
			this.listViewUpdate.MultiSelect = false;
			this.listViewUpdate.Name = "listViewUpdate";
			this.listViewUpdate.ShowGroups = false;
			this.listViewUpdate.Size = new System.Drawing.Size(570, 199);
			this.listViewUpdate.SmallImageList = this.imageListStatus;
			this.listViewUpdate.TabIndex = 21;
			this.listViewUpdate.UseCompatibleStateImageBehavior = false;
			this.listViewUpdate.View = System.Windows.Forms.View.Details;
			this.listViewUpdate.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewUpdate_ItemSelectionChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 540;
			// 
			// imageListStatus
			// 
			this.imageListStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStatus.ImageStream")));
			this.imageListStatus.TransparentColor = System.Drawing.Color.Magenta;
			this.imageListStatus.Images.SetKeyName(0, "Empty");
			this.imageListStatus.Images.SetKeyName(1, "Information");
			this.imageListStatus.Images.SetKeyName(2, "Success");
			this.imageListStatus.Images.SetKeyName(3, "Run");
			this.imageListStatus.Images.SetKeyName(4, "Pause");
			this.imageListStatus.Images.SetKeyName(5, "Warning");
			this.imageListStatus.Images.SetKeyName(6, "Critical");
			// 
			// labelCurrentVersion
			// 
			this.labelCurrentVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelCurrentVersion.Location = new System.Drawing.Point(172, 96);
			this.labelCurrentVersion.Name = "labelCurrentVersion";
			this.labelCurrentVersion.Size = new System.Drawing.Size(55, 24);
			this.labelCurrentVersion.TabIndex = 22;
			this.labelCurrentVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AdvancedModeBtn
			// 
			this.AdvancedModeBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.AdvancedModeBtn.ImageIndex = 0;
			this.AdvancedModeBtn.ImageList = this.imageListButton;
			this.AdvancedModeBtn.Location = new System.Drawing.Point(12, 353);
			this.AdvancedModeBtn.Name = "AdvancedModeBtn";
			this.AdvancedModeBtn.Size = new System.Drawing.Size(155, 25);
			this.AdvancedModeBtn.TabIndex = 23;
			this.AdvancedModeBtn.Tag = "";
			this.AdvancedModeBtn.Text = "Расширенный режим";
			this.AdvancedModeBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AdvancedModeBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.AdvancedModeBtn.UseVisualStyleBackColor = true;
			this.AdvancedModeBtn.Click += new System.EventHandler(this.AdvancedModeBtn_Click);
			// 
			// ReadyBtn
			// 
			this.ReadyBtn.Enabled = false;
			this.ReadyBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ReadyBtn.ImageIndex = 3;
			this.ReadyBtn.Location = new System.Drawing.Point(351, 353);
			this.ReadyBtn.Name = "ReadyBtn";
			this.ReadyBtn.Size = new System.Drawing.Size(113, 25);
			this.ReadyBtn.TabIndex = 24;
			this.ReadyBtn.Tag = "false";
			this.ReadyBtn.Text = "Готово";
			this.ReadyBtn.UseVisualStyleBackColor = true;
			this.ReadyBtn.Visible = false;
			this.ReadyBtn.Click += new System.EventHandler(this.ReadyBtn_Click);
			// 
			// linkLabelCheckUpdateAgain
			// 
			this.linkLabelCheckUpdateAgain.AutoSize = true;
			this.linkLabelCheckUpdateAgain.Location = new System.Drawing.Point(5, 210);
			this.linkLabelCheckUpdateAgain.Name = "linkLabelCheckUpdateAgain";
			this.linkLabelCheckUpdateAgain.Size = new System.Drawing.Size(170, 13);
			this.linkLabelCheckUpdateAgain.TabIndex = 25;
			this.linkLabelCheckUpdateAgain.TabStop = true;
			this.linkLabelCheckUpdateAgain.Text = "Проверить обновление еще раз";
			this.linkLabelCheckUpdateAgain.VisitedLinkColor = System.Drawing.Color.Blue;
			this.linkLabelCheckUpdateAgain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCheckUpdateAgain_LinkClicked);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new System.Drawing.Point(11, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(155, 24);
			this.label1.TabIndex = 26;
			this.label1.Text = "Установленная версия:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// panel_1
			// 
			this.panel_1.Controls.Add(this.waitSpinner);
			this.panel_1.Location = new System.Drawing.Point(12, 123);
			this.panel_1.Name = "panel_1";
			this.panel_1.Size = new System.Drawing.Size(570, 224);
			this.panel_1.TabIndex = 27;
			// 
			// panel_2
			// 
			this.panel_2.Controls.Add(this.labelDoNotNeedUpdate);
			this.panel_2.Controls.Add(this.richTextBoxDesc);
			this.panel_2.Controls.Add(this.label2);
			this.panel_2.Controls.Add(this.labelNewVersion);
			this.panel_2.Controls.Add(this.linkLabelCheckUpdateAgain);
			this.panel_2.Location = new System.Drawing.Point(12, 123);
			this.panel_2.Name = "panel_2";
			this.panel_2.Size = new System.Drawing.Size(570, 224);
			this.panel_2.TabIndex = 6;
			// 
			// labelDoNotNeedUpdate
			// 
			this.labelDoNotNeedUpdate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelDoNotNeedUpdate.Location = new System.Drawing.Point(378, 1);
			this.labelDoNotNeedUpdate.Name = "labelDoNotNeedUpdate";
			this.labelDoNotNeedUpdate.Size = new System.Drawing.Size(185, 24);
			this.labelDoNotNeedUpdate.TabIndex = 32;
			this.labelDoNotNeedUpdate.Text = "обновление не требуется";
			this.labelDoNotNeedUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelDoNotNeedUpdate.Visible = false;
			// 
			// richTextBoxDesc
			// 
			this.richTextBoxDesc.BackColor = System.Drawing.SystemColors.Window;
			this.richTextBoxDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBoxDesc.Location = new System.Drawing.Point(1, 34);
			this.richTextBoxDesc.Name = "richTextBoxDesc";
			this.richTextBoxDesc.ReadOnly = true;
			this.richTextBoxDesc.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.richTextBoxDesc.Size = new System.Drawing.Size(565, 173);
			this.richTextBoxDesc.TabIndex = 31;
			this.richTextBoxDesc.Text = "";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(154, 25);
			this.label2.TabIndex = 28;
			this.label2.Text = "Последняя версия:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelNewVersion
			// 
			this.labelNewVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelNewVersion.Location = new System.Drawing.Point(160, 1);
			this.labelNewVersion.Name = "labelNewVersion";
			this.labelNewVersion.Size = new System.Drawing.Size(55, 24);
			this.labelNewVersion.TabIndex = 27;
			this.labelNewVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel_3
			// 
			this.panel_3.Controls.Add(this.progressBarUpdate);
			this.panel_3.Controls.Add(this.listViewUpdate);
			this.panel_3.Location = new System.Drawing.Point(12, 123);
			this.panel_3.Name = "panel_3";
			this.panel_3.Size = new System.Drawing.Size(570, 224);
			this.panel_3.TabIndex = 28;
			// 
			// progressBarUpdate
			// 
			this.progressBarUpdate.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBarUpdate.Location = new System.Drawing.Point(0, 202);
			this.progressBarUpdate.Name = "progressBarUpdate";
			this.progressBarUpdate.Size = new System.Drawing.Size(570, 22);
			this.progressBarUpdate.Step = 1;
			this.progressBarUpdate.TabIndex = 22;
			// 
			// panelAdvancedMode
			// 
			this.panelAdvancedMode.Controls.Add(this.groupBoxArchive);
			this.panelAdvancedMode.Location = new System.Drawing.Point(14, 384);
			this.panelAdvancedMode.Name = "panelAdvancedMode";
			this.panelAdvancedMode.Size = new System.Drawing.Size(567, 236);
			this.panelAdvancedMode.TabIndex = 33;
			// 
			// menuMain
			// 
			this.menuMain.AllowMerge = false;
			this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miSettings});
			this.menuMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.menuMain.Location = new System.Drawing.Point(0, 0);
			this.menuMain.Name = "menuMain";
			this.menuMain.Size = new System.Drawing.Size(594, 24);
			this.menuMain.TabIndex = 34;
			this.menuMain.Text = "menuStrip1";
			// 
			// miSettings
			// 
			this.miSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miProxy});
			this.miSettings.Name = "miSettings";
			this.miSettings.Size = new System.Drawing.Size(79, 20);
			this.miSettings.Text = "Настройки";
			// 
			// miProxy
			// 
			this.miProxy.Name = "miProxy";
			this.miProxy.Size = new System.Drawing.Size(116, 22);
			this.miProxy.Text = "Прокси";
			this.miProxy.Click += new System.EventHandler(this.miProxy_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(12, 31);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(42, 62);
			this.pictureBox1.TabIndex = 16;
			this.pictureBox1.TabStop = false;
			// 
			// labelHeader
			// 
			this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.labelHeader.Font = new System.Drawing.Font("Trebuchet MS", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelHeader.ForeColor = System.Drawing.Color.DodgerBlue;
			this.labelHeader.Location = new System.Drawing.Point(60, 29);
			this.labelHeader.Name = "labelHeader";
			this.labelHeader.Size = new System.Drawing.Size(522, 64);
			this.labelHeader.TabIndex = 17;
			this.labelHeader.Text = "Драйвер Wi-Fi терминала сбора данных для «1С:Предприятия» на основе ZalvaVik, ПРОФ";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(594, 400);
			this.Controls.Add(this.panel_2);
			this.Controls.Add(this.panel_3);
			this.Controls.Add(this.panel_1);
			this.Controls.Add(this.menuMain);
			this.Controls.Add(this.CheckPersonalUpdatesBtn);
			this.Controls.Add(this.UpdateRemoteDevicesBtn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ReadyBtn);
			this.Controls.Add(this.AdvancedModeBtn);
			this.Controls.Add(this.labelCurrentVersion);
			this.Controls.Add(this.UpdateBtn);
			this.Controls.Add(this.labelHeader);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panelAdvancedMode);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuMain;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Клеверенс - Обновление драйвера";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.groupBoxArchive.ResumeLayout(false);
			this.menuArchiveList.ResumeLayout(false);
			this.panel_1.ResumeLayout(false);
			this.panel_2.ResumeLayout(false);
			this.panel_2.PerformLayout();
			this.panel_3.ResumeLayout(false);
			this.panelAdvancedMode.ResumeLayout(false);
			this.menuMain.ResumeLayout(false);
			this.menuMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Constructors

		//
		// Constructors
		//

		public MainForm()
		{
			
			//
			// Инициализация компонентов
			//
			InitializeComponent();
			// The original bar is removed from panel_3 and _pbUpdate is added in its place, so
			// later progress writes go to the bar that can show a text caption.
			Control ctrlProgress = progressBarUpdate.Parent;
			_pbUpdate = new TextProgressBar(progressBarUpdate);
			ctrlProgress.Controls.Remove(progressBarUpdate);
			ctrlProgress.Controls.Add(_pbUpdate);

			// Logs unhandled exceptions from any thread; the runtime still ends the process
			// afterwards.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException; 

			//
			// Определение рабочих размеров формы
			//

			Log.Initialize("update");
			Log.Write("Program started");
			Log.Write(System.Environment.OSVersion.VersionString);
			// GetTickCount is in milliseconds and TimeSpan ticks are 100 ns, so multiplying by
			// 10000 converts; 3 600 000 ms gives 36 000 000 000 ticks, logged as 01:00:00. The
			// long literal keeps the product from overflowing the uint.
			uint nTickCount = GetTickCount();
			TimeSpan tsRunning = new TimeSpan(nTickCount * 10000L);
			Log.Write("Running time: " + tsRunning.ToString());

			MIB_TCPSTATS stats = new MIB_TCPSTATS();
			int result = GetTcpStatistics(ref stats);

			// Logs every public field by reflection, so the struct's field names become the log
			// labels.
			FieldInfo[] infoStats = stats.GetType().GetFields();
			Log.Write("TCP Statistics:");
			foreach (FieldInfo info in infoStats)
			{
				Log.Write("\t" + info.Name + " = " + info.GetValue(stats).ToString());
			}

			// Reads the real screen DPI from a temporary Graphics and disposes it at once.
			Graphics gr = CreateGraphics();
			float flDpiX = gr.DpiX;
			float flDpiY = gr.DpiY;
			gr.Dispose();

			// Both sizes scale the designed size by actual DPI over 96, and the advanced height
			// adds a fixed 262 before scaling; for a height of 400 at 144 DPI this gives 600
			// normal and (400 + 262) / 96 * 144 = 993 advanced.
			int w = (int)(Size.Width / _flDPI * flDpiX);
			int h = (int)(Size.Height / _flDPI * flDpiY);
			sizeFormNormal = new Size(w, h);
			h = (int)((Size.Height + 262) / _flDPI * flDpiY);
			sizeFormAdvanced = new Size(w, h);

			Log.Write("DPI: " + flDpiX + "x" + flDpiY);
			Log.Write("Main form normal size: " + sizeFormNormal);
			Log.Write("Main form advanced size: " + sizeFormAdvanced);

			//
			// Преимущество доступа к форме
			//
			Common.mainForm = this;

			//
			// Настройка индикатора выполнения
			//
			waitSpinner.InnerCircleRadius = 22;
			// Enlarges the spinner beyond its designed radii and spoke width.
			waitSpinner.OuterCircleRadius = 46;
			waitSpinner.SpokeThickness = 9;

			//
			// Проверка прав администратора
			//
			if (Common.IsAdministrator() == false)
			{
				Log.Write("User is not in Administrators group");
				MessageBox.Show("Запустите под правами администратора!");
				// Ends the process with code 0 before the form is shown.
				System.Environment.Exit(0);
			}

			//
			// Чтение параметров
			//
			try
			{
				Log.Write("Configuration:");
				// Any configuration failure shows its message and ends the process, because the
				// DriverType and component checks below read these settings.
				Common.ReadConfig();
			}
			catch (Exception ex)
			{
				Log.Write("ReadConfig", ex, Log.LogType.Error);
				MessageBox.Show(ex.Message);
				System.Environment.Exit(0);
			}

			// The OneC caption depends on DriverType, so these entries must be added after
			// ReadConfig; every Status used for a step row needs an entry here.
			dictStatus.Add(Status.Search, "Поиск новых обновлений");
			dictStatus.Add(Status.Ready, "Готово!");
			dictStatus.Add(Status.Backup, "Создание резервной копии...");
			dictStatus.Add(Status.Restore, "Восстановление...");
			dictStatus.Add(Status.CopyFiles, "Копирование файлов...");
			if (Common.DriverType == Common.driverType.Kiosk)
				dictStatus.Add(Status.OneC, "Обновление баз 1С драйвера...");
			else
				dictStatus.Add(Status.OneC, "Обновление обработок и баз 1С драйвера...");
			dictStatus.Add(Status.Download, "Получение обновления...");
			dictStatus.Add(Status.Error, "Ошибка");
			dictStatus.Add(Status.StartServices, "Запуск сервисов...");
			dictStatus.Add(Status.StopServices, "Остановка сервисов...");
			dictStatus.Add(Status.ReregisterDlls, "Перерегистрация библиотек...");
			dictStatus.Add(Status.UpdateRemoteDevices, "Обновление ТСД");
			dictStatus.Add(Status.Rollback, "Откат обновления...");
			dictStatus.Add(Status.MergeConfigs, "Объединение конфигураций драйвера ТСД...");

			//
			// Инициализация интерфейса
			//
			if (!Common.IsComponentAvailable(Common.Component.ClientInstaller))
			{
				// Without the ClientInstaller component the remote-device button is hidden.
				UpdateRemoteDevicesBtn.Visible = false;
			}

			if (Common.fActiveSync == false)
			{
				// Without fActiveSync, remote-device updating is unavailable; OK continues and
				// Cancel ends the process.
				Log.Write("ActiveSync is not installed");
				var dr = Common.MsgBox("Не установлен Active Sync/Центр устройств Windows Mobile\r\nОбновление продукта на ТСД будет недоступно", "ActiveSync", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
				if (dr == DialogResult.Cancel)
					System.Environment.Exit(0);
			}

			string strPath = System.Windows.Forms.Application.ExecutablePath;
			var fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(strPath);
			string strCommonPath = Path.GetDirectoryName(strPath);

			// The updater's version comes from its executable's ProductVersion and is appended to
			// the window title.
			Log.Write("Myself version: " + fvi.ProductVersion);
			Text = Text + " (v" + fvi.ProductVersion + ")";
			_productMyself = new Product("Обновление продуктов Клеверенс", strCommonPath, fvi.ProductVersion);

			string[] args = System.Environment.GetCommandLineArgs();

			if (args.Length > 1)
			{
				// The first argument is trimmed and lower-cased, so /ForceUpdate also matches.
				string strArg0 = args[1].Trim().ToLowerInvariant();
				if (strArg0 == "/forceupdate")
				{
					// With /forceupdate, the updater checks itself before the form appears,
					// passing an optional further argument where CheckUpdateThread passes a
					// personal key, and calls TryUpdateMyself when an update exists; that call
					// exits the process on success.
					bool fRes = false;
					if (args.Length > 2)
						fRes = _productMyself.CheckForUpdates(args[2].Trim());
					else
						fRes = _productMyself.CheckForUpdates(null);
					if (fRes)
						TryUpdateMyself();
				}
			}

		}

		#endregion

		#region Form events

		/// <summary>
		/// Проверка обновлений
		/// </summary>
		private void MainForm_Shown(object sender, System.EventArgs e)
		{
			// First pass checks the updater itself, later passes Common.product.
			Product product;
			if (_fUpdateMyself)
				product = _productMyself;
			else
				product = Common.product;

			Log.Write("Check updates for " + product.Name);
			richTextBoxDesc.Text = String.Empty;

			// Starts the check worker and pumps messages until it signals; WaitOne(0) never
			// blocks, so the UI stays live but the loop keeps the CPU busy for the whole check.
			Thread thread = new Thread(CheckUpdateThread);
			thread.Name = "Check Update";
			thread.Start(new object[] { product, null });
			while (!_eventCheckUpdate.WaitOne(0, false))
			{
				Application.DoEvents();
			}

			// After the self-check, ExitCode Update means the updater has a newer version;
			// TryUpdateMyself exits the process if it succeeds, otherwise the flag is cleared and
			// the method recurses once to check the main product.
			if (_fUpdateMyself)
			{
				if (System.Environment.ExitCode == (int)ThreadExit.Update)
					TryUpdateMyself();

				_fUpdateMyself = false;
				MainForm_Shown(null, null);
			}
		}

		/// <summary>
		/// Поток проверки обновлений
		/// </summary>
		/// <param name="obj">Продукт и персональный ключ</param> 
		private void CheckUpdateThread(object obj)
		{
			// ParameterizedThreadStart passes one object, so the Product and the personal key
			// (null for a normal check) arrive packed in an object[].
			object[] objects = (object[])obj;
			var product = (Product)objects[0];
			string strPersonalKey = (string)objects[1];
			// Controls may only be touched on the UI thread, so every change goes through Invoke,
			// which blocks until the UI thread runs it; the caller's DoEvents loop lets that
			// happen.
			Invoke(new MethodInvoker(delegate
			{
				labelHeader.Text = product.Name;
				panel_1.BringToFront();
				labelCurrentVersion.Text = product.CurrentVersion.ToString();
			}));
			try
			{
				// The newest version shown is the last entry of product.Updates, so that list is
				// read as being in ascending order; ExitCode Update is what MainForm_Shown tests
				// for self-updating.
				if (product.CheckForUpdates(strPersonalKey))
				{
					Invoke(new MethodInvoker(delegate
					{
						UpdateBtn.Enabled = true;
						labelNewVersion.Text = product.Updates[product.Updates.Count - 1].Version.ToString();
						labelDoNotNeedUpdate.Visible = false;
						richTextBoxDesc.Text = product.Description;
					}));
					System.Environment.ExitCode = (int)ThreadExit.Update;
				}
				else
				{
					Invoke(new MethodInvoker(delegate
					{
						UpdateBtn.Enabled = false;
						// No update found: the new-version label repeats the current version.
						labelNewVersion.Text = labelCurrentVersion.Text;
						labelDoNotNeedUpdate.Visible = true;
					}));
					System.Environment.ExitCode = (int)ThreadExit.Success;
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				Invoke(new MethodInvoker(delegate
				{
					UpdateBtn.Enabled = false;
					labelNewVersion.Text = "";
					labelDoNotNeedUpdate.Visible = false;
					// Prefers the inner exception's message when one exists.
					String strText = (ex.InnerException == null) ? "Произошла ошибка: " + ex.Message : "Произошла ошибка: " + ex.InnerException.Message;
					richTextBoxDesc.Text = strText;
				}));
				System.Environment.ExitCode = (int)ThreadExit.Error;
			}
			finally
			{
				// Runs whatever the outcome; the event is set last, so the waiting UI thread reads
				// ExitCode only after the archive list and panel switch are done.
				Invoke(new MethodInvoker(delegate
				{
					UpdateArchiveList(product);
				}));
				Invoke(new MethodInvoker(delegate
				{
					panel_2.BringToFront();
				}));
				_eventCheckUpdate.Set();
			}
		}

		#endregion

		#region Thread functions

		/// <summary>
		/// Worker for archive creation; the object[] holds the Product and an optional comment,
		/// null during updates.
		/// </summary>
		private void BackupThread(object obj)
		{
			object[] objects = (object[])obj;
			Product product = (Product)objects[0];
			string strComment = (string)objects[1];
			try
			{
				BackupRestore backup;
				BackupRestore backupPD;
				// The archive text is the current version, plus CRLF and the comment when given;
				// version 5.1 with comment "test" gives "5.1\r\ntest".
				if (string.IsNullOrEmpty(strComment))
				{
					backup = new BackupRestore(BackupRestore.Operation.Backup, product.CurrentVersion.Version.ToString());
					backupPD = new BackupRestore(BackupRestore.Operation.Backup, product.CurrentVersion.Version.ToString());
				}
				else
				{
					backup = new BackupRestore(BackupRestore.Operation.Backup, product.CurrentVersion.Version.ToString() + "\r\n" + strComment);
					backupPD = new BackupRestore(BackupRestore.Operation.Backup, product.CurrentVersion.Version.ToString() + "\r\n" + strComment);
				}

				backup.Prepare(product.InstallPath);
				backup.OnProgress = BackupRestoreProgress;
				// With fWiFiProf_Kiosk, a second archive of the driver's CommonApplicationData
				// folder is prepared; the subfolder comes from DriverType, and other types keep
				// the bare CommonApplicationData path.
				if (Common.fWiFiProf_Kiosk)
				{
					string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
					switch (Common.DriverType)
					{
						case Common.driverType.WiFiProf:
							strPath = Path.Combine(strPath, @"Alnotor\Driver1C");
							break;
						case Common.driverType.Kiosk:
							strPath = Path.Combine(strPath, @"Alnotor\KioskDriver");
							break;
					}
					backupPD.Prepare(strPath);
					backupPD.OnProgress = BackupRestoreProgress;
				}

				// The bar's maximum is the install archive's file count plus, when present, the
				// data archive's, so BackupRestoreProgress steps cover both.
				Invoke(new MethodInvoker(delegate
				{
					_pbUpdate.Value = 0;
					_pbUpdate.Maximum = backup.TotalFilesCount;
				}));
				if (Common.fWiFiProf_Kiosk)
				{
					Invoke(new MethodInvoker(delegate
					{
						_pbUpdate.Maximum += backupPD.TotalFilesCount;
					}));
				}

				// Both archives get the same timestamped name; RestoreThread finds the data
				// archive by that name in a ProgramData subfolder next to the install archive.
				string strFileName = $"Backup_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.zip";
				backup.Backup(product.BackupFolder, strFileName);
				if (Common.fWiFiProf_Kiosk)
				{
					string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
					backupPD.Backup(Path.Combine(product.BackupFolder, "ProgramData"), strFileName);
				}

				// Rescans the backup folder so product.Backups includes the new archive.
				product.FindAvailableBackups();
				System.Environment.ExitCode = (int)ThreadExit.Success;
			}
			catch (Exception ex)
			{
				// Errors go to the log and to ExitCode rather than being thrown, since an
				// exception escaping a worker thread would end the process.
				Log.Write("Backup", ex, Log.LogType.Error);
				System.Environment.ExitCode = (int)ThreadExit.Error;
			}
			finally
			{
				_eventBackupRestore.Set();
			}
		}

		/// <summary>
		/// Worker that extracts a BackupInfo archive into the install path, and its data archive
		/// into the driver's data folder when that file exists.
		/// </summary>
		private void RestoreThread(object obj)
		{
			object[] objects = (object[])obj;
			Product product = (Product)objects[0];
			BackupInfo bi = (BackupInfo)objects[1];

			FileInfo fi = null;
			try
			{
			BackupRestore backup = new BackupRestore(BackupRestore.Operation.Restore, null);
			BackupRestore backupPD = new BackupRestore(BackupRestore.Operation.Restore, null);
			backup.OnProgress = BackupRestoreProgress;
			backupPD.OnProgress = BackupRestoreProgress;

			backup.Prepare(bi.FileName);
			// Adds the lower-cased name update to ExcludedFiles; RestoreArchive likewise keeps the
			// Update folder when clearing the install path.
			backup.ExcludedFiles.Add("Update".ToLower());
			if (Common.fWiFiProf_Kiosk)
			{
				// The data archive is looked for at <archive folder>\ProgramData\<same file name>;
				// fi records whether it exists.
				string strPath = Path.GetDirectoryName(bi.FileName);
				strPath = Path.Combine(strPath, @"ProgramData");
				strPath = Path.Combine(strPath, Path.GetFileName(bi.FileName));
				backupPD.Prepare(strPath);
				fi = new FileInfo(strPath);
			}

			Invoke(new MethodInvoker(delegate
			{
				_pbUpdate.Value = 0;
				_pbUpdate.Maximum = backup.TotalFilesCount;
			}));
			if (fi != null && fi.Exists)
			{
				Invoke(new MethodInvoker(delegate
				{
					_pbUpdate.Maximum += backupPD.TotalFilesCount;
				}));
			}

			// The loop ends only when Restore finishes without an exception; each failure shows a
			// message and retries.
			while (true)
			{
				try
				{
					backup.Restore(product.InstallPath);
				}
				catch (Exception ex)
				{
					Common.MsgBox(ex.Message + "\r\n\r\nВозможно открыта обработка в 1С, закройте и нажмите ОК",
						"Восстановление архива", MessageBoxButtons.OK, MessageBoxIcon.Error);
					continue;
				}
				break;
			}

			if (fi != null && fi.Exists)
			{
				string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
				switch (Common.DriverType)
				{
					case Common.driverType.WiFiProf:
						strPath = Path.Combine(strPath, @"Alnotor\Driver1C");
						break;
					case Common.driverType.Kiosk:
						strPath = Path.Combine(strPath, @"Alnotor\KioskDriver");
						break;
				}
				// Data archives last written on or before a fixed cutoff are restored into a fixed
				// subfolder of the data folder instead of its root.
				if (fi.LastWriteTime <= new DateTime(2012, 11, 12, 11, 20, 0))
					strPath = Path.Combine(strPath, "Базы 1С");

				while (true)
				{
					try
					{
						backupPD.Restore(strPath);
					}
					catch (Exception ex)
					{
						Common.MsgBox(ex.Message + "\r\n\r\nВозможно открыта база в 1С, закройте и нажмите ОК",
							"Восстановление архива", MessageBoxButtons.OK, MessageBoxIcon.Error);
						continue;
					}
					break;
				}
			}

			}
			catch (Exception ex)
			{
				// Exceptions outside the retry loops are logged and reported as ExitCode Error;
				// the finally still releases RestoreArchive's wait.
				Log.Write("Restore", ex, Log.LogType.Error);
				System.Environment.ExitCode = (int)ThreadExit.Error;
			}
			finally
			{
				_eventBackupRestore.Set();
			}
		}

		/// <summary>
		/// Returns without touching the step list when there is no ControlPanel component or for
		/// InvCheck and SyncUtil; in those cases _nUpdateIndex does not move.
		/// </summary>
		public void ReregisterDll(Product product)
		{
			if (!Common.IsComponentAvailable(Common.Component.ControlPanel))
				return;
			if (Common.DriverType == Common.driverType.InvCheck)
				 return;
			if (Common.DriverType == Common.driverType.SyncUtil)
				 return;

			SetStatus(StatusImage.Run);
			// Each attempt starts a new worker and pumps messages until it signals; on Error the
			// user may retry, and Cancel marks the row Warning and carries on.
			while (true)
			{
				Thread thread = new Thread(ReregisterDllsThread);
				thread.Name = "Reregister DLLs";
				thread.Start(product);
				while (!_eventReregisterDlls.WaitOne(0, false))
				{
					Cursor.Current = Cursors.WaitCursor;
					Application.DoEvents();
				}

				if (System.Environment.ExitCode == (int)ThreadExit.Error)
				{
					Log.Write("Ошибка при перерегистрации библиотек");
					var dr = Common.MsgBox("Не удалось перерегистрировать библиотеки. Повторить перерегистрацию?", "Перерегистрация библиотек",
						MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
					if (dr == DialogResult.Retry)
					{
						continue;
					}
					else
					{
						SetStatus(StatusImage.Warning);
					}
				}
				else
				{
					SetStatus(StatusImage.Success);
				}
				break;
			}
		}

		public void StopServices()
		{
			// Returns before any SetStatus call when there is no Server component, matching
			// callers that add the StopServices row only in that case.
			if (!Common.IsComponentAvailable(Common.Component.Server))
				return;
			Log.Write("Stop services");

			_status = Status.StartServices;
			SetStatus(StatusImage.Run);
			// Retries Common.StopServices until it succeeds or the user cancels; a cancel marks
			// the row Warning and the calling flow continues.
			while (true)
			{
				try
				{
					Common.StopServices();
					SetStatus(StatusImage.Success);
				}
				catch (Exception ex)
				{
					Log.Write("Остановка сервисов", ex, Log.LogType.Error);
					var dr = Common.MsgBox("Не удалось остановить сервисы. Попробовать остановить еще раз?", "Остановка сервисов",
						MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
					if (dr == DialogResult.Retry)
					{
						continue;
					}
					else
					{
						SetStatus(StatusImage.Warning);
					}
				}
				break;
			}
		}

		public void StartServices()
		{
			// Same pattern as StopServices: no Server component means no row and no status change.
			if (!Common.IsComponentAvailable(Common.Component.Server))
				return;

			Log.Write("Start services");
			_status = Status.StartServices;
			SetStatus(StatusImage.Run);
			while (true)
			{
				try
				{
					Common.StartServices();
					SetStatus(StatusImage.Success);
				}
				catch (Exception ex)
				{
					Log.Write("Запуск сервисов", ex, Log.LogType.Error);
					var dr = Common.MsgBox("Не удалось запустить сервисы. Попробовать запустить еще раз?", "Запуск сервисов",
						MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
					if (dr == DialogResult.Retry)
					{
						continue;
					}
					else
					{
						SetStatus(StatusImage.Warning);
					}
				}
				break;
			}
		}

		private void ReregisterDllsThread(object obj)
		{
			// The result goes to ExitCode and the event is set in finally, so ReregisterDll's wait
			// always ends.
			Product product = (Product)obj;
			try
			{
				Common.ReregisterDlls(product.InstallPath);
				System.Environment.ExitCode = (int)ThreadExit.Success;
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				System.Environment.ExitCode = (int)ThreadExit.Error;
			}
			finally
			{
				_eventReregisterDlls.Set();
			}
		}
		#endregion

		#region Form controls events
		
		/// <summary>
		/// Обработчик кнопки нажатия расширенного режима
		/// Показ/скрытие панели архивных версий
		/// </summary>
		private void AdvancedModeBtn_Click(object sender, System.EventArgs e)
		{
			// Switches between the two DPI-scaled sizes and swaps the button text and image (index
			// 0 Expand, 1 Collapse); expanding also scrolls the archive list to its last row.
			if (_fAdvancedMode)
			{
				Size = sizeFormNormal;
				_fAdvancedMode = false;
				AdvancedModeBtn.Text = "Расширенный режим";
				AdvancedModeBtn.ImageIndex = 0;
				groupBoxArchive.Visible = false;
			}
			else
			{
				Size = sizeFormAdvanced;
				_fAdvancedMode = true;
				AdvancedModeBtn.Text = "Обычный режим";
				AdvancedModeBtn.ImageIndex = 1;
				groupBoxArchive.Visible = true;
				if (archivesList.Items.Count > 0)
					archivesList.EnsureVisible(archivesList.Items.Count - 1);
			}
		}

		/// <summary>
		/// Обработчик кнопки получения персональных обновлений
		/// </summary>
		private void CheckPersonalUpdatesBtn_Click(object sender, System.EventArgs e)
		{
			Product product = Common.product;

			PersonalKeyForm personalKeyForm = new PersonalKeyForm();
			// The key is read before the dialog is disposed; any result but OK ends here.
			var dr = personalKeyForm.ShowDialog();
			string strPersonalKey = personalKeyForm.strPersonalKey;
			personalKeyForm.Dispose();

			if (dr != DialogResult.OK)
				return;

			if (string.IsNullOrEmpty(strPersonalKey))
			{
				Common.MsgBox("Персональный ключ не может быть пустым", "Персональное обновление", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				Log.Write("Check personal updates for " + product.Name);
				// Reuses CheckUpdateThread with the key; on Error the text the worker wrote is
				// replaced by a message about a wrong key or an update no longer available.
				Thread thread = new Thread(CheckUpdateThread);
				thread.Name = "Check Update";
				thread.Start(new object[] { product, strPersonalKey });
				while (!_eventCheckUpdate.WaitOne(0, false))
				{
					Application.DoEvents();
				}

				if (System.Environment.ExitCode == (int)ThreadExit.Error)
				{
					richTextBoxDesc.Text = "Произошла ошибка: Возможно введен неверный ключ или обновление более не доступно!";
				}
			}
		}

		/// <summary>
		/// Обновление продукта
		/// </summary>
		private bool UpdateProduct(Update update)
		{
			// Installs one Update: download, extract to a temp folder, ask running tools to close,
			// merge configuration, update OneC bases, copy files into the install path, then
			// record the version. It returns false when the window is closing, extraction fails,
			// or after an error has been reported or rolled back.
			Product product = null;
			try
			{
				// _status starts as Ready, so a failure before the download falls under the Ready
				// case in the catch.
				_status = Status.Ready;
				product = Common.product;
				Cursor.Current = Cursors.WaitCursor;
				SetStatus(StatusImage.Run);
				_pbUpdate.Value = 0;
				_pbUpdate.Maximum = 100;
				while (true)
				{
					// Starts the async download and pumps messages until DownloadFileCompleted
					// sets update.DownloadEvent; if the form is closed meanwhile, it returns false
					// without waiting further.
					update.DownloadUpdateAsync(DownloadUpdateProgress, DownloadFileCompleted);
					_status = Status.Download;
					while (!update.DownloadEvent.WaitOne(0, false))
					{
						if (_fClosed)
							return false;
						Cursor.Current = Cursors.WaitCursor;
						Application.DoEvents();
					}

					// ExitCode Error comes from DownloadFileCompleted; Retry restarts the
					// download, and Cancel throws so the catch reports a Download failure.
					if (System.Environment.ExitCode == (int)ThreadExit.Error)
					{
						Log.Write("Ошибка при получении обновления");
						var dr = Common.MsgBox("Не удалось получить обновление. Попробовать еще раз?", "Получение обновления",
							MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
						if (dr == DialogResult.Retry)
							continue;
						else
						{
							SetStatus(StatusImage.Warning);
							throw new Exception("Update download error");
						}
					}
					break;
				}

				string strPath;
				// Temp folder that receives the extracted update; it is deleted at the end.
				string strTemp = Common.CreateTempDir();
				try
				{
					var backupRestore = new BackupRestore(BackupRestore.Operation.Restore, null);
					strPath = Path.Combine(Common.LocalUpdateFolder, product.Folder);
					strPath = Path.Combine(strPath, update.Version.ToString());
					strPath = Path.Combine(strPath, update.FileName);
					_pbUpdate.Value = 0;
					// Only .zip and .msi are handled; GetExtension keeps case, so a file ending in
					// .ZIP matches neither and the temp folder stays empty.
					switch (Path.GetExtension(strPath))
					{
						case ".zip":
							backupRestore.Prepare(strPath);
							_pbUpdate.Maximum = backupRestore.TotalFilesCount;
							backupRestore.Restore(strTemp);
							break;
						case ".msi":
							// The bar counts one step per MSI file, reported by MSIProgress;
							// CreateFolders runs on the temp folder after extraction and the
							// package is closed.
							var msi = new MSI.MSI(strPath);
							_pbUpdate.Maximum = msi.GetFiles().Count;
							msi.OnProgress = MSIProgress;
							msi.ExtractTo(strTemp);
							msi.CreateFolders(strTemp);
							msi.Close();
							break;
					}
					SetStatus(StatusImage.Success);
				}
				catch (Exception ex)
				{
					// Extraction failure marks the row Error and returns false directly, skipping
					// the catch's message and rollback; the finally still runs.
					Log.Write("Extract update", ex, Log.LogType.Error);
					SetStatus(StatusImage.Error);
					return false;
				}

				//
				// Проверяем на запущенные приложения
				//
				CheckForProcess("Server.Config", product.InstallPath);
				CheckForProcess("PrintServer.Config", product.InstallPath);
				CheckForProcess("Alnotor.ZalvaVik.ControlPanel", product.InstallPath);
				CheckForProcess("1CBaseSelector", product.InstallPath);
				CheckForProcess("Welcome", product.InstallPath);
				CheckForProcess("LicenseManager", product.InstallPath);
				CheckForProcess("ZalvaVik", product.InstallPath);
				CheckForProcess("Setup", product.InstallPath);

				// From here on the install folder changes, so closing the window is refused; the
				// finally clears the flag again.
				_fUpdating = true;
				if (Common.IsComponentAvailable(Common.Component.ControlPanel) ||
					Common.IsComponentAvailable(Common.Component.Server))
				{
					//
					// MergeConfigurations
					//
					try
					{
						string searchStr = null;
						// Chooses which Alnotor.Warehouse.Environment.xml from the update to
						// merge: the first path containing "Control Panel" for Batch, or "Server"
						// for WiFi, WiFiProf and Kiosk; other types merge nothing.
						switch (Common.DriverType)
						{
							case Common.driverType.Batch:
								searchStr = "Control Panel";
								break;
							case Common.driverType.WiFi:
							case Common.driverType.WiFiProf:
							case Common.driverType.Kiosk:
								searchStr = "Server";
								break;
						}
						String strSrcEnvFileName = null;
						if (!string.IsNullOrEmpty(searchStr))
						{
							String[] filePaths = Directory.GetFiles(strTemp, "Alnotor.Warehouse.Environment.xml", SearchOption.AllDirectories);
							foreach (string file in filePaths)
							{
								if (file.Contains(searchStr))
								{
									strSrcEnvFileName = file;
									break;
								}
							}
						}

						if (!string.IsNullOrEmpty(strSrcEnvFileName))
						{
							_status = Status.MergeConfigs;
							Log.Write("Status: MERGECONFIGS");
							SetStatus(StatusImage.Run);
							Log.Write("Merge configurations");
							// After merging, the update's copy of the file is deleted from temp,
							// so the copy step below does not place it over the installed file.
							product.MergeConfigurations(strSrcEnvFileName);
							Common.DeleteFile(strSrcEnvFileName);
							SetStatus(StatusImage.Success);
						}
						else
						{
							// No file to merge: the row is marked Pause.
							SetStatus(StatusImage.Pause);
						}
					}
					catch (Exception ex)
					{
						// Merge errors are logged and marked Error but do not stop the update.
						Log.Write("Merge configurations", ex, Log.LogType.Error);
						SetStatus(StatusImage.Error);
					}
				}

				//
				// OneC
				//
				if (Common.fWiFiProf_Kiosk &&
					Common.Is1C &&
					Common.IsComponentAvailable(Common.Component.Server))
				{
					_status = Status.OneC;
					Log.Write("Status: ONEC");
					SetStatus(StatusImage.Run);

					OneCInfo selected = null;
					// With several 8.2 platforms the user picks one; the loop then skips every
					// version with minor number 2, and the chosen one is updated separately below.
					if (Common.IsMultiple1C82())
					{
						Log.Write("\tMultiple 1C v8.2 platforms");
						var formVersionSelection = new OneCVersionSelectionForm(Common.listOneCInfo);
						formVersionSelection.ShowDialog();
						selected = formVersionSelection.GetSelectedInfo;
						Log.Write("\tSelected version: " + selected.Version);
						formVersionSelection.Dispose();
					}

					try
					{
						OneC oneC;
						foreach (var oneCInfo in Common.listOneCInfo)
						{
							if (selected != null && oneCInfo.Version.Minor == 2) // обновляем только выбранную 1C8.2
								continue;
							Log.Write("Update 1C v" + oneCInfo.Version);

							// UpdateBases runs for every type, UpdateFiles only for Batch, WiFi
							// and WiFiProf, so Kiosk gets base updates only.
							oneC = new OneC(oneCInfo);
							oneC.UpdateBases(strTemp, product);
							switch (Common.DriverType)
							{
								case Common.driverType.Batch:
								case Common.driverType.WiFi:
								case Common.driverType.WiFiProf:
									oneC.UpdateFiles(strTemp, product);
									break;
							}
						}

						if (selected != null)
						{
							oneC = new OneC(selected);
							Log.Write("Update 1C v" + selected.Version);
							oneC.UpdateBases(strTemp, product);
							switch (Common.DriverType)
							{
								case Common.driverType.Batch:
								case Common.driverType.WiFi:
								case Common.driverType.WiFiProf:
									oneC.UpdateFiles(strTemp, product);
									break;
							}
						}

						// Copy1CD runs on both branches, so .1CD files from the update are always
						// copied.
						Copy1CD(product, strTemp);
						SetStatus(StatusImage.Success);
					}
					catch (OneCException ex1C)
					{
						// OneCException and NotSupportedException only mark a Warning and let the
						// update go on; any other error sets _status to Rollback and rethrows, so
						// the outer catch restores the last backup.
						Log.Write(ex1C);
						SetStatus(StatusImage.Warning);
						MessageBox.Show(ex1C.Message, "Обновление 1С");
					}
					catch (NotSupportedException exns)
					{
						Log.Write(exns);
						SetStatus(StatusImage.Warning);
					}
					catch (Exception ex) 
					{
						Log.Write(ex);
						SetStatus(StatusImage.Error);
						_status = Status.Rollback;
						throw;
					}
				}
				else
				{
					Copy1CD(product, strTemp);
				}

				//
				// CopyFiles
				//
				_status = Status.CopyFiles;
				Log.Write("Status: COPYFILES");
				SetStatus(StatusImage.Run);
				try
				{
					// Recreates the temp tree under InstallPath; Substring(strTemp.Length + 1)
					// strips the temp prefix and its separator, so C:\T\x\Server\Data becomes
					// Server\Data, which relies on strTemp having no trailing separator.
					String[] dirPaths = Directory.GetDirectories(strTemp, "*", SearchOption.AllDirectories);
					// Create directory structure
					foreach (string dirPath in dirPaths)
					{
						string dirName = dirPath.Substring(strTemp.Length + 1);
						string dest = Path.Combine(product.InstallPath, dirName);
						if (!Directory.Exists(dest))
							Directory.CreateDirectory(dest);
					}

					String[] filePaths = Directory.GetFiles(strTemp, "*", SearchOption.AllDirectories);
					Log.Write("Found files to copy: " + filePaths.Length);
					foreach (string filePath in filePaths)
					{
						// Files for which Common.IsExcluded returns true are not copied.
						if (Common.IsExcluded(filePath))
							continue;
						string dirName = filePath.Substring(strTemp.Length + 1);
						string dest = Path.Combine(product.InstallPath, dirName);

						Common.CopyFile(filePath, dest);
					}

					SetStatus(StatusImage.Success);
				}
				catch (Exception ex)
				{
					Log.Write("Копирование файлов", ex, Log.LogType.Error);
					SetStatus(StatusImage.Error);
					// Rethrows with _status CopyFiles, so the outer catch restores the last
					// backup.
					throw;
				}

				//
				// Обновляем версию в реестре
				//

				product.CurrentVersion = update.Version;
				// Version and client flag are written to the registry only after the copy
				// succeeded, so a failed copy leaves the old version recorded.
				product.IsUpdateClient = update.IsUpdateClient;
				product.UpdateRegistry();

				labelCurrentVersion.Text = product.CurrentVersion.ToString();
				Application.DoEvents();

				// Extra files and shortcuts are applied after the registry update.
				update.CopyAdditionalFiles(product.InstallPath);
				update.CreateShorcuts(product.InstallPath);

				try
				{
					// A failed temp delete is only logged with the remaining top-level file names;
					// the update still counts as done.
					Directory.Delete(strTemp, true);
				}
				catch (Exception ex)
				{
					Log.Write("Can't delete temp directory: " + strTemp, ex, Log.LogType.Error);
					Log.Write("Files in directory: ");
					String[] files = Directory.GetFiles(strTemp, "*.*");
					foreach (string file in files)
					{
						strPath = file;
						Log.Write(strPath);
					}
				}
				_fUpdating = false;

				CreateArchiveBtn.Enabled = true;
				UpdateRemoteDevicesBtn.Enabled = true;
				return true;
			}
			catch (Exception ex)
			{
				SetStatus(StatusImage.Error);
				
				Cursor.Current = Cursors.Default;
				string strMessage = "";

				Log.Write("UPDATE ERROR: ", ex, Log.LogType.Error);
				// Maps the phase to a message; CopyFiles and Rollback instead restore the archive
				// from GetLastBackup through RestoreArchive and return without the final message.
				switch (_status)
				{
					// Search: an HTTP 404 gets a message about a wrong key or a withdrawn update,
					// any other failure a try-later message.
					case Status.Search:
						if (ex.GetBaseException().GetType() == typeof(WebException))
						{
							WebException wEx = (WebException)ex;
							HttpWebResponse response = (HttpWebResponse)wEx.Response;
							if (response.StatusCode == HttpStatusCode.NotFound)
								strMessage = "Произошла ошибка при поиске обновления, Возможно вы ввели неправильный ключ или обновление больше не доступно!";
							else
								strMessage = "Произошла ошибка при поиске обновления, попробуйте позже!";
						}
						else
							strMessage = "Произошла ошибка при поиске обновления, попробуйте позже!";
						break;

					case Status.Backup:
						strMessage = "Произошла ошибка при создании бэкапа старой версии, установка будет прервана!";
						break;

					case Status.Download:
						strMessage = "Произошла ошибка при загрузке новой версии, установка будет прервана!";
						break;

					case Status.StopServices:
						strMessage = "Произошла ошибка при остановке сервисов, установка будет прервана!";
						break;

					case Status.CopyFiles:
					case Status.Rollback:
						Common.MsgBox("Произошла ошибка при копировании файлов обновления, будет восстановлена резервная копия!", "Обновление",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						var bi = product.GetLastBackup();
						RestoreArchive(product, bi);
						return false;

					case Status.OneC:
						strMessage = "Произошла ошибка при обновлении 1С файлов, установка будет прервана!";
						break;

					case Status.MergeConfigs:
						strMessage = "Произошла ошибка при проверке и обновлении конфигурации ZalvaVik, установка будет прервана!";
						break;

					case Status.StartServices:
						strMessage = "Произошла ошибка при запуске сервисов, установка будет прервана!";
						break;

					case Status.ReregisterDlls:
						strMessage = "Произошла ошибка при перерегистрации dll, установка будет прервана!";
						break;

					case Status.UpdateRemoteDevices:
					case Status.Ready:
						strMessage = "Произошла ошибка при обновлении клиента на ТСД!";
						break;
				}

				Common.MsgBox(strMessage, "Обновление", MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				// Leaves the form ready for Ready or another Update attempt.
				_status = Status.Ready;
				Log.Write("Status: READY");
				SetStatus(StatusImage.Error);
				ReadyBtn.Enabled = true;
				UpdateBtn.Enabled = true;
				return false;
			}
			finally
			{
				// Runs on every exit path, including the early returns, so closing is allowed
				// again and the controls come back.
				_fUpdating = false;
				Cursor.Current = Cursors.Default;
				CheckPersonalUpdatesBtn.Enabled = true;
				archivesList.Enabled = true;
			}
		}

		/// <summary>
		/// Copies each .1CD file from the update, keeping its relative path, both into InstallPath
		/// and into the driver's CommonApplicationData folder for DriverType; other types use the
		/// bare CommonApplicationData root.
		/// </summary>
		private void Copy1CD(Product product, String strTemp)
		{
			string[] files = Directory.GetFiles(strTemp, "*.1CD", SearchOption.AllDirectories);
			foreach (string file in files)
			{
				var strRelativePath = file.Substring(strTemp.Length + 1);
				string destPath = Path.Combine(product.InstallPath, strRelativePath);
				string strPath1CDPD = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
				switch (Common.DriverType)
				{
					case Common.driverType.WiFiProf:
						strPath1CDPD = Path.Combine(strPath1CDPD, @"Alnotor\Driver1C");
						break;
					case Common.driverType.Kiosk:
						strPath1CDPD = Path.Combine(strPath1CDPD, @"Alnotor\KioskDriver");
						break;
				}
				string destPath1CDPD = Path.Combine(strPath1CDPD, strRelativePath);
				
				Common.CopyFile(file, destPath);
				Common.CopyFile(file, destPath1CDPD);
			}
		}
		#endregion

		#region Functions
		//
		// Functions
		//

		private void BeforeUpdate(Product product)
		{
			// StopServices marks its own row when present, so the Backup row is next for
			// SetStatus.
			StopServices();

			_status = Status.Backup;
			Log.Write("Status: BACKUP");
			SetStatus(StatusImage.Run);
			try
			{
				// OneC file backup runs before the archive worker; a failure sets ExitCode Error
				// and returns, which UpdateBtn_Click reads to abort and restart services.
				if (Common.fWiFiProf_Kiosk && Common.Is1C && Common.IsComponentAvailable(Common.Component.Server))
				{
					foreach (var oneCInfo in Common.listOneCInfo)
					{
						Log.Write("Backup 1C v" + oneCInfo.Version + " files");
						var bases = new OneC(oneCInfo);
						bases.BackupFiles(product);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write("1C backup", ex, Log.LogType.Error);
				SetStatus(StatusImage.Error);
				System.Environment.ExitCode = (int)ThreadExit.Error;
				return;
			}

			Thread thread;
			while (true)
			{
				thread = new Thread(BackupThread);
				thread.Name = "Backup";
				thread.Start(new object[] { product, null });
				while (!_eventBackupRestore.WaitOne(0, false))
				{
					Cursor.Current = Cursors.WaitCursor;
					Application.DoEvents();
				}
				// Cancel after a failed backup shows panel_2 and re-enables UpdateBtn; ExitCode
				// stays Error, so UpdateBtn_Click aborts too.
				if (System.Environment.ExitCode == (int)ThreadExit.Error)
				{
					Log.Write("Ошибка при создании архивной копии");
					var dr = Common.MsgBox("Не удалось создать архивную копию. Повторить создание копии?", "Создание архивной копии",
						MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
					if (dr == DialogResult.Retry)
					{
						continue;
					}
					else
					{
						var strMessage = "Резервная копия не создана, обновление отменено.";
						Log.Write(strMessage);
						MessageBox.Show(strMessage, "Обновление", MessageBoxButtons.OK, MessageBoxIcon.Error);
						panel_2.BringToFront();
						UpdateBtn.Enabled = true;
					}
				}
				else
				{
					SetStatus(StatusImage.Success);
				}
				break;
			}
		}

		/// <summary>
		/// Runs only when every UpdateProduct call returned true, and marks the remaining rows in
		/// the order UpdateBtn_Click added them: ReregisterDlls, StartServices, optional
		/// UpdateRemoteDevices, Ready.
		/// </summary>
		private void AfterUpdate(Product product, bool fUpdateClient)
		{
			ReregisterDll(product);

			StartServices();

			UpdateArchiveList(product);

			// Same condition UpdateBtn_Click used to add the UpdateRemoteDevices row, so the row
			// count stays in step.
			if (Common.IsComponentAvailable(Common.Component.ClientInstaller) && Common.fActiveSync && fUpdateClient)
			{
				SetStatus(StatusImage.Run);
				var dr = Common.MsgBox("Обновление выполнено успешно!\r\n\r\nНеобходимо обновить программу на всех терминалах!\r\nМожно выполнить позже, через расширенный режим.\nОбновить программу на терминале?", "Обновление программы на ТСД", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				if (dr == DialogResult.Yes)
				{
					UpdateRemoteDevicesForm form = new UpdateRemoteDevicesForm();
					form.ShowDialog();
					SetStatus(StatusImage.Success);
				}
				else
				{
					SetStatus(StatusImage.Pause);
				}
			}

			_status = Status.Ready;
			Log.Write("Status: READY");
			SetStatus(StatusImage.Success);
			labelCurrentVersion.Text = product.CurrentVersion.ToString();
			ReadyBtn.Enabled = true;
			Log.Write("Updated successfully to " + product.CurrentVersion);

			// Turns UpdateBtn into a close button by swapping its Click handler, so pressing it no
			// longer starts an update.
			UpdateBtn.Text = "Закрыть";
			UpdateBtn.Enabled = true;
			UpdateBtn.Click -= UpdateBtn_Click;
			UpdateBtn.Click += CloseBtn_Click;

			// Starts Welcome.exe from the install path when it exists.
			String str = Path.Combine(product.InstallPath, "Welcome.exe");
			if (File.Exists(str))
				Process.Start(str);
		}

		private void CloseBtn_Click(object sender, EventArgs e)
		{
			// _fCloseSilent skips the confirmation in MainForm_FormClosing; Application.Exit then
			// ends the message loop.
			_fCloseSilent = true;
			Close();
			Dispose();
			Application.Exit();
		}

		/// <summary>
		/// Обработчик кнопки создания резервной копии
		/// </summary>
		private void CreateArchiveBtn_Click(object sender, System.EventArgs e)
		{
			ArchiveCommentForm archiveCommentForm = new ArchiveCommentForm();
			var dr = archiveCommentForm.ShowDialog();
			// The comment is read before the dialog is disposed; only Cancel stops, any other
			// result goes on to create the archive.
			string strComment = archiveCommentForm.Comment;
			archiveCommentForm.Dispose();

			if (dr == DialogResult.Cancel)
				return;

			if (Common.fWiFiProf_Kiosk && Common.Is1C && Common.IsComponentAvailable(Common.Component.Server))
			{
				Common.MsgBox("Во время создания резервной копии будет несколько раз запущена программа \"1С:Предприятие 8\"", "Обновление",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			Cursor.Current = Cursors.WaitCursor;

			// Remembers whether an update was available so UpdateBtn returns to that state
			// afterwards.
			bool fUpdateBtnEnabled = UpdateBtn.Enabled;
			UpdateBtn.Enabled = false;
			CreateArchiveBtn.Enabled = false;
			RestoreArchiveBtn.Enabled = false;
			CheckPersonalUpdatesBtn.Enabled = false;
			UpdateRemoteDevicesBtn.Enabled = false;

			// A two-row list: a header, skipped by SetStatus, and the Backup row that the Run and
			// final status calls mark.
			_nUpdateIndex = 0;
			listViewUpdate.Items.Clear();
			AddItem("Архивация текущей версии", StatusImage.Info, true);
			AddItem(dictStatus[Status.Backup], StatusImage.Pause, 1);

			panel_3.BringToFront();

			Product product = Common.product;

			SetStatus(StatusImage.Run);
			// OneC bases are backed up on the UI thread before the archive worker starts.
			if (Common.fWiFiProf_Kiosk && Common.Is1C && Common.IsComponentAvailable(Common.Component.Server))
			{
				foreach (var oneCInfo in Common.listOneCInfo)
				{
					var bases = new OneC(oneCInfo);
					bases.BackupFiles(product);
				}
			}

			Thread thread = new Thread(BackupThread);
			thread.Name = "Backup";
			thread.Start(new object[] { product, strComment });
			while (!_eventBackupRestore.WaitOne(0, false))
			{
				Cursor.Current = Cursors.WaitCursor;
				Application.DoEvents();
			}
			// ExitCode is read right after the wait, before another worker can overwrite it.
			bool fBackupOk = System.Environment.ExitCode != (int)ThreadExit.Error;
			SetStatus(fBackupOk ? StatusImage.Success : StatusImage.Error);

			product.FindAvailableBackups();
			UpdateArchiveList(product);

			Cursor.Current = Cursors.Default;
			ReadyBtn.Enabled = true;
			UpdateBtn.Enabled = fUpdateBtnEnabled;
			CreateArchiveBtn.Enabled = true;
			CheckPersonalUpdatesBtn.Enabled = true;
			UpdateRemoteDevicesBtn.Enabled = true;
			archivesList.Enabled = true;
			panel_2.BringToFront();
			if (fBackupOk)
				MessageBox.Show("Архив драйвера успешно создан", "Архивация", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show("Не удалось создать архив драйвера", "Архивация", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Обновление удаленных устройств
		/// </summary>
		private void UpdateRemoteDevicesBtn_Click(object sender, System.EventArgs e)
		{
			UpdateRemoteDevicesForm form = new UpdateRemoteDevicesForm();
			form.ShowDialog();
		}

		/// <summary>
		/// Обработчик кнопки восстановления из архива
		/// </summary>
		private void RestoreArchiveBtn_Click(object sender, System.EventArgs e)
		{
			if (Common.fWiFiProf_Kiosk && Common.Is1C && Common.IsComponentAvailable(Common.Component.Server))
			{
				Common.MsgBox("Во время восстановления резервной копии будет несколько раз запущена программа \"1С:Предприятие 8\"", "Обновление",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// SelectedItems[0] exists because the button is enabled only while a row is selected;
			// each row's Tag holds the BackupInfo set by UpdateArchiveList.
			BackupInfo bi = (BackupInfo)archivesList.SelectedItems[0].Tag;
			RestoreArchive(Common.product, bi);
		}

		/// <summary>
		/// Also called from UpdateProduct's catch to roll back. The rows added below match the
		/// calls that follow: StopServices, Restore, ReregisterDlls and StartServices, each under
		/// the conditions those methods test.
		/// </summary>
		private void RestoreArchive(Product product, BackupInfo bi)
		{
			Cursor.Current = Cursors.WaitCursor;

			UpdateBtn.Enabled = false;
			CreateArchiveBtn.Enabled = false;
			RestoreArchiveBtn.Enabled = false;
			CheckPersonalUpdatesBtn.Enabled = false;
			UpdateRemoteDevicesBtn.Enabled = false;
			archivesList.Enabled = false;

			_pbUpdate.Value = 0;
			// Maximum stays 0 until RestoreThread sets the archive's file count.
			_pbUpdate.Maximum = 0;

			Log.Write("Restore from " + bi.FileName);
			_nUpdateIndex = 0;
			listViewUpdate.Items.Clear();
			AddItem("Восстановление резервной копии", StatusImage.Info, true);
			if (Common.IsComponentAvailable(Common.Component.Server))
			{
				AddItem(dictStatus[Status.StopServices], StatusImage.Pause, 1);
			}
			AddItem(dictStatus[Status.Restore], StatusImage.Pause, 1);
			if (Common.IsComponentAvailable(Common.Component.ControlPanel) &&
				Common.DriverType != Common.driverType.InvCheck)
			{
				AddItem(dictStatus[Status.ReregisterDlls], StatusImage.Pause, 1);
			}
			if (Common.IsComponentAvailable(Common.Component.Server))
			{
				AddItem(dictStatus[Status.StartServices], StatusImage.Pause, 1);
			}
			panel_3.BringToFront();

			StopServices();

			// No path filter here, so a process with one of these names is asked to close wherever
			// it was started from.
			CheckForProcess("Server.Config");
			CheckForProcess("PrintServer.Config");
			CheckForProcess("Alnotor.ZalvaVik.ControlPanel");
			CheckForProcess("1CBaseSelector");

			SetStatus(StatusImage.Run);
			// Clears the install folder before extraction except the Update subfolder, compared
			// case-insensitively; a directory that cannot be deleted is retried after each message
			// until it can.
			string[] directories = Directory.GetDirectories(product.InstallPath);
			foreach (var directory in directories)
			{
				if (Path.GetFileName(directory).ToLower() == "Update".ToLower())
					continue;

				while (true)
				{
					try
					{
						Common.DeleteDirectory(directory);
					}
					catch (Exception ex)
					{
						Common.MsgBox(ex.Message + "\r\n\r\nВозможно открыта обработка в 1С, закройте и нажмите ОК",
							"Восстановление архива", MessageBoxButtons.OK, MessageBoxIcon.Error);
						continue;
					}
					break;
				}
			}
			string[] filePaths = Directory.GetFiles(product.InstallPath);
			foreach (var filePath in filePaths)
			{
				Common.DeleteFile(filePath);
			}

			// Restore runs on a worker while the UI pumps messages; its progress goes through
			// BackupRestoreProgress.
			Thread thread = new Thread(RestoreThread);
			thread.Name = "Restore";
			object[] objects = new object[] { product, bi };
			thread.Start(objects);
			while (!_eventBackupRestore.WaitOne(0, false))
			{
				Cursor.Current = Cursors.WaitCursor;
				Application.DoEvents();
			}

			// OneC RestoreFiles runs after the archive files are back in place.
			if (Common.fWiFiProf_Kiosk &&
				Common.Is1C &&
				Common.IsComponentAvailable(Common.Component.Server))
			{
				foreach (var oneCInfo in Common.listOneCInfo)
				{
					var bases = new OneC(oneCInfo);
					bases.RestoreFiles(product);
				}
			}
			// Marks the Restore row; StopServices has already marked its own row.
			SetStatus(StatusImage.Success);

			ReregisterDll(product);
			StartServices();

			// The restored version comes from the BackupInfo and is written to the registry.
			product.CurrentVersion = bi.Version;
			product.UpdateRegistry();

			ReadyBtn.Enabled = true;
			labelCurrentVersion.Text = product.CurrentVersion.ToString();

			Cursor.Current = Cursors.Default;
			UpdateBtn.Text = "Обновить";
			CreateArchiveBtn.Enabled = true;
			RestoreArchiveBtn.Enabled = true;
			CheckPersonalUpdatesBtn.Enabled = true;
			UpdateRemoteDevicesBtn.Enabled = true;
			archivesList.Enabled = true;
			panel_2.BringToFront();

			MessageBox.Show("Драйвер успешно восстановлен из архива", "Восстановление", MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Re-runs the update check for Common.product to refresh versions and the Update
			// button; _fUpdateMyself is already false.
			MainForm_Shown(null, EventArgs.Empty);
		}

		/// <summary>
		/// Обновление списка архивных версий
		/// </summary>
		private void UpdateArchiveList(Product product)
		{
			// Rebuilds the rows from product.Backups; in the date format "/" is replaced by the
			// current culture's date separator.
			archivesList.Items.Clear();
			foreach (BackupInfo backup in product.Backups)
			{
				ListViewItem item = new ListViewItem(backup.BackupDate.ToString("dd/MM/yyyy HH:mm:ss"));
				item.Tag = backup;
				item.SubItems.Add(backup.Version.ToString());
				item.SubItems.Add(backup.Comment);
				archivesList.Items.Add(item);
			}

			if (archivesList.Items.Count > 0)
				archivesList.EnsureVisible(archivesList.Items.Count - 1);
		}

		/// <summary>
		/// Переключение выбранного элемента архивной версии
		/// Разрешение или запрет восстановления из архива
		/// </summary>
		private void archivesList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Keeps RestoreArchiveBtn in step with the selection, so RestoreArchiveBtn_Click can
			// read SelectedItems[0].
			if (archivesList.SelectedItems.Count == 0)
			{
				RestoreArchiveBtn.Enabled = false;
			}
			else
			{
				RestoreArchiveBtn.Enabled = true;
			}
		}

		/// <summary>
		/// Запрос закрытия приложения пользователем, по ожиданию процесса
		/// </summary>
		public void CheckForProcess(string strProcessName, string strPath = null)
		{
			// Re-scans after each OK and stops once no match is found; Cancel ends the wait and
			// the caller carries on.
			for (Process p = GetProcess(strProcessName, strPath); p != null; p = GetProcess(strProcessName, strPath))
			{
				Log.Write("Ask for close process: " + strProcessName);

				Common.FlashWindow(p.MainWindowHandle);
				DialogResult dr;
				// A process without a window title is named by its id instead.
				if (string.IsNullOrEmpty(p.MainWindowTitle))
				{
					Log.Write("Wait for process to close: " + p.Id);
					dr = Common.MsgBox("Закройте программу с ИД процесса \"" + p.Id +
						"\" и нажмите OK\nПри нажатии на Отмена, обновление продолжится, но его удачное завершение не гарантируется",
						"Обновление",
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				}
				else
				{
					Log.Write("Wait for process to close: " + p.MainWindowTitle);
					dr = Common.MsgBox("Закройте программу \"" + p.MainWindowTitle +
						"\" и нажмите OK\nПри нажатии на Отмена, обновление продолжится, но его удачное завершение не гарантируется",
						"Обновление",
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				}

				if (dr == DialogResult.Cancel)
				{
					Log.Write("CheckForProcess was canceled");
					return;
				}
			}
		}

		/// <summary>
		/// Получение запущенного процесса по имени
		/// </summary>
		public Process GetProcess(string strProcessName, string strPath)
		{
			// Returns the first process with this exact name (ProcessName has no .exe), and when
			// strPath is given, only one whose main module path contains it. Reading MainModule
			// throws for processes this one cannot inspect, and the empty catch skips them.
			Process[] localAll = Process.GetProcesses();
			foreach (var p in localAll)
			{
				try
				{
					if (p.ProcessName == strProcessName)
					{
						if (!string.IsNullOrEmpty(strPath))
						{
							if (p.MainModule.FileName.Contains(strPath))
							{
								return p;
							}
						}
						else
						{
							return p;
						}
					}
				}
				catch
				{
				}
			}
			return null;
		}

		/// <summary>
		/// Состояние при распаковке обновлений
		/// </summary>
		private void MSIProgress(MSI.MSI msi, string strFileName)
		{
			// Invoke runs the delegate directly when called on the UI thread, as it is from
			// UpdateProduct; the caption reads like "12 / 340".
			Invoke(new MethodInvoker(delegate
			{
				_pbUpdate.PerformStep();
				_pbUpdate.Text = msi.CurrentFileIndex + " / " + msi.TotalFilesCount;
			}));
			// Pumps messages so the window repaints during a long extraction on the UI thread.
			Application.DoEvents();
			Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>
		/// Состояние при создании бэкапа и восстановлении из бэкапа
		/// </summary>
		private void BackupRestoreProgress(BackupRestore backupRestore, string strFileName)
		{
			// Shared by backup, restore and zip extraction on worker threads and the UI thread;
			// the caption reads like "15 из 200 файлов".
			Invoke(new MethodInvoker(delegate
			{
				_pbUpdate.PerformStep();
				_pbUpdate.Text = backupRestore.CurrentFileIndex + " из " + backupRestore.TotalFilesCount + " файлов";
			}));
			Application.DoEvents();
			Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>
		/// Состояние при загрузке обновлений
		/// </summary>
		public void DownloadUpdateProgress(object sender, DownloadProgressChangedEventArgs e)
		{
			// Writes controls without Invoke, so it must be raised on the UI thread;
			// WebClient-style async events do this when the download is started there. Maximum is
			// 100 for this phase to match the percentage.
			_pbUpdate.Value = e.ProgressPercentage;
			// Integer division gives whole kilobytes, so 1 536 000 bytes shows as 1500; when no
			// length is known TotalBytesToReceive is -1 and shows as 0.
			_pbUpdate.Text = e.BytesReceived / 1024 + " Кб из " +
				e.TotalBytesToReceive / 1024 + " Кб";
			Application.DoEvents();
			Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>
		/// Состояние после загрузки обновления
		/// </summary>
		public void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// UserState must be an UpdateInfo whose update field is the Update being downloaded;
			// setting its DownloadEvent releases UpdateProduct's wait.
			var userState = (UpdateInfo)e.UserState;
			var update = userState.update;

			// Error or cancellation becomes ExitCode Error, which UpdateProduct reads to offer a
			// retry.
			if ((e.Error != null) || e.Cancelled)
			{
				Log.Write("Download update error", e.Error, Log.LogType.Error);
				System.Environment.ExitCode = (int)ThreadExit.Error;
				update.DownloadEvent.Set();
			}
			else
			{
				Log.Write("End of download update async");
				System.Environment.ExitCode = (int)ThreadExit.Success;
				update.DownloadEvent.Set();
			}

		}

		/// <summary>
		/// Обновление утилиты обновления
		/// </summary>
		public void TryUpdateMyself()
		{
			try
			{
				Log.Write("Update myself");

				// Only the first available update of the updater is installed.
				Update update = _productMyself.Updates[0];
				if (update == null)
					return;

				// Downloads synchronously, then extracts the archive into its own version folder.
				update.DownloadUpdate();

				string strUpdateFolder = Path.Combine(Common.LocalUpdateFolder, _productMyself.Folder);
				strUpdateFolder = Path.Combine(strUpdateFolder, update.Version.ToString());
				Log.Write("Extract update to: " + strUpdateFolder);
				BackupRestore backupRestore = new BackupRestore(BackupRestore.Operation.Restore, null);
				backupRestore.Prepare(Path.Combine(strUpdateFolder, update.FileName));
				Log.Write("\tFiles in archive: " + backupRestore.TotalFilesCount);
				backupRestore.Restore(strUpdateFolder);

				// Copies each extracted top-level file except .zip into the install path and
				// deletes it from the update folder; .exe and .dll files other than updater.exe
				// get a "_" prefix, so Update.exe becomes _Update.exe instead of overwriting the
				// running files.
				foreach (var file in Directory.GetFiles(strUpdateFolder))
				{
					string fileExtName = Path.GetExtension(file);
					if (fileExtName == ".zip")
						continue;

					string path = Path.Combine(_productMyself.InstallPath, Path.GetFileName(file));
					if (fileExtName == ".exe" || fileExtName == ".dll")
					{
						if (Path.GetFileName(file) != "updater.exe")
							path = Path.Combine(_productMyself.InstallPath, "_" + Path.GetFileName(file));
					}
					Log.Write("\tCopy from " + file + " to " + path);
					Common.CopyFile(file, path);
					Common.DeleteFile(file);
				}

				_productMyself.CurrentVersion = update.Version;

				// Starts updater.exe with this process id as its only argument, then exits at
				// once.
				string strPID = Process.GetCurrentProcess().Id.ToString();

				Log.Write("Current process id: " + strPID);
				Log.Write("Begin to update myself");
				Process.Start(Path.Combine(_productMyself.InstallPath, "updater.exe"), strPID);
				System.Environment.Exit(0);
			}
			catch (Exception ex)
			{
				Log.Write("MainForm::TryUpdateMyself failed", ex, Log.LogType.Error);
			}
		}

		#endregion

		#region Controls events

		private void UpdateBtn_Click(object sender, EventArgs e)
		{
			Product product = Common.product;
			DialogResult dr;

			// Warns before moving from a personal version to a regular one; Updates[0] is the
			// first update to apply.
			if (product.CurrentVersion.Personal && !product.Updates[0].Version.Personal)
			{
				dr = Common.MsgBox("В данный момент установлена версия с персональным обновлением.\r\nОбновлять на обычную версию крайне не рекомендуется!\r\nПродолжить обновление?", "Персональное обновление", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (dr == DialogResult.No)
					return;
			}

			// Without fWiFiProf_Kiosk the OneC processing files are not updated by this program,
			// so the user is warned to update them by hand; SyncUtil is exempt.
			if (!Common.fWiFiProf_Kiosk && Common.Is1C && Common.IsComponentAvailable(Common.Component.Server))
			{
				if (Common.DriverType != Common.driverType.SyncUtil)
				{
					dr = Common.MsgBox("После завершения обновления необходимо вручную обновить обработки драйвера в программах \"1С:Предприятие\"! (см. документацию к драйверу)\r\nПродолжить обновление?", "Обработки 1С", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (dr == DialogResult.No)
						return;
				}
			}

			if (Common.fWiFiProf_Kiosk && Common.Is1C && Common.IsComponentAvailable(Common.Component.Server))
			{
				Common.MsgBox("Во время обновления будет несколько раз запущена программа \"1С:Предприятие 8\"", "Обновление",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// Blocks every action that could start a second long operation until the update ends.
			UpdateBtn.Enabled = false;
			CreateArchiveBtn.Enabled = false;
			RestoreArchiveBtn.Enabled = false;
			UpdateRemoteDevicesBtn.Enabled = false;
			CheckPersonalUpdatesBtn.Enabled = false;
			archivesList.Enabled = false;

			_pbUpdate.Value = 0;
			_pbUpdate.Maximum = 0;

			panel_3.BringToFront();

			_nUpdateIndex = 0;
			listViewUpdate.Items.Clear();

			// The whole step list is built up front; each conditional row here must match a
			// SetStatus pair in the methods that run later, or later statuses land on the wrong
			// rows.
			AddItem("Подготовка к обновлению", StatusImage.Info, true);
			if (Common.IsComponentAvailable(Common.Component.Server))
			{
				AddItem(dictStatus[Status.StopServices], StatusImage.Pause, 1);
			}
			AddItem(dictStatus[Status.Backup], StatusImage.Pause, 1);

			bool fUpdateClient = false;
			foreach (var update in product.Updates)
			{
				string strOut = "Обновление на версию " + update.Version;
				if (update.IsPartial)
				{
					strOut += ", частичное";
				}
				else
				{
					strOut += ", полное";
				}
				// Each update gets a header row and its Download, optional MergeConfigs, optional
				// OneC and CopyFiles rows.
				AddItem(strOut, StatusImage.Info, true);
				AddItem(dictStatus[Status.Download], StatusImage.Pause, 1);
				if (Common.IsComponentAvailable(Common.Component.ControlPanel))
				{
					AddItem(dictStatus[Status.MergeConfigs], StatusImage.Pause, 1);
				}
				if (Common.fWiFiProf_Kiosk &&
					Common.Is1C &&
					Common.IsComponentAvailable(Common.Component.Server))
				{
					AddItem(dictStatus[Status.OneC], StatusImage.Pause, 1);
				}

				AddItem(dictStatus[Status.CopyFiles], StatusImage.Pause, 1);

				// One update that needs a client update is enough to offer updating the remote
				// devices at the end.
				if (update.IsUpdateClient)
					fUpdateClient = true;
			}

			AddItem("Завершение обновления", StatusImage.Info, true);
			if (Common.IsComponentAvailable(Common.Component.ControlPanel) &&
				Common.DriverType != Common.driverType.InvCheck)
			{
				AddItem(dictStatus[Status.ReregisterDlls], StatusImage.Pause, 1);
			}
			if (Common.IsComponentAvailable(Common.Component.Server))
			{
				AddItem(dictStatus[Status.StartServices], StatusImage.Pause, 1);
			}
			if (Common.IsComponentAvailable(Common.Component.ClientInstaller) &&
				Common.fActiveSync && fUpdateClient)
			{
				AddItem(dictStatus[Status.UpdateRemoteDevices], StatusImage.Pause, 1);
			}
			AddItem(dictStatus[Status.Ready], StatusImage.Pause, 1);

			//
			// BeforeUpdate
			//
			bool fUpdated = true;
			// BeforeUpdate reports failure only through ExitCode; on Error, services are restarted
			// and the form returns to the version panel.
			BeforeUpdate(product);
			if (System.Environment.ExitCode == (int)ThreadExit.Error)
			{
				StartServices();
				panel_2.BringToFront();
				UpdateBtn.Enabled = true;
				return;
			}

			// Updates are installed in list order; the first failure stops the rest and
			// AfterUpdate is skipped.
			foreach (var update in product.Updates)
			{
				if (!UpdateProduct(update))
				{
					fUpdated = false;
					break;
				}
			}

			//
			// AfterUpdate
			//
			if (fUpdated)
				AfterUpdate(product, fUpdateClient);
		}

		#endregion

		#region Service functions

		/// <summary>
		/// Header rows use the Info image, which SetStatus recognises and skips, and a dark grey
		/// background; passing true selects this overload.
		/// </summary>
		private ListViewItem AddItem(string strText, StatusImage imageStatus, bool fHeader = false)
		{
			ListViewItem item = new ListViewItem(strText, (int)imageStatus);
			if (fHeader)
				item.BackColor = Color.DarkGray;

			return listViewUpdate.Items.Add(item);
		}

		/// <summary>
		/// Indented step row; passing an int selects this overload.
		/// </summary>
		private ListViewItem AddItem(string strText, StatusImage imageStatus, int nIndent = 0)
		{
			ListViewItem item = new ListViewItem(strText, (int)imageStatus);
			item.IndentCount = nIndent;
			
			return listViewUpdate.Items.Add(item);
		}

		/// <summary>
		/// Set action status
		/// </summary>
		public void SetStatus(StatusImage statusImage)
		{
			// Moves one step through listViewUpdate: a header row at _nUpdateIndex is skipped, Run
			// marks the current row without moving, and any other image marks the row, greys it
			// and moves on, so a step is Run then Success on the same row. Errors are logged and
			// swallowed.
			try
			{
				//
				// Пропуск заголовка
				//
				if (_nUpdateIndex < listViewUpdate.Items.Count)
				{
					// Only one header row is skipped per call.
					if (listViewUpdate.Items[_nUpdateIndex].ImageIndex == (int)StatusImage.Info)
						_nUpdateIndex++;
				}

				//
				// Выполнение
				//
				if (statusImage == StatusImage.Run)
				{
					// With _nUpdateIndex past the last row this throws
					// ArgumentOutOfRangeException, which the catch logs.
					listViewUpdate.Items[_nUpdateIndex].ImageIndex = (int)statusImage;
					Cursor.Current = Cursors.WaitCursor;
				}
				else
				{
					//
					// Успешно завершено/проигнорино/отменено/есть предупреждение
					//
					if (listViewUpdate.Items.Count > _nUpdateIndex)
					{
						listViewUpdate.Items[_nUpdateIndex].ImageIndex = (int)statusImage;
						listViewUpdate.Items[_nUpdateIndex].BackColor = Color.LightGray;
						_nUpdateIndex++;
					}
					Cursor.Current = Cursors.Default;
				}

				// Clears the progress caption at each step change.
				_pbUpdate.Text = "";
				if (_nUpdateIndex < listViewUpdate.Items.Count)
					listViewUpdate.EnsureVisible(_nUpdateIndex);
				Application.DoEvents();
			}
			catch (Exception ex)
			{
				Log.Write("SetAction", ex, Log.LogType.Error);
			}
		}

		/// <summary>
		/// Если выбрать элемент списка в форме обновлений, то будет отменено выделение
		/// </summary>
		private void listViewUpdate_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Deselects at once so the list stays display-only and the row colours stay visible.
			if (e.IsSelected)
				e.Item.Selected = false;
		}

		#endregion

		/// <summary>
		/// Повторная попытка проверки обновлений в случае ошибки
		/// </summary>
		private void linkLabelCheckUpdateAgain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// By now _fUpdateMyself is false, so this re-checks Common.product only.
			MainForm_Shown(null, null);
		}

		private void ReadyBtn_Click(object sender, EventArgs e)
		{
			// Returns to the version panel, re-runs the check for Common.product, then re-enables
			// the controls; RestoreArchiveBtn stays off until a row is selected.
			panel_2.BringToFront();
			ReadyBtn.Enabled = false;

			Thread thread = new Thread(CheckUpdateThread);
			thread.Name = "Check Update";
			thread.Start(new object[] { Common.product, null });
			while (!_eventCheckUpdate.WaitOne(0, false))
			{
				Application.DoEvents();
			}

			CreateArchiveBtn.Enabled = true;
			RestoreArchiveBtn.Enabled = false;
			CheckPersonalUpdatesBtn.Enabled = true;
			UpdateRemoteDevicesBtn.Enabled = true;
			archivesList.Enabled = true;
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
		{
			// Only logs; the runtime still ends the process after the event.
			Exception ex = (Exception)args.ExceptionObject;
			Log.Write("Unhandled exception: ", ex, Log.LogType.Error);
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// While _fUpdating, closing is refused without asking.
			if (_fUpdating)
			{
				e.Cancel = true;
			}
			else
			{
				// _fClosed is set before the question and cleared on No; UpdateProduct's download
				// loop reads it and returns false.
				_fClosed = true;
				if (_fCloseSilent == false)
				{
					var dr = Common.MsgBox("Вы уверены что хотите закрыть программу?", "Обновление драйвера Клеверенс",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dr == DialogResult.No)
					{
						e.Cancel = true;
						_fClosed = false;
					}
				}
			}
		}

		private void miProxy_Click(object sender, EventArgs e)
		{
			// Loads the current ProxyManager values into the dialog and saves whatever it holds
			// afterwards, whatever the dialog result.
			ProxySettingsForm proxyForm = new ProxySettingsForm();
			proxyForm.Hostname = ProxyManager.Hostname;
			proxyForm.Port = ProxyManager.Port;
			proxyForm.Username = ProxyManager.Username;
			proxyForm.Password = ProxyManager.Password;

			proxyForm.ShowDialog();
			ProxyManager.Hostname = proxyForm.Hostname;
			ProxyManager.Port = proxyForm.Port;
			ProxyManager.Username = proxyForm.Username;
			ProxyManager.Password = proxyForm.Password;
			ProxyManager.Save();
			proxyForm.Dispose();
		}

		private void miArchiveUpdate_Click(object sender, EventArgs e)
		{
			// Rescans the backup folder and rebuilds the list.
			Cursor.Current = Cursors.WaitCursor;
			archivesList.Items.Clear();
			Common.product.FindAvailableBackups();
			UpdateArchiveList(Common.product);
			Cursor.Current = Cursors.Default;
		}

		private void miArchiveOpenFolder_Click(object sender, EventArgs e)
		{
			// Opens BackupFolder through the shell, which shows it in the default file browser.
			Process.Start(Common.product.BackupFolder);
		}
	}
}
