/*
 * Carries a decoded image and a copy of its source bytes as event data. The factory's static
 * method runs the protected constructor, which decodes the bytes into a Bitmap, passes it to
 * ImageCallback and then copies the bytes. ImageCallback runs subscribed handlers on the thread
 * that built the hidden control, using Invoke when called from another thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace MotoSDL {
	public class ImageData : EventArgs {
		public static bool writeFlag;
		private Image image;
		private byte[] rawData;
		public void ImageCallback(Image e) {
			if (i != null) {
				if (invokeCtl.InvokeRequired){
					invokeCtl.Invoke(i, new object[] { e });
				} else {
					i(e);
				}
			}
		}
		private System.Windows.Forms.Control invokeCtl = CreateInvokeControl();
		/// <summary>
		/// Reading Handle forces the window handle to exist, so InvokeRequired and Invoke can
		/// marshal calls to the creating thread.
		/// </summary>
		private static System.Windows.Forms.Control CreateInvokeControl() {
			System.Windows.Forms.Control c = new System.Windows.Forms.Control();
			IntPtr h = c.Handle;
			return c;
		}
		public delegate void ImageCallbackDelegate(Image e);
		private ImageCallbackDelegate i;
		public event ImageCallbackDelegate ImageInvoke {
			// Synchronized locks on the instance, so concurrent subscribers do not lose updates to
			// i.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				i += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				i -= value;
			}
		}
		public ImageData() {
		}
		protected ImageData(byte[] rawData, int len) {  
			try {
				MemoryStream ms = new MemoryStream(rawData,0,len);
				image = new Bitmap(ms);
				if (writeFlag)
					Console.WriteLine ("In ImageData...");
				ImageCallback (image);
				this.rawData = new byte[len];
				Array.Copy(rawData,0,this.rawData,0,len);
				if (writeFlag)
					Console.WriteLine ("Leaving ImageData...");
			} catch (Exception e) { 
				MessageBox.Show("Unable to display image "+e, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
		}
		public Image Image {
			get {return image;}
		}
		private void SaveTo(string Filename) {
			BinaryWriter bw = new BinaryWriter(File.Create (Filename));
			bw.Write(rawData);
			bw.Close();
		}
	}

	internal class ImageDataFactory : ImageData {
		protected ImageDataFactory(byte[] rawData, int len) : base(rawData,len) {}
		public static ImageData CreateImageData(byte[] rawData, int len) {
			return new ImageDataFactory(rawData, len);
		}	
	}
}
