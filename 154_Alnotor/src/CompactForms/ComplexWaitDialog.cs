/*
 * Shows one process-wide wait dialog, driven through static methods that marshal onto the UI
 * thread with FormStack.InvokeIfNeeded. The instance switches between a bare progress bar and a
 * progress bar with a message label. With no message, the bare progress bar is added only after a
 * 3000 ms delay. A counter, _stateRequestId, lets that delayed switch be dropped if a later state
 * change or a Dismiss came first. Pause hides without dismissing and records whether the dialog
 * was visible, so Resume can show it again with the same cancel action. HideDialog dismisses the
 * dialog and drops the instance, so the next ShowDialog builds a fresh one.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using AndroidGraphics = Android.Graphics;

namespace Alnotor.CompactForms
{
	public class ComplexWaitDialog : Android.App.Dialog
	{
		/// <summary>
		/// The shared instance, created lazily by ShowDialog and cleared by HideDialog.
		/// </summary>
		static ComplexWaitDialog _defaultDlg;
		/// <summary>
		/// Run on Back or Escape and on CancelEvent; replaced by every ShowDialog call, including
		/// with null.
		/// </summary>
		static Action _onCancelAction;
		/// <summary>
		/// True only after Pause actually hid a visible dialog; ShowDialog resets it.
		/// </summary>
		static bool _paused = false;

		private LinearLayout _onlyProgressBarLayout;
		private LinearLayout _progressBarWithMessageLayout;
		private ViewGroup _mainLayout;

		
		public static void ShowDialog(Action onCancelAction = null)
		{
			ShowDialog("", onCancelAction);
		}

		/// <summary>
		/// An empty message shows the bare progress state; a non-empty one shows the message state
		/// at once.
		/// </summary>
		public static void ShowDialog(String message, Action onCancelAction = null)
		{
			FormStack.InvokeIfNeeded(new ThreadStart(() =>
			{
				if (_defaultDlg == null)
				{
					_defaultDlg = new ComplexWaitDialog(Common.Context);
					_defaultDlg.CancelEvent += _defaultDlg_CancelEvent;
				}
				_onCancelAction = onCancelAction;
				if (string.IsNullOrEmpty(message))
				{
					_defaultDlg.Show();
				}
				else
				{
					_defaultDlg.Show(message);
				}
				_paused = false;
			}), false);
		}

		public override bool OnKeyDown([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// Only key-down events are handled here; other actions go to the base handler.
			if (e.Action != KeyEventActions.Down)
			{
				return base.OnKeyDown(keyCode, e);
			}

			// Back and Escape are consumed by returning true even when no cancel action is set, so
			// they never reach the base handler.
			if (keyCode == Keycode.Back || keyCode == Keycode.Escape)
			{
				if (_onCancelAction != null)
				{
					_onCancelAction();
				}
				return true;
			}
			return base.OnKeyDown(keyCode, e);
		}

		private static void _defaultDlg_CancelEvent(object sender, EventArgs e)
		{
			if (_onCancelAction != null)
			{
				_onCancelAction();
			}
		}


		/// <summary>
		/// The outer null check avoids posting work when nothing exists. The inner check repeats it
		/// because the instance may be cleared before the posted work runs.
		/// </summary>
		public static void HideDialog()
		{
			if (_defaultDlg == null)
			{
				return;
			}
			FormStack.InvokeIfNeeded(new ThreadStart(() =>
			{
				if (_defaultDlg != null)
				{
					_defaultDlg.Dismiss();
					_defaultDlg.CancelEvent -= _defaultDlg_CancelEvent;
					_defaultDlg = null;
				}
			}), false);
		}

		/// <summary>
		/// Uses Hide rather than Dismiss, so the instance and its handlers survive for a later
		/// Show. The return value says whether the dialog was visible when asked.
		/// </summary>
		static bool intHideDialog(bool resetCancelAction)
		{
			if (_defaultDlg == null)
			{
				return false;
			}
			bool wasShowing = _defaultDlg.IsShowing;
			FormStack.InvokeIfNeeded(new ThreadStart(() =>
				{
					_defaultDlg?.Hide();
					if (resetCancelAction)
						_onCancelAction = null;
				}), false);
			// IsShowing is read before the hide is requested.
			return wasShowing;
		}
		
		/// <summary>
		/// Returns false when already paused. Because the cancel action is kept, Resume can reuse
		/// it.
		/// </summary>
		public static bool Pause()
		{
			if (_paused)
			{
				return false;
			}
			_paused = intHideDialog(false);
			return _paused;
		}
		
		public static void Resume()
		{
			if (_paused)
			{
				// Shows the dialog again without the earlier message; ShowDialog's UI work clears
				// _paused.
				ShowDialog(_onCancelAction);
			}
		}

		public static bool IsShown
		{
			get
			{
				if (_defaultDlg == null)
					return false;
				return _defaultDlg.IsShowing;
			}
		}

		public static void ShowWaitMessage(string text)
		{
			if (!IsShown)
			{
				// With no dialog shown, this creates one with no cancel action, since ShowDialog
				// replaces the stored action with null.
				ShowDialog(text, null);
				return;
			}
			_defaultDlg?.ShowMessage(text);
		}
		
		public static void HideWaitMessage()
		{
			_defaultDlg?.HideMessage();
		}
		
		
		
				
		/// <summary>
		/// Tints both progress bars with the style's primary colour and makes the window
		/// transparent, undimmed and not cancelable. It then empties the main layout so nothing
		/// shows until a state is chosen; both sub-layouts stay in fields and are re-added later.
		/// </summary>
		public ComplexWaitDialog(Context context) : base(context, Resource.Style.Widget_AppCompat_ProgressBar)
		{
			_mainLayout = LayoutInflater.From(context).Inflate(Resource.Layout.ProgressDialogCustom, null) as ViewGroup;
			_onlyProgressBarLayout = _mainLayout.FindViewById<LinearLayout>(Resource.Id.progressBar1);
			_progressBarWithMessageLayout = _mainLayout.FindViewById<LinearLayout>(Resource.Id.complexWaitMessageParent);

			AndroidGraphics.Color color = new AndroidGraphics.Color(FormStyle.EvalColorFromStyle("colorPrimary"));
			
			(_onlyProgressBarLayout.GetChildAt(0) as Android.Widget.ProgressBar).IndeterminateDrawable.SetColorFilter(color, AndroidGraphics.PorterDuff.Mode.SrcIn);

			var innerProgressBar = _progressBarWithMessageLayout.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progressBar2);
			innerProgressBar.IndeterminateDrawable.SetColorFilter(color, AndroidGraphics.PorterDuff.Mode.SrcIn);

			RequestWindowFeature((int)Android.Views.WindowFeatures.NoTitle);
			SetContentView(_mainLayout);
			Window.SetBackgroundDrawable(new AndroidGraphics.Drawables.ColorDrawable(AndroidGraphics.Color.Transparent));

			Window.ClearFlags(WindowManagerFlags.DimBehind);
			SetCancelable(false);
			SetCanceledOnTouchOutside(false);
			_mainLayout.RemoveAllViews();
		}


		/// <summary>
		/// Incremented on every state change and on Dismiss; a delayed callback compares its
		/// captured value against this one.
		/// </summary>
		int _stateRequestId =  0;
		ComplexWaitDialogState _state = ComplexWaitDialogState.Unknown;

		private void SetMessageView()
		{
			// Returning early when already in the message state keeps the layout and its label
			// from being rebuilt on each message update.
			if (_state == ComplexWaitDialogState.Message)
				return;

			_stateRequestId++;
			_state = ComplexWaitDialogState.Message;
			_progressBarWithMessageLayout.Visibility = ViewStates.Visible;
			_mainLayout.RemoveAllViews();

			// The label is added once, as child index 1 after the progress bar, and MessageLabel
			// reads it back from that index.
			if (_progressBarWithMessageLayout.ChildCount != 2)
			{
				var tv = new Label(Context);
				var messageLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
				messageLayoutParams.Gravity = GravityFlags.CenterVertical;
				messageLayoutParams.SetMargins((int)FormStyle.CurrentStyle.MainHorizSpacing, 0, 0, 0);
				_progressBarWithMessageLayout.AddView(tv, messageLayoutParams);
			}

			_mainLayout.AddView(_progressBarWithMessageLayout);
		}

		private void SetCommonView()
		{
			_mainLayout.RemoveAllViews();
			_mainLayout.AddView(_onlyProgressBarLayout);
			_progressBarWithMessageLayout.Visibility = ViewStates.Gone;
		}

		private Label MessageLabel
		{
			get
			{
				SetMessageView();
				return _progressBarWithMessageLayout.GetChildAt(1) as Label;
			}
		}

		/// <summary>
		/// An empty text falls back to HideMessage. Otherwise the label text is set and the
		/// background is dimmed at 0.5.
		/// </summary>
		public void ShowMessage(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				HideMessage();
				return;
			}

			FormStack.Invoke(new ThreadStart(() =>
			{
				MessageLabel.SetOrUpdateTemplatedText(text);
				Window.AddFlags(WindowManagerFlags.DimBehind);
				Window.SetDimAmount(0.5f);
			}), false);
		}

		/// <summary>
		/// Example: Show at t=0 schedules a switch with id 1. ShowMessage at t=1s raises the id to
		/// 2. At t=3s the callback sees 1 ≠ 2 and leaves the message view in place.
		/// </summary>
		private void ShowProgressDelayed()
		{
			_stateRequestId++;
			_state = ComplexWaitDialogState.Common;
			int requestId = this._stateRequestId;

			//late show progress
			_mainLayout.PostDelayed(new Action(() =>
			{
				//check state
				if (requestId == this._stateRequestId)
				{
					SetCommonView();
				}
			}), 3000);
		}

		/// <summary>
		/// Removes the dim and the message view right away; the bare progress bar only appears
		/// after the delay.
		/// </summary>
		public void HideMessage()
		{
			FormStack.Invoke(new ThreadStart(() =>
			{
				Window.ClearFlags(WindowManagerFlags.DimBehind);
				_mainLayout.RemoveAllViews();
				_progressBarWithMessageLayout.Visibility = ViewStates.Gone;
				ShowProgressDelayed();
			}), false);
		}
		
		public override void Show()
		{
			// Resetting the state to Unknown makes the next SetMessageView rebuild the message
			// view rather than return early.
			_state = ComplexWaitDialogState.Unknown;
			_mainLayout.RemoveAllViews();
			base.Show();
			ShowProgressDelayed();
		}
		
		public void Show(string text)
		{
			_mainLayout.RemoveAllViews();
			_state = ComplexWaitDialogState.Unknown;

			if (string.IsNullOrEmpty(text))
			{
				Show();
				return;
			}

			base.Show();
			ShowMessage(text);
		}
		
		public override void Dismiss()
		{
			// Bumping the id here stops any pending delayed switch from touching a dismissed
			// dialog.
			_stateRequestId++;
			base.Dismiss();
		}
	}
}
