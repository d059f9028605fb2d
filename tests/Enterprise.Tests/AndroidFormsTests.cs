using System;
using System.IO;
using System.Threading.Tasks;
using Alnotor.CompactForms;
using Alnotor.CompactForms.DatePicker;
using Alnotor.Warehouse.Compact.Localization;
using AndroidX.Preference;
using Android.Views;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 154's Android CompactForms (Alnotor.Compact.Android over the Mono.Android stand-in): what the dialogs, the time
	/// picker and the localization walk do with what the user picks or the language table holds.
	/// </summary>
	public class AndroidFormsTests
	{
		/// <summary>
		/// The modal dialog's wait ends with the button the user clicked; a click left from an earlier showing does not
		/// end the wait of the next one.
		/// </summary>
		[Fact]
		public void ModalDialog_WaitEndsWithTheClickedButton_NotAnEarlierOne()
		{
			var dialog = new AndroidModalDialog();
			dialog.OnClick(null, -1);
			dialog.Show();
			var wait = Task.Run(() => dialog.WaitDialogResult());
			Assert.False(wait.Wait(200));
			dialog.OnClick(null, -2);
			Assert.True(wait.Wait(5000));
			Assert.Equal(-2, wait.Result);
		}

		/// <summary>
		/// The time picker gives the date with the picked hour and minute (seconds cleared) and true; cancelled, the date
		/// it was opened with and false.
		/// </summary>
		[Fact]
		public void TimePicker_SetGivesPickedTime_CancelGivesTheOpenedDate()
		{
			var opened = new DateTime(2026, 12, 14, 8, 5, 42);
			DateTime picked = default;
			bool? ok = null;
			var fragment = TimePickerFragment.NewInstance(opened, (d, b) => { picked = d; ok = b; });

			fragment.OnTimeSet(null, 17, 30);
			Assert.Equal(new DateTime(2026, 12, 14, 17, 30, 0), picked);
			Assert.True(ok);

			fragment.OnCancel(null);
			Assert.Equal(opened, picked);
			Assert.False(ok);
		}

		/// <summary>
		/// The message box dialog runs its positive button's action while it shows; dismissed, it is no longer showing,
		/// runs its close callback once and no longer acts on a click.
		/// </summary>
		[Fact]
		public void MessageBoxDialog_PositiveRunsItsAction_CloseRunsOnceAndDropsTheAction()
		{
			int positive = 0, closed = 0;
			var dialog = MyMessageBoxDialog.Create(null, "Title", null, "OK", () => positive++, null, null, () => closed++);
			dialog.Show();
			Assert.True(MyMessageBoxDialog.IsShowingAnyDialog);
			dialog.OnClick(dialog, -1);
			Assert.Equal(1, positive);

			dialog.Dismiss();
			dialog.Dismiss();
			dialog.OnClick(dialog, -1);
			Assert.False(MyMessageBoxDialog.IsShowingAnyDialog);
			Assert.Equal(1, closed);
			Assert.Equal(1, positive);
		}

		/// <summary>
		/// In kiosk mode the system bars are hidden (sticky immersive, laid out full screen, translucent bars) and
		/// restored to the window's own flags after; out of kiosk mode nothing is hidden.
		/// </summary>
		[Fact]
		public void SystemUI_HiddenInKioskMode_RestoredAfter_LeftOutsideKiosk()
		{
			var activity = new Android.App.Activity();
			activity.Window.DecorView.SystemUiVisibility = StatusBarVisibility.Hidden;
			bool kiosk = FormOptions.Kiosk;
			try
			{
				FormOptions.Kiosk = false;
				SystemUIHelper.HideSystemUI(activity);
				Assert.False(SystemUIHelper.IsHidden);

				FormOptions.Kiosk = true;
				SystemUIHelper.HideSystemUI(activity);
				Assert.True(SystemUIHelper.IsHidden);
				Assert.Equal(SystemUiFlags.ImmersiveSticky | SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.LayoutStable
					| SystemUiFlags.LayoutHideNavigation | SystemUiFlags.LayoutFullscreen, (SystemUiFlags)activity.Window.DecorView.SystemUiVisibility);
				Assert.Equal(WindowManagerFlags.TranslucentStatus | WindowManagerFlags.TranslucentNavigation, activity.Window.Flags);

				SystemUIHelper.RestoreSystemUI();
				Assert.False(SystemUIHelper.IsHidden);
				Assert.Equal(StatusBarVisibility.Hidden, activity.Window.DecorView.SystemUiVisibility);
				Assert.Equal((WindowManagerFlags)0, activity.Window.Flags);
			}
			finally
			{
				FormOptions.Kiosk = kiosk;
			}
		}

		[SelfLocalized]
		class OwnTextPreference : Preference
		{
			public OwnTextPreference() : base(null) { }
		}

		/// <summary>
		/// The preferences' localization translates each title, summary and shown list entry through the language table,
		/// down the groups, keeps the entries' stored values, and skips a preference that translates itself.
		/// </summary>
		[Fact]
		public void LocalizePreferences_TranslatesTheTree_ButNotValuesOrSelfLocalized()
		{
			string dir = Path.Combine(Path.GetTempPath(), "preferences-lang-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "lang." + System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName + ".txt");
			File.WriteAllLines(file, new[] { "Scanner\tСканер", "Beep\tСигнал", "On\tВкл", "Loud\tГромко", "Settings\tНастройки" });
			try
			{
				Alnotor.LR.LoadLanguageIfNeeded(dir);
				var screen = new PreferenceGroup(null) { Title = "Settings" };
				var group = new PreferenceGroup(null) { Title = "Scanner" };
				var beep = new SwitchPreferenceCompat(null) { Title = "Beep", SummaryOn = "On" };
				var volume = new ListPreference(null) { DialogTitle = "Beep" };
				volume.SetEntries(new[] { "Loud" });
				volume.SetEntryValues(new[] { "Loud" });
				var own = new OwnTextPreference { Title = "Scanner" };
				screen.AddPreference(group);
				screen.AddPreference(own);
				group.AddPreference(beep);
				group.AddPreference(volume);

				screen.LocalizePreferences();

				Assert.Equal("Настройки", screen.Title);
				Assert.Equal("Сканер", group.Title);
				Assert.Equal("Сигнал", beep.Title);
				Assert.Equal("Вкл", beep.SummaryOn);
				Assert.Equal("Сигнал", volume.DialogTitle);
				Assert.Equal(new[] { "Громко" }, volume.GetEntries());
				Assert.Equal(new[] { "Loud" }, volume.GetEntryValues());
				Assert.Equal("Scanner", own.Title);
			}
			finally
			{
				File.WriteAllText(file, "");
				Alnotor.LR.LoadLanguageIfNeeded(dir);
				Directory.Delete(dir, true);
			}
		}
	}
}
