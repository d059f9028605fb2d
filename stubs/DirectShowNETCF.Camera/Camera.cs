// Stand-in for DirectShowNETCF.Camera, the camera wrapper over Windows CE's DirectShow capture that 136's Pidion camera
// plug-in drives (a CE library no registry serves; these machines have no camera). It plays a camera with one still
// mode, 640x480: run starts the preview (no picture is drawn into the window), stillImage writes the frame as a
// bitmap file. The frame is what the lens sees: the picture file named in DIRECTSHOW_SCENE, fitted to the mode, else
// a grey frame; flashOn succeeds while the camera runs (the frame is the same). The file is written through the
// framework's file streams, so that a CE path (\temp.bmp) lands where the program's own file calls find it (MONO_IOMAP).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace DirectShowNETCF.Camera
{
	public enum CaptureType
	{
		FlashPhoto
	}

	public class Camera
	{
		static readonly Size[] modes = { new Size(640, 480) };

		Size mode = modes[0];
		bool initialized, running;

		public CaptureType CapType { get; set; }

		public List<string> getMediaTypes()
		{
			var types = new List<string>();
			foreach (Size size in modes)
				types.Add(size.Width + "x" + size.Height);
			return types;
		}

		public void setMediaType(int index)
		{
			mode = modes[index];
		}

		public bool init()
		{
			initialized = true;
			return true;
		}

		public bool run(IntPtr window)
		{
			running = initialized && window != IntPtr.Zero;
			return running;
		}

		public bool flashOn()
		{
			return running;
		}

		public bool stillImage(string path)
		{
			if (!running)
				return false;
			using (var frame = new Bitmap(mode.Width, mode.Height))
			{
				using (Graphics g = Graphics.FromImage(frame))
				{
					string scene = Environment.GetEnvironmentVariable("DIRECTSHOW_SCENE");
					if (String.IsNullOrEmpty(scene))
						g.Clear(Color.Gray);
					else
						using (var image = Image.FromFile(scene))
							g.DrawImage(image, 0, 0, mode.Width, mode.Height);
				}
				using (var file = System.IO.File.Create(path))
					frame.Save(file, ImageFormat.Bmp);
			}
			return true;
		}

		public void stop()
		{
			running = false;
		}

		public void release()
		{
			running = initialized = false;
		}
	}
}
