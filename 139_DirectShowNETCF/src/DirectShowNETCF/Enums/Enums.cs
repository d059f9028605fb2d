namespace DirectShowNETCF.Enums
{
   /// <summary>
   /// Enumeration for controling seeking
   /// </summary>
   public enum AmSeeking : uint
   {
      /// <summary>
      /// NoPositioning
      /// </summary>
      NoPositioning = 0,
      /// <summary>
      /// AbsolutePositioning
      /// </summary>
      AbsolutePositioning = 0x1,
      /// <summary>
      /// RelativePositioning
      /// </summary>
      RelativePositioning = 0x2,
      /// <summary>
      /// IncrementalPositioning
      /// </summary>
      IncrementalPositioning = 0x3,
      /// <summary>
      /// PositioningBitsMask
      /// </summary>
      PositioningBitsMask = 0x3,
      /// <summary>
      /// SeekToKeyFrame
      /// </summary>
      SeekToKeyFrame = 0x4,
      /// <summary>
      /// ReturnTime
      /// </summary>
      ReturnTime = 0x8,
      /// <summary>
      /// Segment
      /// </summary>
      Segment = 0x10,
      /// <summary>
      /// NoFlush
      /// </summary>
      NoFlush = 0x20
   }
   /// <summary>
   /// CLSCTX_ Enumeration
   /// </summary>
   public enum CLSCTX_ : uint
   {
      /// <summary>
      /// INPROC_SERVER
      /// </summary>
      INPROC_SERVER = 0x1	// Server Dll object
   }
   /// <summary>
   /// Camera control flags
   /// </summary>
   public enum CameraControlFlags : int
   {
      /// <summary>
      /// Auto
      /// </summary>
      Auto = 0x0001,	// Camera control is automatically adjusted by the camera
      /// <summary>
      /// Manual
      /// </summary>
      Manual = 0x0002	// Camera control is manually adjusted by the user
   }
   /// <summary>
   /// Camera control properties
   /// </summary>
   public enum CameraControlProperty : int
   {
      /// <summary>
      /// Pan
      /// </summary>
      Pan = 0,
      /// <summary>
      /// Tilt
      /// </summary>
      Tilt = 1,
      /// <summary>
      /// Roll
      /// </summary>
      Roll = 2,
      /// <summary>
      /// Zoom
      /// </summary>
      Zoom = 3,
      /// <summary>
      /// Exposure
      /// </summary>
      Exposure = 4,
      /// <summary>
      /// Iris
      /// </summary>
      Iris = 5,
      /// <summary>
      /// Focus
      /// </summary>
      Focus = 6,
      /// <summary>
      /// Flash
      /// </summary>
      Flash = 7
   }
   /// <summary>
   /// Message identifiers
   /// </summary>
   public enum NotifyMessages : int
   {
      /// <summary>
      /// Message sent to application when something happens in a filter graph
      /// </summary>
      WM_GRAPHNOTIFY = 0x8001,
      /// <summary>
      /// EC_COMPLETE graph message event code: Signals the end of the stream
      /// </summary>
      EC_COMPLETE = 0x01
   }


   /// <summary>
   /// Direction of IPin
   /// </summary>
   [System.Runtime.InteropServices.ComVisible(false)]
   public enum PinDirection : int
   {
      /// <summary>
      /// Pin is an input pin
      /// </summary>
      Input = 0,
      /// <summary>
      /// Pin is an output pin
      /// </summary>
      Output = 1
   }
  
   /// <summary>
   /// Camera frame video formats
   /// </summary>
   public enum RawFrameFormat : int
   {
      /// <summary>
      /// YVU9
      /// </summary>
      YVU9 = 0,
      /// <summary>
      /// Y411
      /// </summary>
      Y411,
      /// <summary>
      /// Y41P
      /// </summary>
      Y41P,
      /// <summary>
      /// YUY2
      /// </summary>
      YUY2,
      /// <summary>
      /// YVYU
      /// </summary>
      YVYU,
      /// <summary>
      /// UYVY
      /// </summary>
      UYVY,
      /// <summary>
      /// Y211
      /// </summary>
      Y211,
      /// <summary>
      /// YV12
      /// </summary>
      YV12,
      /// <summary>
      /// MJPG
      /// </summary>
      MJPG,
      /// <summary>
      /// RGB565
      /// </summary>
      RGB565,
      /// <summary>
      /// RGB24
      /// </summary>
      RGB24,
      /// <summary>
      /// RGB32
      /// </summary>
      RGB32,
      /// <summary>
      /// Unknown format
      /// </summary>
      Unknown
   }
   /// <summary>
   /// Filter state enumeration
   /// </summary>
   public enum _FilterState : int
   {
      /// <summary>
      /// Stopped state
      /// </summary>
      State_Stopped = 0,
      /// <summary>
      /// Paused state
      /// </summary>
      State_Paused = 1,
      /// <summary>
      /// Running state
      /// </summary>
      State_Running = 2,
      /// <summary>
      /// No state
      /// </summary>
      State_None = 3,
      /// <summary>
      /// Error state
      /// </summary>
      State_Error = 4
   }


}
