/*
 * Builds an image from raw encoded bytes and passes it to subscribers of ImageInvoke, as event
 * arguments. Outside code creates instances through ImageDataFactory.CreateImageData, which
 * reaches the protected constructor. That constructor decodes the bytes into a Bitmap, calls
 * ImageCallback, and then keeps its own copy of the bytes. ImageCallback goes through a Control
 * owned by the instance when that control reports InvokeRequired.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;


namespace MotoSDL
{
    /// <summary>
    /// Summary description for ImageData.
    /// </summary>
    public class ImageData : System.EventArgs
    {
        public static bool writeFlag = false;
        public delegate void ImageCallbackDelegate(Image e);

        private ImageCallbackDelegate h;

        /// <summary>
        /// Add and remove change the handler chain while holding a lock on this instance.
        /// </summary>
        public event ImageCallbackDelegate ImageInvoke
        {
            add
            {
                lock (this)
                {
                    h += value;
                }
            }
            remove
            {
                lock (this)
                {
                    h -= value;
                }
            }
        }
        private Image img;
        private Image image;
        private byte[] rawData;

        /// <summary>
        /// Created together with the instance; its InvokeRequired decides whether handlers run
        /// through Control.Invoke or directly.
        /// </summary>
        private Control invokeCtl = new Control();
      
        public ImageData() 
        {
        }

        public void ImageCallback(Image e)
        {
            if (h != null)
            {
                if (invokeCtl.InvokeRequired)
                {
                    // Control.Invoke blocks until all handlers in the chain have run on the
                    // control's thread.
                    invokeCtl.Invoke(new ImageCallbackDelegate(h.Invoke), new object[] { e });
                }
                else
                {
                    h(e);
                }
            }
        }

        protected ImageData(byte[] rawData, int len)
        {
            try
            {
                // Only the first len bytes of the buffer are decoded.
                MemoryStream ms = new MemoryStream(rawData, 0, len);
                image = new Bitmap(ms);
                if (writeFlag)
                    Console.WriteLine("In ImageData...");
                ImageCallback(image);
                // The copy is taken after decoding and the callback, so a failure in either leaves
                // rawData null.
                this.rawData = new byte[len];
                Array.Copy(rawData, 0, this.rawData, 0, len);
                if (writeFlag)
                    Console.WriteLine("Leaving ImageData...");
            }
            catch (Exception e)
            {
                // Decode or handler errors are shown in a message box instead of propagating;
                // Image stays null when decoding failed.
                MessageBox.Show("Unable to display image " + e, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        public Image Image
        {
            get
            {
                return image;
            }
        }

        private void SaveTo(string Filename)
        {
            // File.Create replaces any existing file with the saved copy of the bytes.
            BinaryWriter fs = new BinaryWriter(File.Create(Filename));
            fs.Write(rawData);
            fs.Close();
        }

    }

    internal class ImageDataFactory : ImageData
    {
        protected ImageDataFactory(byte[] rawData, int len) : base(rawData, len )
        {
        }

        /// <summary>
        /// Static entry point that gives callers access to the protected ImageData constructor.
        /// </summary>
        public static ImageData CreateImageData(byte[] rawData, int len)
        {
            return new ImageDataFactory(rawData, len );
        }
    }
}
