/*
 * Drives the terminal camera through Member calls. TurnOn binds capture to a control's window
 * handle, enables camera and preview, and starts the graph; TurnOff undoes these in reverse order.
 * A global key-up handler takes a photo when the shoot key is released while the camera is on.
 * MakePhoto writes memory.jpg under the main path or the file at Path, then raises OnPhoto with
 * the result. Member results of 0 are treated as failure and only logged.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cipherlab.SystemAPI;

namespace Alnotor.Warehouse.Compact
{
	class CipherLab9200Camera : CameraDevice
	{
        private bool _fTurnedOn;
		private System.IntPtr _hWnd = System.IntPtr.Zero;
        /// <summary>
        /// Defaults to the 5 key. The constructor replaces it only when the shootKey setting parses
        /// as a Keys name.
        /// </summary>
        private Keys _keyShoot = Keys.D5;

        public CipherLab9200Camera()
        {
            string tmp = MainApp.Configuration["cipherlabcamera"]["shootKey"];
            if (!string.IsNullOrEmpty(tmp))
            {
                // В новых версиях конфигурации мы, вместо числовых кода, передаем уже строки
                try
                {
                    // A value that fails to convert is swallowed, keeping the previous key.
                    _keyShoot = (Keys)new DataCollection.EnumConverter(typeof(Keys)).ConvertFromString(tmp);
                }
                catch
                {
                }
            }

            CompactForms.FormControl.GlobalKeyUp+=new KeyEventHandler(FormControl_GlobalKeyUp);
            
        }

        public override bool IsTurnedOn
        {
            get { return _fTurnedOn; }
        }

        private void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == _keyShoot)
            {
                if (_fTurnedOn)
                {
                    MakePhoto();
                }
            }
        }

        public override void TurnOn(Control previewBox)
        {
            if (this._fTurnedOn)
                return;

            // Kept because TurnOff passes the same handle to EnableCamera(…, 0).
            _hWnd = previewBox.Handle;

            int result = Member.EnableCamera(_hWnd, 1);

            if(result == 0)
                Log.Write("EnableCamera(1) failed: " + Member.GetErrorCode());


			result = Member.SetCameraResolution(2);

			if(result == 0)
                Log.Write("SetCameraResolution failed: " + Member.GetErrorCode());

			result = Member.EnablePreviewWindow(1);

            if(result == 0)
                Log.Write("EnablePreviewWindow(1) failed: " + Member.GetErrorCode());


			result = Member.StartGraph();
			
            if(result == 0)
                Log.Write("StartGraph failed: " + Member.GetErrorCode());


            // Set even when the calls above failed. A failed start therefore still counts as on,
            // and TurnOn won't retry until TurnOff runs.
            _fTurnedOn = true;
        }
        public override void TurnOff()
        {
            if (!this._fTurnedOn)
                return;

			int result = Member.TerminateGraph();

            if (result == 0)
                Log.Write("TerminateGraph failed: " + Member.GetErrorCode());

			result = Member.EnablePreviewWindow(0) ;

            if (result == 0)
                Log.Write("EnablePreviewWindow(0) failed: " + Member.GetErrorCode());

            result = Member.EnableCamera(_hWnd, 0);

            if (result == 0)
                Log.Write("EnableCamera failed(0): " + Member.GetErrorCode());

            _fTurnedOn = false;
        }

        /// <summary>
        /// Builds the result path from the capture folder, the file name and ".jpg". The photo is
        /// reported as failed, with no picture, if capture fails.
        /// </summary>
        public override Picture MakePhoto()
        {
            int result;

			Member.PicState stPicSettings = new Member.PicState();
			
			if (ToMemory)
			{
				string targetPathMemory = System.IO.Path.Combine(PathConfiguration.MainPath, "memory.jpg");
				// обязательно нужно удалить прежние снимки иначе - исключение
				if (System.IO.File.Exists(targetPathMemory)) System.IO.File.Delete(targetPathMemory);

				stPicSettings.lpPathName = PathConfiguration.MainPath;
				stPicSettings.lpFileName = "memory";
                result = Member.SetStillCaptureState(stPicSettings);
                if (result == 0)
                    Log.Write("SetStillCaptureState failed: " + Member.GetErrorCode());
            }
            else
            {
                // обязательно нужно удалить прежние снимки иначе - исключение
                if (System.IO.File.Exists(Path)) System.IO.File.Delete(Path);

                // Path "\Photos\item.jpg" gives directory "\Photos" and name "item"; the picture
                // path below is rebuilt as "\Photos\item.jpg", so any extension in Path becomes
                // ".jpg".
                stPicSettings.lpPathName = System.IO.Path.GetDirectoryName(this.Path);
                stPicSettings.lpFileName = System.IO.Path.GetFileNameWithoutExtension(this.Path);

                result = Member.SetStillCaptureState(stPicSettings);
                if (result == 0)
                    Log.Write("SetStillCaptureState failed: " + Member.GetErrorCode());
            }

            // Saved before result is reused, because capture is attempted even when setting the
            // state failed.
            bool fStateOk = result != 0;
            result = Member.StartStillCapture(1);

            if (result == 0)
                Log.Write("StartStillCapture failed: " + Member.GetErrorCode());

            PhotoArgs args = new PhotoArgs();
            bool fCaptured = fStateOk && result != 0;
            // A picture is created only when both the state and the capture calls succeeded.
            args.Picture = fCaptured ? new Picture( System.IO.Path.Combine(stPicSettings.lpPathName, stPicSettings.lpFileName + ".jpg")) : null;
            args.Success = fCaptured;

            // Raised on failure too, with Success false and Picture null; the return value follows
            // the same rule.
            this.OnPhoto(args);

            return args.Picture;
        }
	}
}
