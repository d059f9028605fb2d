/*
 * Builds and drives an Android connection-diagnostic screen for a response type T. InitializeView
 * creates two layouts: a main result view, and a wait view with a progress bar and an abort
 * button. Callers show the wait view while diagnostics run. SetDiagnosticResultView then fills
 * shared data, subclass-specific data and instructions in that order, checks cancellation before
 * each step, and falls back to an aborted layout. Button presses and Back/Escape keys are mapped
 * through the shared currentState field into MainButtonClicked, or into WaitViewMainButtonClicked
 * for the abort button. DisposeForm unhooks handlers and disposes the held views and drawables; it
 * runs again from Dispose(bool).
 */
using System;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDLocal;
using Color = Android.Graphics.Color;
using Resource = _Microsoft.Android.Resource.Designer.Resource;
using CDResponse = Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDResponse;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonView
{
	/// <summary>
	/// Subclasses supply the server and application rows and the three data-filling steps;
	/// everything else (layout tree, state handling, disposal) is shared here.
	/// </summary>
	public abstract class CDCommonForm<T> : FormControl, ICDDiagnosticView<T> where T: CDResponse
	{
		/// <summary>
		/// Holds the last response passed to SetDiagnosticResultView or SetAbortedDiagnosticData;
		/// OnMainButtonClicked reads its NeedExitFromDiagnostic flag to choose between Retry and
		/// Done.
		/// </summary>
		protected T CurrentCDData { get; set; }

		/// <summary>
		/// Color strings are kept as text and parsed with Color.ParseColor at each use, so
		/// subclasses can reuse the same palette.
		/// </summary>
		protected const string GREEN_COLOR_HEX_STRING = "#31B465";
		protected const string BLACK_COLOR_HEX_STRING = "#1D1D1D";
		protected const string GRAY_COLOR_HEX_STRING = "#A4A4A4";
		protected const string ORANGE_COLOR_HEX_STRING = "#E97219";
		protected const string RED_COLOR = "#F24052";
		protected const string WHITE_COLOR = "#F3F3F3";
		protected const string SEPARATOR = "SEPARATOR";
		protected const string PARAMS_SEPARATOR = "PARAMS_SEP";
		protected const string UNKNOWN_VALUE_TEXT = "-";
		protected const string EMPTY_TEXT = "-";
		protected const string FATAL_ERROR_CODE = "CCT9999";

		/// <summary>
		/// Created once by GetMainView and reused across rebuilds until DisposeForm nulls it; its
		/// only Click handler is OnMainButtonClicked.
		/// </summary>
		protected Button _mainButton;
		/// <summary>
		/// Kept so DisposeForm can detach OnClickAbortButton before disposing the button.
		/// </summary>
		protected Button _waitViewButton;
		protected LinearLayout _mainView;
		protected LinearLayout _waitView;
		protected TextView _instructionTextView;
		protected TextView _clientVersionTextView;
		protected TextView _appServerVersionTextView;
		protected TextView _networkStateTextView;
		protected TextView _deviceIpStateTextView;
		protected TextView _appIdTextView;
		protected TextView _readInstructionHyperLinkTextView;
		/// <summary>
		/// These checkboxes are made non-clickable in GetDeviceLinearLayout, so they act as status
		/// indicators whose image follows their checked state.
		/// </summary>
		protected CheckBox _networkCheckBox;
		protected CheckBox _deviceIpCheckBox;
		protected CheckBox _appIdCheckBox;
		protected ProgressBar _progressBar;

		protected ScrollView _scrollView;
		protected FrameLayout _frameLayout;

		/// <summary>
		/// One StateListDrawable per checkbox; all of them share _uncheckedDrawable and
		/// _checkedDrawable as their two images.
		/// </summary>
		protected StateListDrawable _networkStateListDrawable;
		protected StateListDrawable _deviceIpStateListDrawable;
		protected StateListDrawable _appIdStateListDrawable;
		protected Drawable _uncheckedDrawable;
		protected Drawable _checkedDrawable;

		protected LinearLayout _contentLinearLayout;
		protected LinearLayout _scrollViewLayout;
		protected LinearLayout _paramCheckerLayout;
		protected LinearLayout _deviceLinearLayout;
		protected LinearLayout _deviceHeaderLayout;
		protected LinearLayout _networkLinearLayout;
		protected LinearLayout _deviceIpLinearLayout;
		protected TextView _headerTextView;
		protected Drawable _progressBarIndeterminateDrawable;

		protected bool _haveNetwork;
		protected bool allOk;
		/// <summary>
		/// Meaning of the next main-button press; OnMainButtonClicked translates it into the value
		/// raised by MainButtonClicked.
		/// </summary>
		protected ButtonClickState currentState;

		/// <summary>
		/// Captured from the network checkbox right after its state-list drawable is set;
		/// ResetControlToDefault(CheckBox) reapplies it to each checkbox.
		/// </summary>
		protected Drawable btnDefaultDraw;

		/// <summary>
		/// Readonly initializers run once per instance, so these texts keep the language LR
		/// resolved when the form was constructed.
		/// </summary>
		protected readonly string TRY_AGAIN_TEXT = LR.Get("Try again");
		protected readonly string DIAGNOSTIC_ABORTED_TEXT = LR.Get("Diagnostics aborted");
		protected readonly string FIXED_TRY_AGAIN_TEXT = LR.Get("Fixed, try again");
		protected readonly string CONNECTION_OK_TEXT = LR.Get("Connection OK");
		protected readonly string EVERYTHING_IS_OK_TEXT = LR.Get("Everything is OK.");
		protected readonly string DONE_TEXT = LR.Get("Done");
		protected readonly string ERROR_TEXT = LR.Get("Error");
		protected readonly string CONTACT_SUPPORT_TEXT = LR.Get("Contact support");
		protected readonly string READ_INSTRUCTION_FIX_AND_TRY_AGAIN_TEXT = LR.Get("Read instructions, fix it and try again");
		protected readonly string ABORTED_TEXT = LR.Get("Aborted");

		/// <summary>
		/// Retained so ShowLastMessageBox can show the same message box again after ShowMessage
		/// stored it.
		/// </summary>
		private MessageBoxParameters _lastMessageBoxParameters;

		protected CDCommonForm(Context context) : base(context)
		{
		}

		public override bool NeedScanButton => false;

		/// <summary>
		/// The three abstract steps are called by SetDiagnosticResultView in declaration order,
		/// each preceded by a cancellation check.
		/// </summary>
		protected abstract void SetCDCommonData(CancellationToken token, T data);

		protected abstract void SetCDSpecificData(CancellationToken token, T data);

		protected abstract void SetInstructionViews(CancellationToken token, T data);

		/// <summary>
		/// Receives the translated ButtonClickState, not the raw currentState.
		/// </summary>
		public event Action<ButtonClickState> MainButtonClicked;

		public event EventHandler WaitViewMainButtonClicked;

		#region View 

		/// <summary>
		/// Clears whatever is shown, such as the main view of a previous run, and shows only the
		/// progress bar and abort button.
		/// </summary>
		public void ShowWaitView(CancellationToken token)
		{
			RemoveAllViews();
			// Retry here means an early press of the main button retries, unless
			// OnMainButtonClicked finds no data or an exit request.
			currentState = ButtonClickState.Retry;
			if (_waitView != null)
				RemoveView(_waitView);
			AddView(_waitView);
			Invalidate();
		}
		/// <summary>
		/// Removes only the wait view; the main view is added separately by
		/// SetDiagnosticResultView.
		/// </summary>
		public void CloseWaitView()
		{
			RemoveView(_waitView);
			Invalidate();
		}

		/// <summary>
		/// Must run before ShowWaitView or SetDiagnosticResultView, because _mainView and _waitView
		/// are created here.
		/// </summary>
		public void InitializeView()
		{
			// On a first call the control fields are still null and each reset returns early; on a
			// later call this clears the controls of the previous build.
			ResetAllDataFromView();
			_mainView = GetMainView();
			_waitView = GetWaitView(OnClickAbortButton);
		}

		/// <summary>
		/// Order matters: views are detached first, then disposed by DisposeForm, and only then is
		/// the form closed through FormControl.Close.
		/// </summary>
		public void CloseForm()
		{
			RemoveAllViews();
			DisposeForm();
			Close();
		}

		/// <summary>
		/// Builds a vertical layout with the progress bar at weight 15 and the abort button at
		/// weight 85, both inside a parent with weight 100.
		/// </summary>
		protected LinearLayout GetWaitView(EventHandler onClick)
		{
			LinearLayout waitViewLayout = new LinearLayout(Context);
			LinearLayout.LayoutParams layoutParams;
			// Every layout-params object in this class takes its direction from LR.IsUIRTL, so
			// right-to-left languages mirror the whole screen.
			layoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			layoutParams.Weight = 100;
			waitViewLayout.LayoutParameters = layoutParams;
			waitViewLayout.Orientation = Orientation.Vertical;
			waitViewLayout.SetBackgroundColor(Color.ParseColor("#F7F7F7"));
			_progressBar = new ProgressBar(Context);
			layoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent, 15) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			_progressBar.LayoutParameters = layoutParams;
			_progressBar.Indeterminate = true;
			// The indeterminate drawable is kept so DisposeForm can dispose it; SrcIn keeps the
			// drawable's shape and replaces its color with the given tint. The null-conditional
			// skips tinting when the bar has no such drawable.
			_progressBarIndeterminateDrawable = _progressBar.IndeterminateDrawable;
			_progressBarIndeterminateDrawable?.SetColorFilter(Color.ParseColor("#DFDFDF"), PorterDuff.Mode.SrcIn);
			waitViewLayout.AddView(_progressBar);
			layoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent, 85) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			Button waitViewButton = new Button(Context);
			waitViewButton.LayoutParameters = layoutParams;
			waitViewButton.Text = LR.Get("Abort diagnostics");
			waitViewButton.SetTextSize(ComplexUnitType.Sp, CDViewHelper.GetButtonTextSize());
			waitViewButton.SetAllCaps(false);
			waitViewButton.SetTextColor(Color.White);
			waitViewButton.SetBackgroundColor(Color.ParseColor(ORANGE_COLOR_HEX_STRING));
			// The remove-then-add pair keeps at most one subscription of onClick on this button.
			waitViewButton.Click -= onClick;
			waitViewButton.Click += onClick;
			waitViewLayout.AddView(waitViewButton);
			_waitViewButton = waitViewButton;
			return waitViewLayout;
		}

		/// <summary>
		/// Writes one error-level log entry listing every status key and value, followed by the
		/// error code, instruction message, button text and external error. A null response logs
		/// nothing. A null or empty extError is written as "Empty", so extError = null gives the
		/// line "External error: Empty".
		/// </summary>
		protected void LogData(CDResponse data, string extError)
		{
			if (data == null)
				return;

			if (string.IsNullOrEmpty(extError))
				extError = "Empty";

			StringBuilder logBuilder = new StringBuilder();

			foreach (var status in data.Statuses)
			{
				logBuilder.AppendLine($"Status: {status.Key} - {status.Value}");
			}

			logBuilder.AppendLine($"Error code: {data.ErrorCode}");
			logBuilder.AppendLine($"InstructionMessage: {data.InstructionMessage}");
			logBuilder.AppendLine($"ButtonText: {data.ButtonText}");
			logBuilder.AppendLine($"External error: {extError}");

			Alnotor.Log.Write(logBuilder.ToString(), Alnotor.Log.LogType.Error);
		}

		/// <summary>
		/// Puts a text view back to "-" in the gray color; a null view is skipped so resets work
		/// before the layout is built.
		/// </summary>
		protected virtual void ResetControlToDefault(TextView textView)
		{
			if (textView == null)
				return;

			textView.Text = "-";
			CDViewHelper.SetTextColorToView(textView, GRAY_COLOR_HEX_STRING);
		}

		/// <summary>
		/// Restores the default button image and text color; the checked state itself is left
		/// unchanged.
		/// </summary>
		protected virtual void ResetControlToDefault(CheckBox checkBox)
		{
			if (checkBox == null)
				return;

			checkBox.SetButtonDrawable(btnDefaultDraw);
			checkBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
		}

		/// <summary>
		/// A null argument is ignored and leaves any earlier stored parameters in place.
		/// </summary>
		protected void ShowMessage(MessageBoxParameters parameters)
		{
			if (parameters == null)
				return;

			_lastMessageBoxParameters = parameters;
			ShowLastMessageBox();
		}

		/// <summary>
		/// Returns false only when nothing was ever stored; true means showing was requested
		/// through FormStack.InvokeIfNeeded. The lambda reads the field when it runs, so it shows
		/// whichever parameters are stored at that moment.
		/// </summary>
		public bool ShowLastMessageBox()
		{
			if (_lastMessageBoxParameters == null)
				return false;

			FormStack.InvokeIfNeeded(() =>
			{
				MessageBox.Show(_lastMessageBoxParameters.Message,
					_lastMessageBoxParameters.Caption,
					_lastMessageBoxParameters.Buttons,
					_lastMessageBoxParameters.ButtonText,
					_lastMessageBoxParameters.Callback);
			}, false);

			return true;
		}

		/// <summary>
		/// Returns true once the main view is filled and added. It returns false when cancellation
		/// is seen, after switching to the aborted layout; in that case the main view is not added
		/// here.
		/// </summary>
		public virtual bool SetDiagnosticResultView(CancellationToken token, T data)
		{
			// Throws OperationCanceledException before running a step, so a token cancelled during
			// SetCDCommonData stops the chain before SetCDSpecificData starts.
			void BreakIfCanceled(Action<CancellationToken, T> action)
			{
				token.ThrowIfCancellationRequested();

				action?.Invoke(token, data);
			}

			try
			{
				// Stored first, so the main-button logic sees this response even if a later step
				// is cancelled.
				CurrentCDData = data;
				SetRequiredDataToView(data);
				BreakIfCanceled(SetCDCommonData);
				BreakIfCanceled(SetCDSpecificData);
				BreakIfCanceled(SetInstructionViews);
				// The instruction link stays hidden until SetViewAfterCompleteDiagnostic enables
				// it.
				if (_readInstructionHyperLinkTextView != null)
				{
					_readInstructionHyperLinkTextView.Enabled = false;
					_readInstructionHyperLinkTextView.Visibility = ViewStates.Invisible;
				}

				_mainView.Invalidate();
				// Added only after all steps succeed, so the view never appears partly filled from
				// this method.
				AddView(_mainView);
			}
			catch (OperationCanceledException)
			{
				// CancellationToken.None is passed because the original token is already cancelled
				// and must not affect the aborted-state setup.
				SetAbortedDiagnosticData(CancellationToken.None, data);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Always refreshes the client version. The app ID is replaced only when the view is empty
		/// or the response has a non-empty ID. For example, text "ABC" with data.AppId "" keeps
		/// "ABC". Exceptions are logged and swallowed, so the following steps still run.
		/// </summary>
		protected virtual void SetRequiredDataToView(T data)
		{
			try
			{
				_clientVersionTextView.Text = MainApp.ProgramVersion;
				if ((string.IsNullOrEmpty(_appIdTextView.Text)) ||
					(!string.IsNullOrEmpty(data.AppId)))
					_appIdTextView.Text = data.AppId;
			}
			catch (Exception e)
			{
				Alnotor.Log.Write(e, Alnotor.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Resets all controls, then shows the aborted state: owner subtitle and row values set to
		/// the aborted text, an orange "Try again" button, and the aborted message. currentState
		/// becomes Retry, so the next press retries unless the response is null or asks to exit.
		/// </summary>
		public virtual void SetAbortedDiagnosticData(CancellationToken token, T data)
		{
			ResetAllDataFromView();
			CurrentCDData = data;
			// Writes to the owner form obtained from FormStack, not to this control, so the title
			// bar also shows the aborted state.
			FormStack.OwnerForm.SubTitle = ABORTED_TEXT;
			_mainButton.Text = TRY_AGAIN_TEXT;
			_mainButton.SetAllCaps(false);
			_mainButton.SetTextColor(Color.White);
			_mainButton.SetBackgroundColor(Color.ParseColor(ORANGE_COLOR_HEX_STRING));
			_instructionTextView.Text = DIAGNOSTIC_ABORTED_TEXT;
			_instructionTextView.SetTextColor(Color.ParseColor(BLACK_COLOR_HEX_STRING));
			if (_readInstructionHyperLinkTextView != null)
			{
				_readInstructionHyperLinkTextView.Enabled = false;
				_readInstructionHyperLinkTextView.Visibility = ViewStates.Invisible;
			}
			_clientVersionTextView.Text = MainApp.ProgramVersion;
			_appServerVersionTextView.Text = ABORTED_TEXT;
			_appIdTextView.Text = ABORTED_TEXT;
			_networkStateTextView.Text = ABORTED_TEXT;
			_deviceIpStateTextView.Text = ABORTED_TEXT;
			currentState = ButtonClickState.Retry;
		}

		/// <summary>
		/// Turns the main button into "Fixed, try again" and reveals and highlights the instruction
		/// link. The remove-then-add pair attaches the click handler once, even across repeated
		/// calls.
		/// </summary>
		public virtual void SetViewAfterCompleteDiagnostic(CancellationToken token)
		{
			_mainButton.Text = FIXED_TRY_AGAIN_TEXT;
			_mainButton.SetBackgroundColor(Color.ParseColor(ORANGE_COLOR_HEX_STRING));
			_mainButton.SetTextColor(Color.White);
			_mainButton.Invalidate();
			_readInstructionHyperLinkTextView.Enabled = true;
			CDViewHelper.HighlightTextView(_readInstructionHyperLinkTextView);
			_readInstructionHyperLinkTextView.Visibility = ViewStates.Visible;
			_readInstructionHyperLinkTextView.Click -= OnReadInstructionHyperLinkTextButtonClick;
			_readInstructionHyperLinkTextView.Click += OnReadInstructionHyperLinkTextButtonClick;
			_readInstructionHyperLinkTextView.Invalidate();
			_mainView.Invalidate();
			currentState = ButtonClickState.Retry;
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Resets seven text views (including the instruction link text) and three checkboxes; a
		/// null field is skipped by each overload.
		/// </summary>
		protected virtual void ResetAllDataFromView()
		{
			ResetControlToDefault(_instructionTextView);
			ResetControlToDefault(_clientVersionTextView);
			ResetControlToDefault(_appServerVersionTextView);
			ResetControlToDefault(_networkStateTextView);
			ResetControlToDefault(_deviceIpStateTextView);
			ResetControlToDefault(_appIdTextView);
			ResetControlToDefault(_readInstructionHyperLinkTextView);
			ResetControlToDefault(_networkCheckBox);
			ResetControlToDefault(_deviceIpCheckBox);
			ResetControlToDefault(_appIdCheckBox);
		}

		/// <summary>
		/// Resets controls while they still exist, then unhooks, detaches and disposes each held
		/// object. Each field is nulled afterwards, so a second call, for example CloseForm
		/// followed by Dispose(bool), skips everything already released.
		/// </summary>
		public virtual void DisposeForm()
		{
			ResetAllDataFromView();

			if (_mainButton != null)
			{
				_mainButton.Click -= OnMainButtonClicked;
				RemoveView(_mainButton);
				_mainButton.Dispose();
				// Nulling the button makes the next GetMainView create and subscribe a fresh one.
				_mainButton = null;
			}
			if (_waitViewButton != null)
			{
				_waitViewButton.Click -= OnClickAbortButton;
				_waitViewButton.Dispose();
				_waitViewButton = null;
			}
			if (_mainView != null)
			{
				RemoveView(_mainView);
				_mainView.Dispose();
				_mainView = null;
			}
			if (_waitView != null)
			{
				RemoveView(_waitView);
				_waitView.Dispose();
				_waitView = null;
			}
			if (_progressBar != null)
			{
				_progressBar.Dispose();
				_progressBar = null;
			}
			if (_scrollView != null)
			{
				_scrollView.Dispose();
				_scrollView = null;
			}
			if (_frameLayout != null)
			{
				_frameLayout.Dispose();
				_frameLayout = null;
			}
			if (_instructionTextView != null)
			{
				_instructionTextView.Dispose();
				_instructionTextView = null;
			}
			if (_clientVersionTextView != null)
			{
				_clientVersionTextView.Dispose();
				_clientVersionTextView = null;
			}
			if (_appServerVersionTextView != null)
			{
				_appServerVersionTextView.Dispose();
				_appServerVersionTextView = null;
			}
			if (_networkStateTextView != null)
			{
				_networkStateTextView.Dispose();
				_networkStateTextView = null;
			}
			if (_deviceIpStateTextView != null)
			{
				_deviceIpStateTextView.Dispose();
				_deviceIpStateTextView = null;
			}
			if (_appIdTextView != null)
			{
				_appIdTextView.Dispose();
				_appIdTextView = null;
			}
			if (_readInstructionHyperLinkTextView != null)
			{
				_readInstructionHyperLinkTextView.Click -= OnReadInstructionHyperLinkTextButtonClick;
				_readInstructionHyperLinkTextView.Dispose();
				_readInstructionHyperLinkTextView = null;
			}
			if (_networkCheckBox != null)
			{
				_networkCheckBox.Dispose();
				_networkCheckBox = null;
			}
			if (_deviceIpCheckBox != null)
			{
				_deviceIpCheckBox.Dispose();
				_deviceIpCheckBox = null;
			}
			if (_appIdCheckBox != null)
			{
				_appIdCheckBox.Dispose();
				_appIdCheckBox = null;
			}
			if (_networkStateListDrawable != null)
			{
				_networkStateListDrawable.Dispose();
				_networkStateListDrawable = null;
			}
			if (_deviceIpStateListDrawable != null)
			{
				_deviceIpStateListDrawable.Dispose();
				_deviceIpStateListDrawable = null;
			}
			if (_appIdStateListDrawable != null)
			{
				_appIdStateListDrawable.Dispose();
				_appIdStateListDrawable = null;
			}
			if (btnDefaultDraw != null)
			{
				btnDefaultDraw.Dispose();
				btnDefaultDraw = null;
			}
			if (_uncheckedDrawable != null)
			{
				_uncheckedDrawable.Dispose();
				_uncheckedDrawable = null;
			}
			if (_checkedDrawable != null)
			{
				_checkedDrawable.Dispose();
				_checkedDrawable = null;
			}
			if (_contentLinearLayout != null)
			{
				_contentLinearLayout.Dispose();
				_contentLinearLayout = null;
			}
			if (_scrollViewLayout != null)
			{
				_scrollViewLayout.Dispose();
				_scrollViewLayout = null;
			}
			if (_paramCheckerLayout != null)
			{
				_paramCheckerLayout.Dispose();
				_paramCheckerLayout = null;
			}
			if (_deviceLinearLayout != null)
			{
				_deviceLinearLayout.Dispose();
				_deviceLinearLayout = null;
			}
			if (_deviceHeaderLayout != null)
			{
				_deviceHeaderLayout.Dispose();
				_deviceHeaderLayout = null;
			}
			if (_networkLinearLayout != null)
			{
				_networkLinearLayout.Dispose();
				_networkLinearLayout = null;
			}
			if (_deviceIpLinearLayout != null)
			{
				_deviceIpLinearLayout.Dispose();
				_deviceIpLinearLayout = null;
			}
			if (_headerTextView != null)
			{
				_headerTextView.Dispose();
				_headerTextView = null;
			}
			if (_progressBarIndeterminateDrawable != null)
			{
				_progressBarIndeterminateDrawable.Dispose();
				_progressBarIndeterminateDrawable = null;
			}
		}

		/// <summary>
		/// DisposeForm runs whether or not disposing is true, before the base class releases its
		/// own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			DisposeForm();
			base.Dispose(disposing);
		}

		#endregion

		#region EventHandlers

		/// <summary>
		/// Retry becomes Done when there is no response or NeedExitFromDiagnostic is set, and Retry
		/// otherwise. Return becomes Retry. Done, Exit, ReadInstruction and
		/// ReadInstructionHyperLinkText are forwarded unchanged, and any other value raises
		/// nothing.
		/// </summary>
		private void OnMainButtonClicked(object sender, EventArgs e)
		{
			switch (currentState)
			{
				case ButtonClickState.Retry:
					if ((CurrentCDData == null) || (CurrentCDData.NeedExitFromDiagnostic))
						MainButtonClicked?.Invoke(ButtonClickState.Done);
					else
						MainButtonClicked?.Invoke(ButtonClickState.Retry);

					break;
				case ButtonClickState.Return:
					MainButtonClicked?.Invoke(ButtonClickState.Retry);
					break;
				case ButtonClickState.Done:
					MainButtonClicked?.Invoke(ButtonClickState.Done);
					break;
				case ButtonClickState.Exit:
					MainButtonClicked?.Invoke(ButtonClickState.Exit);
					break;
				case ButtonClickState.ReadInstruction:
					MainButtonClicked?.Invoke(ButtonClickState.ReadInstruction);
					break;
				case ButtonClickState.ReadInstructionHyperLinkText:
					MainButtonClicked?.Invoke(ButtonClickState.ReadInstructionHyperLinkText);
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Forwards the abort button's sender and arguments unchanged to subscribers of
		/// WaitViewMainButtonClicked.
		/// </summary>
		private void OnClickAbortButton(object sender, EventArgs e)
		{
			WaitViewMainButtonClicked?.Invoke(sender, e);
		}

		/// <summary>
		/// Always raises ReadInstructionHyperLinkText, independent of currentState.
		/// </summary>
		private void OnReadInstructionHyperLinkTextButtonClick(object sender, EventArgs e)
		{
			MainButtonClicked?.Invoke(ButtonClickState.ReadInstructionHyperLinkText);
		}

		/// <summary>
		/// Back, Escape and the configured escape key are consumed on both press and release, so
		/// the base class never sees them. Only the release acts: it sets Exit and raises
		/// MainButtonClicked(Exit) through the main-button handler.
		/// </summary>
		public override bool DispatchKeyEvent(KeyEvent e)
		{
			if ((e.KeyCode == Keycode.Back) || (e.KeyCode == Keycode.Escape) || (e.KeyCode == FormOptions.EscapeKey))
			{
				if (e.Action == KeyEventActions.Up)
				{
					currentState = ButtonClickState.Exit;
					OnMainButtonClicked(this, null);
				}
				return true;
			}
			return base.DispatchKeyEvent(e);
		}

		#endregion

		#region GetMainView

		/// <summary>
		/// Helper sizes are initialized first because the paddings and margins below read them. The
		/// resulting tree is mainLayout, holding the content layout (scroll view with frame and
		/// parameter rows, plus the instruction link), followed by the main button.
		/// </summary>
		protected virtual LinearLayout GetMainView()
		{
			if (!CDViewHelper.ViewMarginsInitialized)
				CDViewHelper.InitializeViewSizes();

			var mainLayout = GetMainLinearLayout();
			_contentLinearLayout = GetContentLinearLayout();
			_frameLayout = GetFrameElement();
			_paramCheckerLayout = GetParamCheckerElement();
			_scrollView = GetScrollView();
			_scrollViewLayout = GetScrollViewLayout();
			_scrollViewLayout.AddView(_frameLayout);
			_scrollViewLayout.AddView(_paramCheckerLayout);
			_scrollView.AddView(_scrollViewLayout);
			// The instruction link is recreated on every build; its click handler is attached
			// later by SetViewAfterCompleteDiagnostic.
			_readInstructionHyperLinkTextView = CDViewHelper.GetReadInstructionHyperlinkTextView(Context, READ_INSTRUCTION_FIX_AND_TRY_AGAIN_TEXT);
			if (_mainButton == null)
			{
				_mainButton = GetMainButton();
				_mainButton.Click -= OnMainButtonClicked;
				_mainButton.Click += OnMainButtonClicked;
			}
			(_mainButton.Parent as ViewGroup)?.RemoveView(_mainButton);
			_contentLinearLayout.AddView(_scrollView);
			_contentLinearLayout.AddView(_readInstructionHyperLinkTextView);
			mainLayout.AddView(_contentLinearLayout);
			mainLayout.AddView(_mainButton);
			return mainLayout;
		}

		/// <summary>
		/// Full-size vertical root for the result screen, painted with the shared white constant.
		/// </summary>
		protected virtual LinearLayout GetMainLinearLayout()
		{
			LinearLayout mainLayout = new LinearLayout(Context) { Orientation = Orientation.Vertical };
			mainLayout.SetBackgroundColor(Color.ParseColor(WHITE_COLOR));
			LinearLayout.LayoutParams mainLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			mainLayout.LayoutParameters = mainLayoutParams;
			return mainLayout;
		}

		/// <summary>
		/// Weight 15 pairs with the main button's weight 85 inside the same vertical root.
		/// </summary>
		protected virtual LinearLayout GetContentLinearLayout()
		{
			LinearLayout contentLinearLayout = new LinearLayout(Context);
			LinearLayout.LayoutParams contentLinearLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			contentLinearLayoutParams.Weight = 15;
			contentLinearLayout.LayoutParameters = contentLinearLayoutParams;
			contentLinearLayout.Orientation = Orientation.Vertical;
			return contentLinearLayout;
		}

		#endregion

		#region GetFrameElement

		/// <summary>
		/// Builds a white card whose only child becomes _instructionTextView, which the aborted and
		/// result setters write to.
		/// </summary>
		protected virtual FrameLayout GetFrameElement()
		{
			TextView GetFrameTextView()
			{
				TextView outputTextView = new TextView(Context);
				LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.WrapContent, MarginLayoutParams.WrapContent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
				outputTextView.LayoutParameters = layoutParams;
				outputTextView.SetPadding(CDViewHelper.LeftTextActionPadding, CDViewHelper.TopBotTextActionPadding, CDViewHelper.RightPadTextActionPadding, CDViewHelper.TopBotTextActionPadding);
				outputTextView.Gravity = GravityFlags.Left;
				outputTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
				outputTextView.Text = string.Empty;
				outputTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);

				return outputTextView;
			}

			FrameLayout frameLayout = new FrameLayout(Context);
			LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.WrapContent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			frameLayout.LayoutParameters = layoutParams;
			frameLayout.SetBackgroundColor(Color.White);
			// Converts 4 dp to pixels and truncates; density 2.0 gives 8 px and density 1.5 gives
			// 6 px.
			int elevationInDp = (int)(4f * FormStack.ApplicationContext.Resources.DisplayMetrics.Density);
			ViewCompat.SetElevation(frameLayout, elevationInDp);

			_instructionTextView = GetFrameTextView();
			frameLayout.AddView(_instructionTextView);

			return frameLayout;
		}

		#endregion

		#region GetParamCheckerElement

		/// <summary>
		/// Stacks the device rows built here above the server and application rows supplied by the
		/// subclass, in that order.
		/// </summary>
		protected virtual LinearLayout GetParamCheckerElement()
		{
			var paramCheckerLayout = GetParamCheckerLayout();
			_deviceLinearLayout = GetDeviceLinearLayout();
			var serverLinearLayout = GetServerLinearLayout();
			var alnotorAppLinearLayout = GetAlnotorAppLinearLayout();
			paramCheckerLayout.AddView(_deviceLinearLayout);
			paramCheckerLayout.AddView(serverLinearLayout);
			paramCheckerLayout.AddView(alnotorAppLinearLayout);
			return paramCheckerLayout;
		}

		protected virtual LinearLayout GetParamCheckerLayout()
		{
			LinearLayout paramCheckerLayout = new LinearLayout(Context);
			paramCheckerLayout.SetPadding(CDViewHelper.LeftRightPadLinearParam, CDViewHelper.TopMarLinearParam, CDViewHelper.LeftRightPadLinearParam, CDViewHelper.TopMarLinearParam);
			LinearLayout.LayoutParams paramCheckerLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			paramCheckerLayout.LayoutParameters = paramCheckerLayoutParams;
			paramCheckerLayout.Orientation = Orientation.Vertical;
			paramCheckerLayout.SetBackgroundColor(Color.ParseColor(WHITE_COLOR));

			return paramCheckerLayout;
		}

		/// <summary>
		/// Builds three rows: a header with "This device" and the right-aligned client version, the
		/// network row, and the device IP row. Each status row pairs a checkbox with a
		/// right-aligned value text that the setters overwrite.
		/// </summary>
		protected virtual LinearLayout GetDeviceLinearLayout()
		{
			LinearLayout deviceLinearLayout = new LinearLayout(Context);
			LinearLayout.LayoutParams paramLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			deviceLinearLayout.LayoutParameters = paramLayoutParams;
			deviceLinearLayout.Orientation = Orientation.Vertical;
			_deviceHeaderLayout = new LinearLayout(Context);
			LinearLayout.LayoutParams deviceHeaderLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.WrapContent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			_deviceHeaderLayout.LayoutParameters = deviceHeaderLayoutParams;
			_deviceHeaderLayout.Orientation = Orientation.Horizontal;
			_headerTextView = new TextView(Context);
			LinearLayout.LayoutParams headerTextViewParams = new LinearLayout.LayoutParams(MarginLayoutParams.WrapContent, MarginLayoutParams.WrapContent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			_headerTextView.LayoutParameters = headerTextViewParams;
			_headerTextView.Text = LR.Get("This device");
			_headerTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
			_headerTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
			_deviceHeaderLayout.AddView(_headerTextView);
			TextView clientVersionTextView = new TextView(Context);
			LinearLayout.LayoutParams clientVersionTextViewParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.WrapContent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			clientVersionTextView.LayoutParameters = clientVersionTextViewParams;
			clientVersionTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
			clientVersionTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
			clientVersionTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
			_clientVersionTextView = clientVersionTextView;
			_deviceHeaderLayout.AddView(clientVersionTextView);
			deviceLinearLayout.AddView(_deviceHeaderLayout);
			_networkLinearLayout = new LinearLayout(Context);
			LinearLayout.LayoutParams networkLinearLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.WrapContent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			networkLinearLayoutParams.SetMargins(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
			_networkLinearLayout.LayoutParameters = networkLinearLayoutParams;
			_networkLinearLayout.Orientation = Orientation.Horizontal;

			CheckBox networkCheckBox = new CheckBox(Context);
			networkCheckBox.Clickable = false;
			LinearLayout.LayoutParams networkCheckBoxLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.WrapContent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			networkCheckBox.LayoutParameters = networkCheckBoxLayoutParams;
			networkCheckBox.Text = LR.Get("Network (Wi-Fi, mobile)");
			networkCheckBox.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
			// Loaded only when null, so rebuilds reuse the same images until DisposeForm releases
			// them.
			if (_uncheckedDrawable == null)
				_uncheckedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
			if (_checkedDrawable == null)
				_checkedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
			_networkStateListDrawable = new StateListDrawable();
			// A negated state attribute matches when the checkbox is not checked, so these two
			// entries cover both states.
			_networkStateListDrawable.AddState(new[] { -Android.Resource.Attribute.StateChecked }, _uncheckedDrawable);
			_networkStateListDrawable.AddState(new[] { Android.Resource.Attribute.StateChecked }, _checkedDrawable);
			networkCheckBox.SetButtonDrawable(_networkStateListDrawable);
			networkCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
			networkCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
			_networkLinearLayout.AddView(networkCheckBox);
			_networkCheckBox = networkCheckBox;
			// Read back from the checkbox after the state list is set, so resets restore this
			// image.
			btnDefaultDraw = _networkCheckBox.ButtonDrawable;

			TextView networkTextView = new TextView(Context);
			LinearLayout.LayoutParams networkTextViewLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			networkTextView.LayoutParameters = networkTextViewLayoutParams;
			networkTextView.Text = "-";
			networkTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
			networkTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
			networkTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
			_networkLinearLayout.AddView(networkTextView);
			deviceLinearLayout.AddView(_networkLinearLayout);
			_networkStateTextView = networkTextView;

			_deviceIpLinearLayout = new LinearLayout(Context);
			LinearLayout.LayoutParams deviceIplayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.WrapContent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			deviceIplayoutParams.SetMargins(0, CDViewHelper.PadBetweenParams, 0, 0);
			_deviceIpLinearLayout.LayoutParameters = deviceIplayoutParams;
			_deviceIpLinearLayout.Orientation = Orientation.Horizontal;

			CheckBox deviceIpCheckBox = new CheckBox(Context);
			deviceIpCheckBox.Clickable = false;
			deviceIpCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
			LinearLayout.LayoutParams deviceIpCheckBoxLayoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.WrapContent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			deviceIpCheckBox.LayoutParameters = deviceIpCheckBoxLayoutParams;
			deviceIpCheckBox.Text = LR.Get("Device IP address");
			deviceIpCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
			deviceIpCheckBox.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
			_deviceIpStateListDrawable = new StateListDrawable();
			_deviceIpStateListDrawable.AddState(new[] { -Android.Resource.Attribute.StateChecked }, _uncheckedDrawable);
			_deviceIpStateListDrawable.AddState(new[] { Android.Resource.Attribute.StateChecked }, _checkedDrawable);
			deviceIpCheckBox.SetButtonDrawable(_deviceIpStateListDrawable);
			_deviceIpCheckBox = deviceIpCheckBox;
			_deviceIpLinearLayout.AddView(deviceIpCheckBox);

			TextView deviceIpTextView = new TextView(Context);
			LinearLayout.LayoutParams deviceIpPramsTextViewParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			deviceIpTextView.LayoutParameters = deviceIpPramsTextViewParams;
			deviceIpTextView.Text = "-";
			// Unlike the network value, the IP value starts in the gray color used by
			// ResetControlToDefault.
			deviceIpTextView.SetTextColor(Color.ParseColor(GRAY_COLOR_HEX_STRING));
			deviceIpTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
			deviceIpTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
			_deviceIpLinearLayout.AddView(deviceIpTextView);
			_deviceIpStateTextView = deviceIpTextView;

			deviceLinearLayout.AddView(_deviceIpLinearLayout);

			return deviceLinearLayout;
		}

		protected abstract LinearLayout GetServerLinearLayout();

		protected abstract LinearLayout GetAlnotorAppLinearLayout();

		/// <summary>
		/// Vertical container inside the scroll view that holds the instruction card above the
		/// parameter rows.
		/// </summary>
		protected virtual LinearLayout GetScrollViewLayout()
		{
			LinearLayout scrollViewLayout = new LinearLayout(Context);
			LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			scrollViewLayout.LayoutParameters = layoutParams;
			scrollViewLayout.Orientation = Orientation.Vertical;
			return scrollViewLayout;
		}

		#endregion

		#region

		/// <summary>
		/// The scroll view's weight comes from CDViewHelper, so its share of the content area is
		/// set there, not here.
		/// </summary>
		protected virtual ScrollView GetScrollView()
		{
			ScrollView scrollView = new ScrollView(Context);
			LinearLayout.LayoutParams scrollViewParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			scrollViewParams.Weight = CDViewHelper.ScrollViewWeight;
			scrollView.LayoutParameters = scrollViewParams;
			scrollView.SetBackgroundColor(Color.ParseColor(WHITE_COLOR));
			return scrollView;
		}

		/// <summary>
		/// Starts green with empty text; the state setters later supply the text and may switch it
		/// to orange. Weight 85 pairs with the content layout's 15.
		/// </summary>
		protected virtual Button GetMainButton()
		{
			Button button = new Button(Context);
			button.SetBackgroundColor(Color.ParseColor(GREEN_COLOR_HEX_STRING));
			button.SetTextColor(Color.White);
			button.Text = string.Empty;
			button.SetAllCaps(false);
			button.SetTextSize(ComplexUnitType.Sp, CDViewHelper.ButtonTextSize);
			LinearLayout.LayoutParams buttonParams = new LinearLayout.LayoutParams(MarginLayoutParams.MatchParent, MarginLayoutParams.MatchParent) { LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr };
			buttonParams.Weight = 85;
			buttonParams.Gravity = GravityFlags.Center;
			button.LayoutParameters = buttonParams;
			return button;
		}
		#endregion
	}
}
