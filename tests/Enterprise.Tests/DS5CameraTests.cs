extern alias client;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using CameraDevice = client::Alnotor.Warehouse.Compact.CameraDevice;
using FormControl = client::Alnotor.CompactForms.FormControl;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using PhotoArgs = client::Alnotor.Warehouse.Compact.PhotoArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 123's DS5 camera beside the client (Alnotor.Compact.Core.Camera.DS5.dll): CameraDevice takes it, it builds its
	/// DirectShow graph through ole32's CoCreateInstance (the stand-in graph, stubs/native/ole32/dshow.c), and the shoot
	/// key triggers its still pin: the RGB565 frame of the scene reaches the sample grabber's callback, and the client's
	/// Photo handler gets the picture, in the still format the camera chose (800x600), the right way up.
	/// </summary>
	public class DS5CameraTests
	{
		[Fact]
		public void DS5Camera_ShootKey_TakesThePhotoThroughTheGraph() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Camera.DS5").DS5Camera_ShootKey_TakesThePhotoThroughTheGraph(); }

		[Fact]
		public void PhotoStep_InAnOperation_StoresTheCamerasPicture()
		{
			// A domain of its own (the second name matches no file): the camera above stays as that test leaves it.
			ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Camera.DS5", "PhotoStep").PhotoStep_InAnOperation_StoresTheCamerasPicture();
		}

		[Fact]
		public void PhotoStep_AfterAVariableTarget_StoresTheNextPictureInItsFile()
		{
			ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Camera.DS5", "PhotoStepTwice").PhotoStep_AfterAVariableTarget_StoresTheNextPictureInItsFile();
		}

		/// <summary>123's DS5 barcode scanner (in the camera's assembly): a type enabled alone is the one left on.</summary>
		[Fact]
		public void DS5Scanner_QrCodeEnabledAlone_IsOn() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Camera.DS5", "Symbologies").DS5Scanner_QrCodeEnabledAlone_IsOn(); }

		/// <summary>Runs in the client's domain with the DS5 camera beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			/// <summary>A blue picture in a temporary BMP that the camera sees (DIRECTSHOW_SCENE); returns its path.</summary>
			static string BlueScene()
			{
				string scene = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N") + ".bmp");
				using (var image = new Bitmap(64, 48, PixelFormat.Format24bppRgb))
				{
					using (Graphics g = Graphics.FromImage(image))
						g.Clear(Color.Blue);
					image.Save(scene, ImageFormat.Bmp);
				}
				System.Environment.SetEnvironmentVariable("DIRECTSHOW_SCENE", scene);
				return scene;
			}

			/// <summary>
			/// The client's photo step (140's PhotoAction) in an operation: it turns the camera plug-in on, the shoot key takes the
			/// photo, and the step saves the picture under its path template in the documents folder.
			/// </summary>
			public void PhotoStep_InAnOperation_StoresTheCamerasPicture()
			{
				string scene = BlueScene();
				Form splash = null;
				try
				{
					var login = ClientJobsTests.Runner.SignInForm(out splash,
						"<DocumentType name=\"Photo\" alias=\"Photo\" cyclic=\"True\"><Actions><PhotoAction id=\"photo\" pathTemplate=\"shot.jpg\" /></Actions><Columns /></DocumentType>");
					MainApp.Configuration["camera"]["shootKey"] = "F1";
					login.Controls.OfType<TextBox>().Single().Text = "1234";
					Assert.True(login.SignIn());
					var workflow = MainApp.MainForm.ProcessDocuments(client::Alnotor.Warehouse.Environment.DocumentTypes.FindByName("Photo"));
					ClientJobsTests.Runner.WaitForStep<client::Alnotor.Warehouse.Compact.PhotoAction>(workflow);
					Assert.Equal("Alnotor.Warehouse.Compact.DS5Camera", CameraDevice.Current.GetType().FullName);
					Assert.True(CameraDevice.Current.IsTurnedOn);

					string shot = Path.Combine(client::Alnotor.Warehouse.PathConfiguration.DocumentsPath, "shot.jpg");
					FormControl.RaiseGlobalKeyUp(this, new KeyEventArgs(Keys.F1));
					ClientJobsTests.Runner.WaitFor(() => File.Exists(shot));
					using (var stored = new Bitmap(new MemoryStream(File.ReadAllBytes(shot))))
					{
						Assert.Equal(new Size(800, 600), stored.Size);
						Color pixel = stored.GetPixel(400, 300);
						Assert.True(pixel.B > 200 && pixel.R < 50 && pixel.G < 50, pixel.ToString());
					}
					workflow.Stop(client::Alnotor.Warehouse.Compact.ApplicationState.Normal);
				}
				finally
				{
					File.Delete(scene);
					ClientJobsTests.Runner.Cleanup(splash);
				}
			}

			/// <summary>
			/// The same photo step twice: its path template first names no image file (the picture goes to the variable),
			/// then, assigned in between, an image file: the second picture is saved in that file.
			/// </summary>
			public void PhotoStep_AfterAVariableTarget_StoresTheNextPictureInItsFile()
			{
				string scene = BlueScene();
				Form splash = null;
				try
				{
					var login = ClientJobsTests.Runner.SignInForm(out splash,
						"<DocumentType name=\"Photo\" alias=\"Photo\" cyclic=\"True\"><Actions>" +
						"<AssignAction id=\"variable\" source=\"pic\" target=\"Shot\" />" +
						"<PhotoAction id=\"photo\" name=\"photo\" pathTemplate=\"{Shot}\" />" +
						"<AssignAction id=\"file\" source=\"shot2.jpg\" target=\"Shot\" nextDirection=\"photo\" />" +
						"</Actions><Columns /></DocumentType>");
					MainApp.Configuration["camera"]["shootKey"] = "F1";
					login.Controls.OfType<TextBox>().Single().Text = "1234";
					Assert.True(login.SignIn());
					var workflow = MainApp.MainForm.ProcessDocuments(client::Alnotor.Warehouse.Environment.DocumentTypes.FindByName("Photo"));
					ClientJobsTests.Runner.WaitForStep<client::Alnotor.Warehouse.Compact.PhotoAction>(workflow);
					FormControl.RaiseGlobalKeyUp(this, new KeyEventArgs(Keys.F1));
					ClientJobsTests.Runner.WaitFor(() => "shot2.jpg".Equals(workflow.Session.FindTemplateValue("{Shot}")));
					Assert.Equal("shot2.jpg", workflow.Session.FindTemplateValue("{Shot}"));
					ClientJobsTests.Runner.WaitForStep<client::Alnotor.Warehouse.Compact.PhotoAction>(workflow);

					string shot = Path.Combine(client::Alnotor.Warehouse.PathConfiguration.DocumentsPath, "shot2.jpg");
					FormControl.RaiseGlobalKeyUp(this, new KeyEventArgs(Keys.F1));
					ClientJobsTests.Runner.WaitFor(() => File.Exists(shot));
					Assert.True(File.Exists(shot));
					workflow.Stop(client::Alnotor.Warehouse.Compact.ApplicationState.Normal);
				}
				finally
				{
					File.Delete(scene);
					ClientJobsTests.Runner.Cleanup(splash);
				}
			}

			public void DS5Scanner_QrCodeEnabledAlone_IsOn()
			{
				var scanner = new global::Alnotor.Warehouse.Compact.DS5BarcodeScanner();
				scanner.EnableBarcodeType(client::Alnotor.Barcoding.BarcodeType.QRCode, true);
				bool on = false;
				DSIC.Barcode.Wrapper.DSBarcodeGetSymbologyEnable(DSIC.Barcode.Wrapper.SYMBOLOGY.BC_QR_CODE, ref on);
				Assert.True(on);
			}

			public void DS5Camera_ShootKey_TakesThePhotoThroughTheGraph()
			{
				string scene = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N") + ".bmp");
				using (var image = new Bitmap(64, 48, PixelFormat.Format24bppRgb))
				{
					using (Graphics g = Graphics.FromImage(image))
					{
						g.Clear(Color.Red);
						g.FillRectangle(Brushes.Blue, 32, 0, 32, 48);
						g.FillRectangle(Brushes.Lime, 0, 24, 32, 24);
					}
					image.Save(scene, ImageFormat.Bmp);
				}
				System.Environment.SetEnvironmentVariable("DIRECTSHOW_SCENE", scene);
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				MainApp.Configuration["camera"]["shootKey"] = "F1";
				try
				{
					CameraDevice camera = CameraDevice.Current;
					Assert.Equal("Alnotor.Warehouse.Compact.DS5Camera", camera.GetType().FullName);

					PhotoArgs photo = null;
					camera.Photo += e => photo = e;
					camera.ToMemory = true;
					using (var preview = new Control())
					{
						camera.TurnOn(preview);
						FormControl.RaiseGlobalKeyUp(this, new KeyEventArgs(Keys.F1));
						camera.TurnOff();
					}

					Assert.True(photo.Success);
					var frame = (Bitmap)photo.Picture.GetImage();
					Assert.Equal(new Size(800, 600), frame.Size);
					Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(100, 100).ToArgb());
					Assert.Equal(Color.Lime.ToArgb(), frame.GetPixel(100, 500).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), frame.GetPixel(700, 300).ToArgb());
				}
				finally
				{
					File.Delete(scene);
				}
			}
		}
	}
}
