/*
 * Adapts Android camera shutter, picture and preview events into the program's own delegates. Each
 * adapter keeps its own data delegate and hands the completion delegate and device to the base
 * class. When an event arrives, it calls the data delegate if there is something to pass on, and
 * then the completion delegate. Preview frames are ignored while the device is not showing, and
 * frames that are too short trigger a request for another frame.
 */
namespace Alnotor.Warehouse.Compact.Camera
{
    using Android.Hardware;

    using System;

    internal class CameraShutterCallback : CameraCallback, Android.Hardware.Camera.IShutterCallback
    {
        private OnShutterCallback _onShutter;
        public CameraShutterCallback(OnShutterCallback onShutter, OnCompleteCallback onComplete, Device device)
            : base(onComplete, device)
        {
            _onShutter = onShutter;
        }

        /// <summary>
        /// Runs the shutter delegate first and then completion, skipping either one if it is null.
        /// </summary>
        public void OnShutter()
        {
            if (_onShutter != null) _onShutter();
            if (_onComplete != null) _onComplete();
        }
    }

    internal class CameraPictureCallback : CameraCallback, Android.Hardware.Camera.IPictureCallback
    {
        private OnImageCallback _onImage;

        public CameraPictureCallback(OnImageCallback onImage, OnCompleteCallback onComplete, Device device)
            : base(onComplete, device)
        {
            _onImage = onImage;
        }

        public void OnPictureTaken(byte[] data, Android.Hardware.Camera camera)
        {
            // A null buffer means no image came back for this request. Completion still runs, so
            // whoever waits on it is not left hanging.
            if (data == null)
            {
                Alnotor.Log.Write("CameraPictureCallback: " + (_onImage != null && _onImage.Target != null ? _onImage.Target.ToString() : "null") + " doesn't supported");
                if (_onComplete != null) _onComplete();
                return;
            }

            if (_onImage != null)
            {
                // Width, height and format are read from the camera's current parameters when the
                // picture arrives, not from the device's preview info.
                Android.Hardware.Camera.Parameters CameraParameters = camera.GetParameters();
                _onImage(CameraParameters.PictureSize.Width, CameraParameters.PictureSize.Height, CameraParameters.PictureFormat, data);
            }

            if (_onComplete != null) _onComplete();
        }
    }

    internal class CameraPreviewCallback : CameraCallback, Android.Hardware.Camera.IPreviewCallback
    {
        private OnImageCallback _onPreview;
        private byte[] _bBuffer;
        /// <summary>
        /// Allocates only when the array is missing or its length differs from the current preview
        /// ImageSize. Repeated reads with an unchanged size therefore return the same array.
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                int iImageSize = _device.PreviewInfo.ImageSize;
                if (_bBuffer == null || _bBuffer.Length != iImageSize)
                {
                    _bBuffer = new byte[iImageSize];
                }
                return _bBuffer;
            }
        }

        public CameraPreviewCallback(OnImageCallback onPreview, OnCompleteCallback onComplete, Device device)
            : base(onComplete, device)
        {
            this._onPreview = onPreview;
        }

        private string TAG = typeof(CameraPreviewCallback).Name;
        public void OnPreviewFrame(byte[] data, Android.Hardware.Camera camera)
        {
            // These early returns skip the completion delegate, unlike every path inside the try
            // block.
            if (_device.IsShowing == false)
            {
                return;
            }
            if (_onPreview == null)
            {
                return;
            }
            try
            {
                var info = _device.PreviewInfo;
                // A frame shorter than the expected size is discarded and another frame is
                // requested instead. The finally block still calls completion.
                if (data.Length < info.ImageSize)
                {
                    _device.GetPreviewFrame();
                    return;
                }

                if (_onPreview != null)
                {
                    _onPreview(info.Width, info.Height, info.Type, data);
                }
            }
            catch (Exception e) { Log.Write(e); }
            finally
            {
                // Runs after a delivered frame, a discarded short frame, or an exception that was
                // logged.
                if (_onComplete != null) _onComplete();
            }
        }
    }

    public class PhotoArgs
    {
        public Picture Picture;
        public bool Success;
        public PhotoArgs(Picture picture, bool fSuccess)
        {
            Picture = picture;
            Success = fSuccess;
        }
    }
}
