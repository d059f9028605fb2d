extern alias client;
using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using Environment = client::Alnotor.Warehouse.Environment;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's configuration extensions: an IEnvironmentExtension in a *.Win.dll of the configuration's
	/// extensions folder (here one compiled with mcs) is loaded at the start (EnvironmentExtManager), and its document
	/// type joins the loaded environment; a protected one whose information file does not carry the licence key's
	/// signature of it stays out.
	/// </summary>
	public class ClientExtensionTests
	{
		[Fact]
		public void ExtensionInTheExtensionsFolder_AddsItsDocumentType_UnlessProtectedAndNotSigned() { ClientDomain.Get<Runner>().ExtensionInTheExtensionsFolder_AddsItsDocumentType_UnlessProtectedAndNotSigned(); }

		/// <summary>Runs in the client's domain (ClientDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void ExtensionInTheExtensionsFolder_AddsItsDocumentType_UnlessProtectedAndNotSigned()
			{
				// A start has no main menu yet (an earlier test's may be left in this domain; a document type's change redraws it)
				MainApp.MainForm = null;
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				string folder = PathConfiguration.ConfigurationPath;
				string extensions = Path.Combine(folder, "extensions");
				Directory.CreateDirectory(extensions);
				// Labels loads; Sealed is protected and its information file's signature is not the licence key's: it stays out.
				Compile(extensions, "Labels", false);
				Compile(extensions, "Sealed", true);
				// 050's SolnoRix configuration, as built: a protected extension with no signature file, so it stays out too.
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Jallaza.Printing.Win.dll"), Path.Combine(extensions, "Jallaza.Printing.Win.dll"));
				File.WriteAllText(Path.Combine(extensions, "Sealed.xml"), "<EnvironmentExtension><Sign>" + Convert.ToBase64String(new byte[128]) + "</Sign></EnvironmentExtension>");
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Environment.xml"), "<Alnotor.Warehouse.Environment />");
				File.WriteAllText(Path.Combine(folder, "Alnotor.Warehouse.Authorization.xml"),
					"<Alnotor.Warehouse.Authorization><Users><User id=\"1\" name=\"Ivanov\"></User></Users></Alnotor.Warehouse.Authorization>");
				try
				{
					// An earlier test's document types are not this configuration's (its environment file names none).
					Environment.DocumentTypes.Clear();
					Assert.True(MainApp.StartupInitialize());
					Assert.True(MainApp.Initialize());
					Assert.NotNull(Environment.DocumentTypes.FindByName("Labels"));
					Assert.Null(Environment.DocumentTypes.FindByName("Sealed"));
					Assert.Null(Environment.DocumentTypes.FindByName(""));
				}
				finally
				{
					Directory.Delete(folder, true);
				}
			}

			static void Compile(string folder, string name, bool isProtected)
			{
				File.WriteAllText(Path.Combine(folder, name + ".cs"), @"
public class " + name + @"Extension : Alnotor.Warehouse.Compact.IEnvironmentExtension
{
	Alnotor.Warehouse.DocumentTypeCollection types;
	public void Initialize() { types = new Alnotor.Warehouse.DocumentTypeCollection(); types.Add(new Alnotor.Warehouse.DocumentType { Name = """ + name + @""" }); }
	public string ExtensionUid { get { return """ + name + @"""; } }
	public string ExtensionName { get { return """ + name + @"""; } }
	public System.Version Version { get { return new System.Version(1, 0); } }
	public bool Protected { get { return " + (isProtected ? "true" : "false") + @"; } }
	public Alnotor.Warehouse.DocumentTypeCollection DocumentTypes { get { return types; } }
	public Alnotor.Warehouse.OperationCollection Operations { get { return new Alnotor.Warehouse.OperationCollection(); } }
	public void OnInitBase() { }
	public void OnBeforeInitBase() { }
}");
				string bin = AppDomain.CurrentDomain.BaseDirectory;
				using (var mcs = Process.Start(new ProcessStartInfo("mcs", "-target:library -out:" + name + ".Win.dll -r:\"" + Path.Combine(bin, "Alnotor.Compact.Core.dll")
					+ "\" -r:\"" + Path.Combine(bin, "Alnotor.DataCollection.dll") + "\" " + name + ".cs") { WorkingDirectory = folder, UseShellExecute = false }))
				{
					mcs.WaitForExit();
					Assert.Equal(0, mcs.ExitCode);
				}
			}
		}
	}
}
