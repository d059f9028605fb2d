extern alias client;
using System;
using System.Reflection;
using System.Text;
using System.Threading;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Android.App;
using Android.Content;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 140's external scanner receivers (the Android client's barcodes from other scanner apps: CipherLab IntelliWorker's
	/// broadcast) over the Mono.Android stand-in, with 154's Android message box asking the user. The classes are the
	/// client's internal ones, reached by reflection as the client's activity would create them.
	/// </summary>
	public class AndroidExternalScannerTests
	{
		class Launcher : LauncherActivity
		{
			public void Create() => OnCreate(null);
		}

		/// <summary>The app's context on a device with CipherLab IntelliWorker installed.</summary>
		class Device : Application
		{
			public override Android.Content.PM.PackageManager PackageManager => new AndroidLauncherTests.IntelliWorkerPackages();
		}

		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		static readonly Assembly Client = typeof(ListBox).Assembly;
		static readonly Type IntelliWorker = Client.GetType("Alnotor.Warehouse.Compact.CipherLabIntelliWorker_ExternalScannerReceiver", true);
		const string Action = "sw.programme.intelliworker_read_characteristic";
		const string PrefKey = "intelliWorkerScannerUsing";

		static bool BoxShowing() =>
			(bool)Client.GetType("Alnotor.CompactForms.MessageBox", true).GetProperty("IsShowing", Any).GetValue(null);

		static void Call(object target, string method, params object[] args) =>
			target.GetType().GetMethod(method, Any, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);

		/// <summary>
		/// The controller registers the IntelliWorker receiver with the activity; its broadcast before the screen resumes
		/// reaches no one (the receiver starts paused); resumed, the bytes reach the callback as the barcode, CR/LF/tab
		/// trimmed, of the unknown type; one without its bytes is dropped; unregistered, nothing comes.
		/// </summary>
		[Fact]
		public void IntelliWorkersBroadcast_ReachesTheCallbackOnlyWhileRegisteredAndResumed()
		{
			var activity = new Launcher();
			activity.Create();
			object controller = null;
			try
			{
				string code = null;
				var type = client::Alnotor.Barcoding.BarcodeType.EAN13;
				int calls = 0;
				Action<string, client::Alnotor.Barcoding.BarcodeType> callback = (c, t) => { code = c; type = t; calls++; };
				var controllerType = Client.GetType("Alnotor.Warehouse.Compact.ExternalScannersController", true);
				controller = Activator.CreateInstance(controllerType, Any, null, new object[] { activity, callback }, null);
				controllerType.GetMethod("Add", Any, null, new[] { typeof(Type) }, null).Invoke(controller, new object[] { IntelliWorker });
				Call(controller, "RegisterAll");

				activity.SendBroadcast(new Intent(Action).PutExtra("sw.programme.intelliworker_read_bytes", Encoding.Default.GetBytes("4600000000008\r\n")));
				Assert.Equal(0, calls);

				Call(controller, "ResumeAll");
				activity.SendBroadcast(new Intent(Action).PutExtra("sw.programme.intelliworker_read_bytes", Encoding.Default.GetBytes("\t4600000000008 \r\n")));
				Assert.Equal(1, calls);
				Assert.Equal("4600000000008 ", code);
				Assert.Equal(client::Alnotor.Barcoding.BarcodeType.Unknown, type);

				activity.SendBroadcast(new Intent(Action));
				Assert.Equal(1, calls);

				Call(controller, "UnregisterAll");
				activity.SendBroadcast(new Intent(Action).PutExtra("sw.programme.intelliworker_read_bytes", Encoding.Default.GetBytes("1")));
				Assert.Equal(1, calls);
			}
			finally
			{
				if (controller != null)
					Call(controller, "UnregisterAll");
				client::Alnotor.CompactForms.Baloon.CloseBaloon();
				FormStack.OwnerForm = null;
			}
		}

		/// <summary>
		/// With no stored answer the user is asked on the activity (the calling thread waits for the answer while the box
		/// shows, and no key passes it); "Yes" (the first button) is the answer, stored, so the next check asks nothing.
		/// </summary>
		[Fact]
		public void TheUserIsAskedOnce_TheFirstButtonsYesIsStored()
		{
			var activity = new Launcher();
			activity.Create();
			var prefs = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(activity);
			prefs.Edit().Remove(PrefKey).Commit();
			try
			{
				var check = IntelliWorker.GetMethod("CheckSharedPrefAndAskUser", Any, null, new[] { typeof(Context) }, null);
				var before = Dialog.Front;
				bool? answer = null;
				var asking = new Thread(() => answer = (bool)check.Invoke(null, new object[] { new Device() }));
				asking.Start();
				var deadline = DateTime.UtcNow.AddSeconds(30);
				while ((Dialog.Front == before || !(Dialog.Front is AndroidX.AppCompat.App.AlertDialog)) && DateTime.UtcNow < deadline)
					Thread.Sleep(20);
				var box = Assert.IsAssignableFrom<AndroidX.AppCompat.App.AlertDialog>(Dialog.Front);
				Assert.True(BoxShowing());
				Assert.Null(answer);
				Assert.Equal("Never", box.GetButton(-3).Text);

				Assert.True(box.GetButton(-1).PerformClick());
				Assert.True(asking.Join(TimeSpan.FromSeconds(30)));
				Assert.True(answer);
				Assert.False(BoxShowing());
				Assert.False(box.IsShowing);
				Assert.True(prefs.GetBoolean(PrefKey, false));

				Assert.True((bool)check.Invoke(null, new object[] { new Device() }));
				Assert.Same(before, Dialog.Front);
			}
			finally
			{
				prefs.Edit().Remove(PrefKey).Commit();
				FormStack.OwnerForm = null;
			}
		}
	}
}
