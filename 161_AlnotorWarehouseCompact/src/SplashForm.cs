/*
 * A startup screen for a compact warehouse client that shows the logo and version while the app
 * initialises, then leads the user through login and warehouse selection to the main form.
 * Activation starts a threadpool timer whose callback runs MainApp start-up, update checks and
 * configuration loading off the UI thread, and marshals each UI step back with Invoke. Login,
 * warehouse choice and the main form are shown through FormStack, and each returns here through
 * UpdateOnRestore, which picks the next step. FormStack.Session carries the chosen user and the
 * end-of-app flag between those forms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Alnotor;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using MessageBox = Alnotor.CompactForms.MessageBox;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Stays open under every child form for the whole session; closing it ends the flow, so each
	/// failing step calls Close.
	/// </summary>
	public class SplashForm : Alnotor.CompactForms.Form
	{
		private Alnotor.CompactForms.AdvLabel advLabel1;
		private MainMenu mainMenu1;
		private Alnotor.CompactForms.AdvLabel advLabel2;
		private Alnotor.CompactForms.AdvLabel headerLabel;
		private Alnotor.CompactForms.Control control2;
		private Alnotor.CompactForms.AdvLabel advLabel3;
		private Alnotor.CompactForms.AdvPictureBox advPictureBox1;

		/// <summary>
		/// Shared by BeginWorking and Finishing; it first holds the start-up timer and later the
		/// delayed-close timer.
		/// </summary>
		private System.Threading.Timer timer = null;
		private bool first = true;
		/// <summary>
		/// Both handlers are built once in the constructor, so the worker thread can pass them to
		/// Invoke without allocating.
		/// </summary>
		private EventHandler finishDelegate = null;
		private EventHandler loginDelegate = null;

		public SplashForm()
		{
			InitializeComponent();

			Text = LocalizationResources.GetString("applicationName");
			advPictureBox1.Image = LocalizationResources.GetImage("logotype.png");
			try
			{
				// Colours the form from the logo's top-left pixel so the picture blends into its
				// surround; if the image is missing or not a Bitmap, the cast yields null and the
				// exception is swallowed.
				BackColor = (advPictureBox1.Image as Bitmap).GetPixel(0, 0);
			}
			catch
			{
			}

			loginDelegate = new EventHandler(InvokeLogin);
			finishDelegate = new EventHandler(InvokeFinish);

			// On "CE" the form is borderless with no menu; on any other value mainMenu1 is
			// attached.
			if(FormStack.OSVersion == "CE") this.FormBorderStyle=FormBorderStyle.None; else
			this.Menu = mainMenu1;
		}

		private void StartInit()
		{
			Type t = typeof(MainApp);
			string version = "";
			if (t.Assembly.GetName().Version.Revision>999)
				version = "r. "+t.Assembly.GetName().Version.Revision.ToString();
			else
				version = t.Assembly.GetName().Version.ToString();
			advLabel3.Text = version;
		}

		private void StartInit(object sender, EventArgs e)
		{
			StartInit();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SplashForm));
		    this.advPictureBox1 = new Alnotor.CompactForms.AdvPictureBox();
		    this.advLabel1 = new Alnotor.CompactForms.AdvLabel();
		    this.mainMenu1 = new System.Windows.Forms.MainMenu();
		    this.advLabel2 = new Alnotor.CompactForms.AdvLabel();
		    this.headerLabel = new Alnotor.CompactForms.AdvLabel();
		    this.control2 = new Alnotor.CompactForms.Control();
		    this.advLabel3 = new Alnotor.CompactForms.AdvLabel();
		    
		    this.advPictureBox1.AnchorBottom = true;
		    this.advPictureBox1.AnchorLeft = true;
		    this.advPictureBox1.AnchorRight = true;
		    this.advPictureBox1.AnchorTop = true;
		    this.advPictureBox1.Location = new System.Drawing.Point(2, 2);
		    this.advPictureBox1.Size = new System.Drawing.Size(230, 238);
		    this.advPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
		    
		    this.advLabel1.AnchorBottom = true;
		    this.advLabel1.AnchorLeft = true;
		    this.advLabel1.AnchorRight = true;
		    this.advLabel1.AnchorTop = false;
		    this.advLabel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
		    this.advLabel1.BorderColor = System.Drawing.Color.Transparent;
		    this.advLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
		    this.advLabel1.ForeColor = System.Drawing.Color.DarkRed;
		    this.advLabel1.Location = new System.Drawing.Point(4, 242);
		    this.advLabel1.Size = new System.Drawing.Size(228, 12);
		    this.advLabel1.Text = Alnotor.LocalizationResources.GetString("WHClient\\SplashForm.cs:111");
		    this.advLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		    
		    this.advLabel2.AnchorBottom = true;
		    this.advLabel2.AnchorLeft = true;
		    this.advLabel2.AnchorRight = true;
		    this.advLabel2.AnchorTop = false;
		    this.advLabel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
		    this.advLabel2.BorderColor = System.Drawing.Color.Transparent;
		    this.advLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
		    this.advLabel2.ForeColor = System.Drawing.Color.DarkRed;
		    this.advLabel2.Location = new System.Drawing.Point(4, 256);
		    this.advLabel2.Size = new System.Drawing.Size(228, 16);
		    this.advLabel2.Text = Alnotor.LocalizationResources.GetString("WHClient\\SplashForm.cs:126");
		    this.advLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		    
		    this.headerLabel.AnchorBottom = true;
		    this.headerLabel.AnchorLeft = false;
		    this.headerLabel.AnchorRight = true;
		    this.headerLabel.AnchorTop = false;
		    this.headerLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
		    this.headerLabel.BorderColor = System.Drawing.Color.Transparent;
		    this.headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold);
		    this.headerLabel.ForeColor = System.Drawing.Color.Indigo;
		    this.headerLabel.Location = new System.Drawing.Point(64, 276);
		    this.headerLabel.Size = new System.Drawing.Size(170, 16);
		    this.headerLabel.Text = Alnotor.LocalizationResources.GetString("WHClient\\SplashForm.cs:141");
		    this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		    
		    this.control2.AnchorBottom = true;
		    this.control2.AnchorLeft = true;
		    this.control2.AnchorRight = true;
		    this.control2.AnchorTop = false;
		    this.control2.BackColor = System.Drawing.Color.MidnightBlue;
		    this.control2.Location = new System.Drawing.Point(0, 274);
		    this.control2.Size = new System.Drawing.Size(232, 1);
		    this.control2.Text = "control2";
		    
		    this.advLabel3.AnchorBottom = true;
		    this.advLabel3.AnchorLeft = true;
		    this.advLabel3.AnchorRight = false;
		    this.advLabel3.AnchorTop = false;
		    this.advLabel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
		    this.advLabel3.BorderColor = System.Drawing.Color.Transparent;
		    this.advLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold);
		    this.advLabel3.ForeColor = System.Drawing.Color.Indigo;
		    this.advLabel3.Location = new System.Drawing.Point(2, 276);
		    this.advLabel3.Size = new System.Drawing.Size(60, 16);
		    this.advLabel3.Text = "2.6.0";
		    this.advLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;

		    
		    this.ADesignSize = new System.Drawing.Size(234, 288);
		    this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(248)), ((System.Byte)(248)));
		    this.ClientSize = new System.Drawing.Size(234, 288);
		    this.ControlBox = false;
		    this.Controls.Add(this.advLabel3);
		    this.Controls.Add(this.headerLabel);
		    this.Controls.Add(this.control2);
		    this.Controls.Add(this.advLabel2);
		    this.Controls.Add(this.advLabel1);
		    this.Controls.Add(this.advPictureBox1);
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Text = "ZalvaVik";
		    this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		}
		#endregion
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (first)
			{
				first = false;
				// A one-shot threadpool timer (period -1) moves startup work off the UI thread so
				// the splash paints first; the first flag keeps later activations, such as
				// returning from child forms, from restarting it. It is started once it is stored:
				// BeginWorking disposes it first thing, and with a due time of 0 given at once it
				// could run before the field was set.
				timer = new System.Threading.Timer(BeginWorking, null, System.Threading.Timeout.Infinite, -1);
				timer.Change(0, -1);
			}
		}

		/// <summary>
		/// Runs on a threadpool thread, so every call that touches the form goes through Invoke;
		/// Invoke blocks until the UI thread has run it.
		/// </summary>
		private void BeginWorking(object obj)
		{
			timer.Dispose();

			this.Invoke(new EventHandler(StartInit));

			MainApp.ParseArgs(Start.Arguments);

			// If early start-up fails, the splash closes and no later step runs.
			if (!MainApp.StartupInitialize())
			{
				this.Invoke(finishDelegate);
				return;
			}
			//Приступаем к проверке обновления
			MainApp.CheckUpdate();
			// The update check runs before, inside and after the failing branch of Initialize, so
			// a pending update always wins over login or an error message.
			if (CheckUpdateFinish()) return;
			
			//После проверки обновления все норм, открываем конфиг, заполняем данными
		    if (!MainApp.Initialize())
		    {
				if (CheckUpdateFinish()) return;

				if (MainApp.IsDebug) MainApp.Debugger.Dispose();

				string errorMessage = FormStack.Session["ErrorMessage"] as string;
				// A null or empty session message falls back to the localised default text.
				if (errorMessage == null || errorMessage == "") errorMessage = LocalizationResources.GetString("WHClient\\SplashForm.cs:240");
				Baloon.ShowBaloon(errorMessage, 0, Color.DarkRed, Color.White);
				// Closes after 300 ms through a new one-shot timer rather than at once.
				timer = new System.Threading.Timer(Finishing, null, 300, -1);
				return;
			}

			if (MainApp.IsDebug && MainApp.Debugger.ConnectionTest)
			{
				Close();
				Application.Exit();
			}

			if (CheckUpdateFinish()) return;
			// Reached only when initialisation succeeded and no update is pending.
			this.Invoke(loginDelegate);
		}
		
		private bool CheckUpdateFinish()
		{
			if (MainApp.NeedUpdate)
			{
				// The splash is closed first, and only then does the update begin.
				this.Invoke(finishDelegate);
				MainApp.BeginUpdate();
				return true;
			}

			return false;
		}

		private void Finishing(object obj)
		{
			// Any failure while closing, such as the form already being gone, is ignored.
			try
			{
				timer.Dispose();
				this.Invoke(finishDelegate);
			}
			catch
			{
			}
		}

		private void InvokeFinish(object sender, EventArgs e)
		{
            Close();
		}

		private void InvokeLogin(object sender, EventArgs e)
		{
			Login();
		}

		private void Login()
		{
			// In debug mode a debug document can name the user directly; if it fails to load, the
			// balloon is shown and the normal login path below is used.
			if (MainApp.IsDebug)
			{
				if (!MainApp.Debugger.LoadDebugDocument())
				{
					string errorMessage = LocalizationResources.GetString("WHClient\\SplashForm.cs:290");
					Baloon.ShowBaloon(errorMessage, 0, Color.DarkRed, Color.White);
				}
				
				if (MainApp.Debugger.DebugDocument != null)
				{
					// Fails only when both Appointment and UserName are empty; one of them set is
					// enough to go on.
					if (MainApp.Debugger.DebugDocument.Appointment == null || MainApp.Debugger.DebugDocument.Appointment == String.Empty)
						if (MainApp.Debugger.DebugDocument.UserName == null || MainApp.Debugger.DebugDocument.UserName == String.Empty)
						{
							AudioPlayer.PlayError();
							Baloon.ShowError(LocalizationResources.GetString("WHClient\\SplashForm.cs:305"));
							return;
						}

					// Appointment is tried first as the user id and UserId second; the error names
					// whichever id was tried last.
					string username = MainApp.Debugger.DebugDocument.Appointment;
					User currentuser = Alnotor.Warehouse.Environment.Users.FindById(username);
					if (currentuser == null)
					{
						username = MainApp.Debugger.DebugDocument.UserId;
						currentuser = Alnotor.Warehouse.Environment.Users.FindById(username);
					}

					if (currentuser == null)
					{
						AudioPlayer.PlayError();
						string sss = LocalizationResources.GetString("WHClient\\SplashForm.cs:322");
						Baloon.ShowError(String.Format(sss, username));
						return;
					}

					FormStack.Session["currentUser"] = currentuser;
					PostLogin();
					return;
				}				
			}

			// A single user with no real password (empty, or the MD5 digest of "" or " ") is
			// signed in without a login form.
			if (Alnotor.Warehouse.Environment.Users.Count == 1)
				if (Alnotor.Warehouse.Environment.Users[0].Password == "" || Alnotor.Warehouse.Environment.Users[0].Password==MD5.Digest("").ToString() || Alnotor.Warehouse.Environment.Users[0].Password==MD5.Digest(" ").ToString())
				{
					FormStack.Session["currentUser"] = Alnotor.Warehouse.Environment.Users[0];
					PostLogin();
					return;
				}

			// The login form returns through UpdateOnRestore, which then calls PostLogin.
			if (!Alnotor.Warehouse.Environment.BarcodeLogin)
				FormStack.Show(typeof(LoginForm));
			else
				FormStack.Show(typeof(BarcodeLoginForm));
		}

		private void PostLogin()
		{
			// Null here means no user was stored, for example when the login form set none; the
			// app then stops.
			User newUser = FormStack.Session["currentUser"] as User;
			if (newUser == null)
			{
				MessageBox.Show(LocalizationResources.GetString("WHClient\\SplashForm.cs:357"));
				this.Close();
				return;
			}

			MainApp.CurrentUser = newUser;
			// Cleared so a user from an earlier session never keeps that session's warehouse.
			MainApp.CurrentWarehouse = null;

			SelectWarehouse();
		}

		private void SelectWarehouse()
		{
			// No warehouses ends the app; one is chosen automatically; two or more open the
			// selection form, which returns through the FormControl overload of UpdateOnRestore.
			if (MainApp.CurrentUser.Warehouses.Count == 0)
			{
				MessageBox.Show(LocalizationResources.GetString("WHClient\\SplashForm.cs:372"));
				this.Close();
				return;
			}

			if (MainApp.CurrentUser.Warehouses.Count == 1)
			{
				MainApp.CurrentWarehouse = MainApp.CurrentUser.Warehouses[0];
				StartMainForm();
				return;
			}
			
			FormStack.Show(typeof(WarehouseSelectionForm));
		}

		private void PostSelectWarehouse()
		{
		}

		private bool PreloadData(bool silent, bool preloadDocs)
		{
			int count;

			// Each load sits in its own try block, so one failure does not skip the rest; any
			// failure makes the result false. With silent set, failures are only logged.
			bool result = true;

			try
			{
				// The count is thrown away; the read is done only for what the getter does.
				count = ProductsManager.Count;
			}
			catch (Exception ex)
			{
				Log.Write(LocalizationResources.GetString("WHClient\\SplashForm.cs:407"), ex);
				if (!silent) MessageBox.Show(LocalizationResources.GetString("WHClient\\SplashForm.cs:409") + ex.Message);
				result = false;
			}

			try
			{
				count = PalletsBook.Pallets.Count;
			}
			catch (Exception ex)
			{
				Log.Write(LocalizationResources.GetString("WHClient\\SplashForm.cs:419"), ex);
				if (!silent) MessageBox.Show(LocalizationResources.GetString("WHClient\\SplashForm.cs:421") + ex.Message);
				result = false;
			}

			try
			{
				count = UnitsBook.Units.Count;
			}
			catch (Exception ex)
			{
				Log.Write(LocalizationResources.GetString("WHClient\\SplashForm.cs:431"), ex);
				if (!silent) MessageBox.Show(LocalizationResources.GetString("WHClient\\SplashForm.cs:434") + ex.Message);
				result = false;
			}

			try
			{
				// Document descriptions are refreshed only when a current group exists and
				// preloadDocs is true.
				if (MainApp.CurrentGroup != null)
				{
					if (preloadDocs) DocumentStorage.UpdateDescriptions(MainApp.CurrentGroup.DocumentTypes);
				}
			}
			catch (Exception ex)
			{
				Log.Write(LocalizationResources.GetString("WHClient\\SplashForm.cs:445"), ex);
				if (!silent) MessageBox.Show(LocalizationResources.GetString("WHClient\\SplashForm.cs:447") + ex.Message);
				result = false;
			}
			return result;
		}

		private void StartMainForm()
		{
			// In debug mode this blocks the calling thread, checking once a second, until the
			// online exchange ends.
			if (MainApp.IsDebug)
			{
				MainApp.Online = true;
				OnlineExchangeForm.ExchangeOnline();

				while (OnlineExchangeForm.Exchanging) Thread.Sleep(1000);
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Run silently, so its failures are only logged and its result is ignored; the
				// catch handles only exceptions that escape PreloadData.
				PreloadData(true, true);
			}
			catch (Exception ex)
			{
				Log.Write("MainForm.Login", ex);
				MessageBox.Show(LocalizationResources.GetString("WHClient\\SplashForm.cs:476") + ex.Message);
				Close();
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			FormStack.Show(typeof(MainForm));
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			// Child controls are disposed and removed before the form disposes itself, since the
			// form stays alive for the whole session.
			foreach (System.Windows.Forms.Control control in this.Controls) control.Dispose();
			Controls.Clear();
			Dispose(true);
		}

		public override void UpdateOnRestore(System.Windows.Forms.Form childForm)
		{
			base.UpdateOnRestore(childForm);

			// An "EndApp" session flag equal to "true" in any letter case closes the splash, and
			// with it the app, ahead of any other handling.
			if (FormStack.Session["EndApp"]!=null && FormStack.Session["EndApp"].ToString().ToLower()=="true")
			{
				Close();
			}
			else
			if (childForm is LoginForm || childForm is BarcodeLoginForm)
				PostLogin();
			else
					if (childForm is MainForm) Login();
		}

		/// <summary> The warehouse selection is a FormControl: FormStack hands it back here, not as a Form. </summary>
		public override void UpdateOnRestore(FormControl childForm)
		{
			base.UpdateOnRestore(childForm);
			// Only the warehouse selection moves start-up on; other returning controls leave the
			// splash as it is.
			if (childForm is WarehouseSelectionForm)
				StartMainForm();
		}
	}
}
