using System;
using Alnotor.Controls;
using Alnotor.Warehouse.Compact.Preferences;
using AndroidX.Preference;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 154's three-state switch (over AbstractSwitch, written from the switches) in 140's TristatePreference, as the
	/// settings screen drives them over the Mono.Android stand-in.
	/// </summary>
	public class AndroidSwitchPreferenceTests
	{
		static TristateSwitch Bind(TristatePreference preference, Android.Content.Context context)
		{
			// the preference's widget layout (prefSpinner) holds the switch tristate1
			var widget = new TristateSwitch(context) { Id = Alnotor.Resource.Id.tristate1 };
			var row = new Android.Widget.LinearLayout(context);
			row.AddView(widget);
			preference.OnBindViewHolder(new PreferenceViewHolder { ItemView = row });
			return widget;
		}

		/// <summary>
		/// Bound to its widget, the preference shows its stored state on the switch; each click moves the switch on
		/// (Left, Middle, Right, Left round), and each state is stored under the preference's key and shown in its
		/// summary (the first with the additional value); bound again, the switch shows the stored state.
		/// </summary>
		[Fact]
		public void Click_TogglesTheSwitch_StateIsStoredAndSummarized()
		{
			var context = new Android.App.Activity();
			string key = "tristate-preference-" + Guid.NewGuid().ToString("N");
			var preference = new TristatePreference(context, "Off", "Auto", "On") { Key = key, AdditionalValue = 2 };
			var widget = Bind(preference, context);
			Assert.Equal(TristateState.Left, widget.State);

			preference.OnPreferenceClickListener.OnPreferenceClick(preference);
			Assert.Equal(TristateState.Middle, widget.State);
			Assert.Equal(1, preference.Value);
			Assert.Equal("Auto", preference.Summary);

			preference.OnPreferenceClickListener.OnPreferenceClick(preference);
			Assert.Equal(TristateState.Right, widget.State);
			Assert.Equal(2, preference.Value);
			Assert.Equal("On", preference.Summary);

			var again = new TristatePreference(context, "Off", "Auto", "On") { Key = key };
			Assert.Equal(TristateState.Right, Bind(again, context).State);

			preference.OnPreferenceClickListener.OnPreferenceClick(preference);
			Assert.Equal(TristateState.Left, widget.State);
			Assert.Equal(0, preference.Value);
			Assert.Equal("Off ( On )", preference.Summary);
		}
	}
}
