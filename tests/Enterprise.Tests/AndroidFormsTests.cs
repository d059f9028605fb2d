using System;
using System.IO;
using System.Threading.Tasks;
using Alnotor.CompactForms;
using Alnotor.CompactForms.DatePicker;
using Alnotor.Warehouse.Compact.Localization;
using AndroidX.Preference;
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
			string dir = Path.Combine(Path.GetTempPath(), "h96-lang-" + Guid.NewGuid().ToString("N"));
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
