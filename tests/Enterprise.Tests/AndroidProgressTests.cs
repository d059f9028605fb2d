using System.Threading;
using Alnotor.CompactForms;
using Android.Views;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 154's Android progress dialog (ProgressDialogCustom) and the cancellation of the work it shows
	/// (ProgressCancellationService), over the Mono.Android stand-in's dialog that takes the device's keys.
	/// </summary>
	public class AndroidProgressTests
	{
		/// <summary>
		/// The progress of a named work shows the dialog; a key other than the escape keys and a hide under another
		/// name leave it; Escape cancels the work's token and closes the dialog, and the name has no token after.
		/// </summary>
		[Fact]
		public void Progress_EscapeCancelsTheShownWork_OtherKeysAndNamesLeaveIt()
		{
			ProgressCancellationService.ShowProgress("export");
			CancellationToken token = ProgressCancellationService.GetCancellationToken("export");
			Android.App.Dialog dialog = Android.App.Dialog.Front;
			try
			{
				Assert.True(dialog.IsShowing);
				Assert.False(dialog.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter)));
				ProgressDialogCustom.Hide("import");
				Assert.True(dialog.IsShowing);
				Assert.False(token.IsCancellationRequested);

				Assert.True(dialog.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Escape)));
				Assert.True(token.IsCancellationRequested);
				Assert.False(dialog.IsShowing);
				Assert.False(ProgressCancellationService.GetCancellationToken("export").CanBeCanceled);
			}
			finally
			{
				ProgressCancellationService.HideProgress("export");
			}
		}

		/// <summary>The work ended, its progress hides the dialog and its token is dropped uncancelled.</summary>
		[Fact]
		public void Progress_HiddenWhenTheWorkEnds_TokenNotCancelled()
		{
			ProgressCancellationService.ShowProgress("print");
			CancellationToken token = ProgressCancellationService.GetCancellationToken("print");
			Android.App.Dialog dialog = Android.App.Dialog.Front;
			ProgressCancellationService.HideProgress("print");
			Assert.False(dialog.IsShowing);
			Assert.False(token.IsCancellationRequested);
			Assert.False(ProgressCancellationService.GetCancellationToken("print").CanBeCanceled);
		}
	}
}
