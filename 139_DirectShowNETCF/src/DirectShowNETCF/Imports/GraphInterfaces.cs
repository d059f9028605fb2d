using System;
using System.Runtime.InteropServices;

using DirectShowNETCF.Enums;
using DirectShowNETCF.Structs;

namespace DirectShowNETCF.Imports
{
   // Written from their callers (123's DS5Camera): the filter graph, the capture graph builder, the graph's control,
   // events and video window, the property bag a capture filter is loaded from, and the still frames' sample grabber,
   // as the platform declares them (the method order is the vtable's).

   /// <summary>
   /// The still frame the sample grabber hands over: the sample's bytes, valid during the call.
   /// </summary>
   public delegate void GrabberCallback(IntPtr pBuffer, int nLength);

   /// <summary>
   /// EC_* codes of the graph's events.
   /// </summary>
   public enum EventCode : int
   {
      Complete = 0x01,
      UserAbort = 0x02,
      ErrorAbort = 0x03
   }

   /// <summary>
   /// IMediaEventEx::SetNotifyFlags: AM_MEDIAEVENT_NONOTIFY off (0) or on.
   /// </summary>
   public enum GraphEventNotify : int
   {
      Enable = 0,
      Disable = 1
   }

   [Guid("56a868a9-0ad4-11ce-b03a-0020af0ba770")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface IGraphBuilder
   {
      [PreserveSig]
      int AddFilter([In] IBaseFilter pFilter, [In, MarshalAs(UnmanagedType.LPWStr)] string pName);

      [PreserveSig]
      int RemoveFilter([In] IBaseFilter pFilter);

      [PreserveSig]
      int EnumFilters(out IEnumFilters ppEnum);

      [PreserveSig]
      int FindFilterByName([In, MarshalAs(UnmanagedType.LPWStr)] string pName, out IBaseFilter ppFilter);

      [PreserveSig]
      int ConnectDirect([In] IPin ppinOut, [In] IPin ppinIn, [In] IntPtr pmt);

      [PreserveSig]
      int Reconnect([In] IPin ppin);

      [PreserveSig]
      int Disconnect([In] IPin ppin);

      [PreserveSig]
      int SetDefaultSyncSource();

      [PreserveSig]
      int Connect([In] IPin ppinOut, [In] IPin ppinIn);

      [PreserveSig]
      int Render([In] IPin ppinOut);

      [PreserveSig]
      int RenderFile([In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFile, [In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrPlayList);

      [PreserveSig]
      int AddSourceFilter([In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFileName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpcwstrFilterName, out IBaseFilter ppFilter);

      [PreserveSig]
      int SetLogFile(IntPtr hFile);

      [PreserveSig]
      int Abort();

      [PreserveSig]
      int ShouldOperationContinue();
   }

   [Guid("56a86893-0ad4-11ce-b03a-0020af0ba770")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface IEnumFilters
   {
      [PreserveSig]
      int Next([In] int cFilters, out IBaseFilter ppFilter, out int pcFetched);

      [PreserveSig]
      int Skip([In] int cFilters);

      [PreserveSig]
      int Reset();

      [PreserveSig]
      int Clone(out IEnumFilters ppEnum);
   }

   [Guid("93E5A4E0-2D50-11d2-ABFA-00A0C9C6E38D")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface ICaptureGraphBuilder2
   {
      [PreserveSig]
      int SetFiltergraph([In] IGraphBuilder pfg);

      [PreserveSig]
      int GetFiltergraph(out IGraphBuilder ppfg);

      [PreserveSig]
      int SetOutputFileName([In, MarshalAs(UnmanagedType.LPStruct)] CGuid pType, [In, MarshalAs(UnmanagedType.LPWStr)] string lpstrFile, out IBaseFilter ppbf, [MarshalAs(UnmanagedType.IUnknown)] out object ppSink);

      [PreserveSig]
      int FindInterface([In, MarshalAs(UnmanagedType.LPStruct)] CGuid pCategory, [In, MarshalAs(UnmanagedType.LPStruct)] CGuid pType, [In] IBaseFilter pbf, [In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppint);

      [PreserveSig]
      int RenderStream([In, MarshalAs(UnmanagedType.LPStruct)] CGuid pCategory, [In, MarshalAs(UnmanagedType.LPStruct)] CGuid pType, [In, MarshalAs(UnmanagedType.IUnknown)] object pSource, [In] IBaseFilter pfCompressor, [In] IBaseFilter pfRenderer);

      [PreserveSig]
      int ControlStream([In, MarshalAs(UnmanagedType.LPStruct)] CGuid pCategory, [In, MarshalAs(UnmanagedType.LPStruct)] CGuid pType, [In] IBaseFilter pFilter, [In] IntPtr pstart, [In] IntPtr pstop, [In] short wStartCookie, [In] short wStopCookie);

      [PreserveSig]
      int AllocCapFile([In, MarshalAs(UnmanagedType.LPWStr)] string lpstr, [In] long dwlSize);

      [PreserveSig]
      int CopyCaptureFile([In, MarshalAs(UnmanagedType.LPWStr)] string lpwstrOld, [In, MarshalAs(UnmanagedType.LPWStr)] string lpwstrNew, [In] int fAllowEscAbort, [In] IntPtr pFilter);

      [PreserveSig]
      int FindPin([In, MarshalAs(UnmanagedType.IUnknown)] object pSource, [In] PinDirection pindir, [In, MarshalAs(UnmanagedType.LPStruct)] CGuid pCategory, [In, MarshalAs(UnmanagedType.LPStruct)] CGuid pType, [In, MarshalAs(UnmanagedType.Bool)] bool fUnconnected, [In] int num, out IPin ppPin);
   }

   [Guid("56a868b1-0ad4-11ce-b03a-0020af0ba770")]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [ComImport()]
   public interface IMediaControl
   {
      [PreserveSig]
      int Run();

      [PreserveSig]
      int Pause();

      [PreserveSig]
      int Stop();

      [PreserveSig]
      int GetState([In] int msTimeout, out int pfs);

      [PreserveSig]
      int RenderFile([In, MarshalAs(UnmanagedType.BStr)] string strFilename);

      [PreserveSig]
      int AddSourceFilter([In, MarshalAs(UnmanagedType.BStr)] string strFilename, [MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);

      [PreserveSig]
      int get_FilterCollection([MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);

      [PreserveSig]
      int get_RegFilterCollection([MarshalAs(UnmanagedType.IDispatch)] out object ppUnk);

      [PreserveSig]
      int StopWhenReady();
   }

   [Guid("56a868c0-0ad4-11ce-b03a-0020af0ba770")]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [ComImport()]
   public interface IMediaEventEx
   {
      [PreserveSig]
      int GetEventHandle(out IntPtr hEvent);

      [PreserveSig]
      int GetEvent(out EventCode lEventCode, out int lParam1, out int lParam2, [In] int msTimeout);

      [PreserveSig]
      int WaitForCompletion([In] int msTimeout, out EventCode pEvCode);

      [PreserveSig]
      int CancelDefaultHandling([In] EventCode lEvCode);

      [PreserveSig]
      int RestoreDefaultHandling([In] EventCode lEvCode);

      [PreserveSig]
      int FreeEventParams([In] EventCode lEvCode, [In] int lParam1, [In] int lParam2);

      [PreserveSig]
      int SetNotifyWindow([In] IntPtr hwnd, [In] int lMsg, [In] IntPtr lInstanceData);

      [PreserveSig]
      int SetNotifyFlags([In] GraphEventNotify lNoNotifyFlags);

      [PreserveSig]
      int GetNotifyFlags(out GraphEventNotify lplNoNotifyFlags);
   }

   [Guid("56a868b4-0ad4-11ce-b03a-0020af0ba770")]
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [ComImport()]
   public interface IVideoWindow
   {
      [PreserveSig] int put_Caption([In, MarshalAs(UnmanagedType.BStr)] string caption);
      [PreserveSig] int get_Caption([MarshalAs(UnmanagedType.BStr)] out string caption);
      [PreserveSig] int put_WindowStyle([In] int windowStyle);
      [PreserveSig] int get_WindowStyle(out int windowStyle);
      [PreserveSig] int put_WindowStyleEx([In] int windowStyleEx);
      [PreserveSig] int get_WindowStyleEx(out int windowStyleEx);
      [PreserveSig] int put_AutoShow([In] int autoShow);
      [PreserveSig] int get_AutoShow(out int autoShow);
      [PreserveSig] int put_WindowState([In] int windowState);
      [PreserveSig] int get_WindowState(out int windowState);
      [PreserveSig] int put_BackgroundPalette([In] int backgroundPalette);
      [PreserveSig] int get_BackgroundPalette(out int backgroundPalette);
      [PreserveSig] int put_Visible([In] OABool visible);
      [PreserveSig] int get_Visible(out OABool visible);
      [PreserveSig] int put_Left([In] int left);
      [PreserveSig] int get_Left(out int left);
      [PreserveSig] int put_Width([In] int width);
      [PreserveSig] int get_Width(out int width);
      [PreserveSig] int put_Top([In] int top);
      [PreserveSig] int get_Top(out int top);
      [PreserveSig] int put_Height([In] int height);
      [PreserveSig] int get_Height(out int height);
      [PreserveSig] int put_Owner([In] IntPtr owner);
      [PreserveSig] int get_Owner(out IntPtr owner);
      [PreserveSig] int put_MessageDrain([In] IntPtr drain);
      [PreserveSig] int get_MessageDrain(out IntPtr drain);
      [PreserveSig] int get_BorderColor(out int color);
      [PreserveSig] int put_BorderColor([In] int color);
      [PreserveSig] int get_FullScreenMode(out int fullScreenMode);
      [PreserveSig] int put_FullScreenMode([In] int fullScreenMode);
      [PreserveSig] int SetWindowForeground([In] int focus);
      [PreserveSig] int NotifyOwnerMessage([In] IntPtr hwnd, [In] int msg, [In] IntPtr wParam, [In] IntPtr lParam);
      [PreserveSig] int SetWindowPosition([In] int left, [In] int top, [In] int width, [In] int height);
      [PreserveSig] int GetWindowPosition(out int left, out int top, out int width, out int height);
      [PreserveSig] int GetMinIdealImageSize(out int width, out int height);
      [PreserveSig] int GetMaxIdealImageSize(out int width, out int height);
      [PreserveSig] int GetRestorePosition(out int left, out int top, out int width, out int height);
      [PreserveSig] int HideCursor([In] int hideCursor);
      [PreserveSig] int IsCursorHidden(out int hideCursor);
   }

   [Guid("55272A00-42CB-11CE-8135-00AA004BB851")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface IPropertyBag
   {
      [PreserveSig]
      int Read([In, MarshalAs(UnmanagedType.LPWStr)] string pszPropName, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object pVar, [In] IntPtr pErrorLog);

      [PreserveSig]
      int Write([In, MarshalAs(UnmanagedType.LPWStr)] string pszPropName, [In, MarshalAs(UnmanagedType.Struct)] ref object pVar);
   }

   [Guid("37D84F60-42CB-11CE-8135-00AA004BB851")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface IPersistPropertyBag
   {
      [PreserveSig]
      int GetClassID(out Guid pClassID);

      [PreserveSig]
      int InitNew();

      [PreserveSig]
      int Load([In] IPropertyBag pPropBag, [In, MarshalAs(UnmanagedType.IUnknown)] object pErrorLog);

      [PreserveSig]
      int Save([In] IPropertyBag pPropBag, [In, MarshalAs(UnmanagedType.Bool)] bool fClearDirty, [In, MarshalAs(UnmanagedType.Bool)] bool fSaveAllProperties);
   }

   /// <summary>
   /// The sample grabber filter of SampleGrabberFilter.dll (installed with the drivers, not in the repository): it calls
   /// the registered GrabberCallback with each frame of the still pin. Its interface id is chosen here (no file names it).
   /// </summary>
   [Guid("9e9a6c25-7d1b-4b6c-9f2d-3c0a8a5f1e01")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface ISampleGrabber
   {
      [PreserveSig]
      int RegisterCallback([In] IntPtr pfnCallback);
   }

   /// <summary>
   /// The property bag a capture filter is loaded from (IPersistPropertyBag.Load): the values written by name.
   /// </summary>
   public class CPropertyBag : IPropertyBag
   {
      readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

      public int Read(string pszPropName, ref object pVar, IntPtr pErrorLog)
      {
         // E_INVALIDARG for a name never written.
         if (!values.TryGetValue(pszPropName, out pVar))
            return unchecked((int)0x80070057);
         return 0;
      }

      public int Write(string pszPropName, ref object pVar)
      {
         values[pszPropName] = pVar;
         return 0;
      }
   }
}
