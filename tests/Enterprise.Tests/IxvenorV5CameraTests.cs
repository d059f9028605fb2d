extern alias client;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using CameraDevice = client::Alnotor.Warehouse.Compact.CameraDevice;
using FormControl = client::Alnotor.CompactForms.FormControl;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using PhotoArgs = client::Alnotor.Warehouse.Compact.PhotoArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 132's Ixvenor V5 camera beside the client (Alnotor.Compact.Core.Camera.IxvenorV5.dll): CameraDevice takes it, it
	/// builds its DirectShow graph (preview and still pins) through ole32's CoCreateInstance (the stand-in graph), and its
	/// shoot key (urovocamera shootKey) triggers the still pin: the client's Photo handler gets the 640x480 frame turned a
	/// quarter to portrait, the scene's right side up.
	/// </summary>
	public class IxvenorV5CameraTests
	{
		[Fact]
		public void IxvenorV5Camera_ShootKey_TakesThePhotoThroughTheGraph() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Camera.IxvenorV5").IxvenorV5Camera_ShootKey_TakesThePhotoThroughTheGraph(); }

		/// <summary>Runs in the client's domain with the Ixvenor V5 camera beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void IxvenorV5Camera_ShootKey_TakesThePhotoThroughTheGraph()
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
				MainApp.Configuration["urovocamera"]["shootKey"] = "F1";
				try
				{
					CameraDevice camera = CameraDevice.Current;
					Assert.Equal("Alnotor.Warehouse.Compact.IxvenorV5Camera", camera.GetType().FullName);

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
					Assert.Equal(new Size(480, 640), frame.Size);
					Assert.Equal(Color.Blue.ToArgb(), frame.GetPixel(240, 100).ToArgb());
					Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(100, 540).ToArgb());
					Assert.Equal(Color.Lime.ToArgb(), frame.GetPixel(380, 540).ToArgb());
				}
				finally
				{
					File.Delete(scene);
				}
			}
		}
	}
}
