using System;
using System.Runtime.InteropServices;

using DirectShowNETCF.Imports;

namespace DirectShowNETCF.Structs
{
   // Written from their callers (139's interfaces, 123's DS5Camera, 132's IxvenorV5Camera): DirectShow's pin, its
   // enumerators, the media type and the size, as the platform declares them (the method order is the vtable's).

   /// <summary>
   /// A connection point of a filter.
   /// </summary>
   [Guid("56a86891-0ad4-11ce-b03a-0020af0ba770")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface IPin
   {
      [PreserveSig]
      int Connect([In] IPin pReceivePin, [In] IntPtr pmt);

      [PreserveSig]
      int ReceiveConnection([In] IPin pReceivePin, [In] IntPtr pmt);

      [PreserveSig]
      int Disconnect();

      [PreserveSig]
      int ConnectedTo(out IPin ppPin);

      [PreserveSig]
      int ConnectionMediaType(out IntPtr pmt);

      [PreserveSig]
      int QueryPinInfo(out PinInfo pInfo);

      [PreserveSig]
      int QueryDirection(out int pPinDir);

      [PreserveSig]
      int QueryId([MarshalAs(UnmanagedType.LPWStr)] out string Id);

      [PreserveSig]
      int QueryAccept([In] IntPtr pmt);

      [PreserveSig]
      int EnumMediaTypes(out IEnumMediaTypes ppEnum);

      [PreserveSig]
      int QueryInternalConnections(IntPtr apPin, ref int nPin);

      [PreserveSig]
      int EndOfStream();

      [PreserveSig]
      int BeginFlush();

      [PreserveSig]
      int EndFlush();

      [PreserveSig]
      int NewSegment(long tStart, long tStop, double dRate);
   }

   /// <summary>
   /// The pins of a filter, one after the other.
   /// </summary>
   [Guid("56a86892-0ad4-11ce-b03a-0020af0ba770")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface IEnumPins
   {
      [PreserveSig]
      int Next([In] int cPins, out IPin ppPins, out int pcFetched);

      [PreserveSig]
      int Skip([In] int cPins);

      [PreserveSig]
      int Reset();

      [PreserveSig]
      int Clone(out IEnumPins ppEnum);
   }

   /// <summary>
   /// The media types a pin offers; each is an AM_MEDIA_TYPE in memory the caller frees.
   /// </summary>
   [Guid("89c31040-846b-11ce-97d3-00aa0055595a")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   public interface IEnumMediaTypes
   {
      [PreserveSig]
      int Next([In] int cMediaTypes, out IntPtr ppMediaTypes, out int pcFetched);

      [PreserveSig]
      int Skip([In] int cMediaTypes);

      [PreserveSig]
      int Reset();

      [PreserveSig]
      int Clone(out IEnumMediaTypes ppEnum);
   }

   /// <summary>
   /// PIN_INFO: the pin's filter, direction and name.
   /// </summary>
   [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
   public struct PinInfo
   {
      [MarshalAs(UnmanagedType.Interface)]
      public IBaseFilter filter;
      public int dir;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
      public string name;
   }

   /// <summary>
   /// AM_MEDIA_TYPE: the major and sub type of a stream and its format block (formatPtr, formatSize bytes).
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public class AMMediaType
   {
      public Guid majorType;
      public Guid subType;
      [MarshalAs(UnmanagedType.Bool)]
      public bool fixedSizeSamples;
      [MarshalAs(UnmanagedType.Bool)]
      public bool temporalCompression;
      public int sampleSize;
      public Guid formatType;
      public IntPtr unkPtr;
      public int formatSize;
      public IntPtr formatPtr;
   }

   /// <summary>
   /// SIZE: a width and a height.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public struct Size
   {
      public int cx;
      public int cy;
   }
}

namespace DirectShowNETCF.Structs
{
   // Written from their callers (123, 132): a GUID passed by reference or null (the capture builder's category and
   // type), and the video format blocks of a media type.

   /// <summary>
   /// A GUID handed to a method that takes it by pointer (LPStruct).
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public class CGuid
   {
      private Guid guid;

      public CGuid(Guid g)
      {
         guid = g;
      }
   }

   /// <summary>
   /// BITMAPINFOHEADER of a video format.
   /// </summary>
   [StructLayout(LayoutKind.Sequential, Pack = 2)]
   public struct PBITMAPINFOHEADER
   {
      public int Size;
      public int Width;
      public int Height;
      public short Planes;
      public short BitCount;
      public int Compression;
      public int ImageSize;
      public int XPelsPerMeter;
      public int YPelsPerMeter;
      public int ClrUsed;
      public int ClrImportant;
   }

   [StructLayout(LayoutKind.Sequential)]
   public struct RECT
   {
      public int left;
      public int top;
      public int right;
      public int bottom;
   }

   /// <summary>
   /// VIDEOINFOHEADER (FORMAT_VideoInfo).
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public class VideoInfoHeader
   {
      public RECT SrcRect;
      public RECT TargetRect;
      public int BitRate;
      public int BitErrorRate;
      public long AvgTimePerFrame;
      public PBITMAPINFOHEADER BmiHeader;
   }

   /// <summary>
   /// VIDEOINFOHEADER2 (FORMAT_VideoInfo2).
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public class VideoInfoHeader2
   {
      public RECT SrcRect;
      public RECT TargetRect;
      public int BitRate;
      public int BitErrorRate;
      public long AvgTimePerFrame;
      public int InterlaceFlags;
      public int CopyProtectFlags;
      public int PictAspectRatioX;
      public int PictAspectRatioY;
      public int ControlFlags;
      public int Reserved2;
      public PBITMAPINFOHEADER BmiHeader;
   }
}
