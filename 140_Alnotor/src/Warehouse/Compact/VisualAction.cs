using System;
using System.Windows.Forms;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
	/// <summary> Handler of VisualAction.OnShowVisualAction: the action whose screen is shown. </summary>
	public delegate void ShowVisualActionHandler(Action sender);

	/// <summary>
	/// An action with a screen on the handheld client: the configuration's header and footer texts,
	/// background picture, fullscreen mode, key and barcode jumps and auto-close; the session's
	/// ActionForm shows it, and the workflow hands it the scans and keys while it is current.
	/// Begin(repeatedly) and BeforeLeave(temporarily) tell a first start and a final leave from
	/// a return to the step (the debugger's reload) and a leave for a nested step. Written from
	/// its subclasses and callers.
	/// </summary>
	public abstract class VisualAction : Action, IActivityAcceptor
	{
		private const int TimerPeriod = 1000;

		private readonly KeyToActionCollection keyJumps = new KeyToActionCollection();
		private string cancelText;
		private string headerText;
		private string footerText;
		private string title;
		private string backgroundImage = "";
		private bool transactionNotch = true;
		private InheritableBool fullscreen = InheritableBool.Inherit;
		private CancelType cancelType;
		private int autoCloseTime;
		private string autoCloseDirection;

		private bool repeatedlyBegun;
		private bool macrosRecordNeedFinishedCall = true;
		private System.Threading.Timer timer;

		/// <summary> When the auto-close time started counting (RestartTimer); MaxValue while it does not count. </summary>
		protected DateTime _actionStartTime = DateTime.MaxValue;

		/// <summary> A visual action's screen is shown (its BeginImpl ran). </summary>
		public static event ShowVisualActionHandler OnShowVisualAction;

		/// <summary> A barcode is scanned while a visual action is current. </summary>
		public static event EventHandler<ScanInActionEventArgs> OnScanBarcode;

		#region Configuration

		/// <summary> The message shown when the action is cancelled; none when empty. </summary>
		public string CancelText
		{
			get { return cancelText; }
			set { cancelText = value; }
		}

		/// <summary> The header line of the screen (templates allowed). </summary>
		public string HeaderText
		{
			get { return headerText; }
			set { headerText = value; }
		}

		/// <summary> The footer line of the screen (templates allowed). </summary>
		public string FooterText
		{
			get { return footerText; }
			set { footerText = value; }
		}

		/// <summary> The title of the screen; an empty one is kept as null. </summary>
		public string Title
		{
			get { return title; }
			set { title = string.IsNullOrEmpty(value) ? null : value; }
		}

		/// <summary> The step is a transaction notch (Action.IsTransactionNotch). </summary>
		public bool TransactionNotch
		{
			get { return transactionNotch; }
			set { transactionNotch = value; }
		}

		public InheritableBool Fullscreen
		{
			get { return fullscreen; }
			set { fullscreen = value; }
		}

		/// <summary> The fullscreen mode in force: Inherit takes the parent activity's, false without one. </summary>
		public bool FullscreenValue
		{
			get
			{
				if (fullscreen == InheritableBool.Inherit)
					return ParentActivity != null && ParentActivity.FullscreenValue;
				return fullscreen == InheritableBool.True;
			}
		}

		/// <summary> In fullscreen, the footer line is hidden too. </summary>
		public virtual bool ReallyFullscreen
		{
			get { return false; }
		}

		public virtual CancelType CancelType
		{
			get { return cancelType; }
			set { cancelType = value; }
		}

		/// <summary> Keys and barcodes that send the action to another step. </summary>
		public KeyToActionCollection KeyJumps
		{
			get { return keyJumps; }
		}

		/// <summary> The background picture's file (templates allowed). </summary>
		public string BackgroundImage
		{
			get { return backgroundImage; }
			set { backgroundImage = value; }
		}

		/// <summary> Seconds after which the step finishes by itself; 0: never. </summary>
		public virtual int AutoCloseTime
		{
			get { return autoCloseTime; }
			set { autoCloseTime = value; }
		}

		/// <summary> The step the auto-close goes to; empty: the next direction. </summary>
		public virtual string AutoCloseDirection
		{
			get { return autoCloseDirection; }
			set { autoCloseDirection = value; }
		}

		#endregion

		#region Screen

		/// <summary> The action is filling its screen: scans and keys are not taken meanwhile. </summary>
		public bool Busy { get; set; }

		/// <summary> The action's screen lets the form behind it show through. </summary>
		public virtual bool IsTransparent()
		{
			return false;
		}

		/// <summary> The screen shows a button that starts the scanner. </summary>
		protected virtual bool NeedScanButton
		{
			get { return NeedScanner; }
		}

		/// <summary> The screen's content scrolls. </summary>
		protected virtual bool NeedScrollView
		{
			get { return false; }
		}

		/// <summary> Places the header, footer and info strings of the session's form for this action. </summary>
		public virtual void LocateControls()
		{
			if (Session != null && Session.WorkspaceForm != null)
				Session.WorkspaceForm.LocateControls(this);
		}

		/// <summary> Lays the screen out again after its content changed. </summary>
		protected virtual void RefreshElementsLocation()
		{
			LocateControls();
		}

		/// <summary> The device woke up while the action was shown. </summary>
		public virtual void RestoreAfterSleep()
		{
			RefreshElementsLocation();
		}

		/// <summary> Fills the document type's info strings again; the form is laid out anew when they changed. </summary>
		public virtual void UpdateFooter()
		{
			ActionForm form = Session == null ? null : Session.WorkspaceForm;
			if (form != null && form.ProcessFooter(Session))
				form.LocateControls(this);
		}

		/// <summary> Refreshes the action bar of the screen (Android); the WinForms screen has none. </summary>
		public virtual void UpdateActionBar(bool repeatedly)
		{
		}

		/// <summary> Puts the action's menu items on the screen (Android's options menu); the WinForms screen has none. </summary>
		internal virtual void InitializeMenu()
		{
		}

		/// <summary> Takes the action's menu items off the screen. </summary>
		internal virtual void DeinitializeMenu()
		{
		}

		protected void TurnOffScanner()
		{
			CommonDevice.Current.TurnOffScanner();
		}

		protected void RaiseOnShowVisualAction()
		{
			if (OnShowVisualAction != null)
				OnShowVisualAction(this);
		}

		#endregion

		#region Begin and leave

		public override void Begin()
		{
			BeginVisual(false);
		}

		/// <summary> Starts the action; repeatedly: it returns to a step whose screen is still built. </summary>
		public virtual void Begin(bool repeatedly)
		{
			BeginVisual(repeatedly);
		}

		private void BeginVisual(bool repeatedly)
		{
			repeatedlyBegun = repeatedly;
			macrosRecordNeedFinishedCall = true;
			base.Begin();
		}

		protected override void BeginImpl()
		{
			BeginImpl(repeatedlyBegun);
		}

		/// <summary>
		/// Shows the screen: raises OnShowVisualAction and starts the auto-close time; the scanner is on while an action that
		/// needs it shows (VisualUserAction turns it off when left).
		/// </summary>
		protected virtual void BeginImpl(bool repeatedly)
		{
			if (NeedScanner)
				CommonDevice.Current.TurnOnScanner();
			RaiseOnShowVisualAction();
			RestartTimer();
		}

		public override void BeforeLeave()
		{
			LeaveVisual(false);
		}

		/// <summary> Before the step is left; temporarily: a nested step comes and this one returns. </summary>
		public virtual void BeforeLeave(bool temporarily)
		{
			LeaveVisual(temporarily);
		}

		private void LeaveVisual(bool temporarily)
		{
			StopTimer();
			base.BeforeLeave();
		}

		/// <summary> Stops the auto-close timer; subclasses free their controls after it. </summary>
		protected override void DisposeInternalResources()
		{
			StopTimer();
		}

		/// <summary> Closes the shown step from outside (a called provider answered): it finishes to its next direction. </summary>
		public void ForseClose()
		{
			if (Working)
				OnFinished();
		}

		/// <summary> A running macro recording records the finish of this step as a go-to, unless the action recorded its result itself. </summary>
		protected void SetMarcosRecordNeedFinishedCall(bool need)
		{
			macrosRecordNeedFinishedCall = need;
		}

		protected override void OnFinished(ActionEventArgs ea)
		{
			StopTimer();
			if (macrosRecordNeedFinishedCall && MacrosRecorder.IsStarted)
				MacrosRecorder.AddGoTo(ea.NextActionName);
			base.OnFinished(ea);
		}

		#endregion

		#region Auto-close

		/// <summary> Starts counting the auto-close time again (a touch, a new tag); no timer runs without an auto-close time. </summary>
		protected void RestartTimer()
		{
			_actionStartTime = DateTime.Now;
			if (AutoCloseTime > 0 && timer == null)
				timer = new System.Threading.Timer(state => OnTimerTick(), null, TimerPeriod, TimerPeriod);
		}

		private void StopTimer()
		{
			_actionStartTime = DateTime.MaxValue;
			System.Threading.Timer t = timer;
			timer = null;
			if (t != null)
				t.Dispose();
		}

		/// <summary> Each second of the auto-close timer. </summary>
		protected virtual void OnTimerTick()
		{
			AcceptTimerTick();
		}

		/// <summary> Auto-closes the step once its time has passed since RestartTimer. </summary>
		public void AcceptTimerTick()
		{
			if (AutoCloseTime > 0 && _actionStartTime != DateTime.MaxValue
				&& (DateTime.Now - _actionStartTime).TotalSeconds >= AutoCloseTime)
				OnAutoClose();
		}

		/// <summary> The auto-close time has passed: the step finishes to AutoCloseDirection, or to its next direction. </summary>
		protected virtual void OnAutoClose()
		{
			if (!Working)
				return;
			_actionStartTime = DateTime.MaxValue;
			OnFinished(string.IsNullOrEmpty(AutoCloseDirection) ? NextDirection : AutoCloseDirection);
		}

		#endregion

		#region Keys, scans and directions

		/// <summary> A key of KeyJumps (with its modifiers, where enabled) sends the step to its direction. </summary>
		public virtual void ProcessKey(KeyEventArgs e)
		{
			foreach (KeyToAction jump in keyJumps)
			{
				if (jump.Key == e.KeyCode && jump.Modifiers == e.Modifiers && IsEnabled(jump))
				{
					e.Handled = true;
					ProcessDirection(jump.Action);
					return;
				}
			}
		}

		/// <summary> Goes to the step named by the direction. </summary>
		public virtual void ProcessDirection(string strDirection)
		{
			OnFinished(strDirection);
		}

		/// <summary> A user's button: Submit buttons take the screen's values (ProcessSubmitButton), others go to their direction. </summary>
		public virtual void ProcessDirection(string direction, string actionType)
		{
			ProcessDirection(direction);
		}

		protected static bool IsActionTypeSubmit(string actionType)
		{
			return string.Equals(actionType, "Submit", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// A Submit button: without a direction the screen's values are taken and the step finishes
		/// as usual; with one they are taken without finishing, and the step goes there.
		/// </summary>
		protected void ProcessSubmitButton(string direction, Action<bool> processValues)
		{
			if (string.IsNullOrEmpty(direction))
			{
				processValues(true);
				return;
			}
			processValues(false);
			OnFinished(direction);
		}

		private bool IsEnabled(KeyToAction jump)
		{
			if (string.IsNullOrEmpty(jump.Enabled) || Session == null)
				return true;
			bool enabled;
			return !bool.TryParse(Session.ProcessTemplateToString(jump.Enabled), out enabled) || enabled;
		}

		/// <summary> A scan is being handed to the action (AcceptScannerScan): its keys are not the operator's. </summary>
		protected bool BarcodeProcessed { get; private set; }

		public void AcceptScannerScan(ScanEventArgs e)
		{
			if (Busy)
				return;
			BarcodeProcessed = true;
			try
			{
				if (OnScanBarcode != null)
					OnScanBarcode(this, new ScanInActionEventArgs(e.Barcode, this));
				foreach (KeyToAction jump in keyJumps)
				{
					if (!string.IsNullOrEmpty(jump.Barcode) && jump.Barcode == e.Barcode && IsEnabled(jump))
					{
						e.Handled = true;
						ProcessDirection(jump.Action);
						return;
					}
				}
			}
			finally
			{
				BarcodeProcessed = false;
			}
		}

		public void AcceptKeyDown(KeyEventArgs e)
		{
			if (!Busy)
				ProcessKey(e);
		}

		public void AcceptKeyUp(KeyEventArgs e)
		{
		}

		public void AcceptKeyPress(KeyPressEventArgs e)
		{
		}

		#endregion
	}
}
