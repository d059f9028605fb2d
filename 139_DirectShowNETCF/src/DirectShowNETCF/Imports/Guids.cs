using System;

namespace DirectShowNETCF.Imports
{
   /// <summary>
   /// Written from its callers (123's DS5Camera, 132's IxvenorV5Camera): the class ids the camera drivers create and
   /// the categories, media and format types they name, the platform's values. SampleGrabber is the sample grabber
   /// filter of SampleGrabberFilter.dll (not in the repository), chosen here like its ISampleGrabber.
   /// </summary>
   public static class CLSID
   {
      public static readonly Guid FilterGraph = new Guid("E436EBB3-524F-11CE-9F53-0020AF0BA770");
      public static readonly Guid CaptureGraphBuilder = new Guid("BF87B6E1-8C27-11d0-B3F0-00AA003761C5");
      public static readonly Guid VideoCapture = new Guid("F80B6E95-B55A-4619-AEC4-A10EAEDE980C");
      public static readonly Guid VideoRenderer = new Guid("70E102B0-5556-11CE-97C0-00AA0055595A");
      public static readonly Guid SampleGrabber = new Guid("9e9a6c25-7d1b-4b6c-9f2d-3c0a8a5f1e02");
      public static readonly Guid Camera = new Guid("CB998A05-122C-4166-846A-933E4D7E3C86");
      public static readonly Guid PIN_CATEGORY_CAPTURE = new Guid("fb6c4281-0353-11d1-905f-0000c0cc16ba");
      public static readonly Guid PIN_CATEGORY_PREVIEW = new Guid("fb6c4282-0353-11d1-905f-0000c0cc16ba");
      public static readonly Guid PIN_CATEGORY_STILL = new Guid("fb6c428a-0353-11d1-905f-0000c0cc16ba");
      public static readonly Guid MEDIATYPE_Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
      public static readonly Guid VideoInfo = new Guid("05589f80-c356-11ce-bf01-00aa0055595a");
      public static readonly Guid VideoInfo2 = new Guid("f72a76A0-eb0a-11d0-ace4-0000c0cc16ba");
   }

   /// <summary>
   /// Written from its callers (123, 132): the interface ids the camera drivers ask CoCreateInstance for.
   /// </summary>
   public static class IID
   {
      public static readonly Guid IFilterGraph2 = new Guid("36b73882-c2c8-11cf-8b46-00805f6cef60");
      public static readonly Guid ICaptuGraphBuilder2 = new Guid("93E5A4E0-2D50-11d2-ABFA-00A0C9C6E38D");
      public static readonly Guid IBaseFilter = new Guid("56a86895-0ad4-11ce-b03a-0020af0ba770");
   }
}
