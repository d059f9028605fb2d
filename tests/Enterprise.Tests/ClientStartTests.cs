extern alias client;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;
using Environment = client::Alnotor.Warehouse.Environment;
using LoginForm = client::Alnotor.Warehouse.Compact.LoginForm;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using FormStack = client::Alnotor.CompactForms.FormStack;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using SplashForm = client::Alnotor.Warehouse.Compact.SplashForm;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's start (161's SplashForm and the steps it runs): the splash is made with the forms'
	/// theme and the logo; MainApp reads the configuration beside the program (folder exchange by default), and with
	/// no configuration in the documents folder Initialize refuses with the message the splash shows before it closes;
	/// with one it loads the environment and its users, and the sign-in by name signs the chosen user in.
	/// The splash runs these steps once it is activated, which no window manager does under Xvfb, so they are called
	/// here in its order.
	/// </summary>
	public class ClientStartTests
	{
		/// <summary>
		/// The program itself, `mono out/ZalvaVik.exe` under Xvfb: the splash opens; once activated (the window manager's
		/// part, played here by naming it the root window's _NET_ACTIVE_WINDOW, as a window manager does), it runs its
		/// steps: without a configuration the program ends by itself; with one that turns balloons on and cannot be loaded
		/// it shows why in a balloon (show time 0) and ends by itself; with one beside it the sign-in opens with the
		/// configuration's first user.
		/// </summary>
		[Fact]
		public void Program_OpensTheSplash_ThenTheSignIn_AndEndsWithoutAConfiguration()
		{
			string documents = Path.Combine(ProgramRunner.OutDir, "Documents");
			using (Process program = MessageBoxProgram.Start(Path.Combine(ProgramRunner.OutDir, "ZalvaVik.exe"), new System.Collections.Generic.Dictionary<string, string>()))
			{
				// Activated again until it ends: an activation made before the splash handles it is lost (the splash
				// starts its steps on the first activation only).
				var clock = Stopwatch.StartNew();
				do Activate(program, "\"control2\"");
				while (!program.WaitForExit(5000) && clock.ElapsedMilliseconds < 60000);
				Assert.True(program.HasExited, "the client did not end without a configuration");
				Assert.Equal(0, program.ExitCode);
			}
			Directory.CreateDirectory(documents);
			string users = Path.Combine(documents, "Alnotor.Warehouse.Authorization.xml");
			try
			{
				// The users' file cut short: the splash's reason (the file that cannot be read) shows in its balloon until the
				// program ends.
				File.WriteAllText(Path.Combine(documents, "Alnotor.Warehouse.Environment.xml"), "<Alnotor.Warehouse.Environment useBaloons=\"True\" />");
				File.WriteAllText(users, "<Alnotor.Warehouse.Authorization><Users>");
				using (Process program = MessageBoxProgram.Start(Path.Combine(ProgramRunner.OutDir, "ZalvaVik.exe"), new System.Collections.Generic.Dictionary<string, string>()))
				{
					var clock = Stopwatch.StartNew();
					bool shown = false;
					do
					{
						Activate(program, "\"control2\"");
						for (var wait = Stopwatch.StartNew(); !program.HasExited && wait.ElapsedMilliseconds < 5000; )
							shown |= MessageBoxProgram.WindowTitles().Contains("'" + users + "'");
					}
					while (!program.HasExited && clock.ElapsedMilliseconds < 60000);
					Assert.True(program.HasExited, "the client did not end with a configuration it cannot load");
					Assert.True(shown, "the reason was not shown");
					Assert.Equal(0, program.ExitCode);
				}
				File.WriteAllText(Path.Combine(documents, "Alnotor.Warehouse.Environment.xml"), "<Alnotor.Warehouse.Environment />");
				File.WriteAllText(users, "<Alnotor.Warehouse.Authorization><Users><User id=\"1\" name=\"Ivanov\"></User></Users></Alnotor.Warehouse.Authorization>");
				using (Process program = MessageBoxProgram.Start(Path.Combine(ProgramRunner.OutDir, "ZalvaVik.exe"), new System.Collections.Generic.Dictionary<string, string>()))
				{
					var clock = Stopwatch.StartNew();
					bool shown;
					do Activate(program, "\"control2\"");
					while (!(shown = MessageBoxProgram.ShowsBox(program, "Ivanov", 5000)) && clock.ElapsedMilliseconds < 60000);
					Assert.True(shown, "the sign-in did not open");
				}
			}
			finally
			{
				Directory.Delete(documents, true);
			}
		}

		/// <summary>The top-level window whose tree holds the named child is made the active one, once it is shown.</summary>
		static void Activate(Process program, string child)
		{
			var clock = Stopwatch.StartNew();
			while (!program.HasExited && clock.ElapsedMilliseconds < 30000)
			{
				string top = null;
				foreach (string line in MessageBoxProgram.WindowTitles().Split('\n'))
				{
					if (line.StartsWith("     0x"))
						top = line.Trim().Split(' ')[0];
					else if (top != null && line.Contains(child))
					{
						IntPtr display = XOpenDisplay(null);
						IntPtr[] window = { (IntPtr)Convert.ToInt64(top, 16) };
						XChangeProperty(display, XDefaultRootWindow(display), XInternAtom(display, "_NET_ACTIVE_WINDOW", false), (IntPtr)33, 32, 0, window, 1);
						XCloseDisplay(display);
						return;
					}
				}
				Thread.Sleep(200);
			}
			Assert.True(false, "the splash did not open");
		}

		[DllImport("libX11.so.6")]
		static extern IntPtr XOpenDisplay(string name);

		[DllImport("libX11.so.6")]
		static extern IntPtr XDefaultRootWindow(IntPtr display);

		[DllImport("libX11.so.6")]
		static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

		[DllImport("libX11.so.6")]
		static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, IntPtr[] data, int count);

		[DllImport("libX11.so.6")]
		static extern int XCloseDisplay(IntPtr display);

		[Fact]
		public void Start_ShowsTheSplash_StopsWithoutAConfiguration_AndSignsInWithOne() { ClientDomain.Get<Runner>().Start_ShowsTheSplash_StopsWithoutAConfiguration_AndSignsInWithOne(); }

		[Fact]
		public void WithNoDriverBesideIt_TheClientKeepsItsDefaultDevice() { ClientDriverDomain.Get<Runner>().WithNoDriverBesideIt_TheClientKeepsItsDefaultDevice(); }

		/// <summary>Runs in the client's domain (ClientDomain), or over a folder with no driver DLL (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			/// <summary>CommonDevice's loader finds no Alnotor.Compact.Core.*.dll driver: the plain MobileComputer, a keyboard-wedge scanner.</summary>
			public void WithNoDriverBesideIt_TheClientKeepsItsDefaultDevice()
			{
				var device = client::Alnotor.Warehouse.Compact.CommonDevice.Current;
				Assert.Equal(typeof(client::Alnotor.Warehouse.Compact.MobileComputer), device.GetType());
				Assert.Equal("KeyboardWedgeScanner", device.Scanner.GetType().Name);
			}

			public void Start_ShowsTheSplash_StopsWithoutAConfiguration_AndSignsInWithOne()
			{
				var splash = (System.Windows.Forms.Form)FormStack.Show(typeof(SplashForm));
				try
				{
					MainApp.ParseArgs(new string[0]);
					Assert.True(MainApp.StartupInitialize());
					Assert.True(MainApp.FolderBasedExchange);

					Assert.False(MainApp.Initialize());
					Assert.True(MainApp.FreshEnvironment);
					Assert.Equal("The configuration is not loaded", FormStack.Session["ErrorMessage"]);

					// The plainest folder configuration beside the program: the environment and two users with no password,
					// so the splash shows the sign-in by name (BarcodeLogin is off), which signs in the one chosen.
					string folder = PathConfiguration.DocumentsPath;
					Directory.CreateDirectory(folder);
					File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Environment.xml"), "<Alnotor.Warehouse.Environment />");
					File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Authorization.xml"),
						"<Alnotor.Warehouse.Authorization><Users><User id=\"1\" name=\"Ivanov\"></User><User id=\"2\" name=\"Petrov\"></User></Users></Alnotor.Warehouse.Authorization>");
					try
					{
						Assert.True(MainApp.Initialize());
						Assert.False(MainApp.FreshEnvironment);
						Assert.Equal(2, Environment.Users.Count);
						Assert.False(Environment.BarcodeLogin);

						// The splash goes on from the sign-in to the warehouse selection, past this test: it is closed first.
						splash.Close();
						var login = (LoginForm)FormStack.Show(typeof(LoginForm));
						Assert.True(login.SignIn());
						Assert.Same(Environment.Users.FindById("1"), FormStack.Session["currentUser"]);
					}
					finally
					{
						Directory.Delete(folder, true);
					}
				}
				finally
				{
					splash.Dispose();
				}
			}
		}
	}
}
