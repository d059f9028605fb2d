using System;
using System.Threading;
using Android.Content;
using AndroidX.AppCompat.App;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// The Android forms' message box (the Android version of the shared MessageBox, in no part: written from its Android
	/// callers, MainActivity's key check and the external scanner receivers' question): an alert dialog over the active
	/// activity, shown on its UI thread; IsShowing is true from its showing until a button answers it. Internal: the
	/// Android drivers of the assemblies that reference this one and the shared client call the shared MessageBox.
	/// </summary>
	internal static class MessageBox
	{
		private static int showing;

		/// <summary>True while a box shows (the activity lets no key through then).</summary>
		public static bool IsShowing
		{
			get { return showing > 0; }
		}

		/// <summary>
		/// Shows the box on the UI thread without waiting for it, so that the calling thread (not the UI one) may wait
		/// for the answer, which comes to onResult. The buttons are the dialog's positive, negative and neutral ones, in
		/// that order, with the texts given (else their answers' names); they answer as the buttons' kind says
		/// (AbortRetryIgnore as the scanner receivers' question has it: Yes, No, Abort).
		/// </summary>
		public static void ShowAllowSyncWaitInCallingThread(string caption, string text, MessageBoxButtons buttons, string[] buttonTexts, Action<DialogResult> onResult)
		{
			DialogResult[] results = Answers(buttons);
			FormStack.InvokeIfNeeded(() =>
			{
				var dialog = new AnswerDialog(Common.ActiveContext, results, onResult);
				dialog.SetTitle(caption);
				dialog.SetMessage(text);
				for (int i = 0; i < results.Length; i++)
					dialog.SetButton(-1 - i, buttonTexts != null && i < buttonTexts.Length ? buttonTexts[i] : results[i].ToString(), dialog);
				Interlocked.Increment(ref showing);
				dialog.Show();
			}, false);
		}

		private static DialogResult[] Answers(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Abort };
				case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
				case MessageBoxButtons.YesNoNever: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Never };
				default: return new[] { DialogResult.OK };
			}
		}

		/// <summary>The box's dialog: a button's click answers (once) and closes it.</summary>
		private class AnswerDialog : AlertDialog, IDialogInterfaceOnClickListener
		{
			private readonly DialogResult[] results;
			private Action<DialogResult> onResult;

			public AnswerDialog(Context context, DialogResult[] results, Action<DialogResult> onResult)
				: base(context)
			{
				this.results = results;
				this.onResult = onResult;
				SetCancelable(false);
			}

			public void OnClick(IDialogInterface dialog, int which)
			{
				Action<DialogResult> answer = onResult;
				if (answer == null)
					return;
				onResult = null;
				Interlocked.Decrement(ref showing);
				Dismiss();
				answer(results[-1 - which]);
			}
		}
	}
}
