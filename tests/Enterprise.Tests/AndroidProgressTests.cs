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

		/// <summary>
		/// A long action (140's LongActionExecutor, on the launcher) shows the progress dialog once it runs past its
		/// delay; Escape asks the action's cancel check, and a refusal keeps the dialog; the action's end hides it.
		/// </summary>
		[Fact]
		public void LongAction_ShowsProgressPastItsDelay_RefusedCancelKeepsIt_EndHidesIt()
		{
			var activity = new Launcher();
			activity.Create();
			var release = new ManualResetEvent(false);
			int asked = 0;
			var executor = new Alnotor.Warehouse.Compact.Utils.LongActionExecutor();
			try
			{
				executor.RunLongAction(() => release.WaitOne(), () => { asked++; return false; }, false, 50);
				Assert.True(SpinWait.SpinUntil(() => Android.App.Dialog.Front?.IsShowing == true, 5000));
				Android.App.Dialog dialog = Android.App.Dialog.Front;
				Thread.Sleep(200);

				Assert.True(dialog.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Escape)));
				Assert.Equal(1, asked);
				Assert.True(dialog.IsShowing);

				release.Set();
				Assert.True(SpinWait.SpinUntil(() => !dialog.IsShowing && !Alnotor.Warehouse.Compact.Utils.LongActionExecutor.InLongActionExecute, 5000));
			}
			finally
			{
				release.Set();
				FormStack.OwnerForm = null;
			}
		}

		class Launcher : Alnotor.Warehouse.Compact.LauncherActivity
		{
			public void Create() => OnCreate(null);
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

		/// <summary>Two works shown under their names: the first one's end leaves the dialog to the second, whose end hides it.</summary>
		[Fact]
		public void Progress_StaysWhileAnotherWorkRuns()
		{
			ProgressCancellationService.ShowProgress("export");
			ProgressCancellationService.ShowProgress("import");
			Android.App.Dialog dialog = Android.App.Dialog.Front;
			try
			{
				ProgressCancellationService.HideProgress("export");
				Assert.True(dialog.IsShowing);
				Assert.True(ProgressCancellationService.GetCancellationToken("import").CanBeCanceled);
			}
			finally
			{
				ProgressCancellationService.HideProgress("import");
			}
			Assert.False(dialog.IsShowing);
		}
	}
}
