using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using DirectShowNETCF.Structs;

namespace DirectShowNETCF.Imports
{
   #region Delegates

   /// <summary>
   /// Delegate used for buffered image call-back
   /// </summary>
   /// <param name="frame">Pointer to the frame data</param>
   public delegate void FrameCallback(IntPtr frame);


   #endregion

   #region Interfaces

   /// <summary>
   /// IAMCameraControl interface declaration
   /// </summary>
   [Guid("C6E13370-30AC-11D0-A18C-00A0C9118956")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   [System.Runtime.InteropServices.ComVisible(true)]
   public interface IAMCameraControl
   {
      /// <summary>
      /// Gets range for camera property
      /// </summary>
      /// <param name="Property">Camera property whos range to query</param>
      /// <param name="pMin">Parameter that receives returned min value</param>
      /// <param name="pMax">Parameter that receives returned max value</param>
      /// <param name="pSteppingDelta">Returned stepping delta</param>
      /// <param name="pDefault">Returned default value</param>
      /// <param name="pCapsFlags">Control flags that indicate the capabilities of an individual camera control</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetRange(
         [In] int Property,
         out int pMin,
         out int pMax,
         out int pSteppingDelta,
         out int pDefault,
         out int pCapsFlags);
      /// <summary>
      /// Sets the specified property. 
      /// </summary>
      /// <param name="Property">Identifier of the property to set</param>
      /// <param name="lValue">New value for the property</param>
      /// <param name="Flags">Control flags that indicate the capabilities of an individual video effect when setting the property</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int Set(
         [In] int Property,
         [In] int lValue,
         [In] int Flags);
      /// <summary>
      /// Returns the current value for a camera property.
      /// </summary>
      /// <param name="Property">Identifier of the property to set.</param>
      /// <param name="Value">Parameter that receives the current value of the property.</param>
      /// <param name="Flags">Pointer to a variable that receives the control flags. These flags indicate the status of the control, and how its value is determined.</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int Get(
         [In] int Property,
         out int Value,
         out int Flags);
   }

   /// <summary>
   /// IAMStreamConfig declares the DirectShow stream format interface of a capture pin. Every
   /// method is PreserveSig, so a failure comes back as a non-zero HRESULT instead of an exception,
   /// and callers must check it. The IntPtr results from GetFormat and GetStreamCaps point to
   /// unmanaged media types that the caller must free. GetStreamCaps needs a pSCC buffer of at
   /// least the size reported by GetNumberOfCapabilities, and iIndex must be below the count it
   /// reports. The method order must match the native vtable.
   /// </summary>
   [Guid("C6E13340-30AC-11D0-A18C-00A0C9118956")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   [System.Runtime.InteropServices.ComVisible(true)]
   public interface IAMStreamConfig
   {
      /// <summary>
      /// Sets the format on the pin based on the media type.
      /// </summary>
      /// <param name="pmt">The desired media type.</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int SetFormat(
         [In, MarshalAs(UnmanagedType.LPStruct)] AMMediaType pmt);

      /// <summary>
      /// Retrieves the current media type for this stream.
      /// </summary>
      /// <param name="pmt">Receives a pointer to the media type. To release the media type, call the IAMStreamConfig::DeleteMediaType method. Some fields in the AM_MEDIA_TYPE structure might be NULL.</param>
      /// <returns>S_OK if successful</returns>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetFormat(
         out IntPtr pmt);

      /// <summary>
      /// Gets the capabilities of the video stream.
      /// </summary>
      /// <param name="piCount">Receives the number of formats supported.</param>
      /// <param name="piSize">Receives the size, in bytes, of the video stream capabilities structure (VIDEO_STREAM_CONFIG_CAPS).</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetNumberOfCapabilities(
         out int piCount,
         out int piSize);

      /// <summary>
      /// Retrieve the media type that corresponds to a particular stream configuration.
      /// </summary>
      /// <param name="iIndex">Zero-based index into an array of stream capabilities. To get the number of entries in the array, call the IAMStreamConfig::GetNumberOfCapabilities method.</param>
      /// <param name="ppmt">Receives a pointer to the media type. To release the media type, call the IAMStreamConfig::DeleteMediaType method.</param>
      /// <param name="pSCC">Pointer to a structure that receives the capabilities. To get the size of the structure, call the IamStreamConfig::GetNumberOfCapabilities method. Cast the structure to either an AUDIO_STREAM_CONFIG_CAPS or VIDEO_STREAM_CONFIG_CAPS structure, depending on whether the stream transports audio data or video data.</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      int GetStreamCaps(
         [In] int iIndex,
         out IntPtr ppmt,
         [In] IntPtr pSCC);
   }


   /// <summary>
   /// Extended interface for controlling the mode of camera.
   /// </summary>
   [Guid("6A2E0670-28E4-11D0-A18C-00A0C9118956")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   [System.Runtime.InteropServices.ComVisible(true)]
   public interface IAMVideoControl
   {
      /// <summary>
      /// Queries whether the specified pin supports any video control modes. If the method succeeds, the return flags indicate which modes are supported for the specified pin.
      /// </summary>
      /// <param name="pPin">Pointer to the IAMVideoControl interface.</param>
      /// <param name="pCapsFlags">Pointer to a variable that receives a bitwise combination of zero or more of the following flags.</param>
      /// <returns>S_OK if successful, otherwise an error code.</returns>
      [PreserveSig]
      int GetCaps(
         [In] IPin pPin,
         out uint pCapsFlags);

      /// <summary>
      /// Sets the current video control mode for the specified pin.
      /// </summary>
      /// <param name="pPin">Pointer to the IAMVideoControl interface.</param>
      /// <param name="Mode">One of the following constants.</param>
      /// <returns>S_OK if successful, otherwise an error code.</returns>
      [PreserveSig]
      int SetMode(
         [In]IPin pPin,
         [In]uint Mode);

      /// <summary>
      /// Gets the current video control mode for the specified pin.
      /// </summary>
      /// <param name="pPin">Pointer to the IAMVideoControl interface.</param>
      /// <param name="Mode">Pointer to a variable that receives one of the following constants.</param>
      /// <returns>S_OK if successful, otherwise an error code.</returns>
      [PreserveSig]
      int GetMode(
         [In] IPin pPin,
         out uint Mode);

      /// <summary>
      /// Gets the actual frame rate being used by the hardware. Call this method only while the capture graph is running.
      /// </summary>
      /// <param name="pPin">Pointer to the IAMVideoControl interface.</param>
      /// <param name="ActualFrameRate">Pointer to a variable that receives the frame rate, in frames per second. This value is not scaled, so a value of 30.00 fps is represented as 3000000.</param>
      /// <returns></returns>
      [PreserveSig]
      int GetCurrentActualFrameRate(
         [In] IPin pPin,
         out long ActualFrameRate);

      /// <summary>	
      /// Gets the maximum frame rate for the specified output pin.
      /// </summary>
      /// <param name="pPin">Pointer to the IAMVideoControl interface.</param>
      /// <param name="iIndex">Zero-based index into an array of frame rate enumerations. To get the number of entries in the array, call the IAMVideoControl::GetFrameRateList method.</param>
      /// <param name="Dimensions">Output dimensions.</param>
      /// <param name="MaxAvailableFrameRate">Pointer to a variable that receives the maximum frame rate, in frames per second.</param>
      /// <returns></returns>
      [PreserveSig]
      int GetMaxAvailableFrameRate(
         [In] IPin pPin,
         [In] int iIndex,
         [In] Size Dimensions,
         out long MaxAvailableFrameRate);

      /// <summary>
      /// Gets a list of frame rate enumerations, giving the frame rates supported by the specified output pin.
      /// </summary>
      /// <param name="pPin">Pointer to the IAMVideoControl interface.</param>
      /// <param name="iIndex">Zero-based index into an array of frame rate enumerations. To get the number of entries in the array, call the IAMVideoControl::GetFrameRateList method.</param>
      /// <param name="Dimensions">Output dimensions.</param>
      /// <param name="ListSize">Pointer to a variable that receives the number of entries in the array.</param>
      /// <param name="FrameRates">Pointer to an array of REFERENCE_TIME values. The values are frame durations, in 100-nanosecond units.</param>
      /// <returns></returns>
      [PreserveSig]
      int GetFrameRateList(
         [In]IPin pPin,
         [In] int iIndex,
         [In] Size Dimensions,
         out int ListSize,
         out IntPtr FrameRates);
   }

   /// <summary>
   /// Usually exposed on the video capture filter. This interface allows an application to adjust such properties as brightness, contrast, hue, saturation, and gamma.
   /// </summary>
   [Guid("C6E13360-30AC-11d0-A18C-00A0C9118956")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   [System.Runtime.InteropServices.ComVisible(true)]
   public interface IAMVideoProcAmp
   {
      /// <summary>
      /// Gets the range and default values for one of the video processor properties. The video processor properties adjust the following video properties: brightness, contrast, hue, saturation, sharpness, gamma, color enable, white balance, backlight compensation, and gain.
      /// </summary>
      /// <param name="Property">Identifies the video processor property that the application will query.</param>
      /// <param name="pMin">Receives the minimum value of the property.</param>
      /// <param name="pMax">Receives the maximum value of the property.</param>
      /// <param name="pSteppingDelta">Receives the stepping delta for the property.</param>
      /// <param name="pDefault">Receives the default value of the property.</param>
      /// <param name="pCapsFlags">Receives a bitwise combination of one or more of the following flags. See remarks for descripton.</param>
      /// <returns></returns>
      [PreserveSig]
      int GetRange(
         [In] int Property,
         out int pMin,
         out int pMax,
         out int pSteppingDelta,
         out int pDefault,
         out int pCapsFlags);
      /// <summary>
      /// Sets one of the video processor properties.
      /// </summary>
      /// <param name="Property">Identifies the property to set.</param>
      /// <param name="lValue">Specifies the new value of the property.</param>
      /// <param name="Flags">Contains a bitwise combination of zero or more of the following flags.</param>
      /// <returns></returns>
      [PreserveSig]
      int Set(
         [In] int Property,
         [In] int lValue,
         [In] int Flags);
      /// <summary>
      /// Gets the current setting of one of the video procesor properties.
      /// </summary>
      /// <param name="Property">Identifies the property to query.</param>
      /// <param name="lValue">Receives the current setting of the property.</param>
      /// <param name="Flags">Receives a member of the VideoProcAmpFlags of the VIDEOPROCAMP_FLAGS enumeration type.</param>
      /// <returns></returns>
      [PreserveSig]
      int Get(
         [In] int Property,
         out int lValue,
         out int Flags);
   }

   /// <summary>
   /// Base COM interface for all filters in DirectShow.
   /// </summary>
   [Guid("56a86895-0ad4-11ce-b03a-0020af0ba770")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComImport()]
   [System.Runtime.InteropServices.ComVisible(true)]
   public interface IBaseFilter
   {
      /// <summary>
      /// This method retrieves the class identifier (CLSID) of the filter.
      /// </summary>
      /// <param name="pClassID">Receives the CLSID.</param>
      /// <returns>S_OK if successful</returns>
      [PreserveSig]
      int GetClassID([Out] out Guid pClassID);

      /// <summary>
      /// Changes the state of the filter to stopped.
      /// </summary>
      /// <returns>S_OK if successful</returns>
      [PreserveSig]
      int Stop();

      /// <summary>
      /// Changes the state of the filter to paused.
      /// </summary>
      /// <returns>S_OK if successful</returns>
      [PreserveSig]
      int Pause();

      /// <summary>
      /// Changes the state of the filter to running (active).
      /// </summary>
      /// <param name="tStart">Base time to use when scheduling.</param>
      /// <returns>S_OK if successful</returns>
      [PreserveSig]
      int Run([In] long tStart);

      /// <summary>
      /// 	Retrieves the state of the filter.
      /// </summary>
      /// <param name="dwMilliSecsTimeout">Maximum time to wait, in milliseconds.</param>
      /// <param name="filtState">Receives the state of the filter.</param>
      /// <returns>S_OK if successful</returns>
      [PreserveSig]
      int GetState([In] int dwMilliSecsTimeout, out int filtState);

      /// <summary>
      /// 	Sets the reference clock for the filter.
      /// </summary>
      /// <param name="pClock">Pointer to the IUnknown interface of a reference clock.</param>
      /// <returns>S_OK if successful</returns>
      [PreserveSig]
      int SetSyncSource([In][MarshalAs(UnmanagedType.IUnknown)] object pClock);

      /// <summary>
      /// Retrieves the current reference clock.
      /// </summary>
      /// <param name="pClock">Receives the IUnknown interface pointer of the clock.</param>
      /// <returns></returns>
      [PreserveSig]
      int GetSyncSource([MarshalAs(UnmanagedType.IUnknown)] out object pClock);

      /// <summary>
      /// Retrieves a pointer to the enumerator for the pins on this filter.
      /// </summary>
      /// <param name="ppEnum">Receives a pointer to the IEnumPins interface. The caller must release the interface.</param>
      /// <returns></returns>
      [PreserveSig]
      int EnumPins(out IEnumPins ppEnum);

      /// <summary>
      /// Retrieves a pin by ID.
      /// </summary>
      /// <param name="Id">String that identifies the pin.</param>
      /// <param name="ppPin">Receives a pointer to the IPin interface. The caller must release the interface.</param>
      /// <returns></returns>
      [PreserveSig]
      int FindPin(
         [In, MarshalAs(UnmanagedType.LPWStr)] string Id,
         out IPin ppPin);

      /// <summary>
      /// Retrieves information about the filter.
      /// </summary>
      /// <param name="pInfo">Receives the information. The bottom member of this structure contains a reference owned by the callee. Therefore, the caller is required to release it.</param>
      /// <returns></returns>
      [PreserveSig]
      int QueryFilterInfo(
         [Out] IntPtr pInfo);

      /// <summary>
      /// Informs the filter that it has joined or left a filter graph.
      /// </summary>
      /// <param name="pGraph">Pointer to the IFilterGraph interface of the filter graph. This parameter can be NULL.</param>
      /// <param name="pName">String containing an arbitrary name for the filter. This parameter can be NULL.</param>
      /// <returns>S_OK if successful</returns>
      [PreserveSig]
      int JoinFilterGraph(
         [In, MarshalAs(UnmanagedType.IUnknown)] object pGraph,
         [In, MarshalAs(UnmanagedType.LPWStr)] string pName);

      /// <summary>
      /// Retrieves one or more vendor-defined strings that contain information about the filter.
      /// </summary>
      /// <param name="pVendorInfo">Pointer to a null-terminated, wide-character string containing vendor information. The caller must free the string by calling CoTaskMemFree. This parameter can be NULL if the application is not interested in this information.</param>
      /// <returns>S_OK if successful</returns>
      [PreserveSig]
      int QueryVendorInfo(
         [Out, MarshalAs(UnmanagedType.LPWStr)] out string pVendorInfo);
   }

   /// <summary>
   /// Controls the volume and balance of the audio stream.
   /// </summary>
   [InterfaceType(ComInterfaceType.InterfaceIsDual)]
   [Guid("56a868b3-0ad4-11ce-b03a-0020af0ba770")]
   [ComImport()]
   public interface IBasicAudio
   {
      /// <summary>
      /// Sets the current volume level, in hundredths of decibels (dB), from –10,000 to 0 inclusive, where –10,000 equals silence and 0 equals full volume.
      /// </summary>
      /// <param name="lVolume">Level of attenuation. Must be in the range –10,000 through 0.</param>
      /// <returns></returns>
      [PreserveSig]
      int put_Volume([In] int lVolume);

      /// <summary>
      /// Retrieves the current volume setting, in hundredths of decibels (dB).
      /// </summary>
      /// <param name="plVolume">Address of a variable to receive the current level of volume attentuation.</param>
      /// <returns></returns>
      [PreserveSig]
      int get_Volume(out int plVolume);

      /// <summary>
      /// Sets the current audio balance so that one speaker is attenuated relative to the other, in hundredths of decibels, from –10,000 to +10,000, inclusive. Zero, the default value, indicates that the audio is centered.
      /// </summary>
      /// <param name="lBalance">Amount of attenuation. Must be in the range –10,000 through +10,000.</param>
      /// <returns></returns>
      [PreserveSig]
      int put_Balance([In] int lBalance);

      /// <summary>
      /// Retrieves the left-to-right audio balance.
      /// </summary>
      /// <param name="plBalance">Address of a variable to receive the current audio balance. Positive values indicate that the right speaker is attenuated, and negative values indicate that the left speaker is attenuated.</param>
      /// <returns></returns>
      [PreserveSig]
      int get_Balance(out int plBalance);
   }

	#endregion
}
