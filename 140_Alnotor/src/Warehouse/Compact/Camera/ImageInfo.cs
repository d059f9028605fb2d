/*
 * Holds a read-only width, height and Android image format for a camera frame, and derives the
 * frame's buffer size in bytes from the format's bits per pixel.
 */
using Android.Graphics;
using Android.Hardware;

namespace Alnotor.Warehouse.Compact.Camera
{
    public struct ImageInfo
    {
        private int _nWidth;
        private int _nHeight;
        private ImageFormatType _imageFormatType;

        public int Width
        {
            get { return _nWidth; }
        }

        public int Height
        {
            get { return _nHeight; }
        }

        public ImageFormatType Type
        {
            get { return _imageFormatType; }
        }

        public int BitsPerPixel
        {
            get { return ImageFormat.GetBitsPerPixel(_imageFormatType); }
        }

        public int ImageSize
        {
            // Multiplies before dividing by 8, so formats with fractional bytes per pixel still
            // come out exact: 640x480 at 12 bits gives 640*480*12/8 = 460800 bytes.
            get { return _nWidth * _nHeight * BitsPerPixel / 8; }
        }

        public ImageInfo(int nWidth, int nHeight, ImageFormatType imageFormatType)
        {
            _nWidth = nWidth;
            _nHeight = nHeight;
            _imageFormatType = imageFormatType;
        }

        /// <summary>
        /// Copies the camera's reported preview or picture dimensions.
        /// </summary>
        public ImageInfo(global::Android.Hardware.Camera.Size cameraSize, ImageFormatType imageFormatType)
        {
            _nWidth = cameraSize.Width; 
            _nHeight = cameraSize.Height;
            _imageFormatType = imageFormatType;
        }

        public override string ToString()
        {
            // Leaves out the format, giving only dimensions such as "640x480".
            return _nWidth + "x" + _nHeight;
        }
    }
}
