/*
 * Lets the user pick a printer from a list and stores it in the session under the template key
 * held in SelectedPrinter. Each time the action begins, a short timer starts FillListBox, which
 * gathers server printers, runs Bluetooth discovery (items arrive through OnBluetoothDeviceFound
 * and OnBluetoothDiscoveryCompleted) and adds entries for URL, image and wizard printers. Picking
 * an item goes through SetSelectedItem, which may swap the list for a model or folder list before
 * the printer is stored and optionally set up with a "printer_setup" label. Each such sub-list
 * pushes its state onto StackCall, so finishing while isSelectedPrinterModel is true steps back
 * one screen instead of closing the action.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Alnotor.Compact;
using Alnotor.CompactForms;
using Alnotor.Infrastructure;
using Alnotor.Printing;
using Label = Alnotor.CompactForms.Label;
using ListBox = Alnotor.CompactForms.ListBox;
using Button = Alnotor.CompactForms.Button;
using CheckBox = Alnotor.CompactForms.CheckBox;
using MessageBox = Alnotor.CompactForms.MessageBox;

namespace Alnotor.Warehouse.Compact
{	
	public class PrinterSelectAction : VisualAction
	{	
		private Label infoLabel;
		private ListBox listBox;
		private Button refreshButton;
		private Button selectButton;
		private CheckBox filterCheckBox;
		/// <summary>
		/// Mirrors filterCheckBox; when false, Bluetooth devices that are not mobile printers are
		/// also listed, in light gray.
		/// </summary>
		private bool IsFilterTurnedOn;
		/// <summary>
		/// Device whose model is still being chosen from the model or folder list; SetSelectedItem
		/// applies a chosen string tag to it.
		/// </summary>
		private IPrinterDevice selectedPrinterDevice;

		public PrinterSelectAction()
		{
			// The icons are static, so they are loaded from the embedded resources only once and
			// shared by every instance.
			if (printerIcon == null)
			{
				printerIcon = new Bitmap(
					typeof(PrinterSelectAction).Assembly.GetManifestResourceStream(
						@"Alnotor.Warehouse.Compact.Images.mobile_printer.png"));
			}
			if (unknownBTDeviceIcon == null)
			{
				unknownBTDeviceIcon = new Bitmap(
					typeof(PrinterSelectAction).Assembly.GetManifestResourceStream(
						@"Alnotor.Warehouse.Compact.Images.unknown_device.png"));
			}
			if (folderIcon == null)
			{
				folderIcon = new Bitmap(
					typeof(PrinterSelectAction).Assembly.GetManifestResourceStream(
						@"Alnotor.Warehouse.Compact.Images.outline_folder_black_24.png"));
			}
			// Kept in a field so the same delegate instance can be both removed from and added to
			// the form's AfterClose event without stacking duplicates.
			afterClosePFDelegate = new AfterCloseSelectWiFiPrinterForm(afterCloseSelectWiFiPrinterForm);
		}

		private string welcomeText = LR.Get("Entered: ");

		public string WelcomeText
		{
			get { return welcomeText; }
			set { welcomeText = value; }
		}

		/// <summary>
		/// Picks the header text for the list: empty outside model selection, "Select a model:"
		/// when flFillModels says the list holds models, otherwise "Select a folder:".
		/// </summary>
		private void SetWelcomeText()
		{
			if (!isSelectedPrinterModel)
			{
				welcomeText = "";
				return;
			}
			if (flFillModels)
			{
				welcomeText = LR.Get("Select a model:");
				return;
			}
			welcomeText = LR.Get("Select a folder:");
		}

		private PrintersSource printersSource = PrintersSource.Bluetooth;
		public PrintersSource PrintersSource
		{
			get { return printersSource; }
			set { printersSource = value; }
		}

		/// <summary>
		/// Default key; braces are added around it when it is used as a session template key if
		/// they are missing.
		/// </summary>
		private string selectedPrinter = "{SelectedPrinter}";
		public string SelectedPrinter
		{
			get { return selectedPrinter; }
			set { selectedPrinter = value; }
		}

		/// <summary>
		/// Clears the cached label types so they are read again for this run and turns the filter
		/// on. The checkbox handler is re-attached here because RemoveControls detaches it when the
		/// action is left.
		/// </summary>
		public override void Begin()
		{
			labelTypesInDevice = null;
			IsFilterTurnedOn = true;
			base.Begin();
			AfterBegin();
			filterCheckBox.Checked = IsFilterTurnedOn;
			filterCheckBox.CheckStateChanged -= filterCheckBox_CheckStateChanged;
			filterCheckBox.CheckStateChanged += filterCheckBox_CheckStateChanged;
		}

		/// <summary>
		/// Also the root entry of StackCall, so stepping back from the first sub-list calls this
		/// again and rebuilds the starting screen. Clearing the stack first drops any sub-list
		/// states left from an earlier run.
		/// </summary>
		private void AfterBegin()
		{
			base.Begin();

			StackCall.Clear();
			StackCall.Push(new StackCall(false,false,AfterBegin));
			welcomeText = "";
			SetControls();
			DisconnectAllActive();
			LocateControls();
			listBox.Focus();
			// The list is filled later by the timer, so the screen is laid out before the search
			// starts.
			InitFillList();
			isSelectedPrinterModel = false;
			selectedUrl = null;
			selectedPrinterDevice = null;
			
		}
		
		private System.Windows.Forms.Timer fillTimer = new System.Windows.Forms.Timer();

		/// <summary>
		/// For fill list 
		/// </summary>
		private void InitFillList()
		{
			fillTimer.Interval = 300;
			fillTimer.Tick -= fillTimer_Tick;
			fillTimer.Tick += fillTimer_Tick;
			fillTimer.Enabled = true;
		}

		private void fillTimer_Tick(object sender, EventArgs e)
		{
			// Disabling on the first tick makes the timer fire only once per InitFillList call.
			fillTimer.Enabled = false;
			FillListBox();	
		}

		/// <summary>
		/// Nulling the controls makes SetControls take its create branch again, because it tests
		/// infoLabel for null.
		/// </summary>
		protected override void OnStartupInitialize()
		{
			base.OnStartupInitialize();
			infoLabel = null;
			listBox = null;
			refreshButton = null;
			selectButton = null;
		}

		/// <summary>
		/// Stopping the timer keeps a pending fill from running after the controls are hidden.
		/// </summary>
		public override void BeforeLeave()
		{
			fillTimer.Enabled = false;
			RemoveControls();
		}

		protected override void DisposeInternalResources()
		{
			infoLabel = null;
			listBox = null;
			refreshButton = null;
			selectButton = null;
			filterCheckBox = null;
		}

		protected void SetControls()
		{	
			// If first start - create controls
			// else - refresh only controls params
			Session.WorkspaceForm.SuspendLayout();

			// infoLabel being null is the sign that no controls exist yet; all five controls are
			// created and added to Flow together, so the other fields are assumed set whenever
			// infoLabel is.
			if (infoLabel == null)
			{				
				infoLabel = new Label();
				listBox = new ListBox();

				filterCheckBox = new CheckBox();
				filterCheckBox.Checked = true;
				IsFilterTurnedOn = true;
				filterCheckBox.Text = LR.Get("Display only matching");
				filterCheckBox.CheckStateChanged += filterCheckBox_CheckStateChanged;

				infoLabel.ForeColor = Color.Black;
				infoLabel.Font = FormStyle.CurrentStyle.BiggerFont;

				listBox.DrawBorder = true;
				listBox.ForeColor = Color.Black;
				listBox.SelectedIndex = -1;
				listBox.SelectedItem = null;
				listBox.Enabled = true;
				listBox.TextColor = Color.Black;

				refreshButton = new Button();
				refreshButton.QuickNumber = 0;
				refreshButton.Text = LR.Get("Refresh");
				refreshButton.Click += new System.EventHandler(refreshButton_Click);

				selectButton = new Button();
				selectButton.QuickNumber = 1;
				selectButton.Text = LR.Get("Select");
				selectButton.Click += new System.EventHandler(selectButton_Click);

				Flow.Controls.Add(infoLabel);
				Flow.Controls.Add(filterCheckBox);
				Flow.Controls.Add(listBox);
				Flow.Controls.Add(refreshButton);
				Flow.Controls.Add(selectButton);
			}

			infoLabel.SetOrUpdateTemplatedText(welcomeText);
			// A label with only whitespace is hidden, and LocateControls then moves the checkbox
			// and list up.
			if (infoLabel.Text.Trim() == "")
			{
				infoLabel.Visible = false;
			}
			else
			{
				infoLabel.Visible = true;
			}

			refreshButton.Visible = true;
			selectButton.Visible = true;

			// The buttons stay disabled until FillListBox or the discovery callbacks find
			// something.
			refreshButton.Enabled = false;
			selectButton.Enabled = false;

			listBox.Items.Clear();
			listBox.Visible = true;
			// Each handler is removed before it is added, so calling SetControls on every Begin
			// never stacks duplicate subscriptions.
			listBox.SelectedIndexChanged -= listBox_SelectedIndexChanged;
			listBox.SelectedIndexChanged += listBox_SelectedIndexChanged;
			listBox.ItemClick -= listBox_ItemClick;
			listBox.ItemClick += listBox_ItemClick;


			Flow.GotFocus -= Flow_GotFocus;
			Flow.KeyDown -= Flow_KeyDown;
			listBox.KeyDown -= listBox_KeyDown;

			Flow.GotFocus += Flow_GotFocus;
			Flow.KeyDown += Flow_KeyDown;
			listBox.KeyDown += listBox_KeyDown;
		}
		private const string serverPrinterName = "Server printer";
		/// <summary>
		/// True when the current sub-list holds printer models rather than label folder names; it
		/// also selects which list GetPrinerModels builds next and whether CheckDirModel checks
		/// anything.
		/// </summary>
		private bool flFillModels = false;
		/// <summary>
		/// Set after the add-printer wizard runs; while it is true, clicking an item does not
		/// finish the action.
		/// </summary>
		private bool gotNewPrinter = false;

		#region IS - Printing

		/// <summary>
		/// Changing the filter repeats the whole search, so devices hidden or shown by the filter
		/// appear after a new discovery.
		/// </summary>
		private void filterCheckBox_CheckStateChanged(object sender, EventArgs e)
		{	
			IsFilterTurnedOn = filterCheckBox.Checked;
			FillListBox();
			listBox.Focus();
		}

		/// <summary>
		/// Set before refilling after the wizard so the next FillListBox skips the "Bluetooth not
		/// available" message once; FillListBox clears it again after skipping.
		/// </summary>
		private bool suppressBluetoothError = false;
		
		/// <summary>
		/// Any exception from CanConnect counts as a failed connection; the wait message is removed
		/// in every case before the error box is shown.
		/// </summary>
		private bool testWiFiPrinter(TcpIpDevice device)
		{
			this.BeginShowWaitMessage(LR.Get("...connecting to printer..."));
			bool cc;
			try
			{
				cc = device.CanConnect();
			}
			catch (Exception)
			{
				cc = false;
			}
			finally
			{
				this.EndShowWaitMessage();
			}
			if (!cc)
			{
				MessageBox.Show(LR.Get("Error connecting the printer. Check the IP address and connection port."));
			}
			return cc;
		}

		/// <summary>
		/// True while a model or folder list or the URL form is on screen; selection handlers then
		/// do not call OnFinished, and OnFinished steps back instead of closing.
		/// </summary>
		private bool isSelectedPrinterModel = false;

		private string selectedUrl;

		/// <summary>
		/// Set when the URL form is opened; the close handler ignores a closed form unless this is
		/// set.
		/// </summary>
		private bool selectWiFiPrinterFormRun;
		private AfterCloseSelectWiFiPrinterForm afterClosePFDelegate;

		/// <summary>
		/// Runs when the URL form closes. A cancelled form only leaves model selection. Otherwise
		/// the printer is stored under the braced key, TCP/IP printers are test-connected, and a
		/// model that is neither known nor a folder is reset to Unknown. Empty or Unknown models
		/// are probed on the printer, and if the model is still unknown or has no label folder, the
		/// model list is shown and the method returns without finishing. Otherwise setup runs
		/// unless the device is an image printer or the label types are exactly LBL.
		/// </summary>
		private void afterCloseSelectWiFiPrinterForm(SelectWiFiPrinterForm wff)
		{
			if (!wff.IsResultOK
				|| !selectWiFiPrinterFormRun)
			{
				isSelectedPrinterModel = false;
				return;
			}

			wff.AfterClose -= afterClosePFDelegate;
			selectWiFiPrinterFormRun = false;
			isSelectedPrinterModel = false;
			
			try
			{
				selectedUrl = wff.Url;
				IPrinterDevice device = wff.Result;
				{
					AssignChange ac;
					// Example: "SelectedPrinter" becomes "{SelectedPrinter}", while "{P}" is used
					// as it is.
					string key = this.selectedPrinter.StartsWith("{") && this.selectedPrinter.EndsWith("}") ?
						this.selectedPrinter : "{" + this.selectedPrinter + "}";
					this.Session.SetTemplateValue(key, PrinterFactory.GetPrinterView(device, selectedUrl), out ac);

					// Testing selected WiFi printer for access
					TcpIpDevice tcpIp = device as TcpIpDevice;
					if (tcpIp != null &&  !testWiFiPrinter(tcpIp))
					{
						// A failed connection test returns before OnFinished, so the action stays
						// open with the printer already stored.
						return;
					}

					PrinterBase printerBase = device as PrinterBase;
					bool ispPinter = !(device is ImagePrinter);
					if (ispPinter && printerBase != null)
					{
						if (!string.IsNullOrEmpty(device.PrinterModel) &&
							!PrintHelper.IsPrinterModelOrDir(device.PrinterModel))
						{
							printerBase.SetPrinterModel(BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown]);
						}
						if (ispPinter && printerBase != null)
						{
							if (string.IsNullOrEmpty(device.PrinterModel) ||
								device.PrinterModel == BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown])
							{
								CheckPrinterModel(printerBase);
							}
						}
					}
					if ((ispPinter && (string.IsNullOrEmpty(device.PrinterModel) ||
						device.PrinterModel == BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown])) ||
						!CheckDirModel(device.PrinterModel))
					{
						if (string.IsNullOrEmpty(device.PrinterModel) || !CheckDirModel(device.PrinterModel))
						{ // Fill model list
							// When the model list opens, the device is remembered and the method
							// returns; the user's pick is then handled by SetSelectedItem.
							if (FillModelListBox(null, device))
							{
								selectedPrinterDevice = device;
								isSelectedPrinterModel = true;
								return;
							}
						}
					}
					bool doSetup = !(device is ImagePrinter);
					if (doSetup)
					{
						if (PrintHelper.GetLabelTypes() == LabelTypesForDevice.LBL)
						{
							doSetup = false;
						}
					}
					if (doSetup)
					{
						LabelTemplate lbl;
						if (string.IsNullOrEmpty(device.PrinterModel))
						{
							lbl = LabelTemplate.GetTemplate("printer_setup", device.Name);
						}
						else
						{
							lbl = LabelTemplate.GetTemplate("printer_setup", device.Name, device.PrinterModel);
						}
						if (lbl != null)
						{
							setupPrinter(lbl, device);
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.Session.WorkspaceForm.HideWaitMessage(this);
				Cursor.Current = Cursors.Default;
				this.listBox.Enabled = true;
				Log.Write("printer setup", ex);
				MessageBox.Show(LR.Get("Printer initialization error. Printing possible, but correctness not guaranteed."));
			}
			this.OnFinished();
		}

		private void selectWiFiPrinter_Click()
		{
			// Pushing this call lets stepping back from a later model list reopen the URL form.
			StackCall.Push(new StackCall(false, false, selectWiFiPrinter_Click));
			SelectWiFiPrinterForm wff = (SelectWiFiPrinterForm)FormStack.Show(typeof(Alnotor.Warehouse.Compact.SelectWiFiPrinterForm));
			wff.AfterClose -= afterClosePFDelegate;
			wff.AfterClose += afterClosePFDelegate;
			selectWiFiPrinterFormRun = true;
		}

		private void refreshButton_Click(object sender, EventArgs e)
		{
			// The Enabled check matters because Flow_KeyDown calls this handler directly from the
			// 0 key.
			if (!refreshButton.Enabled)
			{
				return;
			}

			FillListBox();
			listBox.Focus();
		}

		private void selectButton_Click(object sender, EventArgs e)
		{
			// Also reached from the 1 key, so a disabled button must not act.
			if (!selectButton.Enabled)
			{
				return;
			}

			if (listBox.Items.Count > 0 && listBox.SelectedItem != null)
			{
				SetSelectedItem();
				if (!isSelectedPrinterModel)
				{
					// When SetSelectedItem opened a sub-list or form, isSelectedPrinterModel is
					// true and the action stays open.
					OnFinished();
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////

		public override void LocateControls()
		{			
			infoLabel.Font = FormStyle.CurrentStyle.BiggerFont;

			Session.WorkspaceForm.SuspendLayout();
			// Example: a Flow 240 wide gives width 236; Refresh sits at x 2 with width 117 and
			// Select at x 122 with width 116, both 26 high and 28 above the bottom. With
			// Flow.Height 300 and the list top at 40, the list is 300-40-2-28 = 230 high.
			int width = Flow.Size.Width - 4;
			int widthButton = width;

			if (infoLabel.Visible)
			{
				infoLabel.Location = new Point(2, 2);
				infoLabel.Size = new Size(width, infoLabel.Height);
			}

			filterCheckBox.Font = FormStyle.CurrentStyle.NormalFont;
			int tsFilter;
			if (filterCheckBox.Visible)
			{
				filterCheckBox.Size = new Size(width, filterCheckBox.Height);
				filterCheckBox.Location = new Point(2, infoLabel.Visible ? 2 + infoLabel.Height : 2);
				tsFilter = filterCheckBox.Height;
				filterCheckBox.Show();
			}
			else
			{
				tsFilter = 0;
				filterCheckBox.Hide();
			}

			if (infoLabel.Visible)
			{
				listBox.Location = new Point(2, infoLabel.RealBottom + 1 + tsFilter);
			}
			else
			{
				listBox.Location = new Point(2, tsFilter + 1);
			}

			this.refreshButton.Bounds = new Rectangle(2, Flow.Height - 28, (width - 2) / 2, 26);
			this.selectButton.Bounds = new Rectangle(6 + (width - 4) / 2, Flow.Height - 28, (width - 4) / 2, 26);
			listBox.Size = new Size(widthButton, Flow.Height - listBox.Top - 2 - 28);
		}
		/// <summary>
		/// Close devices if it used by another application
		/// </summary>
		protected void DisconnectAllActive()
		{
			// The OR test equals printersSource only when every Bluetooth bit is already set, so
			// without Bluetooth in the source nothing is closed.
			if ((this.printersSource | PrintersSource.Bluetooth) != this.printersSource)
			{
				return;
			}
			try
			{
				// The shared dictionary is locked while it is walked, and any error is logged
				// rather than stopping the action from starting.
				lock (BluetoothInterface.connectedDevices)
				{
					foreach (BluetoothDevice btDevice in BluetoothInterface.connectedDevices.Values)
					{
						if (btDevice.ActiveConnection != null)
						{
							btDevice.CloseActiveConnection();
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write(string.Format(LR.Get("Couldn't close all active bluetooth connections"), this.Name), ex);
			}
		}

		/// <summary>
		/// Detaches the handlers that SetControls and Begin add, so the next Begin re-attaches each
		/// of them once.
		/// </summary>
		protected void RemoveControls()
		{
			if (Flow != null)
			{
				Flow.GotFocus -= Flow_GotFocus;
				Flow.KeyDown -= Flow_KeyDown;
			}
			if (infoLabel != null)
			{
				FormControl frm = infoLabel.ParentForm;
				if (frm != null)
				{
					frm.SuspendLayout();
				}

				infoLabel.Visible = false;
				if (refreshButton != null)
				{
					refreshButton.Visible = false;
				}
				if (selectButton != null)
				{
					selectButton.Visible = false;
				}

				if (listBox != null)
				{
					listBox.Visible = false;
					listBox.KeyDown -= listBox_KeyDown;
					listBox.SelectedIndexChanged -= listBox_SelectedIndexChanged;
					listBox.ItemClick -= listBox_ItemClick;
					if (listBox.Items != null)
					{
						listBox.Items.Clear();
					}
				}

				if (filterCheckBox != null)
				{
					filterCheckBox.Visible = false;
					filterCheckBox.CheckStateChanged -= filterCheckBox_CheckStateChanged;
				}
			}
		}

		/// <summary>
		/// Inserts a non-selectable header item with the given tag at index, shifting the item
		/// there down one place.
		/// </summary>
		private SeparatorListItem SetSeparatorListItem(object tag, int index)
		{
			SeparatorListItem result = new SeparatorListItem(string.Format(
				"<div class=\"__listbox_separator\"> <b  size =\"+1\">{0}</b></div>",
				LR.Get("Server printers")),
				tag
				);
			this.listBox.Items.Insert(index, result);

			return result;
		}

		private static System.Drawing.Image printerIcon;
		private static System.Drawing.Image unknownBTDeviceIcon;
		private static System.Drawing.Image folderIcon;
		/// <summary>
		/// Only used when server printers are in the source; it inserts the "Server printers"
		/// header just before the first item whose tag is a server Printer and stops after that one
		/// insert.
		/// </summary>
		private void CheckServerPrinters()
		{
			if ((this.printersSource | PrintersSource.PrintersBinding) != this.printersSource)
			{
				return;
			}
			for (int i = 0; i < listBox.Items.Count; i++)
			{
				var item = listBox.Items[i];
				if (item != null)
				{
					if (item.Tag is Alnotor.Warehouse.Printer)
					{
						SetSeparatorListItem(null, i);
						return;
					}
				}
				else if (item is SeparatorListItem)
				{
					return;
				}
			}
		}

		/// <summary>
		/// Each server printer becomes an item tagged with its Printer object, which
		/// SetSelectedItem later wraps in a ServerPrinter. Errors are written only to the file log,
		/// so a failed server query leaves the list without server printers and shows no message.
		/// </summary>
		private void AddServerPrinters()
		{
			try
			{
				Alnotor.Warehouse.Printer[] printersAll =
					   DataExchanging.GetPrintersInfo();
				foreach (Alnotor.Warehouse.Printer printer in printersAll)
				{
					string textS = string.Format(
						"<b size=\"+1\">{0}</b>\r\n<r size=\"-2\">{1}\r\n{2}</r>",
						printer.PrinterName, printer.ConnectionString, "");
					this.listBox.Items.Add(
						new ListItem(textS,
							printer, printerIcon));
					this.selectButton.Enabled = true;
				}
				this.CheckServerPrinters();
			}
			catch (Exception ex)
			{
				Log.Write(LR.Get("Filling list of server printers"), ex, Log.LogType.File);
			}
		}

		/// <summary>
		/// pos -1 or a pos equal to the item count appends; any other pos inserts there. The plain
		/// text itself is the tag, and SetSelectedItem compares tags by reference to spot these
		/// entries.
		/// </summary>
		private void AddPrinter(string text, int pos)
		{
			string textS = string.Format(
					 "<b size=\"+1\">{0}</b>", text);
			if (pos == -1 || this.listBox.Items.Count == pos)
			{
				this.listBox.Items.Add(
					new ListItem(textS,
						text, printerIcon));
			}
			else
			{
				this.listBox.Items.Insert(pos,
					new ListItem(textS,
						text, printerIcon));
			}
		}

		private string selectUrlPrinterString = LR.Get("Printer selection by URL ");
		private string selectImagePrinterStr = LR.Get("Print to image ");
		private string selectWizardPrinterString = LR.Get("Add a new printer ");
		/// <summary>
		/// Insert positions 0 and 1 put the URL entry and, when the source is All, the image entry
		/// ahead of any server printers already listed.
		/// </summary>
		private void AddSelectUrlPrinter()
		{
			AddPrinter(selectUrlPrinterString, 0);
			if (this.printersSource == PrintersSource.All)
			{
				AddPrinter(selectImagePrinterStr, 1);
			}
			RefreshListBox();
		}

		/// <summary>
		/// Tests for equality with WiFi or All rather than for a flag bit.
		/// </summary>
		private bool WiFiPrinterSelected
		{
			get { return this.printersSource == PrintersSource.WiFi || this.printersSource == PrintersSource.All; }
		}

		/// <summary>
		/// Rebuilds the list from nothing. When Bluetooth discovery starts, cont is cleared so the
		/// URL and image entries are added by OnBluetoothDiscoveryCompleted once discovery ends
		/// rather than here. The wizard entry is inserted at index 0 last, so it always ends up
		/// first. Example: WiFi source, no discovery and two server printers give wizard, URL
		/// entry, separator, then the two server printers.
		/// </summary>
		private void FillListBox()
		{
			try
			{
				flFillModels = false;
				bool cont = true;
				this.Session.WorkspaceForm.ShowWaitMessage(LR.Get("...searching for printers..."), Color.DarkGray, this);
				if (!filterCheckBox.Visible)
				{
					filterCheckBox.Visible = true;
				}
				this.selectButton.Enabled = false;
				this.refreshButton.Enabled = false;
				this.listBox.Items.Clear();
				LocateControls();
				if ((this.printersSource | PrintersSource.PrintersBinding) == this.printersSource)
				{ // server printers
					this.AddServerPrinters();

					this.Session.WorkspaceForm.HideWaitMessage(this);
					this.refreshButton.Enabled = true;
				}

				if ((this.printersSource | PrintersSource.Bluetooth) == this.printersSource)
				{// bluetooth printers
					if (CommonDevice.Current.Bluetooth != null)
					{
						// An adapter that is present but cannot be enabled aborts the fill through
						// the catch block, which shows "Error searching for printers".
						if (!CommonDevice.Current.Bluetooth.Enable())
						{
							throw new Exception(LR.Get("Error during bluetooth initialization."));
						}
					}
					Cursor.Current = Cursors.WaitCursor;
					this.refreshButton.Enabled = false;
					if (CommonDevice.Current.Bluetooth != null)
					{
						cont = false;
						CommonDevice.Current.Bluetooth.DiscoverDevicesAsync(
							this.OnBluetoothDeviceFound, this.OnBluetoothDiscoveryCompleted);
					}
					else
					{
						if (!suppressBluetoothError)
						{
							Cursor.Current = Cursors.Default;
							AudioPlayer.PlayError();
							MessageBox.Show(
								LR.Get("Bluetooth interface for this device is not available."));

						}
						else
						{
							suppressBluetoothError = false;
						}
						// With no Bluetooth, Refresh is re-enabled only when server printers are
						// also in the source.
						if ((this.printersSource | PrintersSource.PrintersBinding) == this.printersSource)
						{
							this.refreshButton.Enabled = true;
						}
					}

				}

				if (this.WiFiPrinterSelected & cont)
				{
					this.Session.WorkspaceForm.HideWaitMessage(this);
					this.AddSelectUrlPrinter();
				}

				if (this.listBox.Items.Count > 0)
				{
					this.selectButton.Enabled = true;
				}

				this.AddAddPrinterWizard();

				// End filling list
				this.RefreshListBox();
			}
			catch (Exception ex)
			{
				Log.Write(LR.Get("Filling in the list of printers "), ex, Log.LogType.File);
				this.Session.WorkspaceForm.HideWaitMessage(this);
				Cursor.Current = Cursors.Default;
				MessageBox.Show(LR.Get("Error searching for printers"));
				this.refreshButton.Enabled = true;
			}
			finally
			{
				// The wait message is hidden again when server printers were loaded; for Bluetooth
				// it stays until the discovery completes.
				if ((this.printersSource | PrintersSource.PrintersBinding) == this.printersSource)
				{
					this.Session.WorkspaceForm.HideWaitMessage(this);
				}
			}

		}

		private void AddAddPrinterWizard()
		{
			this.AddPrinter(selectWizardPrinterString, 0);
		}

		/// <summary>
		/// Selects the first item, which after FillListBox is the wizard entry.
		/// </summary>
		private void RefreshListBox()
		{
			if (this.listBox.Items.Count > 0)
			{
				this.listBox.SelectedIndex = 0;
			}
			this.listBox.Focus();
			this.listBox.Refresh();
		}

		/// <summary>
		/// Acts as a set check: returns whether the model was already a key and adds it if it was
		/// not. Example: on {"A"}, "B" returns false and adds "B", and a second "B" returns true.
		/// </summary>
		private bool ContainsModel(Dictionary<string, bool> hs, string model)
		{
			bool result = hs.ContainsKey(model);
			if (!result)
				hs[model] = true;

			return result;
		}
		/// <summary>
		/// On the first call with LBL labels or no label types, it returns the known models sorted
		/// with Unknown added last and sets flFillModels. Any other call clears flFillModels and
		/// returns the label folder names sorted, or only Unknown when the label types are 0 or
		/// there are no folders. So two calls in a row switch from a model list to a folder list.
		/// </summary>
		private List<string> GetPrinerModels()
		{
			if (!flFillModels)
			{
				if ((this.LabelTypesInDevice & LabelTypesForDevice.LBL) == LabelTypesForDevice.LBL ||
					this.LabelTypesInDevice == 0)
				{
					List<string> modelsLbl = PrintHelper.GetPrinterModels();
					if (modelsLbl.Count > 0)
					{
						flFillModels = true;
						modelsLbl.Sort(StringComparer.CurrentCultureIgnoreCase);
						modelsLbl.Add(BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown]);
						return modelsLbl;
					}
				}
			}
			flFillModels = false;
			if (this.LabelTypesInDevice == 0)
			{
				return new List<string>() { BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown] };
			}

			List<string> list = new List<string>();
			string labelPath = PathConfiguration.LabelTemplatesPath;
			if (!Directory.Exists(labelPath))
			{
				list.Sort(StringComparer.CurrentCultureIgnoreCase);
				list.Add(BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown]);
				return list;
			}
			string[] files = Directory.GetDirectories(labelPath);
			if (files == null || files.Length == 0)
			{
				list.Sort(StringComparer.CurrentCultureIgnoreCase);
				list.Add(BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown]);
				return list;
			}
			foreach (string file in files)
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(file);
				list.Add(directoryInfo.Name);
			}
			list.Sort(StringComparer.CurrentCultureIgnoreCase);
			return list;
		}

		private string OtherModel
		{
			get { return LR.Get(otherModel); }
		}

		/// <summary>
		/// The action reports changed data whenever a target key is set, whatever was selected.
		/// </summary>
		public override bool IsModifyData
		{
			get { return !(this.selectedPrinter == null || this.selectedPrinter == ""); }
		}

		public override bool Interactive
		{
			get { return true; }
		}

		/// <summary>
		/// Records the current flags, arguments and this method on StackCall before changing
		/// anything, so stepping back restores the screen that was showing before. Returns false,
		/// leaving the current list alone, when no models are found or filling fails.
		/// </summary>
		private bool FillModelListBox(List<string> models, IPrinterDevice printerDevice)
		{
			StackCall.Push(
				new StackCall(isSelectedPrinterModel,flFillModels,models,printerDevice,FillModelListBox));
			if (models == null || models.Count == 0)
			{
				models = GetPrinerModels();
			}

			if (models.Count == 0)
			{
				return false;
			}

			try
			{
				isSelectedPrinterModel = true;
				if (filterCheckBox.Visible)
				{
					filterCheckBox.Visible = false;
				}
				LocateControls();
				refreshButton.Enabled = false;
				listBox.Items.Clear();

				foreach (string model in models)
				{
					AddModelItemToListBox(model);
				}
				SetWelcomeText();
				infoLabel.SetOrUpdateTemplatedText(WelcomeText);
				RefreshListBox();
			}
			catch (Exception ex)
			{
				Log.Write(LR.Get("Filling in the list of printer models "), ex, Log.LogType.File);
				this.Session.WorkspaceForm.HideWaitMessage(this);				
				MessageBox.Show(LR.Get("Error searching for printers"));
				this.refreshButton.Enabled = true;
				return false;
			}
			selectedPrinterDevice = printerDevice;
			isSelectedPrinterModel = true;
			return true;
		}

		/// <summary>
		/// Returns true, meaning nothing to check, unless a model list is active and label types
		/// are known. RAW folders are checked before LBL folders, so a device with both types is
		/// checked only against RAW.
		/// </summary>
		private bool CheckDirModel(string model)
		{
			if (!flFillModels)
			{
				return true;
			}
			if (this.LabelTypesInDevice == 0)
			{
				return true;
			}

			if ((this.LabelTypesInDevice & LabelTypesForDevice.RAW) == LabelTypesForDevice.RAW)
			{
				return PrintHelper.FindTypeLabelDir(model, LabelTypes.RAW);
			}
			else if ((this.LabelTypesInDevice & LabelTypesForDevice.LBL) == LabelTypesForDevice.LBL)
			{
				return PrintHelper.FindTypeLabelDir(model, LabelTypes.LBL);
			}
			return false;
		}

		/// <summary>
		/// Known, Unknown and "Another model" entries show plain; any other model gets a red note
		/// naming its default label folder. A folder icon marks folder lists, which is model
		/// selection without flFillModels.
		/// </summary>
		private void AddModelItemToListBox(string model)
		{
			string textS = null;

			if (model == BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown]
				|| model == this.OtherModel
				|| CheckDirModel(model))
			{
				textS = string.Format("<b size=\"+1\">{0}</b>", model);
			}
			else
			{
				string printerLabelUnknown = PrintHelper.GetDefaultPrinterLabelDir(model);
				textS = "<b size=\"+1\">" + model + "</b>\r\n<r color=\"Red\">" + string.Format(
					LR.Get("There are no labels in the folder \"{0}\""),
						printerLabelUnknown) + "</r>";
			}

			System.Drawing.Image icon2Show = printerIcon;
			if (isSelectedPrinterModel && ! flFillModels)
			{
				icon2Show = folderIcon;
			}
			this.listBox.Items.Add(
					new ListItem(textS,
						model, icon2Show));
		}

		/// <summary>
		/// Ignored once a model list is showing, since discovery can still be running. List changes
		/// are made inside FormStack.Invoke delegates.
		/// </summary>
		private void OnBluetoothDeviceFound(BluetoothDevice device)
		{
			if (isSelectedPrinterModel)
			{
				return;
			}
			//если bluetooth принтер
			if (device is IMobilePrinter && ((IMobilePrinter)device).IsMobilePrinter())
			{
				string deviceModel = ((IMobilePrinter)device).GetMobilePrinterModel();

				if (this.listBox.Items.Count == 0)
				{
					FormStack.Invoke(new ThreadStart(delegate()
					{
						string textS = string.Format(
							"<b size=\"+1\">{0}</b>\r\n<r size=\"-2\">{1}\r\n{2}</r>",
							device.Name, device.AddressStringReverse, deviceModel);
						this.listBox.Items.Add(
							new ListItem(textS, device,
								printerIcon));
						this.selectButton.Enabled = true;
					}));
				}
				else
				{
					//ставим все принтеры перед какеми-то иными устройствами
					int inxM = 0;
					for (int i = 0; i < this.listBox.Items.Count; i++)
					{
						object it = this.listBox.Items[i].Tag;
						if (it is IMobilePrinter && ((IMobilePrinter)it).IsMobilePrinter())
						{
							inxM = i + 1;
						}
					}
					FormStack.Invoke(new ThreadStart(delegate()
					{
						string textS = string.Format(
							"<b size=\"+1\">{0}</b>\r\n<r size=\"-2\">{1}\r\n{2}</r>",
							device.Name, device.AddressStringReverse, deviceModel);
						this.listBox.Items.Insert(inxM, new ListItem(textS, device,
								printerIcon));
						this.listBox.Refresh();
					}));
				}
				return;
			}

			if (!IsFilterTurnedOn)
			{
				FormStack.Invoke(new ThreadStart(delegate()
				{
					ListItem item = new ListItem(
						string.Format(LR.Get("<r size=\"-2\">unknown\r\n<b size=\"+1\">{0}</b>\r\n{1}</r>"),
							device.Name, device.AddressStringReverse),
					   device,
					   unknownBTDeviceIcon
					   );
					item.ForeColor = Color.LightGray;
					item.HighlightForeColor = Color.LightGray;
					this.listBox.Items.Add(item);
					this.selectButton.Enabled = true;
				}));
			}
		}

		/// <summary>
		/// The URL and image entries are added only if the user has not moved on to a model list
		/// meanwhile; Refresh comes back on here because FillListBox turned it off for the
		/// discovery.
		/// </summary>
		private void OnBluetoothDiscoveryCompleted()
		{
			FormStack.Invoke(new ThreadStart(delegate()
			{
				if (this.WiFiPrinterSelected && !isSelectedPrinterModel)
				{
					//wifi printer select
					this.AddSelectUrlPrinter();
				}
				this.Session.WorkspaceForm.HideWaitMessage(this);
				Cursor.Current = Cursors.Default;
				this.refreshButton.Enabled = true;
				this.RefreshListBox();
			}));
		}

		/// <summary>
		/// The old message is removed first, and Refresh and Update repaint Flow before the
		/// blocking call that follows.
		/// </summary>
		private void BeginShowWaitMessage(string message)
		{
			this.Session.WorkspaceForm.HideWaitMessage(this);
			this.Session.WorkspaceForm.ShowWaitMessage(LR.Get(message), Color.Black, this);

			Cursor.Current = Cursors.WaitCursor;
			this.Flow.Refresh();
			this.Flow.Update();
			Cursor.Current = Cursors.WaitCursor;
		}

		private void EndShowWaitMessage()
		{
			Cursor.Current = Cursors.Default;
			this.Session.WorkspaceForm.HideWaitMessage(this);
		}

		/// <summary>
		/// Prints the setup label to the device and then blocks the calling thread for 42 seconds.
		/// The list and buttons stay disabled meanwhile and only the list is enabled again at the
		/// end.
		/// </summary>
		private void setupPrinter(LabelTemplate label, IStreamDevice streamDevice)
		{
			this.Session.WorkspaceForm.ShowWaitMessage(LR.Get("... initializing the printer..."), Color.Black, this);
			this.refreshButton.Enabled = false;
			this.listBox.Enabled = false;
			this.selectButton.Enabled = false;
			this.Flow.Update();
			Cursor.Current = Cursors.WaitCursor;
			label.PrintTo(streamDevice, this.Session);
			this.Session.WorkspaceForm.HideWaitMessage(this);
			this.Session.WorkspaceForm.ShowWaitMessage(LR.Get("... waiting for printer restart..."), Color.Black, this);
			Cursor.Current = Cursors.WaitCursor;
			this.Flow.Refresh();
			this.Flow.Update();
			
			// wait while printer restarts - seconds
			Thread.Sleep(42000);

			Cursor.Current = Cursors.Default;
			this.listBox.Enabled = true;
			this.Session.WorkspaceForm.HideWaitMessage(this);
		}

		/// <summary>
		/// Returns true when a model or folder list was opened instead. A model with no label
		/// folder goes straight to the list. Otherwise the user is asked to confirm; Yes returns
		/// false to keep the model, and No clears flFillModels so the list is built again.
		/// </summary>
		private bool CheckModel(string model, IPrinterDevice printerDevice)
		{
			if (!CheckDirModel(model))
			{
				if (FillModelListBox(null, printerDevice))
				{
					selectedPrinterDevice = printerDevice;
					isSelectedPrinterModel = true;
					return true;
				}
				return false;
			}

			string question = string.Format(LR.Get("Model selected {0}\r\nAre you sure?"), model);
			string title = LR.Get("Checking model");
			if (MessageBox.ShowYesNo(question, title))
			{
				return false;
			}
			flFillModels = false;
			if(FillModelListBox(null, printerDevice))
			{
				selectedPrinterDevice = printerDevice;
				isSelectedPrinterModel = true;
				return true;
			}
			return false;
			
		}

		private LabelTypesForDevice? labelTypesInDevice;
		/// <summary>
		/// Read once per run and cached; Begin clears the cache.
		/// </summary>
		private LabelTypesForDevice LabelTypesInDevice
		{
			get
			{
				if (!labelTypesInDevice.HasValue)
				{
					labelTypesInDevice = PrintHelper.GetLabelTypes();
				}
				return labelTypesInDevice.Value;
			}
		}

		/// <summary>
		/// The printer is probed when its model is empty, pipe-separated or "Another model". A
		/// known model afterwards sets flFillModels, so later directory checks apply to it.
		/// </summary>
		private void CheckPrinterModel(PrinterBase printer)
		{
			string devModel = printer.PrinterModel;
			if (string.IsNullOrEmpty(devModel) || devModel.Contains("|") || devModel == OtherModel)
			{ // try to get model and language on printer
				try
				{
					BeginShowWaitMessage(LR.Get("...searching printer model..."));
					this.listBox.Enabled = false;
					printer.CheckModelAndLanguage();
				}
				finally
				{
					EndShowWaitMessage();
					this.listBox.Enabled = true;
				}
			}
			if (!string.IsNullOrEmpty(printer.PrinterModel)
				&& printer.PrinterModel != BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown])
			{
				flFillModels = true;
			}
		}

		/// <summary>
		/// Handles one pick from whichever list is showing. Special entries are recognized by
		/// reference to their own text strings and open the URL form, store the image printer or
		/// run the wizard. Server printers are stored wrapped, and Bluetooth devices are wrapped
		/// and probed. A string tag is a model or folder chosen for selectedPrinterDevice. A device
		/// whose model is missing, ambiguous or without a label folder leads to another list and an
		/// early return. Otherwise the printer is stored and, if a setup label exists, set up.
		/// </summary>
		private void SetSelectedItem()
		{
			if (String.IsNullOrEmpty(this.selectedPrinter))
				return;

			if (this.listBox.SelectedItem == null)
				return;

			if (this.listBox.SelectedItem.Tag == null)
				return;

			if (filterCheckBox != null)
			{
				filterCheckBox.Visible = false;
			}

			// Choosing "Another model" in a model list opens the next list, which is the folder
			// list because flFillModels is still set.
			if (this.isSelectedPrinterModel && this.OtherModel.Equals(this.listBox.SelectedItem.Tag))
			{
				if (this.FillModelListBox(null, this.selectedPrinterDevice)) // select model by dialog
				{
					this.isSelectedPrinterModel = true;
					return; // Listing model
				}
			}

			string key = this.selectedPrinter.StartsWith("{") && this.selectedPrinter.EndsWith("}") ?
				this.selectedPrinter : "{" + this.selectedPrinter + "}";
			object oldPrinterValue = this.Session.FindTemplateValue(key);
			// The previous printer object under the key is disposed before being replaced,
			// whichever branch follows.
			if (oldPrinterValue != null && oldPrinterValue is IDisposable)
			{
				(oldPrinterValue as IDisposable).Dispose();
			}

			AssignChange ac;

			#region Select url printer
			if (this.listBox.SelectedItem.Tag == (object)selectUrlPrinterString)
			{
				this.Session.WorkspaceForm.HideWaitMessage(this);
				selectWiFiPrinter_Click();

				// Keeps the action open so the URL form's close handler can finish it.
				isSelectedPrinterModel = true;
				return;
			}
			#endregion
			#region Select image printer
			if (this.listBox.SelectedItem.Tag == (object)selectImagePrinterStr)
			{
				this.Session.SetTemplateValue(key, ImagePrinter.GetPrinter(), out ac);
				this.Session.WorkspaceForm.HideWaitMessage(this);
				return;
			}
			#endregion

			#region Select new printer add a new printer 
			if (this.listBox.SelectedItem.Tag == (object)selectWizardPrinterString)
			{
				try
				{
					// The main window is hidden while the wizard runs and shown again even if the
					// wizard throws.
					ShowMainWindow(false);
					PlatformComponents.RunAddPrinterWizard(MainApp.CurrentApp.AppInstance, true);
				}
				catch (Exception ex)
				{
					Log.Write(ex);
				}
				finally
                {
					ShowMainWindow(true);
				}

				// Instead of closing, the list is refilled so the new printer can be picked.
				gotNewPrinter = true;
				suppressBluetoothError = true;
				this.AddServerPrinters();
				InitFillList();
				listBox.Focus();
				return;
			}
			#endregion

			#region Selected printer Server printer
			if (this.listBox.SelectedItem.Tag is Printer)
			{
				ServerPrinter serverPrinter = new ServerPrinter(((Printer)this.listBox.SelectedItem.Tag));
				this.Session.SetTemplateValue(key, serverPrinter, out ac);
				this.Session.WorkspaceForm.HideWaitMessage(this);
				return;
			}
			#endregion

            // Tags from Bluetooth discovery are raw BluetoothDevice objects, so the casts here
            // stay null for them until they are wrapped below.
            IPrinterDevice device = this.listBox.SelectedItem.Tag as IPrinterDevice;
            PrinterBase printerBase = this.listBox.SelectedItem.Tag as PrinterBase;

			#region Printer bluetooth
			if (this.listBox.SelectedItem.Tag is BluetoothDevice)
			{
				// Get Device Name
				printerBase = new BluetoothPrinter((BluetoothDevice)this.listBox.SelectedItem.Tag);
				device = printerBase;

				CheckPrinterModel(printerBase);
			}

			#endregion
			string strModel = null;
			if (listBox.SelectedItem.Tag is string)
			{
				strModel = listBox.SelectedItem.Tag as string;
				device = this.selectedPrinterDevice;
				printerBase = device as PrinterBase;
				if (printerBase != null)
				{
					printerBase.SetPrinterModel(strModel);
				}
			}
			if (device != null)
			{
				this.Session.SetTemplateValue(key, PrinterFactory.GetPrinterView(printerBase, this.selectedUrl), out ac);
			}
			else
			{
				this.Session.SetTemplateValue(key, this.selectedUrl, out ac);
				return;
			}

			string printerModel = string.IsNullOrEmpty(strModel) ? device.PrinterModel : strModel;
			// unknown is true when no list is showing or a model list (not a folder list) is
			// showing. Choosing Unknown from a model list clears it, so that choice is accepted as
			// it is.
			bool unknown = !isSelectedPrinterModel || flFillModels;
			if (unknown && isSelectedPrinterModel)
			{
				if (printerModel == BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown])
				{
					unknown = false;
				}
			}
			bool modelListFailed = false;
			if (unknown)
			{
				if (string.IsNullOrEmpty(printerModel)
					|| printerModel == BluetoothDevice.modelsDictionary[BluetoothDevice.PrinterModel.Unknown]
					|| printerModel == this.OtherModel)
				{ // Fill model list
					if (FillModelListBox(null, device))
					{
						selectedPrinterDevice = device;
						isSelectedPrinterModel = true;
						return;
					}
					modelListFailed = true;
				}
			}
			// Example: a probed model "A|B" is shown as the list A, B, "Another model".
			if (!modelListFailed && printerModel.Contains("|"))
			{
				List<string> modelList = new List<string>();
				modelList.AddRange(printerModel.Split('|'));
				modelList.Add(OtherModel);
				if (FillModelListBox(modelList, device))
				{
					selectedPrinterDevice = device;
					isSelectedPrinterModel = true;
					return;
				}
			}
			else if (!modelListFailed)
			{
				if (!CheckDirModel(printerModel))
				{
					if (FillModelListBox(null, device))
					{
						selectedPrinterDevice = device;
						isSelectedPrinterModel = true;
						return;
					}
				}
			}

			if (!String.IsNullOrEmpty(printerModel))
			{//If Model can't find in the list
				// Runs only when no list is active, so the confirm prompt appears just for models
				// that came from the device.
				if (!isSelectedPrinterModel)
				{
					//File dir name not fount
					if (CheckModel(printerModel, device))
					{
						return; 
					}
				}
			}

			isSelectedPrinterModel = false;
			LabelTemplate lbl = null;

			// Setup is skipped for image printers and when the label types are 0, leaving lbl
			// null.
			bool doSetup = !(printerBase is ImagePrinter);
			if (doSetup)
			{
				if (this.LabelTypesInDevice == 0)
				{
					doSetup = false;
				}
			}
			if (doSetup)
			{
				if (!string.IsNullOrEmpty(printerModel))
				{
					lbl = LabelTemplate.GetTemplate("printer_setup", device.Name, printerModel);
				}
				else
				{
					lbl = LabelTemplate.GetTemplate("printer_setup", device.Name);
				}
			}
			
			// With no setup label the printer is already stored and nothing else is needed.
			if (lbl == null)
			{
				return;
			}

			try
			{
				setupPrinter(lbl, printerBase);
			}
			catch (Exception ex)
			{
				this.Session.WorkspaceForm.HideWaitMessage(this);
				Cursor.Current = Cursors.Default;
				this.listBox.Enabled = true;
				Log.Write("printer setup", ex);
				Baloon.ShowErrorAnyway(LR.Get("Printer initialization error. Printing possible, but correctness not guaranteed."));
			}
		}
		/// <summary>
		/// Shows or hides the app form
		/// </summary>
		/// <param name="doShow"></param>
		private void ShowMainWindow(bool doShow)
		{
			if (doShow)
			{
				FormStack.OwnerForm.Show();
			} else
            {
				FormStack.OwnerForm.Hide();
			}
		}

		
		private void listBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (this.listBox.Items.Count > 0 && this.listBox.SelectedItem != null)
				{
					e.Handled = true;
					SetSelectedItem();
					if (!isSelectedPrinterModel)
					{
						OnFinished();
					}
				}
			}
		}

		private void listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void listBox_ItemClick(object sender, EventArgs e)
		{
			if (this.listBox.Items.Count > 0 && this.listBox.SelectedItem != null)
			{
				SetSelectedItem();
				// After the wizard, clicks keep the action open; Enter in listBox_KeyDown does not
				// check this flag.
				if (!isSelectedPrinterModel && !gotNewPrinter)
				{
					OnFinished();
                }
			}
		}

		private void ListBox_ItemClick(object sender, EventArgs e)
		{
			if (this.listBox.Items.Count > 0 && this.listBox.SelectedItem != null)
			{
				SetSelectedItem();
				if (!isSelectedPrinterModel && !gotNewPrinter)
				{
					OnFinished();
				}
			}
		}

		/// <summary>
		/// Keeps keyboard input in the list whenever Flow itself gets focus.
		/// </summary>
		private void Flow_GotFocus(object sender, EventArgs e)
		{
			if (listBox.Enabled)
			{
				listBox.Focus();
			}
		}

		private void Flow_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					if (this.listBox.Items.Count > 0 && this.listBox.SelectedItem != null)
					{
						e.Handled = true;
						SetSelectedItem();
						// OnFinished is called unconditionally here, but it steps back instead of
						// closing while a sub-list is active.
						OnFinished();
					}
					break;
				// The 0 and 1 keys match the QuickNumber values of the Refresh and Select buttons.
				case Keys.D0:
					refreshButton_Click(this, EventArgs.Empty);
					break;
				case Keys.D1:
					selectButton_Click(this, EventArgs.Empty);
					break;
			}
		}
		#endregion
		#region Stack call
		/// <summary>
		/// The top entry is the screen now showing, so it is discarded and the one below is re-run
		/// with its saved flags. Re-running pushes that state again, keeping the stack in step.
		/// With fewer than two entries there is nothing to return to.
		/// </summary>
		private bool CallPrevStack()
		{
			if (StackCall.Count < 2)
			{
				return false;
			}
			StackCall.Pop();
			StackCall sc = StackCall.Pop();
			isSelectedPrinterModel = sc.isSelectedPrinterModel;
			flFillModels = sc.flFillModels;
			sc.CallAction();
			return true;
		}

		private Stack<StackCall> StackCall = new Stack<StackCall>();
		#endregion

		/// <summary>
		/// While a sub-list is active, finishing means going back one screen. Otherwise discovery
		/// is stopped and the buttons are disabled before the base finish.
		/// </summary>
		protected override void OnFinished(ActionEventArgs ea)
		{
			if (isSelectedPrinterModel)
			{
				CallPrevStack();
				return;
			}
			if (CommonDevice.Current.Bluetooth != null)
				CommonDevice.Current.Bluetooth.DiscoverStop();

			this.Session.WorkspaceForm.HideWaitMessage(this);
			if (this.selectButton != null)
			{
				this.selectButton.Enabled = false;
			}
			if (this.refreshButton != null)
			{
				this.refreshButton.Enabled = false;
			}
			base.OnFinished(ea);
		}

		/// <summary>
		/// The untranslated key; OtherModel returns its translation, which is the text compared
		/// against list tags and device models.
		/// </summary>
		private const string otherModel = "Another model";
	}
}
