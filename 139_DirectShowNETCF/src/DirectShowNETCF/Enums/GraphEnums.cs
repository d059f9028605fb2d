using System;

namespace DirectShowNETCF.Enums
{
   // Written from their callers (123's DS5Camera, 132's IxvenorV5Camera): the OLE automation boolean and the window
   // styles of the video window and the still pin's mode flags (IAMVideoControl.SetMode), the platform's values.

   public enum OABool : int
   {
      OAFalse = 0,
      OATrue = -1
   }

   public enum VideoControlFlags : int
   {
      FlipHorizontal = 0x0001,
      FlipVertical = 0x0002,
      ExternalTriggerEnable = 0x0004,
      Trigger = 0x0008
   }

   [Flags]
   public enum WindowStyle : int
   {
      ClipChildren = 0x02000000,
      Child = 0x40000000
   }
}
