/*
 * Drives a camera on Windows CE through a DirectShow filter graph. The constructor registers the
 * sample grabber library, finds the first camera-class device and builds a graph. The graph sends
 * the preview pin to a video renderer and the still pin to a sample grabber, and it starts running
 * before the constructor returns. TurnOn parents the renderer window to a host control, hooks
 * global key events and shows a flash toggle icon; TurnOff undoes those steps. MakePhoto triggers
 * the still pin and blocks until the grabber callback OnFrame converts and rotates the frame,
 * stores it and signals an event. Dispose tears everything down in roughly the reverse order of
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;

using Alnotor.DataCollection;
using Alnotor.CompactForms;
using DirectShowNETCF;
using DirectShowNETCF.Enums;
using DirectShowNETCF.Imports;
using DirectShowNETCF.Structs;
using Size = System.Drawing.Size;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// The graph is built and running as soon as an instance exists. Callers must call Dispose to
    /// stop it, release its COM objects, unregister the grabber library and balance the COM
    /// initialisation done in the constructor.
    /// </summary>
    public class IxvenorV5Camera : CameraDevice, IDisposable
    {
        #region Nested types

        #region GraphEventWindow class

        /// <summary>
        /// Message-only window that receives the graph's notification message and drains the
        /// graph's event queue each time that message arrives.
        /// </summary>
        private class GraphEventWindow : MessageWindow
        {
            private IMediaEventEx _mediaEvent;
            /// <summary>
            /// Registered message number that the graph posts. Any other message falls through to
            /// the base handler.
            /// </summary>
            private int _nMessage;

            public GraphEventWindow(IMediaEventEx mediaEvent, int nMessage)
            {
                if(mediaEvent == null)
                    throw new ArgumentNullException("mediaEvent");

                _mediaEvent = mediaEvent;
                _nMessage = nMessage;
            }

            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
            {
                if(msg.Msg == _nMessage)
                {
                    EventCode eventCode;
                    // Polls with a zero timeout and repeats while GetEvent returns 0. It stops at
                    // the first nonzero result, which means the queue is empty. The event code and
                    // both parameters are discarded.
                    while(_mediaEvent.GetEvent(out eventCode, out _, out _, 0) == 0) { }
                    return;
                }

                base.WndProc(ref msg);
            }
        }

        #endregion

        #endregion

        #region Variables

        private GraphEventWindow _graphEventWindow;
        /// <summary>
        /// Auto-reset, so each Set from OnFrame releases one wait in MakePhoto and then clears
        /// itself. If a frame arrives while nobody waits, the event stays set until the next wait
        /// consumes it.
        /// </summary>
        private readonly AutoResetEvent _eventPicture = new AutoResetEvent(false);

        #region COM Interfaces

        private IGraphBuilder            _graph;
        private ICaptureGraphBuilder2    _capture;
        private IBaseFilter              _videoFilter;
        private IBaseFilter              _rendererFilter;
        private IBaseFilter              _grabberFilter;
        private IVideoWindow             _videoWindow;
        private IAMVideoControl          _videoControl;
        private IMediaControl            _mediaControl;
        private IAMCameraControl         _cameraControl;
        private ISampleGrabber           _grabber;
        private GrabberCallback          _grabberCallback;
        /// <summary>
        /// When non-null, the constructor routes its notifications to GraphEventWindow and Dispose
        /// detaches them again.
        /// </summary>
        private IMediaEventEx            _mediaEvent;

        #endregion

        int _nMessage;
        PictureBox _picFlash;
        Image flashonImage, flashoffImage;

        /// <summary>
        /// Format of the still pin. MakePhoto reads it before triggering, OnFrame uses it for frame
        /// width and height, and FreeMediaType releases its format block.
        /// </summary>
        AMMediaType        _mediaTypeStill   = null;
        static readonly CGuid _guidPinCategoryPreview  = new CGuid(CLSID.PIN_CATEGORY_PREVIEW);
        static readonly CGuid _guidPinCategoryCapture  = new CGuid(CLSID.PIN_CATEGORY_CAPTURE);
        static readonly CGuid _guidPinCategoryStill    = new CGuid(CLSID.PIN_CATEGORY_STILL);
        static readonly CGuid _guidMediaTypeVideo      = new CGuid(CLSID.MEDIATYPE_Video);

        /// <summary>
        /// Latest converted photo. OnFrame writes it before it signals _eventPicture, and MakePhoto
        /// returns it when its wait succeeds.
        /// </summary>
        Alnotor.Warehouse.Picture _picture;
        /// <summary>
        /// Re-entry guard: a MakePhoto call made while another is still waiting returns null at
        /// once.
        /// </summary>
        private bool _fShooting = false;
        private bool _fFlash = false;
        private bool _fTurnedOn = false;
        /// <summary>
        /// Both keys stay Keys.None until LoadSettings parses a configured key name.
        /// </summary>
        private Keys keyFlash = Keys.None;
        private Keys keyShoot = Keys.None;

        #endregion

        #region Public members

        public override bool IsTurnedOn
        {
            get { return _fTurnedOn; }
        }


        /// <summary>
        /// Order matters here. The grabber library is registered before its CLSID is created. The
        /// capture filter gets the device name from the property bag before it joins the graph.
        /// Both RenderStream calls run only after all three filters are in the graph. Any failing
        /// step throws out of the constructor.
        /// </summary>
        public IxvenorV5Camera()
        {
            // Embedded icons for the flash toggle. TurnOn shows one of them and _picFlash_Click
            // swaps between them.
            flashoffImage = new Bitmap(typeof(IxvenorV5Camera).Assembly.GetManifestResourceStream("Alnotor.Compact.Core.Ixvenor.V5.Images.flashoff.png"));
            flashonImage = new Bitmap(typeof(IxvenorV5Camera).Assembly.GetManifestResourceStream("Alnotor.Compact.Core.Ixvenor.V5.Images.flashon.png"));

            // Settings are read first. Conversion failures inside LoadSettings are swallowed and
            // leave the default values in place.
            LoadSettings();

            // Multithreaded apartment; CoUninitialize at the end of Dispose balances this call.
            NativeMethods.CoInitializeEx(IntPtr.Zero, NativeMethods.CoInit.MultiThreaded);
            
            // Registers the sample grabber COM server so that CreateInstance(CLSID.SampleGrabber)
            // below can succeed. Dispose unregisters it again.
            int nResult = DllRegisterServer();
            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);

            // FindFirstDevice takes the class GUID through a pointer, so the GUID is copied into
            // unmanaged memory for the call.
            IntPtr guidCamera = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
            if(guidCamera == IntPtr.Zero)
                throw new OutOfMemoryException();
            
            Marshal.StructureToPtr(CLSID.Camera, guidCamera, false);

            NativeMethods.DEVMGR_DEVICE_INFORMATION devInfo = new NativeMethods.DEVMGR_DEVICE_INFORMATION();
            devInfo.dwSize = (uint)Marshal.SizeOf(devInfo);

            // Only the first device of the camera class is used, and both a zero handle and -1
            // count as failure. Its legacy name is what gets handed to the capture filter.
            IntPtr hDev = NativeMethods.FindFirstDevice(NativeMethods.DeviceSearchType.CLASS, guidCamera, ref devInfo);
            if(hDev == IntPtr.Zero || hDev == new IntPtr(-1))
                throw new Exception("FindFirstDevice error: " + NativeMethods.GetLastError());
            
            // The search handle is not needed once the first match has been read.
            NativeMethods.FindClose(hDev);
            Marshal.FreeHGlobal(guidCamera);

            // Boxed because the property bag's Write takes an object by reference. The capture
            // filter reads the name back when propBag.Load runs further down.
            object objName = devInfo.szLegacyName;
            CPropertyBag objPropBag = new CPropertyBag();
            nResult = objPropBag.Write("VCapName", ref objName);

            if(nResult != 0)
                throw new COMException("pbCapName.Write", nResult);

            // Each object comes from CoCreateInstance with the in-process context; see
            // CreateInstance.
            _graph  = (IGraphBuilder)         CreateInstance(CLSID.FilterGraph,         IID.IFilterGraph2);
            _capture = (ICaptureGraphBuilder2)CreateInstance(CLSID.CaptureGraphBuilder, IID.ICaptuGraphBuilder2);

            _videoFilter    = (IBaseFilter)CreateInstance(CLSID.VideoCapture, IID.IBaseFilter);
            _grabberFilter  = (IBaseFilter)CreateInstance(CLSID.SampleGrabber, IID.IBaseFilter);
            _rendererFilter = (IBaseFilter)CreateInstance(CLSID.VideoRenderer, IID.IBaseFilter);
            
            // Optional interfaces are taken only when the object supports them, and the fields
            // stay null otherwise.
            if(_graph is IMediaControl)
                _mediaControl = (IMediaControl)_graph;

            if(_videoFilter is IAMVideoControl)
                _videoControl = (IAMVideoControl)_videoFilter;

            if(_videoFilter is IAMCameraControl)
                _cameraControl = (IAMCameraControl)_videoFilter;

            if(_rendererFilter is IVideoWindow)
                _videoWindow = (IVideoWindow)_rendererFilter;

            if(_grabberFilter is ISampleGrabber)
                _grabber = (ISampleGrabber)_grabberFilter;
            
            // Graph diagnostics go to a file at the device root, which is recreated on each
            // construction. If the file cannot be opened, that is only logged and setup continues.
            IntPtr hLog = NativeMethods.CreateFile(@"\dshow.log", NativeMethods.FileShare.GENERIC_WRITE,
                NativeMethods.FileShare.FILE_SHARE_READ,
                IntPtr.Zero, NativeMethods.CreationDisposition.CREATE_ALWAYS,
                0, IntPtr.Zero);

            if(hLog == IntPtr.Zero || hLog == new IntPtr(-1))
                Log.Write("Can' create directshow log file");
            else
            {
                nResult = _graph.SetLogFile(hLog);

                if(nResult != 0)
                    throw new COMException("_graph.SetLogFile", nResult);
            }
            
            // Attaches the capture builder to this graph so that its RenderStream and FindPin
            // calls work on it.
            nResult = _capture.SetFiltergraph(_graph);
            
            if(nResult != 0)
                throw new COMException("_capture.SetFiltergraph", nResult);

            // Loads the bag written above into the capture filter, which passes it the device's
            // legacy name.
            IPersistPropertyBag propBag = (IPersistPropertyBag)_videoFilter;
            nResult = propBag.Load(objPropBag, null);
            
            if(nResult != 0)
                throw new COMException("propBag.Load", nResult);

            nResult = _graph.AddFilter(_videoFilter, "Video Capture");

            if(nResult != 0)
                throw new COMException("_graph.AddFilter(Video Capture)", nResult);

            nResult = _graph.AddFilter(_rendererFilter, "Preview Renderer");

            if(nResult != 0)
                throw new COMException("_graph.AddFilter(Preview Renderer)", nResult);

            nResult = _graph.AddFilter(_grabberFilter, "Sample Grabber");

            if(nResult != 0)
                throw new COMException("_graph.AddFilter(Sample Grabber)", nResult);
            
            // The preview pin goes to the on-screen renderer. With no intermediate filter given,
            // the builder connects whatever is needed in between.
            nResult = _capture.RenderStream(_guidPinCategoryPreview, _guidMediaTypeVideo, _videoFilter, null, _rendererFilter);
            
            if(nResult != 0)
                throw new COMException("_capture.RenderStream(_guidPinCategoryPreview, _guidMediaTypeVideo, _videoFilter, null, _rendererFilter)", nResult);
            
            // The still pin goes to the sample grabber, whose registered callback receives each
            // triggered still frame.
            nResult = _capture.RenderStream(_guidPinCategoryStill, _guidMediaTypeVideo, _videoFilter, null, _grabberFilter);
            
            if(nResult != 0)
                throw new COMException("_capture.RenderStream(_guidPinCategoryStill, _guidMediaTypeVideo, _videoFilter, null, _grabberFilter)", nResult);
            
            // The grabber calls OnFrame through this native pointer for each still frame; the camera
            // holds the delegate so that the collector keeps it alive while the graph runs.
            _grabberCallback = new GrabberCallback(OnFrame);
            IntPtr callbackFunction = Marshal.GetFunctionPointerForDelegate(_grabberCallback);

            if(callbackFunction == IntPtr.Zero)
                throw new Exception("GetFunctionPointerForDelegate");

            nResult = _grabber.RegisterCallback(callbackFunction);

            if(nResult != 0)
                throw new COMException("_grabber.RegisterCallback", nResult);

            if(_mediaEvent != null)
            {
                // Registering the same string always yields the same message number, which lets
                // GraphEventWindow tell graph notifications apart from every other message.
                int nMessage = (int)NativeMethods.RegisterWindowMessage("GRAPH_EVENT");
                _graphEventWindow = new GraphEventWindow(_mediaEvent, nMessage);
                nResult = _mediaEvent.SetNotifyWindow(_graphEventWindow.Hwnd, nMessage, IntPtr.Zero);

                if(nResult != 0)
                    throw new COMException("_mediaEvent.SetNotifyWindow", nResult);

                nResult = _mediaEvent.SetNotifyFlags(GraphEventNotify.Enable);

                if(nResult != 0)
                    throw new COMException("_mediaEvent.SetNotifyFlags", nResult);
            }
            
            // The graph runs from construction onward; TurnOn and TurnOff only attach, show and
            // hide the preview window.
            nResult = _mediaControl.Run();
            
            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);
        }

        #endregion

        #region Private members

        /// <summary>
        /// Removes each filter that EnumFilters reports from the graph. The first failing removal
        /// throws and leaves the remaining filters in place.
        /// </summary>
        private void RemoveFilters()
        {
            List<IBaseFilter> filters = EnumFilters();
            int nResult;
            
            foreach(IBaseFilter filter in filters)
            {
                nResult = _graph.RemoveFilter(filter);

                if(nResult != 0)
                    throw new COMException("_graph.RemoveFilter", nResult);
            }
        }

        /// <summary>
        /// Casts the pin to its stream configuration interface and applies the given format,
        /// returning the HRESULT unchanged. The cast throws if the pin lacks that interface.
        /// </summary>
        private int SetMediaType(IPin pin, AMMediaType mediaType)
        {
            IAMStreamConfig streamConf = (IAMStreamConfig)pin;
            int nResult = streamConf.SetFormat(mediaType);
            Marshal.ReleaseComObject(streamConf);
            return nResult;
        }

        /// <summary>
        /// Runs on the grabber's thread for each still frame. It copies the native buffer, reads
        /// the size from _mediaTypeStill and converts RGB565 data. It then turns the image by a
        /// quarter in three passes, wraps it in a Picture and signals MakePhoto.
        /// </summary>
        private void OnFrame(IntPtr pBuffer, int nLength)
        {
            byte[] bBuffer = new byte[nLength];
            Marshal.Copy(pBuffer, bBuffer, 0, bBuffer.Length);
            
            int nWidth, nHeight, nBPP;
            // Width and height are read before the format block is freed. After this the format
            // stays freed until MakePhoto reads the pin's format again.
            object objInfo = GetMediaTypeInfo(_mediaTypeStill, out nWidth, out nHeight, out nBPP);
            FreeMediaType(_mediaTypeStill);

            //-- Convert image.
            bBuffer = ColorSpaceConverter.ConvertFromRGB565(bBuffer, nWidth, nHeight);

            {
                //-- Rotate 90 degree.
                // Rows length
                int nLine = nWidth * 3;
                // First Row
                int n = ((nHeight - 1) * nLine);
                // Current pos
                int i = 0;
                // Pass one copies rows in reverse order. With nWidth 4 and nHeight 3, nLine is 12,
                // so the rows at source offsets 24, 12 and 0 land at 0, 12 and 24.
                byte[] bTmpArray = new byte[bBuffer.Length];
                for(int g=0; g<nHeight; g++)
                {
                    Array.Copy(bBuffer, n, bTmpArray, i, nLine);
                    n -= nLine;
                    i += nLine;
                }

                // Pass two transposes: pixel (c, r) of the nWidth-wide image becomes pixel (r, c)
                // of an nHeight-wide image. With 4 by 3, column 3 of row 1 moves from offset
                // 1*12+9=21 to offset 3*9+1*3=30.
                byte[] bTmpArray2 = new byte[bTmpArray.Length];

                for(int r=0; r<nHeight; r++)
                {
                    for(int c=0; c<nWidth; c++)
                    {
                        byte _r, _g, _b;
                        GetRGB(bTmpArray, c, r, (nWidth * 3), out _r, out _g, out _b);
                        SetRGB(bTmpArray2, r, c, (nHeight * 3), _r, _g, _b);
                    }
                }

                // Width and height are swapped so that pass three and the bitmap use the
                // transposed size.
                int nTmp = nHeight;
                nHeight = nWidth;
                nWidth = nTmp;

                // Pass three reverses the row order again, now over rows of nWidth * 3 bytes in
                // the transposed image.
                nLine = nWidth * 3;
                n = ((nHeight - 1) * nLine);
                i = 0;
                byte[] bTmpArray3 = new byte[bTmpArray2.Length];
                for(int g=0; g<nHeight; g++)
                {
                    Array.Copy(bTmpArray2, n, bTmpArray3, i, nLine);
                    n -= nLine;
                    i += nLine;
                }

                bTmpArray = bTmpArray3;

                Rectangle rect = new Rectangle(0, 0, nWidth, nHeight);
                // Format24bppRgb matches the 3-byte pixels built above. The whole buffer is copied
                // as one block starting at Scan0.
                Bitmap bmp = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                System.Drawing.Imaging.BitmapData bmpData =
                    bmp.LockBits(rect,
                    System.Drawing.Imaging.ImageLockMode.WriteOnly,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Marshal.Copy(bTmpArray, 0, bmpData.Scan0, bTmpArray.Length);

                bmp.UnlockBits(bmpData);

                // Stored before the event is set, so MakePhoto sees the new picture as soon as its
                // wait returns.
                _picture = new Picture(bmp);
            }

            _eventPicture.Set();
        }

        /// <summary>
        /// Reads the three bytes of pixel (x, y) from a buffer of 3-byte pixels whose rows are
        /// nStride bytes apart. For example, x 2, y 1 and stride 12 give offset 18.
        /// </summary>
        private void GetRGB(byte[] bBuffer, int x, int y, int nStride, out byte r, out byte g, out byte b)
        {
            int n = (y * nStride) + (x * 3);
            r = bBuffer[n];
            g = bBuffer[n + 1];
            b = bBuffer[n + 2];
        }

        /// <summary>
        /// Writes the three bytes in the same order GetRGB read them, so a pixel moves unchanged.
        /// The offset is computed exactly as in GetRGB.
        /// </summary>
        private void SetRGB(byte[] bBuffer, int x, int y, int nStride, byte r, byte g, byte b)
        {
            int n = (y * nStride) + (x * 3);
            bBuffer[n] = r;
            bBuffer[n + 1] = g;
            bBuffer[n + 2] = b;
        }
        
        /// <summary>
        /// Returns null for a null pin or a pin without stream configuration. Otherwise it returns
        /// the pin's current format copied into a managed AMMediaType, and FreeMediaType later
        /// releases the format block that the copy points to.
        /// </summary>
        private AMMediaType GetCurrentMediaType(IPin pin)
        {
            if(pin == null)
                return null;
            
            if(!(pin is IAMStreamConfig))
                return null;

            IAMStreamConfig streamConf = (IAMStreamConfig)pin;
            
            if(streamConf == null)
                return null;

            IntPtr ptr;
            int nResult = streamConf.GetFormat(out ptr);
            
            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);

            return (AMMediaType)Marshal.PtrToStructure(ptr, typeof(AMMediaType));
        }
        
        /// <summary>
        /// Collects the filters currently in the graph, or returns an empty list when no graph
        /// exists. Next is called one filter at a time until it returns something other than 0.
        /// </summary>
        private List<IBaseFilter> EnumFilters()
        {
            List<IBaseFilter> lstFilters = new List<IBaseFilter>();
            
            if(_graph == null)
                return lstFilters;

            IEnumFilters enumFilters;
            int nResult = _graph.EnumFilters(out enumFilters);

            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);

            nResult = enumFilters.Reset();

            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);
            
            IBaseFilter filter;
            while(enumFilters.Next(1, out filter, out int _) == 0)
            {
                lstFilters.Add(filter);
            }
            
            Marshal.ReleaseComObject(enumFilters);
            return lstFilters;
        }
        
        /// <summary>
        /// Same pattern as EnumFilters, applied to the pins of one filter.
        /// </summary>
        private List<IPin> EnumPins(IBaseFilter filter)
        {
            List<IPin> lstPins = new List<IPin>();

            int nResult = filter.EnumPins(out IEnumPins enumPins);
            
            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);

            nResult = enumPins.Reset();

            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);
            
            IPin pin;
            while(enumPins.Next(1, out pin, out int _) == 0)
            {
                lstPins.Add(pin);
            }
            
            Marshal.ReleaseComObject(enumPins);
            return lstPins;
        }
        
        /// <summary>
        /// Copies each media type the pin offers into a managed structure. A null pin gives an
        /// empty list.
        /// </summary>
        private List<AMMediaType> EnumMediaTypes(IPin pin)
        {
            List<AMMediaType> lstTypes = new List<AMMediaType>();
            
            if(pin == null)
                return lstTypes;

            int nResult = pin.EnumMediaTypes(out IEnumMediaTypes enumTypes);

            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);

            nResult = enumTypes.Reset();

            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);

            AMMediaType mt;
            while(enumTypes.Next(1, out IntPtr ptr, out int _) == 0)
            {
                mt = (AMMediaType)Marshal.PtrToStructure(ptr, typeof(AMMediaType));
                lstTypes.Add(mt);
            }

            Marshal.ReleaseComObject(enumTypes);
            return lstTypes;
        }

        /// <summary>
        /// Reads width, height and bit depth from either video header layout. A negative height,
        /// which marks a top-down bitmap, is made positive, so -480 becomes 480. Any other format
        /// type yields zeros and null.
        /// </summary>
        private object GetMediaTypeInfo(AMMediaType mediaType, out int nWidth, out int nHeight, out int nBPP)
        {
            if(mediaType.formatType == CLSID.VideoInfo)
            {
                VideoInfoHeader bInfo = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr,
                typeof(VideoInfoHeader));
                nWidth = bInfo.BmiHeader.Width;
                nHeight = bInfo.BmiHeader.Height;
                if(nHeight < 0)
                    nHeight *= -1;
                nBPP = bInfo.BmiHeader.BitCount;
                return bInfo;
            }
            else if(mediaType.formatType == CLSID.VideoInfo2)
            {
                VideoInfoHeader2 bInfo = (VideoInfoHeader2)Marshal.PtrToStructure(mediaType.formatPtr,
                typeof(VideoInfoHeader2));
                nWidth = bInfo.BmiHeader.Width;
                nHeight = bInfo.BmiHeader.Height;
                if(nHeight < 0)
                    nHeight *= -1;
                nBPP = bInfo.BmiHeader.BitCount;
                return bInfo;
            }

            nWidth = 0;
            nHeight = 0;
            nBPP = 0;
            return null;
        }
        
        /// <summary>
        /// Throws on any nonzero HRESULT, so callers never receive an instance from a failed
        /// create.
        /// </summary>
        private object CreateInstance(Guid guidCLSID, Guid guidIID)
        {
            object objInstance = null;
            // 1 = CLSCTX_INPROC_SERVER
            int nResult = NativeMethods.CoCreateInstance(ref guidCLSID, IntPtr.Zero, 1u, ref guidIID, out objInstance);

            if(nResult != 0)
                Marshal.ThrowExceptionForHR(nResult);

            return objInstance;
        }
        
        /// <summary>
        /// Releases what a media type points to rather than the structure itself. It frees the
        /// CoTaskMem format block and any IUnknown reference, then clears those fields.
        /// </summary>
        private void FreeMediaType(AMMediaType mediaType)
        {
            if(mediaType == null)
                return;

            //-- Free memory allocated for format type data.
            if(mediaType.formatSize != 0)
            {
                Marshal.FreeCoTaskMem(mediaType.formatPtr);
                mediaType.formatSize = 0;
                mediaType.formatPtr = IntPtr.Zero;
            }

            //-- Release Not null members.
            if(mediaType.unkPtr != IntPtr.Zero)
            {
                Marshal.Release(mediaType.unkPtr);
                mediaType.unkPtr = IntPtr.Zero;
            }
        }

        #endregion

        #region Declare functions

        /// <summary>
        /// Registration entry points of the grabber library; the constructor calls the first one
        /// and Dispose calls the second.
        /// </summary>
        [DllImport("SampleGrabberFilter.dll", EntryPoint = "DllRegisterServer", PreserveSig = false)]
        static extern int DllRegisterServer();
        [DllImport("SampleGrabberFilter.dll", EntryPoint = "DllUnregisterServer", PreserveSig = false)]
        static extern int DllUnregisterServer();

        #endregion

        /// <summary>
        /// Reads the shoot key, flash key and flash state from the configuration section. An empty
        /// shoot key resets it to None, while an empty flash key leaves it as it was. A key name
        /// that cannot be parsed is ignored.
        /// </summary>
        void LoadSettings()
        {
            string settings = MainApp.Configuration["urovocamera"]["shootKey"];
            if(!string.IsNullOrEmpty(settings))
            {
                try
                {
                    keyShoot = (Keys)((new DataCollection.EnumConverter(typeof(Keys)).ConvertFromString(settings)));
                } catch { }
            }
            else
                keyShoot = Keys.None;
                
            settings = MainApp.Configuration["urovocamera"]["flashKey"];
            if(!string.IsNullOrEmpty(settings))
            {
                try
                {
                    keyFlash = (Keys)((new DataCollection.EnumConverter(typeof(Keys)).ConvertFromString(settings)));
                }
                catch { }
            }
            
            // Accepts a number or true/false. "1" turns flash on; "0" leaves _fFlash unchanged.
            // "true" fails as a byte and then parses as a boolean, while "300" fails both
            // conversions and changes nothing.
            settings = MainApp.Configuration["urovocamera"]["flashState"];
            if(!string.IsNullOrEmpty(settings))
            {
                try
                {
                    if(Convert.ToByte(settings) > 0)
                        _fFlash = true;
                }
                catch
                {
                    try
                    {
                        _fFlash = Convert.ToBoolean(settings);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Works only while turned on. It flips the flash flag, stores "1" or "0" so that
        /// LoadSettings reads the state back later, and swaps the icon. The key handlers also call
        /// it with a null sender.
        /// </summary>
        private void _picFlash_Click(object sender, EventArgs e)
        {
            if(!_fTurnedOn)
                return;
            _fFlash = !_fFlash;
            if(_fFlash)
            {
                MainApp.Configuration["urovocamera"]["flashState"] = "1";
                _picFlash.Image = flashonImage;
            }
            else
            {
                MainApp.Configuration["urovocamera"]["flashState"] = "0";
                _picFlash.Image = flashoffImage;
            }
        }

        /// <summary>
        /// Finds the still output pin, records its format for OnFrame, triggers it, then hides and
        /// detaches the preview. It then waits up to 60 seconds for OnFrame. Re-entry, a timeout
        /// and any exception all give null, and exceptions are logged.
        /// </summary>
        public override Picture MakePhoto()
        {
            if(_fShooting)
                return null;

            _fShooting = true;
            try
            {
                if(_videoControl == null)
                    throw new ArgumentNullException("_videoControl");
                
                int nResult;
                
                nResult = _capture.FindPin(_videoFilter, PinDirection.Output, _guidPinCategoryStill, _guidMediaTypeVideo, false, 0, out IPin pinStill);
                
                if(nResult != 0)
                    Marshal.ThrowExceptionForHR(nResult);
                
                if(pinStill == null)
                    throw new ArgumentNullException("MakePhoto::pinStill");

                _mediaTypeStill = GetCurrentMediaType(pinStill);
                
                // Trigger mode makes the still pin emit one frame, which reaches OnFrame through
                // the grabber.
                nResult = _videoControl.SetMode(pinStill, (uint)VideoControlFlags.Trigger);
                
                if(nResult != 0)
                    throw new COMException("_videoControl.SetMode(pinStill, (uint)VideoControlFlags.Trigger)", nResult);
                
                nResult = _videoWindow.put_Visible(OABool.OAFalse);
                
                if(nResult != 0)
                    throw new COMException("_videoWindow.put_Visible(-1)", nResult);
                
                nResult = _videoWindow.put_Owner(IntPtr.Zero);
                
                if(nResult != 0)
                    throw new COMException("_videoWindow.put_Owner(IntPtr.Zero)", nResult);
                
                // The timeout is 60000 ms. A successful wait also resets the auto-reset event.
                if(_eventPicture.WaitOne(60000, false))
                    return _picture;
                else
                    return null;
            }
            catch(Exception ex)
            {
                Log.Write("MakePhoto", ex);
                return null;
            }
            finally
            {
                _fShooting = false;
            }
        }

        /// <summary>
        /// Does nothing when already on. Otherwise it hooks the global key handlers, makes the
        /// renderer window a visible child of previewBox and adds the flash icon to the current
        /// ActionForm if there is one.
        /// </summary>
        public override void TurnOn(System.Windows.Forms.Control previewBox)
        {
            if(_fTurnedOn)
                return;

            FormControl.GlobalKeyDown += FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp += FormControl_GlobalKeyUp;
            
            int nResult;
            
            if(_videoWindow != null)
            {
                nResult = _videoWindow.put_Owner(previewBox.Handle);
                
                if(nResult != 0)
                    Marshal.ThrowExceptionForHR(nResult);
                
                nResult = _videoWindow.put_WindowStyle((int)(WindowStyle.Child | WindowStyle.ClipChildren));
                
                if(nResult != 0)
                    Marshal.ThrowExceptionForHR(nResult);
                
                nResult = _videoWindow.put_Visible(OABool.OATrue);
                
                if(nResult != 0)
                    Marshal.ThrowExceptionForHR(nResult);
            }

            // The icon box is created once and reused across TurnOn calls. Its Click handler is
            // added here and removed in TurnOff, so the two stay paired.
            if(_picFlash == null)
            {
                _picFlash = new PictureBox();
                _picFlash.Size = new Size(32, 32);
                _picFlash.SizeMode = PictureBoxSizeMode.StretchImage;
            }

            if(_fFlash)
                _picFlash.Image = flashonImage;
            else
                _picFlash.Image = flashoffImage;
            
            _picFlash.Click += _picFlash_Click;

            ActionForm af = FormStack.Current as ActionForm;
            af?.AddControlPic(_picFlash);

            _fTurnedOn = true;
        }

        /// <summary>
        /// Reverses TurnOn: it unhooks the keys, hides and detaches the preview, and removes the
        /// icon from the current ActionForm. When no ActionForm is current, the icon is simply
        /// unparented.
        /// </summary>
        public override void TurnOff()
        {
            if(!_fTurnedOn)
                return;

            FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp -= FormControl_GlobalKeyUp;

            if(_videoWindow != null)
            {
                int nResult = _videoWindow.put_Visible(OABool.OAFalse);
                if(nResult != 0)
                    Marshal.ThrowExceptionForHR(nResult);

                nResult = _videoWindow.put_Owner(IntPtr.Zero);
                if(nResult != 0)
                    Marshal.ThrowExceptionForHR(nResult);
            }

            if(_picFlash != null)
            {
                _picFlash.Click -= _picFlash_Click;

                ActionForm af = FormStack.Current as ActionForm;
                if(af != null)
                    af.RemoveControlPic(_picFlash);
                else
                    _picFlash.Parent = null;
            }

            _fTurnedOn = false;
        }

        /// <summary>
        /// On release of the shoot key it takes the photo and switches the flash off when flash is
        /// enabled. It saves a JPEG to Path unless ToMemory is set, then raises OnPhoto, with
        /// Success false when no picture came back.
        /// </summary>
        private void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            if(!_fTurnedOn)
                return;

            if(e.KeyCode == keyShoot)
            {
                Picture pic = MakePhoto();

                if(_fFlash)
                {
                    if(!FlashOff())
                    {
                        Log.Write("Camera.FlashOff error");
                    }
                }

                if(!ToMemory && pic != null)
                {
                    Image img = pic.GetImage();
                    img.Save(Path, System.Drawing.Imaging.ImageFormat.Jpeg);
                }

                PhotoArgs args = new PhotoArgs();
                args.Picture = pic;
                args.Success = (pic != null);

                OnPhoto(args);
            }
            else if(e.KeyCode == keyFlash)
            {
                _picFlash_Click(null, EventArgs.Empty);
            }
            else if(e.KeyValue == 8)
            {
                // Key value 8 disposes the whole camera rather than only turning it off, and then
                // raises OnCancel.
                Dispose();
                OnCancel();
            }
        }

        /// <summary>
        /// On press of the shoot key it lights the flash when flash is enabled, so the flash is on
        /// while MakePhoto runs on release.
        /// </summary>
        private void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            if(!_fTurnedOn)
                return;

            if(e.KeyCode == keyShoot)
            {
                if(_fFlash)
                {
                    if(!FlashOn())
                    {
                        Log.Write("Camera.FlashOn error");
                    }
                }
            }
            else if(e.KeyCode == keyFlash)
            {
                _picFlash_Click(null, EventArgs.Empty);
            }
            else if(e.KeyValue == 8)
            {
                Dispose();
                OnCancel();
            }
        }

        /// <summary>
        /// Opens the camera driver by name, sends one control code with no buffers and closes the
        /// handle in finally. It returns false when the open fails, when the call fails (after
        /// logging the error) or when an exception is thrown.
        /// </summary>
        private bool FlashOn()
        {
            IntPtr hDevice = IntPtr.Zero;
            try
            {
                hDevice = NativeMethods.CreateFile(@"CAM3:",
                    NativeMethods.FileShare.GENERIC_WRITE | NativeMethods.FileShare.GENERIC_READ,
                    0, IntPtr.Zero,
                    NativeMethods.CreationDisposition.OPEN_EXISTING,
                    0, IntPtr.Zero);

                if(hDevice == IntPtr.Zero || hDevice == new IntPtr(-1))
                    return false;

                uint dw = 0;
                if(!NativeMethods.DeviceIoControl(hDevice, 0x610, IntPtr.Zero, 0,
                    IntPtr.Zero, 0, ref dw, IntPtr.Zero))
                {
                    int nRez = NativeMethods.GetLastError();
                    Log.Write(new COMException("FlashOn.DeviceIoControl(0x611)", nRez));
                    return false;
                }

                return true;
            }
            catch(Exception ex)
            {
                Log.Write("FlashOn error", ex);
                return false;
            }
            finally
            {
                // The handle is closed only when opening succeeded, and this covers every return
                // path above.
                if(hDevice != IntPtr.Zero && hDevice != new IntPtr(-1))
                {
                    NativeMethods.CloseHandle(hDevice);
                    hDevice = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Same steps as FlashOn with a different control code. Dispose calls it whether or not the
        /// flash was ever lit.
        /// </summary>
        private bool FlashOff()
        {
            IntPtr hDevice = IntPtr.Zero;
            try
            {
                hDevice = NativeMethods.CreateFile(@"CAM3:",
                    NativeMethods.FileShare.GENERIC_WRITE | NativeMethods.FileShare.GENERIC_READ,
                    0, IntPtr.Zero,
                    NativeMethods.CreationDisposition.OPEN_EXISTING,
                    0, IntPtr.Zero);

                if(hDevice == IntPtr.Zero || hDevice == new IntPtr(-1))
                    return false;

                uint dw = 0;
                if(!NativeMethods.DeviceIoControl(hDevice, 0x611, IntPtr.Zero, 0,
                    IntPtr.Zero, 0, ref dw, IntPtr.Zero))
                {
                    int nRez = NativeMethods.GetLastError();
                    Log.Write(new COMException("FlashOff.DeviceIoControl(0x611)", nRez));
                    return false;
                }

                return true;
            }
            catch(Exception ex)
            {
                Log.Write("FlashOff error", ex);
                return false;
            }
            finally
            {
                if(hDevice != IntPtr.Zero && hDevice != new IntPtr(-1))
                {
                    NativeMethods.CloseHandle(hDevice);
                    hDevice = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Probes the object for each interface listed under the registry's Interface key and
        /// returns the GUID strings that QueryInterface accepts.
        /// </summary>
        private List<string> GetSupportedInterfaces(object objCOM)
        {
            List<string> lstSupportedInterfaces = new List<string>();
            
            RegistryKey interfaces = Registry.ClassesRoot.OpenSubKey("Interface");
            string[] keys = interfaces.GetSubKeyNames();
            
            foreach(string strKey in keys)
            {
                // new Guid throws FormatException for a subkey name that is not a GUID.
                Guid guidTmp = new Guid(strKey);
                Type type = Type.GetTypeFromCLSID(guidTmp);
                
                if(type == null) // Interface not listed with the current OS version.
                    continue;

                IntPtr pUnknow = Marshal.GetIUnknownForObject(objCOM);
                
                if(pUnknow == IntPtr.Zero)
                    continue;

                IntPtr pTmp = IntPtr.Zero;
                int nResult = Marshal.QueryInterface(pUnknow, ref guidTmp, out pTmp);
                
                if(nResult != 0 || pTmp == IntPtr.Zero)
                    continue;

                object objTmp = Marshal.GetObjectForIUnknown(pTmp);

                if(objTmp != null)
                    lstSupportedInterfaces.Add(strKey);

                Marshal.ReleaseComObject(objTmp);
            }

            return lstSupportedInterfaces;
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Flash off, TurnOff, preview detached, graph stopped, notifications detached, filters
        /// removed, still format freed, then interfaces released. Finally the grabber library is
        /// unregistered and COM is uninitialised. Any failing COM step before the unregister throws
        /// and skips every later step.
        /// </summary>
        public void Dispose()
        {
            FlashOff();

            TurnOff();

            int nResult;
            
            if(_videoWindow != null)
            {
                nResult = _videoWindow.put_Owner(IntPtr.Zero);
                
                if(nResult != 0)
                    throw new COMException("Dispose._videoWindow.put_Owner", nResult);

                nResult = _videoWindow.put_Visible(OABool.OAFalse);
                
                if(nResult != 0)
                    throw new COMException("Dispose._videoWindow.put_Visible", nResult);
            }
            
            if(_mediaControl != null)
            {
                nResult = _mediaControl.StopWhenReady();
                
                if(nResult != 0)
                    throw new COMException("Dispose._mediaControl.StopWhenReady", nResult);
            }

            if(_mediaEvent != null)
            {
                nResult = _mediaEvent.SetNotifyWindow(IntPtr.Zero, _nMessage, IntPtr.Zero);

                if(nResult != 0)
                    throw new COMException("Dispose._mediaEvent.SetNotifyWindow(null)", nResult);
            }

            RemoveFilters();

            FreeMediaType(_mediaTypeStill);

            // Each non-null interface field is passed to the null-tolerant helper below.
            ReleaseComObject(_cameraControl);
            ReleaseComObject(_videoControl);
            ReleaseComObject(_videoFilter);
            ReleaseComObject(_videoWindow);
            ReleaseComObject(_rendererFilter);
            ReleaseComObject(_grabber);
            ReleaseComObject(_grabberFilter);
            ReleaseComObject(_capture);
            ReleaseComObject(_mediaEvent);
            ReleaseComObject(_mediaControl);
            ReleaseComObject(_graph);

            // Undoes the registration done in the constructor; a failure here is only logged.
            nResult = DllUnregisterServer();
            
            if(nResult != 0)
                Log.Write("Dispose.DllUnregisterServer", new COMException("Dispose._mediaEvent.SetNotifyWindow(null)", nResult));
            
            // Balances the CoInitializeEx call made in the constructor.
            NativeMethods.CoUninitialize();
        }

        /// <summary>
        /// Calls Marshal.ReleaseComObject only for a non-null argument, so fields that were never
        /// set are skipped.
        /// </summary>
        private void ReleaseComObject(object objObject)
        {
            if(objObject != null)
            {
                Marshal.ReleaseComObject(objObject);
                objObject = null;
            }
        }

        #endregion
    }
}
