namespace Alnotor.Warehouse.Compact
{
    using Alnotor;
    using Alnotor.Common;
    using Alnotor.CompactForms;
    using Alnotor.Warehouse;
    using Microsoft.Win32;
    using Microsoft.WindowsCE.Forms;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using DirectShowNETCF;
    using DirectShowNETCF.Enums;
    using DirectShowNETCF.Imports;
    using DirectShowNETCF.Structs;
    using Size = System.Drawing.Size;

    /// <summary>
    /// Camera device of the DS5 terminal built on DirectShow.
    /// </summary>
    public class DS5Camera : CameraDevice, IDisposable
    {
        #region Constants

        private const Int32 S_FALSE = 0x00000001;

        private const Int32 VFW_S_NOPREVIEWPIN = 0x0004003e;

        private const String LOG_FILENAME = "dshow.log";

        private const UInt32 GENERIC_WRITE = 0x40000000;

        private const UInt32 FILE_SHARE_READ = 0x00000001;

        private const UInt32 CREATE_ALWAYS = 2;

        private const UInt32 CLSCTX_INPROC_SERVER = 1;

        private const Int32 WS_CHILD = 0x40000000;

        private const Int32 WS_CLIPCHILDREN = 0x02000000;

        private const Int16 NLED_SETTINGS_INFO_ID = 2;

        private const Int32 VK_BACK = 0x08;

        private static readonly CGuid _guidPinCategoryPreview = new CGuid(CLSID.PIN_CATEGORY_PREVIEW);

        private static readonly CGuid _guidPinCategoryCapture = new CGuid(CLSID.PIN_CATEGORY_CAPTURE);

        private static readonly CGuid _guidPinCategoryStill = new CGuid(CLSID.PIN_CATEGORY_STILL);

        private static readonly CGuid _guidMediaTypeVideo = new CGuid(CLSID.MEDIATYPE_Video);

        #endregion Constants

        #region Fields

        private DS5Camera.GraphEventWindow _graphEventWindow;

        private Int32 _nMessage;

        private PictureBox _picFlash;

        private Image flashonImage;

        private Image flashoffImage;

        private Boolean _fShooting;

        private Boolean _fFlash;

        private Boolean _fTurnedOn;

        private IGraphBuilder _graph;

        private ICaptureGraphBuilder2 _capture;

        private IBaseFilter _videoFilter;

        private IBaseFilter _rendererFilter;

        private IBaseFilter _grabberFilter;

        private IVideoWindow _videoWindow;

        private IAMVideoControl _videoControl;

        private IMediaControl _mediaControl;

        private IAMCameraControl _cameraControl;

        private ISampleGrabber _grabber;

        private IMediaEventEx _mediaEvent;

        private AMMediaType _mediaTypeStill;

        private Picture _picture;

        private AutoResetEvent _eventPicture = new AutoResetEvent(false);

        private GrabberCallback _grabberCallback;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Value indicating whether the camera is working or not at the moment.
        /// </summary>
        /// <value> <c>true</c> if this instance is turned on; otherwise, <c>false</c>. </value>
        public override Boolean IsTurnedOn
        {
            get
            {
                return this._fTurnedOn;
            }
        }

        #endregion Properties

        #region Methods

        [DllImport("SampleGrabberFilter.dll", PreserveSig = false)]
        extern private static Int32 DllRegisterServer();

        [DllImport("SampleGrabberFilter.dll", PreserveSig = false)]
        extern private static Int32 DllUnregisterServer();

        /// <summary>
        /// Initializes a new instance of the <see cref="DS5Camera"/> class.
        /// </summary>
        public DS5Camera()
        {
            flashoffImage = new Bitmap(typeof(DS5Camera).Assembly.GetManifestResourceStream(typeof(DS5Camera).Assembly.GetName().Name + ".Images.flashoff.png"));
            flashonImage = new Bitmap(typeof(DS5Camera).Assembly.GetManifestResourceStream(typeof(DS5Camera).Assembly.GetName().Name + ".Images.flashon.png"));

            // COM must be initialised on this thread before any CoCreateInstance below.
            NativeMethods.CoInitializeEx(IntPtr.Zero, NativeMethods.CoInit.MultiThreaded);

            // The sample grabber filter is registered at startup so CLSID.SampleGrabber can be
            // created; Dispose unregisters it again.
            Int32 hr = DllRegisterServer();
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            // FindFirstDevice takes the search GUID by pointer, so it is copied into unmanaged
            // memory first.
            IntPtr guidPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
            if (guidPtr == IntPtr.Zero)
            {
                throw new OutOfMemoryException();
            }
            Marshal.StructureToPtr(CLSID.Camera, guidPtr, false);

            NativeMethods.DEVMGR_DEVICE_INFORMATION info = new NativeMethods.DEVMGR_DEVICE_INFORMATION();
            info.dwSize = (UInt32)Marshal.SizeOf(info);
            IntPtr handle = NativeMethods.FindFirstDevice(NativeMethods.DeviceSearchType.DeviceSearchByGuid, guidPtr, ref info);
            // Both zero and -1 are treated as a failed search.
            if (handle == IntPtr.Zero || new IntPtr(-1) == handle)
            {
                throw new Exception("FindFirstDevice error: " + NativeMethods.GetLastError().ToString());
            }
            NativeMethods.FindClose(handle);
            Marshal.FreeHGlobal(guidPtr);

            // The device's legacy name is handed to the capture filter through the property bag
            // under "VCapName", which the filter reads in bag.Load further on.
            Object name = info.szLegacyName;
            CPropertyBag propBag = new CPropertyBag();

            hr = propBag.Write("VCapName", ref name);
            if (hr != 0)
            {
                throw new COMException("pbCapName.Write", hr);
            }


            this._graph = this.CreateInstance(CLSID.FilterGraph, IID.IFilterGraph2) as IGraphBuilder;
            this._capture = this.CreateInstance(CLSID.CaptureGraphBuilder, IID.ICaptuGraphBuilder2) as ICaptureGraphBuilder2;
            this._videoFilter = this.CreateInstance(CLSID.VideoCapture, IID.IBaseFilter) as IBaseFilter;
            this._grabberFilter = this.CreateInstance(CLSID.SampleGrabber, IID.IBaseFilter) as IBaseFilter;
            this._rendererFilter = this.CreateInstance(CLSID.VideoRenderer, IID.IBaseFilter) as IBaseFilter;

            this._mediaControl = this._graph as IMediaControl;
            this._mediaEvent = this._graph as IMediaEventEx;
            this._videoControl = this._videoFilter as IAMVideoControl;
            this._cameraControl = this._videoFilter as IAMCameraControl;
            this._videoWindow = this._rendererFilter as IVideoWindow;
            this._grabber = this._grabberFilter as ISampleGrabber;

            String dir = Helper.GetCurrentDirectory();
            dir = System.IO.Path.Combine(dir, LOG_FILENAME);
            // CREATE_ALWAYS truncates the log on each construction; a failure to open it is only
            // logged and the graph still runs without a log.
            IntPtr hFile = NativeMethods.CreateFile(dir, GENERIC_WRITE, FILE_SHARE_READ, IntPtr.Zero, CREATE_ALWAYS, 0, IntPtr.Zero);
            if (NativeMethods.IsInvalidHandle(hFile))
            {
                Log.Write("Can' create DirectShow log file");
            }
            else
            {
                hr = this._graph.SetLogFile(hFile);
                if (hr != 0)
                {
                    throw new COMException("_graph.SetLogFile", hr);
                }
            }

            // The capture builder must be bound to the graph before RenderStream can build
            // connections in it.
            hr = this._capture.SetFiltergraph(this._graph);
            if (hr != 0)
            {
                throw new COMException("_capture.SetFiltergraph", hr);
            }

            // The property bag must be loaded into the capture filter before it joins the graph,
            // so the filter opens the named device.
            IPersistPropertyBag bag = (IPersistPropertyBag)this._videoFilter;
            hr = bag.Load(propBag, null);
            if (hr != 0)
            {
                throw new COMException("propBag.Load", hr);
            }

            hr = this._graph.AddFilter(this._videoFilter, "Video Capture");
            if (hr != 0)
            {
                throw new COMException("_graph.AddFilter(Video Capture)", hr);
            }

            hr = this._graph.AddFilter(this._rendererFilter, "Preview Renderer");
            if (hr != 0)
            {
                throw new COMException("_graph.AddFilter(Preview Renderer)", hr);
            }

            hr = this._graph.AddFilter(_grabberFilter, "Sample Grabber");
            if (hr != 0)
            {
                throw new COMException("_graph.AddFilter(Sample Grabber)", hr);
            }

            Filter filter = new Filter(this._videoFilter, this._capture);
            // The capture pin is set to the largest format it offers and the still pin to 800x600
            // if offered; if either is missing the pin keeps its default format.
            MediaType mediaType = filter.Capture.GetMediaTypeMax();
            if (mediaType != null)
            {
                filter.Capture.SetMediaType(mediaType);
            }

            MediaType mediaTypeStill = filter.Still.GetMediaType(800, 600);
            if (mediaTypeStill != null)
            {
                filter.Still.SetMediaType(mediaTypeStill);
            }

            // VFW_S_NOPREVIEWPIN counts as success: the builder rendered the capture pin to the
            // preview renderer instead of a preview pin.
            hr = this._capture.RenderStream(_guidPinCategoryCapture, _guidMediaTypeVideo, this._videoFilter, null, this._rendererFilter);
            switch (hr)
            {
                case 0:
                case VFW_S_NOPREVIEWPIN:
                    // The still pin is routed to the sample grabber, whose callback produces the
                    // photo.
                    hr = this._capture.RenderStream(_guidPinCategoryStill, _guidMediaTypeVideo, this._videoFilter, null, this._grabberFilter);
                    if (hr != 0)
                    {
                        throw new COMException("_capture.RenderStream(_guidPinCategoryStill, _guidMediaTypeVideo, _videoFilter, null, _grabberFilter)", hr);
                    }

                    // The camera holds the delegate that the grabber calls back into, so that the
                    // collector keeps it (and its native pointer) alive while the graph runs.
                    this._grabberCallback = new GrabberCallback(this.OnFrame);
                    IntPtr cb = Marshal.GetFunctionPointerForDelegate(this._grabberCallback);
                    if (cb == IntPtr.Zero)
                    {
                        throw new Exception("GetFunctionPointerForDelegate");
                    }
                    hr = this._grabber.RegisterCallback(cb);
                    if (hr != 0)
                    {
                        throw new COMException("_grabber.RegisterCallback", hr);
                    }

                    if (this._mediaEvent != null)
                    {
                        // Graph events are posted to a hidden message window under a registered
                        // message number that the window compares against.
                        Int32 nMessage = (Int32)NativeMethods.RegisterWindowMessage("GRAPH_EVENT");
                        this._graphEventWindow = new DS5Camera.GraphEventWindow(this._mediaEvent, nMessage);
                        hr = this._mediaEvent.SetNotifyWindow(this._graphEventWindow.Hwnd, nMessage, IntPtr.Zero);
                        if (hr != 0)
                        {
                            throw new COMException("_mediaEvent.SetNotifyWindow", hr);
                        }
                        hr = this._mediaEvent.SetNotifyFlags(GraphEventNotify.Enable);
                        if (hr != 0)
                        {
                            throw new COMException("_mediaEvent.SetNotifyFlags", hr);
                        }
                    }

                    hr = this._mediaControl.Run();
                    // S_FALSE from Run means the graph is still changing state, which is accepted.
                    if ((hr != 0) && (hr != S_FALSE))
                    {
                        Marshal.ThrowExceptionForHR(hr);
                    }
                    break;
                default:
                    throw new COMException("_capture.RenderStream(_guidPinCategoryCapture, _guidMediaTypeVideo, _videoFilter, null, _rendererFilter)", hr);
            }
        }

        private void RemoveFilters()
        {
            // Filters are collected first and removed afterwards, so the enumerator is not used
            // while the graph changes.
            List<IBaseFilter> filters = this.EnumFilters();
            foreach (IBaseFilter filter in filters)
            {
                Int32 hr = this._graph.RemoveFilter(filter);
                if (hr != 0)
                {
                    throw new COMException("_graph.RemoveFilter", hr);
                }
            }
        }

        private Int32 SetMediaType(IPin pin, AMMediaType mediaType)
        {
            IAMStreamConfig streamConfig = (IAMStreamConfig)pin;
            Int32 hr = streamConfig.SetFormat(mediaType);
            Marshal.ReleaseComObject(streamConfig);

            return hr;
        }

        /// <summary>
        /// Called by the sample grabber with the still frame; builds a top-down 24-bit bitmap and
        /// stores it in _picture.
        /// </summary>
        private void OnFrame(IntPtr pBuffer, Int32 nLength)
        {
            Byte[] buffer = new Byte[nLength];
            Marshal.Copy(pBuffer, buffer, 0, buffer.Length);

            Int32 nWidth, nHeight, nBPP;
            // Width and height come from the media type read before the trigger in MakePhoto, so
            // that must be set before any still frame arrives.
            this.GetMediaTypeInfo(_mediaTypeStill, out nWidth, out nHeight, out nBPP);
            // The format block is freed immediately after its size is read, so _mediaTypeStill
            // must not be read for size again until MakePhoto fetches it anew.
            this.FreeMediaType(_mediaTypeStill);

            // The still pin delivers 16-bit RGB565 samples; the converter widens them to 3 bytes
            // per pixel, so the result is sized nWidth * nHeight * 3 for the stride arithmetic
            // below.
            Byte[] bufferNew = ColorSpaceConverter.ConvertFromRGB565(buffer, nWidth, nHeight);
            buffer = null;
            // Each full-size intermediate buffer is dropped and collected before the next one is
            // allocated, to keep peak memory low on the device.
            GC.Collect();

            // The DirectShow frame is bottom-up, so rows are copied from last to first into a
            // top-down buffer. For 800x600, nStride is 2400 and the first source row starts at 599
            // * 2400 = 1437600.
            Int32 nStride = nWidth * 3;
            Int32 nIndex = (nHeight - 1) * nStride;
            Int32 nIndexDst = 0;
            // The loop assumes bufferNew holds exactly nHeight rows of nStride bytes with no
            // padding; a shorter buffer makes Array.Copy throw.
            Byte[] bufferSwapped = new Byte[bufferNew.Length];

            for (Int32 i = 0; i < nHeight; i++)
            {
                Array.Copy(bufferNew, nIndex, bufferSwapped, nIndexDst, nStride);
                nIndex -= nStride;
                nIndexDst += nStride;
            }
            bufferNew = null;
            GC.Collect();

            Rectangle rectangle = new Rectangle(0, 0, nWidth, nHeight);
            Bitmap bmp = new Bitmap(rectangle.Width, rectangle.Height, PixelFormat.Format24bppRgb);
            BitmapData bmpData = bmp.LockBits(rectangle, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            // Bitmap rows are copied as one block, which relies on the locked stride equalling
            // nWidth * 3; this holds when the width times 3 is a multiple of 4, as with 800.
            Marshal.Copy(bufferSwapped, 0, bmpData.Scan0, bufferSwapped.Length);
            bmp.UnlockBits(bmpData);
            bufferSwapped = null;
            GC.Collect();

            this._picture = new Picture(bmp);

            // Wakes MakePhoto, which waits on this event after triggering the still pin.
            this._eventPicture.Set();
        }
        /// <summary>
        /// Both helpers address a 3-byte-per-pixel buffer at (y * nStride) + (x * 3); for x 2, y 1
        /// and stride 2400 that is 2406.
        /// </summary>
        private void GetRGB(Byte[] bBuffer, Int32 x, Int32 y, Int32 nStride, out Byte r, out Byte g, out Byte b)
        {
            Int32 nIndex = (y * nStride) + (x * 3);
            r = bBuffer[nIndex];
            g = bBuffer[nIndex + 1];
            b = bBuffer[nIndex + 2];
        }

        private void SetRGB(Byte[] bBuffer, Int32 x, Int32 y, Int32 nStride, Byte r, Byte g, Byte b)
        {
            Int32 nIndex = (y * nStride) + (x * 3);
            bBuffer[nIndex] = r;
            bBuffer[nIndex + 1] = g;
            bBuffer[nIndex + 2] = b;
        }


        /// <summary>
        /// Returns null when the pin is null or has no IAMStreamConfig; a failed GetFormat throws
        /// instead.
        /// </summary>
        private AMMediaType GetCurrentMediaType(IPin pin)
        {
            if (pin == null)
            {
                return null;
            }

            if (!(pin is IAMStreamConfig))
            {
                return null;
            }

            IAMStreamConfig streamConfig = (IAMStreamConfig)pin;
            if (streamConfig == null)
            {
                return null;
            }

            IntPtr ptrMediaType;
            Int32 hr = streamConfig.GetFormat(out ptrMediaType);
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            // The returned structure still points at the format block the pin allocated, which
            // FreeMediaType later releases.
            AMMediaType mediaType = (AMMediaType)Marshal.PtrToStructure(ptrMediaType, typeof(AMMediaType));

            return mediaType;
        }

        private List<IBaseFilter> EnumFilters()
        {
            List<IBaseFilter> filters = new List<IBaseFilter>();
            if (this._graph == null)
            {
                return filters;
            }

            IEnumFilters enumFilters;
            Int32 hr = this._graph.EnumFilters(out enumFilters);
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            hr = enumFilters.Reset();
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            IBaseFilter filter;
            Int32 nFetched;
            // Next returns S_OK only while it fetched a filter, so any other result, including
            // S_FALSE at the end, stops the loop.
            while ((hr = enumFilters.Next(1, out filter, out nFetched)) == 0)
            {
                filters.Add(filter);
            }

            Marshal.ReleaseComObject(enumFilters);

            return filters;
        }

        private List<IPin> EnumPins(IBaseFilter filter)
        {
            List<IPin> list = new List<IPin>();
            IEnumPins pins;
            Int32 hr = filter.EnumPins(out pins);
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            hr = pins.Reset();
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            IPin pin;
            Int32 nFetched;
            while ((hr = pins.Next(1, out pin, out nFetched)) == 0)
            {
                list.Add(pin);
            }
            Marshal.ReleaseComObject(pins);

            return list;
        }

        private List<AMMediaType> EnumMediaTypes(IPin pin)
        {
            List<AMMediaType> list = new List<AMMediaType>();
            if (pin == null)
            {
                return list;
            }

            IEnumMediaTypes mediaTypes;
            Int32 hr = pin.EnumMediaTypes(out mediaTypes);
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            hr = mediaTypes.Reset();
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }

            Marshal.ReleaseComObject(mediaTypes);

            return list;
        }

        /// <summary>
        /// Height may be negative for a top-down layout, so its absolute value is returned. Formats
        /// other than VideoInfo and VideoInfo2 yield zeros and null.
        /// </summary>
        private Object GetMediaTypeInfo(AMMediaType mediaType, out Int32 nWidth, out Int32 nHeight, out Int32 nBPP)
        {
            if (mediaType.formatType == CLSID.VideoInfo)
            {
                VideoInfoHeader videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                nWidth = videoInfoHeader.BmiHeader.Width;
                nHeight = videoInfoHeader.BmiHeader.Height;
                if (nHeight < 0)
                {
                    nHeight = nHeight * -1;
                }
                nBPP = videoInfoHeader.BmiHeader.BitCount;
                return videoInfoHeader;
            }
            if (mediaType.formatType == CLSID.VideoInfo2)
            {
                VideoInfoHeader2 videoInfoHeader2 = (VideoInfoHeader2)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader2));
                nWidth = videoInfoHeader2.BmiHeader.Width;
                nHeight = videoInfoHeader2.BmiHeader.Height;
                if (nHeight < 0)
                {
                    nHeight = nHeight * -1;
                }
                nBPP = videoInfoHeader2.BmiHeader.BitCount;
                return videoInfoHeader2;
            }

            nWidth = 0;
            nHeight = 0;
            nBPP = 0;

            return null;
        }

        private Object CreateInstance(Guid guidCLSID, Guid guidIID)
        {
            Object obj = null;
            Int32 hr = NativeMethods.CoCreateInstance(ref guidCLSID, IntPtr.Zero, CLSCTX_INPROC_SERVER, ref guidIID, out obj);
            if (hr != 0)
            {
                Marshal.ThrowExceptionForHR(hr);
            }
            return obj;
        }

        private void FreeMediaType(AMMediaType mediaType)
        {
            if (mediaType != null)
            {
                // formatSize guards the free; the pointer is zeroed after so a second call does
                // nothing.
                if (mediaType.formatSize != 0)
                {
                    Marshal.FreeCoTaskMem(mediaType.formatPtr);
                    mediaType.formatSize = 0;
                    mediaType.formatPtr = IntPtr.Zero;
                }
                if (mediaType.unkPtr != IntPtr.Zero)
                {
                    Marshal.Release(mediaType.unkPtr);
                    mediaType.unkPtr = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Ignored while the camera is off; otherwise toggles the flash flag and swaps the icon.
        /// </summary>
        private void _picFlash_Click(object sender, EventArgs e)
        {
            if (!this._fTurnedOn)
            {
                return;
            }

            this._fFlash = !this._fFlash;
            this.SetFlashState(this._fFlash);
            _picFlash.Image = _fFlash ? flashonImage : flashoffImage;
        }

        /// <summary>
        /// Creates a photo.
        /// </summary>
        /// <returns> </returns>
        public override Picture MakePhoto()
        {
            // A second request while one photo is pending returns null instead of triggering
            // again.
            if (this._fShooting)
            {
                return null;
            }

            this._fShooting = true;
            try
            {
                if (this._videoControl == null)
                {
                    throw new ArgumentNullException("_videoControl");
                }

                Int32 hr;

                IPin pinStill;
                hr = this._capture.FindPin(this._videoFilter, PinDirection.Output, _guidPinCategoryStill, _guidMediaTypeVideo, false, 0, out pinStill);
                if (hr != 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                if (pinStill == null)
                {
                    throw new ArgumentNullException("MakePhoto::pinStill");
                }

                // The still format must be read before the trigger, since OnFrame takes the frame
                // size from it.
                this._mediaTypeStill = this.GetCurrentMediaType(pinStill);

                // Trigger mode asks the still pin to send one frame, which arrives in OnFrame.
                hr = this._videoControl.SetMode(pinStill, (UInt32)VideoControlFlags.Trigger);
                if (hr != 0)
                {
                    throw new COMException("_videoControl.SetMode(pinStill, (uint)VideoControlFlags.Trigger)", hr);
                }

                // The preview is hidden and detached from the form before waiting for the photo.
                hr = this._videoWindow.put_Visible(OABool.OAFalse);
                if (hr != 0)
                {
                    throw new COMException("_videoWindow.put_Visible(-1)", hr);
                }

                hr = this._videoWindow.put_Owner(IntPtr.Zero);
                if (hr != 0)
                {
                    throw new COMException("_videoWindow.put_Owner(IntPtr.Zero)", hr);
                }

                // Waits up to 60 seconds for OnFrame; a timeout returns null and leaves the
                // preview detached.
                if (!this._eventPicture.WaitOne(60000, false))
                {
                    return null;
                }

                if (!this.ToMemory)
                {
                    // An existing file at Path is removed first so Save writes a fresh file.
                    if (File.Exists(this.Path))
                    {
                        File.Delete(this.Path);
                    }
                    this._picture.Save(this.Path);
                }

                return this._picture;
            }
            catch (Exception ex)
            {
                Log.Write("MakePhoto", ex);
                return null;
            }
            finally
            {
                this._fShooting = false;
            }
        }

        /// <summary>
        /// Turns on camera.
        /// </summary>
        /// <param name="previewBox">
        /// The preview box.
        /// </param>
        public override void TurnOn(System.Windows.Forms.Control previewBox)
        {
            // Calling this again while on does nothing, so key handlers and the flash icon are not
            // attached twice.
            if (this._fTurnedOn)
            {
                return;
            }

            FormControl.GlobalKeyDown += new System.Windows.Forms.KeyEventHandler(this.FormControl_GlobalKeyDown);
            FormControl.GlobalKeyUp += new System.Windows.Forms.KeyEventHandler(this.FormControl_GlobalKeyUp);

            Int32 hr;

            if (this._videoWindow != null)
            {
                // The renderer window becomes a child of the preview control and clips its own
                // children.
                hr = this._videoWindow.put_Owner(previewBox.Handle);
                if (hr != 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                hr = this._videoWindow.put_WindowStyle(WS_CHILD | WS_CLIPCHILDREN);
                if (hr != 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                hr = this._videoWindow.put_Visible(OABool.OATrue);
                if (hr != 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }
            }

            // The flash icon is created once and reused over later turn-ons; its image follows the
            // current flash flag.
            if (this._picFlash == null)
            {
                this._picFlash = new PictureBox();
                this._picFlash.Size = new System.Drawing.Size(32, 32);
                this._picFlash.SizeMode = PictureBoxSizeMode.StretchImage;
            }

            if (this._fFlash)
            {
                _picFlash.Image = flashonImage;
            }
            else
            {
                _picFlash.Image = flashoffImage;
            }

            _picFlash.Click += new EventHandler(this._picFlash_Click);

            // The icon is only placed when the current form is an ActionForm.
            ActionForm form = FormStack.Current as ActionForm;
            if (form != null)
            {
                form.AddControlPic(this._picFlash);
            }

            this._fTurnedOn = true;
        }

        /// <summary>
        /// Turns off camera.
        /// </summary>
        public override void TurnOff()
        {
            // Does nothing when already off, so Dispose can call it safely after a turn-off.
            if (!this._fTurnedOn)
            {
                return;
            }

            // Removing a newly built delegate works because delegates with the same target and
            // method compare equal.
            FormControl.GlobalKeyDown -= new System.Windows.Forms.KeyEventHandler(this.FormControl_GlobalKeyDown);
            FormControl.GlobalKeyUp -= new System.Windows.Forms.KeyEventHandler(this.FormControl_GlobalKeyUp);

            if (this._videoWindow != null)
            {
                Int32 hr = this._videoWindow.put_Visible(OABool.OAFalse);
                if (hr != 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                hr = this._videoWindow.put_Owner(IntPtr.Zero);
                if (hr != 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }
            }

            if (this._picFlash != null)
            {
                this._picFlash.Click -= new EventHandler(this._picFlash_Click);

                ActionForm form = FormStack.Current as ActionForm;
                if (form != null)
                {
                    form.RemoveControlPic(this._picFlash);
                }
                else
                {
                    // Without an ActionForm on top, the icon is detached from whatever parent
                    // holds it.
                    this._picFlash.Parent = null;
                }
            }

            this._fTurnedOn = false;
        }

        #region KeyEvents Support

        private void FormControl_GlobalKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (!this._fTurnedOn)
            {
                return;
            }
            // The shutter fires on key release; the flash LED is lit on key press and switched off
            // after the photo.
            if (e.KeyCode == this._keyShoot)
            {
                Picture pic = this.MakePhoto();
                if (this._fFlash)
                {
                    if (!this.FlashOff())
                    {
                        Log.Write("Camera.FlashOff error");
                    }
                }

                // When saving to a file, the picture is saved again here as JPEG to Path, after
                // MakePhoto already saved it.
                if (!this.ToMemory && pic != null)
                {
                    Image img = pic.GetImage();
                    img.Save(this.Path, ImageFormat.Jpeg);
                }

                PhotoArgs args = new PhotoArgs();
                args.Picture = pic;
                args.Success = !(pic == null);
                this.OnPhoto(args);
                return;
            }
            if (e.KeyCode == this._keyFlash)
            {
                this._picFlash_Click(null, EventArgs.Empty);
                return;
            }
            switch (e.KeyValue)
            {
                // The back key tears down the camera and then reports cancellation, on both key
                // down and key up.
                case VK_BACK:
                    this.Dispose();
                    this.OnCancel();
                    break;
            }
        }

        private void FormControl_GlobalKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (!this._fTurnedOn)
            {
                return;
            }
            if (e.KeyCode == this._keyShoot)
            {
                // The LED is lit while the shutter key is held, only when flash is selected.
                if (this._fFlash)
                {
                    if (!this.FlashOn())
                    {
                        Log.Write("Camera.FlashOn error");
                    }
                }
                return;
            }
            if (e.KeyCode == this._keyFlash)
            {
                this._picFlash_Click(null, EventArgs.Empty);
                return;
            }
            switch (e.KeyValue)
            {
                case VK_BACK:
                    this.Dispose();
                    this.OnCancel();
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Sets LED 1 on through NLedSetDevice; FlashOff sends the same settings with the LED off.
        /// </summary>
        private Boolean FlashOn()
        {
            NativeMethods.NLED_SETTINGS_INFO info = new NativeMethods.NLED_SETTINGS_INFO();
            info.LedNum = 1;
            info.OffOnBlink = 1;
            info.TotalCycleTime = 10000000;
            return NativeMethods.NLedSetDevice(NLED_SETTINGS_INFO_ID, ref info);
        }

        private Boolean FlashOff()
        {
            NativeMethods.NLED_SETTINGS_INFO info = new NativeMethods.NLED_SETTINGS_INFO();
            info.LedNum = 1;
            info.OffOnBlink = 0;
            info.TotalCycleTime = 10000000;
            return NativeMethods.NLedSetDevice(NLED_SETTINGS_INFO_ID, ref info);
        }

        /// <summary>
        /// Lists every registered interface in the registry that the object answers to with
        /// QueryInterface.
        /// </summary>
        private List<String> GetSupportedInterfaces(Object objCOM)
        {
            List<String> list = new List<String>();

            RegistryKey regInterface = Registry.ClassesRoot.OpenSubKey("Interface");
            String[] asInterface = regInterface.GetSubKeyNames();
            foreach (String strInterface in asInterface)
            {
                Guid guid = new Guid(strInterface);
                Type type = Type.GetTypeFromCLSID(guid);
                if (type != null)
                {
                    IntPtr pUnk = Marshal.GetIUnknownForObject(objCOM);
                    if (pUnk != IntPtr.Zero)
                    {
                        IntPtr pObject = IntPtr.Zero;
                        Int32 hr = Marshal.QueryInterface(pUnk, ref guid, out pObject);
                        if ((hr == 0) && (pObject != IntPtr.Zero))
                        {
                            Object objInterface = Marshal.GetObjectForIUnknown(pObject);
                            if (objInterface != null)
                            {
                                list.Add(strInterface);
                            }
                            Marshal.ReleaseComObject(objInterface);
                        }
                    }
                }

            }

            return list;
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose method from the IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            // The flash is switched off before anything else, whether or not it was on.
            this.FlashOff();

            // TurnOff removes key handlers and the icon before the graph is stopped.
            this.TurnOff();

            Int32 hr;

            if (this._videoWindow != null)
            {
                hr = this._videoWindow.put_Owner(IntPtr.Zero);
                if (hr != 0)
                {
                    throw new COMException("Dispose._videoWindow.put_Owner", hr);
                }

                hr = this._videoWindow.put_Visible(OABool.OAFalse);
                if (hr != 0)
                {
                    throw new COMException("Dispose._videoWindow.put_Visible", hr);
                }
            }

            if (this._mediaControl != null)
            {
                // The graph is stopped before the notify window is cleared and filters are
                // removed.
                hr = this._mediaControl.StopWhenReady();
                if (hr != 0)
                {
                    throw new COMException("Dispose._mediaControl.StopWhenReady", hr);
                }
            }

            if (this._mediaEvent != null)
            {
                hr = this._mediaEvent.SetNotifyWindow(IntPtr.Zero, this._nMessage, IntPtr.Zero);
                if (hr != 0)
                {
                    throw new COMException("Dispose._mediaEvent.SetNotifyWindow(null)", hr);
                }
            }

            // Filters leave the graph before the COM references to them are released.
            this.RemoveFilters();
            this.FreeMediaType(this._mediaTypeStill);

            this.ReleaseComObject(this._cameraControl);
            this.ReleaseComObject(this._videoControl);
            this.ReleaseComObject(this._videoFilter);
            this.ReleaseComObject(this._videoWindow);
            this.ReleaseComObject(this._rendererFilter);
            this.ReleaseComObject(this._grabber);
            this.ReleaseComObject(this._grabberFilter);
            this.ReleaseComObject(this._capture);
            this.ReleaseComObject(this._mediaEvent);
            this.ReleaseComObject(this._mediaControl);
            this.ReleaseComObject(this._graph);

            // Undoes the registration made in the constructor; a failure is only logged.
            hr = DllUnregisterServer();
            if (hr != 0)
            {
                Log.Write("Dispose.DllUnregisterServer", new COMException("Dispose._mediaEvent.SetNotifyWindow(null)", hr));
            }

            // Pairs with the CoInitializeEx call in the constructor.
            NativeMethods.CoUninitialize();
        }

        private void ReleaseComObject(Object objObject)
        {
            if (objObject != null)
            {
                Marshal.ReleaseComObject(objObject);
                // Clearing the parameter does not clear the caller's field, so the fields still
                // refer to the released objects.
                objObject = null;
            }
        }

        #endregion

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// A class implements the IBaseFilter interface.
        /// </summary>
        public class Filter : IBaseFilter
        {
            /// <summary>
            /// Wraps a capture filter and exposes its pins by their identifiers "Preview",
            /// "Capture" and "Still".
            /// </summary>
            private ICaptureGraphBuilder2 _capture;

            private IBaseFilter _filter;

            /// <summary>
            /// Initializes a new instance of the <see cref="DS5Camera.Filter"/> class.
            /// </summary>
            /// <param name="filter">
            /// The filter.
            /// </param>
            /// <param name="capture">
            /// The capture.
            /// </param>
            public Filter(IBaseFilter filter, ICaptureGraphBuilder2 capture)
            {
                this._filter = filter;
                this._capture = capture;
            }

            /// <summary>
            /// Indicates the manufacturer.
            /// </summary>
            /// <value> </value>
            public String Vendor
            {
                get
                {
                    String info;
                    this._filter.QueryVendorInfo(out info);
                    return info;
                }
            }


            /// <summary>
            /// Indicates the <see cref="DS5Camera.Pin"/> with preview
            /// </summary>
            /// <value> </value>
            public DS5Camera.Pin Preview
            {
                // Each property enumerates pins afresh and returns the first whose Id matches, or
                // null.
                get
                {
                    foreach (DS5Camera.Pin pin in this.Pins)
                    {
                        if (pin.Id == "Preview")
                        {
                            return pin;
                        }
                    }

                    return null;
                }
            }

            /// <summary>
            /// Indicates the <see cref="DS5Camera.Pin"/> with capture.
            /// </summary>
            public DS5Camera.Pin Capture
            {
                get
                {
                    foreach (DS5Camera.Pin pin in this.Pins)
                    {
                        if (pin.Id == "Capture")
                        {
                            return pin;
                        }
                    }

                    return null;
                }
            }

            /// <summary>
            /// Indicates the <see cref="DS5Camera.Pin"/> with still image capture.
            /// </summary>
            public DS5Camera.Pin Still
            {
                get
                {
                    foreach (DS5Camera.Pin pin in this.Pins)
                    {
                        if (pin.Id == "Still")
                        {
                            return pin;
                        }
                    }

                    return null;
                }
            }

            /// <summary>
            /// Enumerates pins
            /// </summary>
            /// <value> </value>
            public IList<DS5Camera.Pin> Pins
            {
                get
                {
                    Int32 hr;
                    IEnumPins enumPins;

                    hr = this._filter.EnumPins(out enumPins);
                    if (hr != 0)
                    {
                        Marshal.ThrowExceptionForHR(hr);
                    }

                    List<DS5Camera.Pin> list = new List<DS5Camera.Pin>();

                    IPin pin;
                    Int32 nFetched;
                    // The enumerator is not reset first and is not released after use.
                    while (enumPins.Next(1, out pin, out nFetched) == NativeMethods.NO_ERROR)
                    {
                        list.Add(new DS5Camera.Pin(pin));
                    }

                    return list;
                }
            }

            #region IBaseFilter Members

            /// <summary>
            /// From the IPersist interface. Retrieves the class identifier (CLSID) of an object.
            /// </summary>
            /// <param name="pClassID">
            /// </param>
            /// <returns>
            /// If the method succeeds, it must return S_OK. Otherwise, it must return an error code.
            /// </returns>
            public Int32 GetClassID(out Guid pClassID)
            {
                return this._filter.GetClassID(out pClassID);
            }

            /// <summary>
            /// From the IMediaFilter interface. This method stops the filter.
            /// </summary>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns an error code.
            /// </returns>
            public Int32 Stop()
            {
                return this._filter.Stop();
            }

            /// <summary>
            /// From the IMediaFilter interface. This method pauses the filter.
            /// </summary>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns an error code.
            /// </returns>
            public Int32 Pause()
            {
                return this._filter.Pause();
            }

            /// <summary>
            /// From the IMediaFilter interface. This method changes the state of the filter to running.
            /// </summary>
            /// <param name="tStart">
            /// Reference to a value in reference times that indicates the stream time at which to 
            /// start running, that is, the stream time that corresponds to reference time of zero. 
            /// Frames or samples with timestamps earlier than this are discarded.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns an error code.
            /// </returns>
            public Int32 Run(Int64 tStart)
            {
                return this._filter.Run(tStart);
            }

            /// <summary>
            /// From the IMediaFilter interface. This method retrieves the state of the filter.
            /// </summary>
            /// <param name="dwMilliSecsTimeout">
            /// </param>
            /// <param name="filtState">
            /// </param>
            /// <returns>
            /// </returns>
            public Int32 GetState(Int32 dwMilliSecsTimeout, out Int32 filtState)
            {
                return this._filter.GetState(dwMilliSecsTimeout, out filtState);
            }

            /// <summary>
            /// From the IMediaFilter interface. This method sets the reference clock the 
            /// filter graph will use for synchronization.
            /// </summary>
            /// <param name="pClock">
            /// Pointer to the IReferenceClock interface to use for synchronization, 
            /// or NULL if no reference clock is available.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns an error code.
            /// </returns>
            public Int32 SetSyncSource(Object pClock)
            {
                return this._filter.SetSyncSource(pClock);
            }

            /// <summary>
            /// From the IMediaFilter interface.
            /// The IMediaFilter::GetSyncSource method retrieves the reference clock the 
            /// filter is using for synchronization.
            /// </summary>
            /// <param name="pClock">
            /// Address of a variable that receives a pointer to the IReferenceClock 
            /// interface of the clock, or NULL if no clock is available. If the method 
            /// succeeds, the caller must release this interface when done.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, 
            /// it returns an error code.
            /// </returns>
            public Int32 GetSyncSource(out Object pClock)
            {
                return this._filter.GetSyncSource(out pClock);
            }

            /// <summary>
            /// From the IBaseFilter interface. The IBaseFilter::EnumPins 
            /// method enumerates the filter's pins.
            /// </summary>
            /// <param name="ppEnum">
            /// Address of a variable that receives a pointer to the filter's 
            /// IEnumPins interface. If the method succeeds, the caller must release 
            /// the interface when it is no longer needed.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns 
            /// an error code.
            /// </returns>
            public Int32 EnumPins(out IEnumPins ppEnum)
            {
                return this._filter.EnumPins(out ppEnum);
            }

            /// <summary>
            /// From the IBaseFilter interface. The IBaseFilter::FindPin method 
            /// retrieves a pointer to the filter's specified IPin interface.
            /// </summary>
            /// <param name="Id">
            /// String containing the identifier of the IPin interface to retrieve. 
            /// This is the identifier assigned to the interface by the filter developer. 
            /// It must be the same value returned by the IPin::QueryId method.
            /// </param>
            /// <param name="ppPin">
            /// Address of a variable that receives a pointer to the specified 
            /// IPin interface. If the method succeeds, the caller must release 
            /// the interface when it is no longer needed. If the method fails, 
            /// the address in ppPin is set to NULL.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns 
            /// an error code.
            /// </returns>
            public Int32 FindPin(String Id, out IPin ppPin)
            {
                return this._filter.FindPin(Id, out ppPin);
            }

            /// <summary>
            /// From the IBaseFilter interface. The IBaseFilter::QueryFilterInfo 
            /// method retrieves information about the filter that was assigned when 
            /// the filter was added to a filter graph.
            /// </summary>
            /// <param name="pInfo">
            /// Pointer to a FilterInfo structure that receives information about 
            /// the filter.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns 
            /// an error code.
            /// </returns>
            public Int32 QueryFilterInfo(IntPtr pInfo)
            {
                return this._filter.QueryFilterInfo(pInfo);
            }

            /// <summary>
            /// From the IBaseFilter interface. The IBaseFilter::JoinFilterGraph 
            /// method notifies the filter that it has been added to, or removed from, 
            /// a filter graph.
            /// </summary>
            /// <param name="pGraph">
            /// Pointer to an IFilterGraph interface of the filter graph that 
            /// the filter has joined. This parameter is NULL if the filter 
            /// has left the filter graph.
            /// </param>
            /// <param name="pName">
            /// Pointer to the name of the filter that is joining the graph. 
            /// This parameter is NULL if the filter is leaving the graph.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns 
            /// an error code.
            /// </returns>
            public Int32 JoinFilterGraph(Object pGraph, String pName)
            {
                return this._filter.JoinFilterGraph(pGraph, pName);
            }

            /// <summary>
            /// From the IBaseFilter interface. Retrieves the vendor information.
            /// </summary>
            /// <param name="pVendorInfo"></param>
            /// <returns>
            /// </returns>
            public Int32 QueryVendorInfo(out String pVendorInfo)
            {
                return this._filter.QueryVendorInfo(out pVendorInfo);
            }

            #endregion IBaseFilter Members
        }

        /// <summary>
        /// A class implements the IPin interface.
        /// </summary>
        public class Pin : IPin
        {
            private IPin _pin;

            /// <summary>
            /// Filled on first read of MediaTypes and reused afterwards.
            /// </summary>
            private List<DS5Camera.MediaType> _listMediaTypes;

            /// <summary>
            /// Indicates the pin id
            /// </summary>
            /// <value> </value>
            public String Id
            {
                get
                {
                    String info;
                    this._pin.QueryId(out info);
                    return info;
                }
            }

            /// <summary>
            /// Indicates the pin direction
            /// </summary>
            /// <value> </value>
            public PinDirection Direction
            {
                get
                {
                    Int32 info;
                    this._pin.QueryDirection(out info);
                    return (PinDirection)info;
                }
            }

            /// <summary>
            /// Indicates the pin connection info
            /// </summary>
            /// <value> </value>
            public DS5Camera.Pin Connection
            {
                get
                {
                    IPin pin;
                    this._pin.ConnectedTo(out pin);

                    return new DS5Camera.Pin(pin);
                }
            }

            /// <summary>
            /// Indicates the pin media type
            /// </summary>
            /// <value> </value>
            public DS5Camera.MediaType MediaType
            {
                get
                {
                    IAMStreamConfig streamConfig = this._pin as IAMStreamConfig;
                    if (streamConfig == null)
                    {
                        return null;
                    }

                    IntPtr ptrMediaType;
                    Int32 hr = streamConfig.GetFormat(out ptrMediaType);

                    Marshal.ReleaseComObject(streamConfig);

                    if (hr != 0)
                    {
                        return null;
                    }

                    AMMediaType mediaType = Marshal.PtrToStructure(ptrMediaType, typeof(AMMediaType)) as AMMediaType;

                    return new DS5Camera.MediaType(mediaType);
                }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="DS5Camera.Pin"/> class.
            /// </summary>
            /// <param name="pin">
            /// The pin.
            /// </param>
            public Pin(IPin pin)
            {
                this._pin = pin;
            }

            /// <summary>
            /// Returns the pin id and direction.
            /// </summary>
            /// <returns>
            /// The pin id followed by its direction.
            /// </returns>
            public override String ToString()
            {
                return String.Format("{0} {1}", Id, Direction);
            }


            /// <summary>
            /// Returns list media types available for a given device
            /// </summary>
            /// <value> </value>
            public IList<DS5Camera.MediaType> MediaTypes
            {
                get
                {
                    if (this._listMediaTypes != null)
                    {
                        return this._listMediaTypes;
                    }

                    IEnumMediaTypes mediaTypes;
                    this._pin.EnumMediaTypes(out mediaTypes);

                    this._listMediaTypes = new List<DS5Camera.MediaType>();

                    IntPtr ptrMediaType;
                    Int32 nFetched;
                    // Each AMMediaType keeps the pointer to the format block the enumerator
                    // allocated.
                    while (mediaTypes.Next(1, out ptrMediaType, out nFetched) == NativeMethods.NO_ERROR)
                    {
                        AMMediaType mediaType = Marshal.PtrToStructure(ptrMediaType, typeof(AMMediaType)) as AMMediaType;
                        this._listMediaTypes.Add(new DS5Camera.MediaType(mediaType));
                    }

                    return this._listMediaTypes;
                }
            }

            /// <summary>
            /// Returns media type that has given parameters available for a given device.
            /// </summary>
            /// <param name="nWidth">
            /// The n width.
            /// </param>
            /// <param name="nHeight">
            /// The n height.
            /// </param>
            /// <returns>
            /// The get media type.
            /// </returns>
            public DS5Camera.MediaType GetMediaType(Int32 nWidth, Int32 nHeight)
            {
                // Width and height compare by absolute value, so top-down formats match too.
                foreach (MediaType mediaType in MediaTypes)
                {
                    Int32 width = mediaType.Width;
                    if (width < 0)
                    {
                        width *= -1;
                    }

                    if (width == nWidth)
                    {
                        Int32 height = mediaType.Height;
                        if (height < 0)
                        {
                            height *= -1;
                        }

                        if (height == nHeight)
                        {
                            return mediaType;
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Returns the biggest media type available for a given device.
            /// </summary>
            /// <returns>
            /// The get media type max.
            /// </returns>
            public DS5Camera.MediaType GetMediaTypeMax()
            {
                DS5Camera.MediaType result = null;

                Int32 nSize = 0;
                foreach (MediaType mediaType in MediaTypes)
                {
                    Int32 nWidth = mediaType.Width;
                    if (nWidth < 0)
                    {
                        nWidth *= -1;
                    }

                    Int32 nHeight = mediaType.Height;
                    if (nHeight < 0)
                    {
                        nHeight *= -1;
                    }

                    // Formats are ranked by width * height * bits per pixel; 640x480 at 16 bits
                    // gives 4915200. Ties keep the first found.
                    Int32 nMediaTypeSize = nWidth * nHeight * mediaType.BPP;
                    if (nMediaTypeSize > nSize)
                    {
                        result = mediaType;
                        nSize = nMediaTypeSize;
                    }
                }

                return result;
            }

            /// <summary>
            /// The set media type.
            /// </summary>
            /// <param name="mediaType">
            /// The media type.
            /// </param>
            /// <returns>
            /// The set media type.
            /// </returns>
            public bool SetMediaType(DS5Camera.MediaType mediaType)
            {
                IAMStreamConfig streamConfig = this._pin as IAMStreamConfig;
                if (streamConfig == null)
                {
                    return false;
                }

                // Returns true only when SetFormat reports S_OK.
                Int32 hr = streamConfig.SetFormat(mediaType.AMMediaType);

                Marshal.ReleaseComObject(streamConfig);

                return (hr == 0);
            }

            private AMMediaType GetCurrentMediaType()
            {
                IAMStreamConfig streamConfig = this._pin as IAMStreamConfig;
                if (streamConfig == null)
                {
                    return null;
                }

                IntPtr ptrMediaType;
                Int32 hr = streamConfig.GetFormat(out ptrMediaType);
                if (hr != 0)
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                return (AMMediaType)Marshal.PtrToStructure(ptrMediaType, typeof(AMMediaType));
            }

            #region IPin Members

            /// <summary>
            /// From the IPin interface. The IPin::Connect method establishes a connection to this pin.
            /// </summary>
            /// <param name="pReceivePin">
            /// The IPin interface pointer of the downstream pin that is opposite the given filter's pin.
            /// </param>
            /// <param name="pmt">
            /// The connection media type.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns an error code.
            /// </returns>
            public Int32 Connect(IPin pReceivePin, IntPtr pmt)
            {
                return this._pin.Connect(pReceivePin, pmt);
            }

            /// <summary>
            /// From the IPin interface.
            /// </summary>
            /// <param name="pReceivePin"></param>
            /// <param name="pmt"></param>
            /// <returns></returns>
            public Int32 ReceiveConnection(IPin pReceivePin, IntPtr pmt)
            {
                return this._pin.ReceiveConnection(pReceivePin, pmt);
            }

            /// <summary>
            /// From the IPin interface. The IPin::Disconnect method breaks the connection 
            /// on this pin. Call this method on only the output pin.
            /// </summary>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns an error code.
            /// </returns>
            public Int32 Disconnect()
            {
                return this._pin.Disconnect();
            }

            /// <summary>
            /// From the IPin interface. The IPin::ConnectedTo method 
            /// retrieves a pointer to the input pin connected to this pin. 
            /// Because pins always connect in pairs, an output pin is 
            /// connected to an input pin if the ConnectedTo method 
            /// succeeds.
            /// </summary>
            /// <param name="ppPin">
            /// Address of a variable that receives a pointer to the 
            /// connected pin's IPin interface. If the method succeeds, 
            /// the caller must release the interface when it is 
            /// no longer needed. If the method fails, the value 
            /// in ppPin is undefined.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, 
            /// it returns an error code, such as VFW_E_NOT_CONNECTED, 
            /// as described in the following ReturnValues section.
            /// </returns>
            public Int32 ConnectedTo(out IPin ppPin)
            {
                return this._pin.ConnectedTo(out ppPin);
            }

            /// <summary>
            /// From the IPin interface. The IPin::ConnectionMediaType method 
            /// retrieves the media type for the pin's current connection.
            /// </summary>
            /// <param name="pmt">
            /// Address of an AM_MEDIA_TYPE structure that receives the media type. 
            /// This parameter cannot be NULL. If the method succeeds, the caller must 
            /// free the media type by calling the MediaType::FreeMediaType method. To 
            /// free the structure itself, call the MediaType::DeleteMediaType method.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, 
            /// it returns an error code, such as VFW_E_NOT_CONNECTED, 
            /// as described in the following Return Values section.
            /// </returns>
            public Int32 ConnectionMediaType(out IntPtr pmt)
            {
                return this._pin.ConnectionMediaType(out pmt);
            }

            /// <summary>
            /// From the IPin interface. The IPin::QueryPinInfo method 
            /// retrieves information about the pin, such as its name, 
            /// direction, and owning filter.
            /// </summary>
            /// <param name="pInfo">
            /// Address of a PinInfo structure that receives the 
            /// information. The method's caller must release the 
            /// PinInfo::pFilter member of this structure when it 
            /// is no longer needed.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns an error code.
            /// </returns>
            public Int32 QueryPinInfo(out PinInfo pInfo)
            {
                return this._pin.QueryPinInfo(out pInfo);
            }

            /// <summary>
            /// From the IPin interface. The IPin::QueryDirection method retrieves the direction of the given pin.
            /// </summary>
            /// <param name="pPinDir">
            /// Pointer to the PIN_DIRECTION enumeration that indicates the pin's direction: PINDIR_INPUT or PINDIR_OUTPUT.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns an error code.
            /// </returns>
            public Int32 QueryDirection(out Int32 pPinDir)
            {
                return this._pin.QueryDirection(out pPinDir);
            }

            /// <summary>
            /// From the IPin interface. The IPin::QueryId method 
            /// retrieves the identifier of the pin.
            /// </summary>
            /// <param name="Id">
            /// Address of a variable that receives a pointer to the pin's 
            /// identifier. The method allocates the memory for this string, 
            /// so the caller is responsible for freeing it.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns 
            /// an error code.
            /// </returns>
            public Int32 QueryId(out String Id)
            {
                return this._pin.QueryId(out Id);
            }

            /// <summary>
            /// From the IPin interface. The IPin::QueryAccept method 
            /// determines whether the pin can use the given media type.
            /// </summary>
            /// <param name="pmt">
            /// Pointer to an AM_MEDIA_TYPE structure that contains the media type to compare with the pin's preferred type.
            /// </param>
            /// <returns>
            /// The method returns S_OK if the pin can use the type, or S_FALSE otherwise. Otherwise, it returns an error code.
            /// </returns>
            public Int32 QueryAccept(IntPtr pmt)
            {
                return this._pin.QueryAccept(pmt);
            }

            /// <summary>
            /// From the IPin interface. The IPin::EnumMediaTypes 
            /// method retrieves a pointer to an enumerator for 
            /// the pin's available media types.
            /// </summary>
            /// <param name="ppEnum">
            /// Address of a variable that receives a pointer 
            /// to the a pin's IEnumMediaTypes interface. If 
            /// the method succeeds, the caller must release 
            /// the interface when it is no longer needed.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, 
            /// it returns an error code.
            /// </returns>
            public Int32 EnumMediaTypes(out IEnumMediaTypes ppEnum)
            {
                return this._pin.EnumMediaTypes(out ppEnum);
            }

            /// <summary>
            /// From the IPin interface. The IPin::QueryInternalConnections 
            /// method retrieves the number of internal connections between 
            /// this pin and other pins on this pin's filter. Call this 
            /// method first to determine the amount of list space required 
            /// before making a second call to the QueryInternalConnections 
            /// method that retrieves the pin pointers.
            /// </summary>
            /// <param name="apPin">
            /// Pointer to an array of IPIN pointers that receives a 
            /// list of IPin interface pointers. If this parameter 
            /// is NULL, nPin is set to the number of pins that 
            /// QueryInternalConnections can return.
            /// </param>
            /// <param name="nPin">
            /// Pointer to a variable that contains or receives the number 
            /// of IPIN pointers in the list.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it 
            /// returns an error code, such as E_INVALIDARG in the case 
            /// where nPin is too small.
            /// </returns>
            public Int32 QueryInternalConnections(IntPtr apPin, ref Int32 nPin)
            {
                return this._pin.QueryInternalConnections(apPin, ref nPin);
            }

            /// <summary>
            /// From the IPin interface. The IPin::EndOfStream method notifies 
            /// the pin that no additional data is expected.
            /// </summary>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it returns 
            /// an error code.
            /// </returns>
            public Int32 EndOfStream()
            {
                return this._pin.EndOfStream();
            }

            /// <summary>
            /// From the IPin interface. The IPin::BeginFlush method 
            /// begins flushing the pin. All pending data is rejected
            /// </summary>
            /// <returns>
            /// If the method succeeds, it returns S_OK. 
            /// Otherwise, it returns an error code.
            /// </returns>
            public Int32 BeginFlush()
            {
                return this._pin.BeginFlush();
            }

            /// <summary>
            /// From the IPin interface. The IPin::EndFlush method 
            /// ends the flushing the pin.
            /// </summary>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, 
            /// it returns an error code.
            /// </returns>
            public Int32 EndFlush()
            {
                return this._pin.EndFlush();
            }

            /// <summary>
            /// From the IPin interface. The IPin::NewSegment method 
            /// specifies values, such as the playback rate, that 
            /// meaningfully interpret the media sample time stamps.
            /// </summary>
            /// <param name="tStart">
            /// New starting time for the segment.
            /// </param>
            /// <param name="tStop">
            /// New ending time for the segment.
            /// </param>
            /// <param name="dRate">
            /// Default playback rate for the data, that is, 
            /// the rate at which to render the data in the 
            /// absence of any specified data clock. A value 
            /// of 1.0 indicates normal playback rates.
            /// </param>
            /// <returns>
            /// If the method succeeds, it returns S_OK. Otherwise, it 
            /// returns an error code.
            /// </returns>
            public Int32 NewSegment(Int64 tStart, Int64 tStop, Double dRate)
            {
                return this._pin.NewSegment(tStart, tStop, dRate);
            }

            #endregion IPin Members
        }

        /// <summary>
        /// A class represents a media type.
        /// </summary>
        public class MediaType : IDisposable
        {
            private AMMediaType _mediaType;

            /// <summary>
            /// Indicates the media type base info.
            /// </summary>
            public AMMediaType AMMediaType
            {
                get
                {
                    return this._mediaType;
                }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="DS5Camera.MediaType"/> class.
            /// </summary>
            /// <param name="mediaType">
            /// The media type.
            /// </param>
            public MediaType(AMMediaType mediaType)
            {
                this._mediaType = mediaType;
            }

            /// <summary>
            /// Indicates the width of this media type frame.
            /// </summary>
            public Int32 Width
            {
                get
                {
                    return this.GetHeader().Width;
                }
            }

            /// <summary>
            /// Indicates the height of this media type frame.
            /// </summary>
            public Int32 Height
            {
                get
                {
                    return this.GetHeader().Height;
                }
            }

            /// <summary>
            /// Indicates the BitPerPixel parameter.
            /// </summary>
            public Int32 BPP
            {
                get
                {
                    return this.GetHeader().BitCount;
                }
            }

            /// <summary>
            /// Unknown format types give an empty header, so Width, Height and BPP read as zero.
            /// </summary>
            private PBITMAPINFOHEADER GetHeader()
            {
                if (this._mediaType.formatType == CLSID.VideoInfo)
                {
                    VideoInfoHeader videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(this._mediaType.formatPtr, typeof(VideoInfoHeader));
                    return videoInfoHeader.BmiHeader;
                }
                else if (this._mediaType.formatType == CLSID.VideoInfo2)
                {
                    VideoInfoHeader2 videoInfoHeader2 = (VideoInfoHeader2)Marshal.PtrToStructure(this._mediaType.formatPtr, typeof(VideoInfoHeader2));
                    return videoInfoHeader2.BmiHeader;
                }
                return new PBITMAPINFOHEADER();
            }

            private VideoInfoHeader GetVideoInfoHeader()
            {
                if (this._mediaType.formatType != CLSID.VideoInfo)
                {
                    return null;
                }
                return Marshal.PtrToStructure(this._mediaType.formatPtr, typeof(VideoInfoHeader)) as VideoInfoHeader;
            }

            private VideoInfoHeader2 GetVideoInfoHeader2()
            {
                if (this._mediaType.formatType != CLSID.VideoInfo2)
                {
                    return null;
                }
                return Marshal.PtrToStructure(this._mediaType.formatPtr, typeof(VideoInfoHeader2)) as VideoInfoHeader2;
            }

            /// <summary>
            /// Dispose method from the IDisposable interface.
            /// </summary>
            public void Dispose()
            {
                // Frees the format block and the unknown pointer once; further calls do nothing.
                if (this._mediaType == null)
                {
                    return;
                }

                if (this._mediaType.formatPtr != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(this._mediaType.formatPtr);
                    this._mediaType.formatPtr = IntPtr.Zero;
                }

                if (this._mediaType.unkPtr != IntPtr.Zero)
                {
                    Marshal.Release(this._mediaType.unkPtr);
                    this._mediaType.unkPtr = IntPtr.Zero;
                }

                this._mediaType = null;
            }
        }

        /// <summary>
        /// Hidden window that receives graph event notifications and drains the queue.
        /// </summary>
        class GraphEventWindow : MessageWindow
        {
            IMediaEventEx _mediaEvent;

            Int32 _nMessage;

            public GraphEventWindow(IMediaEventEx mediaEvent, Int32 nMessage)
            {
                if (mediaEvent == null)
                {
                    throw new ArgumentNullException("mediaEvent");
                }
                this._mediaEvent = mediaEvent;
                this._nMessage = nMessage;
            }

            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
            {
                if (msg.Msg == this._nMessage)
                {
                    // Get the events and discard them.
                    EventCode code;
                    Int32 param1;
                    Int32 param2;

                    // A zero timeout reads events until the queue is empty, keeping the graph from
                    // blocking on a full queue.
                    while (this._mediaEvent.GetEvent(out code, out param1, out param2, 0) == NativeMethods.NO_ERROR)
                    {
                    }
                    return;
                }
                base.WndProc(ref msg);
            }
        }

        #endregion Nested Types
    }
}
