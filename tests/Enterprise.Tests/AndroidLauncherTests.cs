extern alias android;
extern alias client;
using Alnotor.CompactForms;
using Alnotor.CompactForms.ActionBar;
using Alnotor.Warehouse.Compact;
using Android.Content;
using Android.Views;
using Xunit;
using ActionBarMode = client::Alnotor.CompactForms.ActionBar.ActionBarMode;
using HomeButtonMode = client::Alnotor.CompactForms.ActionBar.HomeButtonMode;
using MenuItem = Alnotor.CompactForms.MenuItem;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Android client's launcher (LauncherActivity over 154's MainActivity, its ActionBarManager and
	/// NavigationMenuManager, and the Android forms' FormStack) as Android drives it, over the Mono.Android stand-in.
	/// </summary>
	public class AndroidLauncherTests
	{
		class Launcher : LauncherActivity
		{
			public void Create() => OnCreate(null);

			/// <summary>The permissions the device has not granted the app.</summary>
			public System.Collections.Generic.List<string> Denied = new System.Collections.Generic.List<string>();

			/// <summary>The request codes of the activities started for a result.</summary>
			public System.Collections.Generic.List<int> Started = new System.Collections.Generic.List<int>();

			public override Android.Content.PM.Permission CheckSelfPermission(string permission) =>
				Denied.Contains(permission) ? Android.Content.PM.Permission.Denied : Android.Content.PM.Permission.Granted;

			public override void StartActivityForResult(Intent intent, int requestCode) => Started.Add(requestCode);

			public void Result(int requestCode) => OnActivityResult(requestCode, Android.App.Result.Ok, null);

			/// <summary>CipherLab IntelliWorker, a scanner app, is installed on the device.</summary>
			public bool IntelliWorkerInstalled;

			public override Android.Content.PM.PackageManager PackageManager =>
				IntelliWorkerInstalled ? new IntelliWorkerPackages() : base.PackageManager;

			/// <summary>The codes the activity's barcode sender was given (null: the launcher's own sender).</summary>
			public Sender Scans = new Sender();

			public override android::Alnotor.Barcoding.Hardware.IBarcodeSender BarcodeSender => Scans ?? base.BarcodeSender;

			public void Resume() => OnResume();
			public void Pause() => OnPause();
			public void Destroy() => OnDestroy();
		}

		/// <summary>The device's packages with CipherLab IntelliWorker among them.</summary>
		internal class IntelliWorkerPackages : Android.Content.PM.PackageManager
		{
			public override Android.Content.PM.PackageInfo GetPackageInfo(string packageName, Android.Content.PM.PackageInfoFlags flags) =>
				packageName == "sw.programme.intelliworker" ? new Android.Content.PM.PackageInfo { PackageName = packageName } : base.GetPackageInfo(packageName, flags);
		}

		internal class Sender : android::Alnotor.Barcoding.Hardware.IBarcodeSender
		{
			public readonly System.Collections.Generic.List<string> Codes = new System.Collections.Generic.List<string>();

			public void SendBarcode(string text, string barcodeEx, client::Alnotor.Barcoding.BarcodeType barcodeType, bool hardware)
			{
				lock (Codes)
					Codes.Add(text);
			}

			public int Count
			{
				get { lock (Codes) return Codes.Count; }
			}
		}

		class KeyForm : FormControl
		{
			public Keycode? Key;
			public int ActionBarUpdates;

			public KeyForm(Context context) : base(context) { }

			public override bool DispatchKeyEvent(KeyEvent e)
			{
				Key = e.KeyCode;
				return true;
			}

			public override void UpdateActionBar() => ActionBarUpdates++;
		}

		static Launcher Start()
		{
			var activity = new Launcher();
			activity.Create();
			activity.OnCreateOptionsMenu(new Menu());
			return activity;
		}

		static bool Press(Launcher activity, Keycode key) => activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, key));

		/// <summary>
		/// OnCreate makes the launcher the forms' owner with its action bar; a form shown goes into its layout on top
		/// and takes the keys; closed, the form below is shown again (its action bar renewed) and takes them.
		/// </summary>
		[Fact]
		public void OnCreate_OwnsTheForms_KeysReachTheFormOnTop_ClosingShowsTheOneBelow()
		{
			var activity = Start();
			try
			{
				Assert.Same(activity, FormStack.OwnerForm);
				activity.Title = "Documents";
				Assert.Equal("Documents", activity.SupportActionBar.Title);

				var below = new KeyForm(activity);
				var top = new KeyForm(activity);
				below.Show();
				top.Show();
				Assert.Same(activity.MainView, top.Parent);
				Assert.Same(top, FormStack.Current);
				Assert.True(Press(activity, Keycode.Back));
				Assert.Equal(Keycode.Back, top.Key);
				Assert.Null(below.Key);

				top.Close();
				Assert.Null(top.Parent);
				Assert.Same(below, FormStack.Current);
				Assert.Equal(2, below.ActionBarUpdates);
				Assert.True(Press(activity, Keycode.Enter));
				Assert.Equal(Keycode.Enter, below.Key);
				below.Close();
				Assert.False(Press(activity, Keycode.Enter));
			}
			finally
			{
				FormStack.OwnerForm = null;
			}
		}

		/// <summary>
		/// The action bar's search button starts the search; the next Back ends it instead of reaching the form (the
		/// search button is back), and the Back after that reaches the form.
		/// </summary>
		[Fact]
		public void SearchButton_StartsSearch_BackEndsItBeforeTheForm()
		{
			var activity = Start();
			var form = new KeyForm(activity);
			try
			{
				form.Show();
				activity.ActionBarManager.SetHomeButtonMode(HomeButtonMode.BackArrow, hasSearch: true);
				activity.OnOptionsItemSelected(activity.Menu.FindItem(ActionBarManager.MenuSearchId));
				Assert.Equal(ActionBarMode.Search, activity.ActionBarManager.ActionBarMode);
				Assert.Null(activity.Menu.FindItem(ActionBarManager.MenuSearchId));

				Assert.True(Press(activity, Keycode.Back));
				Assert.Null(form.Key);
				Assert.Equal(ActionBarMode.Default, activity.ActionBarManager.ActionBarMode);
				Assert.NotNull(activity.Menu.FindItem(ActionBarManager.MenuSearchId));

				Press(activity, Keycode.Back);
				Assert.Equal(Keycode.Back, form.Key);
			}
			finally
			{
				form.Close();
				FormStack.OwnerForm = null;
			}
		}

		/// <summary>
		/// A form's home button set before Android created the options menu needs no menu yet; the menu, once
		/// created, gets the overflow with the form's item.
		/// </summary>
		[Fact]
		public void HomeButtonMode_SetBeforeTheOptionsMenu_TheMenuGetsTheOverflowLater()
		{
			var activity = new Launcher();
			activity.Create();
			try
			{
				activity.MenuItems.Add(new MenuItem("Settings"));
				activity.ActionBarManager.SetHomeButtonMode(HomeButtonMode.BackArrow);
				Assert.Null(activity.Menu);

				activity.OnCreateOptionsMenu(new Menu());
				Assert.NotNull(activity.Menu.FindItem(ActionBarManager.SubMenuId));
			}
			finally
			{
				FormStack.OwnerForm = null;
			}
		}

		/// <summary>
		/// Bluetooth on Android 14: with a permission not granted the activity asks for it; the user's grant starts
		/// the Bluetooth enable prompt and runs the work; while that prompt is open a second grant starts none, once its
		/// result came the next grant starts it again; a refusal runs nothing.
		/// </summary>
		[Fact]
		public void BluetoothPermissions_GrantedStartsOneEnablePrompt_RefusedRunsNothing()
		{
			var activity = Start();
			try
			{
				activity.Denied.Add("android.permission.BLUETOOTH_SCAN");
				int ran = 0;
				activity.CheckOrRequestPermissionsForBluetoothWorking(() => ran++);
				Assert.Equal(0, ran);
				// the activity's requests are numbered from 0; Android answers each with its code
				activity.OnRequestPermissionsResult(0, new[] { "android.permission.BLUETOOTH_SCAN" }, new[] { Android.Content.PM.Permission.Granted });
				Assert.Equal(1, ran);
				Assert.Equal(new[] { 1001 }, activity.Started);

				activity.CheckOrRequestPermissionsForBluetoothWorking(() => ran++);
				activity.OnRequestPermissionsResult(1, new[] { "android.permission.BLUETOOTH_SCAN" }, new[] { Android.Content.PM.Permission.Granted });
				Assert.Equal(2, ran);
				Assert.Single(activity.Started);
				activity.Result(1001);
				activity.CheckOrRequestPermissionsForBluetoothWorking(() => ran++);
				activity.OnRequestPermissionsResult(2, new[] { "android.permission.BLUETOOTH_SCAN" }, new[] { Android.Content.PM.Permission.Granted });
				Assert.Equal(new[] { 1001, 1001 }, activity.Started);

				activity.CheckOrRequestPermissionsForBluetoothWorking(() => ran++);
				activity.OnRequestPermissionsResult(3, new[] { "android.permission.BLUETOOTH_SCAN" }, new[] { Android.Content.PM.Permission.Denied });
				Assert.Equal(3, ran);
				Assert.Equal(2, activity.Started.Count);
			}
			finally
			{
				activity.Result(1001);
				FormStack.OwnerForm = null;
			}
		}

		/// <summary>
		/// OnCreate starts the scanners of other apps: with CipherLab IntelliWorker installed and its use allowed (the
		/// stored answer), its broadcast code reaches the activity's barcode sender while the activity is resumed, not
		/// once it paused, and not after it was destroyed; the activity's pause and resume reach the drivers (MainApp).
		/// </summary>
		[Fact]
		public void OnCreate_StartsTheExternalScanners_TheirBroadcastReachesTheBarcodeSenderWhileResumed()
		{
			const string action = "sw.programme.intelliworker_read_characteristic";
			System.Func<Intent> scan = () => new Intent(action).PutExtra("sw.programme.intelliworker_read_bytes", System.Text.Encoding.Default.GetBytes("4600000000008\r\n"));
			var prefs = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(null);
			prefs.Edit().PutBoolean("intelliWorkerScannerUsing", true).Commit();
			var activity = new Launcher { IntelliWorkerInstalled = true };
			int resumes = 0, pauses = 0;
			System.EventHandler resumed = (s, e) => resumes++, paused = (s, e) => pauses++;
			client::Alnotor.Warehouse.Compact.MainApp.OnResume += resumed;
			client::Alnotor.Warehouse.Compact.MainApp.OnPause += paused;
			try
			{
				activity.Create();
				activity.Resume();
				Assert.Equal(1, resumes);
				// the stored answer is read off the UI thread; the receiver is registered after it
				var deadline = System.DateTime.UtcNow.AddSeconds(30);
				while (activity.Scans.Count == 0 && System.DateTime.UtcNow < deadline)
				{
					activity.SendBroadcast(scan());
					System.Threading.Thread.Sleep(20);
				}
				Assert.Equal(new[] { "4600000000008" }, activity.Scans.Codes);

				activity.Pause();
				Assert.Equal(1, pauses);
				activity.SendBroadcast(scan());
				Assert.Equal(1, activity.Scans.Count);

				activity.Resume();
				activity.Destroy();
				activity.SendBroadcast(scan());
				Assert.Equal(1, activity.Scans.Count);
			}
			finally
			{
				activity.Destroy();
				client::Alnotor.Warehouse.Compact.MainApp.OnResume -= resumed;
				client::Alnotor.Warehouse.Compact.MainApp.OnPause -= paused;
				prefs.Edit().Remove("intelliWorkerScannerUsing").Commit();
				client::Alnotor.CompactForms.Baloon.CloseBaloon();
				FormStack.OwnerForm = null;
			}
		}

		[Fact]
		public void IntelliWorkerScan_ReachesTheOpenOperation_AsTheProductsLine() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").IntelliWorkerScan_ReachesTheOpenOperation_AsTheProductsLine(); }

		/// <summary>Runs in the client's domain with the default Android driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			/// <summary>
			/// With an operation open on the Android driver, IntelliWorker's broadcast code goes through the launcher's own
			/// barcode sender to the device's scan event and the operation's screen: its product's line is scanned,
			/// takes the quantity typed and is saved with the document.
			/// </summary>
			public void IntelliWorkerScan_ReachesTheOpenOperation_AsTheProductsLine()
			{
				const string action = "sw.programme.intelliworker_read_characteristic";
				var prefs = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(null);
				prefs.Edit().PutBoolean("intelliWorkerScannerUsing", true).Commit();
				var activity = new Launcher { IntelliWorkerInstalled = true, Scans = null };
				System.Windows.Forms.Form splash = null;
				try
				{
					var workflow = ClientJobsTests.Runner.StartReceipt(out splash);
					var document = workflow.GetDocument();
					var device = client::Alnotor.Warehouse.Compact.CommonDevice.Current;
					Assert.Equal("DefaultMobileComputer", device.GetType().Name);
					int scans = 0;
					device.Scan += (sender, e) => scans++;
					ClientJobsTests.Runner.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					activity.Create();
					activity.Resume();
					// the stored answer is read off the UI thread; the receiver is registered after it
					var deadline = System.DateTime.UtcNow.AddSeconds(30);
					while (scans == 0 && System.DateTime.UtcNow < deadline)
					{
						activity.SendBroadcast(new Intent(action).PutExtra("sw.programme.intelliworker_read_bytes", System.Text.Encoding.Default.GetBytes("4600000000028\r\n")));
						System.Threading.Thread.Sleep(20);
					}
					Assert.Equal(1, scans);
					ClientJobsTests.Runner.EnterQuantity(workflow, "4");

					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					Assert.False(workflow.Working);
					bool finished;
					Assert.Equal(new[] { "2:4" }, ClientJobsTests.Runner.SavedDocument(document, out finished));
				}
				finally
				{
					activity.Destroy();
					prefs.Edit().Remove("intelliWorkerScannerUsing").Commit();
					client::Alnotor.CompactForms.Baloon.CloseBaloon();
					FormStack.OwnerForm = null;
					ClientJobsTests.Runner.Cleanup(splash);
				}
			}
		}

		/// <summary>
		/// An item added to the activity's menu items shows as a header button and in the navigation view; chosen in
		/// either, the activity raises MenuItemSelected with it; removed, it leaves the header.
		/// </summary>
		[Fact]
		public void MenuItem_ShowsInHeaderAndNavigation_ChosenReachesTheActivity()
		{
			var activity = Start();
			try
			{
				var print = new MenuItem(MenuItem.Group.InHeaderCommon, "Print");
				var chosen = new System.Collections.Generic.List<MenuItem>();
				activity.MenuItemSelected += (s, e) => chosen.Add(e.Item);
				activity.MenuItems.Add(print);

				IMenuItem header = activity.Menu.FindItem(print.ItemId);
				Assert.NotNull(header);
				IMenuItem navigation = activity.NavigationView.Menu.FindItem(print.ItemId);
				Assert.NotNull(navigation);

				activity.OnOptionsItemSelected(header);
				activity.NavigationView.Listener.OnNavigationItemSelected(navigation);
				Assert.Equal(new[] { print, print }, chosen);

				activity.MenuItems.Remove(print);
				Assert.Null(activity.Menu.FindItem(print.ItemId));
			}
			finally
			{
				FormStack.OwnerForm = null;
			}
		}
	}
}
