extern alias client;
using System;
using System.Drawing;
using System.IO;
using Xunit;
using CameraDevice = client::Alnotor.Warehouse.Compact.CameraDevice;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using PhotoArgs = client::Alnotor.Warehouse.Compact.PhotoArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// 136's Pidion camera beside the client (Alnotor.Compact.Core.Camera.Pidion.dll): CameraDevice takes it, and its
	/// photo through the DirectShowNETCF.Camera stand-in, whose lens sees the scene picture, comes to the client's Photo
	/// handler as a Picture whose content, the one a document carries, holds the scene's pixels.
	/// </summary>
	public class PidionCameraTests
	{
		[Fact]
		public void PidionCamera_TakesThePhoto_AndTheClientKeepsIt() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Camera.Pidion").PidionCamera_TakesThePhoto_AndTheClientKeepsIt(); }

		/// <summary>Runs in the client's domain with the Pidion camera beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void PidionCamera_TakesThePhoto_AndTheClientKeepsIt()
			{
				string scene = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N") + ".png");
				using (var image = new Bitmap(64, 48))
				{
					using (Graphics g = Graphics.FromImage(image))
					{
						g.Clear(Color.Red);
						g.FillRectangle(Brushes.Blue, 32, 0, 32, 48);
					}
					image.Save(scene);
				}
				System.Environment.SetEnvironmentVariable("DIRECTSHOW_SCENE", scene);
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				try
				{
					CameraDevice camera = CameraDevice.Current;
					Assert.Equal("Alnotor.Compact.Pidion.Camera.Camera", camera.GetType().FullName);

					PhotoArgs photo = null;
					camera.Photo += e => photo = e;
					using (var preview = new System.Windows.Forms.Control())
					{
						camera.TurnOn(preview);
						Assert.True(camera.IsTurnedOn);
						var picture = camera.MakePhoto();
						Assert.Same(picture, photo.Picture);
						camera.TurnOff();
					}

					// The picture keeps the camera's file, whose bytes the client writes into the document (its Content).
					Assert.True(photo.Success);
					using (var frame = new Bitmap(new MemoryStream(Convert.FromBase64String(photo.Picture.GetBase64Content()))))
					{
						Assert.Equal(new Size(640, 480), frame.Size);
						Assert.Equal(Color.Red.ToArgb(), frame.GetPixel(100, 240).ToArgb());
						Assert.Equal(Color.Blue.ToArgb(), frame.GetPixel(540, 240).ToArgb());
					}
				}
				finally
				{
					File.Delete(scene);
					File.Delete("/temp.bmp");
				}
			}
		}
	}
}
