using System.Runtime.InteropServices;

namespace Alnotor.Compact.Core.PointMobile.PM260
{
    /// <summary>
    /// КОНСТАНТЫ
    /// </summary>
    public enum IMAGEVALUE
    {
        /** image width@480p */
        IMAGE_WIDTH = 752,

        /** image height@480p */
        IMAGE_HEIGHT = 480,

        /** image size (byte) @480p */
        IMAGE_SIZE = 752 * 480, // IMAGE_WIDTH * IMAGE_HEIGHT
        /// <summary>
        /// Count of palette entries for the 8-bit grayscale bitmap, so one byte per pixel indexes
        /// this table.
        /// </summary>
        NUM_OF_COLOR_INDEX = 256,

        /// <summary>
        /// Each palette entry is a 4-byte RGBQUAD, so 256 * 4 = 1024 bytes.
        /// </summary>
        COLOR_TABLE_SIZE = (256 * 4),

        BITMAPINFOHEADER_SIZE = 40,

        /// <summary>
        /// The BITMAPINFOHEADER plus the palette: 40 + 1024 = 1064 bytes.
        /// </summary>
        BITMAPINFO_SIZE = (40 + 256 * 4),

        /// <summary>
        /// The BITMAPFILEHEADER is 14 bytes on disk.
        /// </summary>
        BITMAPFILEHEADERR_SIZE = 14,

        /// <summary>
        /// File header, info header and palette together: 14 + 40 + 1024 = 1078 bytes before the
        /// pixel data.
        /// </summary>
        BMP_HEADER_SIZE = (14 + 40 + 256 * 4),

        /// <summary>
        /// Header plus one byte per pixel: 1078 + 360960 = 362038 bytes. This assumes no row
        /// padding, which holds because 752 is a multiple of 4.
        /// </summary>
        BMP_FILE_SIZE = (14 + 40 + 256 * 4 + 752 * 480), //BMP_HEADER_SIZE + IMAGE_SIZE

        /// <summary>
        /// Pixel data starts right after the palette, at byte 1078.
        /// </summary>
        BMP_IMAGE_OFFSET = BMP_HEADER_SIZE,		//BMP_IMAGE_DATA_START

        /// <summary>
        /// Half the sensor width and height (752/2, 480/2) for the preview frame.
        /// </summary>
        PREVIEW_SOURCE_WIDTH = 376,

        PREVIEW_SOURCE_HEIGHT = 240
    }; 


    //! 1D barcode inverse decoding mode type
    //!< Regular 1D only, this is default setting.
    //!< Inverse 1D only.
    //!< Auto detection between regular or inverse 1D.
    public enum INVERSE1DMODE
    {
        /// <summary>
        /// Values are passed to native code as ints, so their order and numbering must stay fixed.
        /// </summary>
        REGULAR_ONLY = 0,
        INVERSE_ONLY = 1,
        AUTO_DETECT  = 2
    };

    /// <summary>
    /// Sequential layout keeps the field order that native code expects; reordering the fields
    /// breaks marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct KEYBD_PROGRAMMABLE_KEY 
    {
        /// <summary>
        /// Each string is marshalled inline as a fixed buffer of 20 characters, which matches
        /// KEYBD_KEYNAME_SIZE and KEYBD_ASSIGNED_SIZE. Longer text is truncated by the marshaller.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
	    public string      keyName;	        /**< Key Name */
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string      userAssigned;	/**< User Assigned Value */
	    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string      defaultAssigned;	/**< Default Assigned Value */
    };

    public enum MODETYPE
    {
        DCD_MODE_SCAN = 0,
        DCD_MODE_IMAGE
    };

    public enum MODULE_TYPE
    {
        /// <summary>
        /// -1 is distinct from NONE (0), so "unknown" and "no module" must not be merged.
        /// </summary>
        DCD_MODULE_TYPE_UNKNOWN      = -1,   //!< unknown module type
        DCD_MODULE_TYPE_NONE         =  0,   //!< No decode module

        DCD_MODULE_TYPE_IT4000       =  1,   //!< Symbol IT4000 model
        DCD_MODULE_TYPE_IT4100       =  2,   //!< Symbol IT4100 model
        DCD_MODULE_TYPE_IT4300       =  3,   //!< Symbol IT4300 model

        DCD_MODULE_TYPE_IT5100       =  4,   //!< Symbol IT5100 model
        DCD_MODULE_TYPE_IT5300       =  5,   //!< Symbol IT5300 model

        DCD_MODULE_TYPE_IS4813       =  6,   //!< Symbol IS4813 model
        DCD_MODULE_TYPE_SE955        =  7,   //!< Symbol SE955 model
        DCD_MODULE_TYPE_SE4500       =  8,   //!< Symbol SE4500 model
        DCD_MODULE_TYPE_SE655        =  9,   //!< Symbol SE655 model
        DCD_MODULE_TYPE_N4313        = 10,   //!< Symbol N4313 model
        /// <summary>
        /// Values 11 to 13 are not defined here, so a cast from a native value may yield an unnamed
        /// enum value.
        /// </summary>
        DCD_MODULE_TYPE_PM450        = 14    //!< PM450
    };

    // powersave mode, used for IT5000 or SE4500.
    public enum POWERSAVEMODE
    {
        POWER_SAVE_OFF          = 0, // we will never go to sleep mode, until turned off by the scanner.
        POWER_SAVE_SLEEP        = 1, // the scanner will automatically go to sleep, low power mode.
        POWER_SAVE_HIBERNATE    = 2  // the scanner powers off automatically.
    };

    //! Radio device version
    public struct RADIO_DEVICE_VERSION 
    {
	    /// <summary>
	    /// Four single-byte fields, 4 bytes in all. These fields are private and the struct has no
	    /// StructLayout attribute.
	    /// </summary>
	    byte	WLAN;		/**< WLAN module */
	    byte	BT;	        /**< Bluetooth module */
	    byte	WWAN;	    /**< WWAN module */
	    byte	reserved;	/**< Reserved for future use */
    };

    public enum RESULT
    {
        DCD_RESULT_NO_ERROR = 0,	 //!< no error
        DCD_RESULT_NO_READ = 1	 //!< no read
    };

    public enum RESULTTYPE
    {
        DCD_RESULT_USERMSG = 0,  //!< user-defined message
        DCD_RESULT_KBDMSG,       //!< keystroke-messages
        DCD_RESULT_COPYPASTE     //!< copypaste format
    };

    public enum SCANLIGHTSMODE
    {
        DCD_LIGHT_MODE_OFF          = 0, //!< turn off both aiming and illumination light
        DCD_LIGHT_MODE_ILLUM_ON     = 1, //!< turn on only illumination light only
        DCD_LIGHT_MODE_AIM_ON       = 2, //!< turn on only aiming light
        DCD_LIGHT_MODE_ON           = 3	 //!< turning on both illumine and aiming light
    };

    public enum SYMPROP
    {
        DCD_SYMPROP_STOP_ON_FAIL = 0,
        DCD_SYMPROP_KEEP_GOING
    };

    public enum TERMINATORTYPE
    {
        DCD_TERMINATOR_NONE = 0,	//!< do not add terminator
        DCD_TERMINATOR_CRLF,		//!< add CR+LF terminator
        DCD_TERMINATOR_SPACE,		//!< add SPACE terminator
        DCD_TERMINATOR_TAB			//!< add TAB terminator
    };

    public enum TRIGGERMODE
    {
        DCD_TRIGGER_MODE_ONESHOT = 0,   //!< sinlge scan mode
        DCD_TRIGGER_MODE_AUTO,          //!< auomatic scan mode
        DCD_TRIGGER_MODE_CONTINUOUS     //!< continuous scan mode
    };

    //! globally unique ID structure
    [StructLayout(LayoutKind.Sequential)]
    internal struct UUID
    {
        /// <summary>
        /// The field widths total 4 + 2 + 2 + 8 = 16 bytes, the size of a GUID. Data4 is held as
        /// one ulong, not as 8 bytes.
        /// </summary>
        public uint   Data1;
        public ushort Data2;
        public ushort Data3;
        public ulong  Data4;
    }
}
