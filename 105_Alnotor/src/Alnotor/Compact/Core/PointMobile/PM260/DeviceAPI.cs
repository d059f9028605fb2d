/*
 * Supplies compile-time constants for calls into a native device API, plus one struct that mirrors
 * a native version record. Most subsystem enums build 32-bit command codes the same way: the
 * subsystem's number from _MAJOR is shifted into the upper 16 bits and OR-ed with a small item
 * index in the lower 16 bits, and _MASK pulls the two halves back apart. The remaining enums hold
 * fixed lengths, bit flags, error codes and hardware type IDs. No method runs here; every value is
 * fixed at compile time.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Compact.Core.PointMobile.PM260
{
        //!<  バージョン情報 Major  
        //!<  バージョン情報 Minor  
        //!<  バージョン情報 Distri  
        //!<  バージョン情報 Year   
        //!<  バージョン情報 Month  
        //!<  バージョン情報 Day    
        //!<  バージョン情報 Hour指定します 
        //!<  バージョン情報 Minute 分 
        //!<  バージョン情報 Second 秒 
        //!<  バージョン情報 QfeYear     
        //!<  バージョン情報 QfeMonth    
        //!<  バージョン情報 AkuQfeMajor 
        //!<  バージョン情報 AkuQfeMinor 
        //!<  バージョン情報 AkuQfeLevel 
        //!<  イメージタイプ 
        //!ローカル 
    [StructLayout(LayoutKind.Sequential)]
    internal struct IMAGEINFO_T
    {
        /// <summary>
        /// Sixteen ushort fields in sequential layout make a 32-byte block with no padding.
        /// Marshaling copies fields by position, so the order and width must stay as they are:
        /// inserting or reordering a field would shift every later value.
        /// </summary>
        public ushort	Major;
        public ushort	Minor;
        public ushort	Distri;
        public ushort	Year;
        public ushort	Month;
        public ushort	Day;
        public ushort	Hour;
        public ushort	Minute;
        public ushort	Second;
        public ushort	QfeYear;
        public ushort	QfeMonth;
        public ushort	AkuMajor;
        public ushort	AkuMinor;
        public ushort	AkuQfeLevel;
        public ushort	ImageType;
        public ushort	Locale;
    }
    internal enum _BACKLIGHT
    {
        /// <summary>
        /// Item indices start at 0x01 and count up by one, so LAST is one past the final item (6
        /// here) and can bound a loop over the items.
        /// </summary>
        DEVICEAPI_BKLI_ENABLE = 0x01,
        DEVICEAPI_BKLI_BRIGHTNESS,
        DEVICEAPI_BKLI_ALWAYS_ON,
        DEVICEAPI_BKLI_BATTERY_TIMEOUT,
        DEVICEAPI_BKLI_EXTERNAL_TIMEOUT,
        DEVICEAPI_BKLI_LAST,

        /// <summary>
        /// The cast to int is needed because a member of another enum type cannot be used directly
        /// in this enum's initializer. Example: backlight major 8 shifted left 16 gives 0x00080000,
        /// and OR with BRIGHTNESS (2) gives 0x00080002.
        /// </summary>
        DEVICEAPI_BACKLIGHT = ((int)_MAJOR.DEVICEAPI_MAJORI_BACKLIGHT << 16),
        DEVICEAPI_BACKLIGHT_ENABLE = DEVICEAPI_BACKLIGHT | DEVICEAPI_BKLI_ENABLE,
        DEVICEAPI_BACKLIGHT_BRIGHTNESS = DEVICEAPI_BACKLIGHT | DEVICEAPI_BKLI_BRIGHTNESS,
        DEVICEAPI_BACKLIGHT_ALWAYS_ON = DEVICEAPI_BACKLIGHT | DEVICEAPI_BKLI_ALWAYS_ON,
        DEVICEAPI_BACKLIGHT_BATTERY_TIMEOUT = DEVICEAPI_BACKLIGHT | DEVICEAPI_BKLI_BATTERY_TIMEOUT,
        DEVICEAPI_BACKLIGHT_EXTERNAL_TIMEOUT = DEVICEAPI_BACKLIGHT | DEVICEAPI_BKLI_EXTERNAL_TIMEOUT,
    };
    internal enum _BATTERY
    {
        /// <summary>
        /// Fixed field lengths rather than command codes, so they carry no major ID in their upper
        /// bits.
        /// </summary>
        BATTERY_SERIAL_SIZE = 16,
        BATTERY_MANUFACTURER_SIZE = 16
    };

    internal enum _BOOT_TYPE
    {
        /// <summary>
        /// Zero-based with implicit increments, so inserting or reordering members renumbers every
        /// member after it.
        /// </summary>
        BOOT_TYPE_GPIO_RESET = 0,
        BOOT_TYPE_HW_RESET,
        BOOT_TYPE_LPMR_RESET,
        BOOT_TYPE_WDOC_RESET,
        BOOT_TYPE_UNKNOWN_RESET,
        BOOT_TYPE_FACTORY_MODE,
        BOOT_TYPE_BY_UPDATE,
        BOOT_TYPE_BY_LAUNCH
    }
    internal enum _BT
    {
        DEVICEAPI_BTI_INIT = 0x01,
        DEVICEAPI_BTI_TERMINATE,
        DEVICEAPI_BTI_POWER_ON,
        DEVICEAPI_BTI_PARING_COUNT,
        DEVICEAPI_BTI_PARING_INFO,
        DEVICEAPI_BTI_CREATE_SERIAL_PAIRING,
        DEVICEAPI_BTI_CLEAR_SERIAL_PAIRING,
        DEVICEAPI_BTI_CLEAR_ALL_PAIRINGS,
        DEVICEAPI_BTI_PIN_CODE,
        DEVICEAPI_BTI_MODULE_NAME,
        DEVICEAPI_BTI_MAC_ADDRESS,
        DEVICEAPI_BTI_LAST,

        /// <summary>
        /// Bluetooth major 12 gives 0x000C0000; the eleventh item, MAC_ADDRESS, becomes 0x000C000B,
        /// and LAST is 12.
        /// </summary>
        DEVICEAPI_BT = ((int)_MAJOR.DEVICEAPI_MAJORI_BT << 16),
        DEVICEAPI_BT_INIT = DEVICEAPI_BT | DEVICEAPI_BTI_INIT,
        DEVICEAPI_BT_TERMINATE = DEVICEAPI_BT | DEVICEAPI_BTI_TERMINATE,
        DEVICEAPI_BT_POWER_ON = DEVICEAPI_BT | DEVICEAPI_BTI_POWER_ON,
        DEVICEAPI_BT_PARING_COUNT = DEVICEAPI_BT | DEVICEAPI_BTI_PARING_COUNT,
        DEVICEAPI_BT_PARING_INFO = DEVICEAPI_BT | DEVICEAPI_BTI_PARING_INFO,
        DEVICEAPI_BT_CREATE_SERIAL_PAIRING = DEVICEAPI_BT | DEVICEAPI_BTI_CREATE_SERIAL_PAIRING,
        DEVICEAPI_BT_CLEAR_SERIAL_PAIRING = DEVICEAPI_BT | DEVICEAPI_BTI_CLEAR_SERIAL_PAIRING,
        DEVICEAPI_BT_CLEAR_ALL_PAIRINGS = DEVICEAPI_BT | DEVICEAPI_BTI_CLEAR_ALL_PAIRINGS,
        DEVICEAPI_BT_PIN_CODE = DEVICEAPI_BT | DEVICEAPI_BTI_PIN_CODE,
        DEVICEAPI_BT_MODULE_NAME = DEVICEAPI_BT | DEVICEAPI_BTI_MODULE_NAME,
        DEVICEAPI_BT_MAC_ADDRESS = DEVICEAPI_BT | DEVICEAPI_BTI_MAC_ADDRESS,
    };

    internal enum _BT_DIRECTION
    {
        BT_DIRECTION_INCOMING = 0,
        BT_DIRECTION_OUTGOING
    };

    internal enum _BT_SIZE
    {
        BT_ADDRESS_SIZE = 14,
        BT_NAME_SIZE = 256,
        BT_PORT_SIZE = 7
    }
    internal enum _BUZZER
    {
        DEVICEAPI_BUZZERI_SYSTEM_VOLUME = 0x01,
        DEVICEAPI_BUZZERI_DECODE_VOLUME,
        DEVICEAPI_BUZZERI_PLAY,
        DEVICEAPI_BUZZERI_LAST,

        /// <summary>
        /// Buzzer major 14 gives 0x000E0000, so PLAY (index 3) is 0x000E0003.
        /// </summary>
        DEVICEAPI_BUZZER = ((int)_MAJOR.DEVICEAPI_MAJORI_BUZZER << 16),
        DEVICEAPI_BUZZER_SYSTEM_VOLUME = DEVICEAPI_BUZZER | DEVICEAPI_BUZZERI_SYSTEM_VOLUME,
        DEVICEAPI_BUZZER_DECODE_VOLUME = DEVICEAPI_BUZZER | DEVICEAPI_BUZZERI_DECODE_VOLUME,
        DEVICEAPI_BUZZER_PLAY = DEVICEAPI_BUZZER | DEVICEAPI_BUZZERI_PLAY
    };

    //ブザータイプ B0
    internal enum _BUZZER_SCALE
    {
        /// <summary>
        /// Explicit, uneven values that fall as the note name rises, from 993 for C4 to 123 for C7;
        /// pass them as listed instead of computing them from a note index.
        /// </summary>
        BUZZER_SCALE_C7 = 123,
        BUZZER_SCALE_B6 = 130,
        BUZZER_SCALE_A6 = 146,
        BUZZER_SCALE_G6 = 165,
        BUZZER_SCALE_F6 = 185,
        BUZZER_SCALE_E6 = 196,
        BUZZER_SCALE_D6 = 221,
        BUZZER_SCALE_C6 = 247,

        BUZZER_SCALE_B5 = 262,
        BUZZER_SCALE_A5 = 294,
        BUZZER_SCALE_G5 = 331,
        BUZZER_SCALE_F5 = 372,
        BUZZER_SCALE_E5 = 394,
        BUZZER_SCALE_D5 = 442,
        BUZZER_SCALE_C5 = 496,

        BUZZER_SCALE_B4 = 526,
        BUZZER_SCALE_A4 = 590,
        BUZZER_SCALE_G4 = 663,
        BUZZER_SCALE_F4 = 743,
        BUZZER_SCALE_E4 = 788,
        BUZZER_SCALE_D4 = 884,
        BUZZER_SCALE_C4 = 993
    }

    internal enum _BUZZER_VOLUME
    {  
        BUZZER_VOLUME_MUTE = 0,
        BUZZER_VOLUME_SOFT,
        BUZZER_VOLUME_LOUD,
    };
    internal enum _CAMERA_TYPE_T{
        CAMERA_TYPE_NONE = 0,
	    CAMERA_TYPE_OV3640,
	    CAMERA_TYPE_MT9T111
    };
#region " XTS2.5 " 
     internal enum _DCD_TRIG{
      	/// <summary>
      	/// Each member sets one separate bit in the upper half (bits 16 to 19), so several triggers
      	/// can be combined with OR and tested with AND; all four together give 0x000F0000.
      	/// </summary>
      	DCD_TRIG_SCAN = 0x00010000,
	    DCD_TRIG_PISTOL = 0x00020000,
	    DCD_TRIG_SIDE_LEFT = 0x00040000,
	    DCD_TRIG_SIDE_RIGHT = 0x00080000,
     };
#endregion

    internal enum _DISPLAY_ORIENTATION{
        /// <summary>
        /// The 270 member is 4, not 3, so a member cannot be obtained by dividing the angle by 90.
        /// </summary>
        DISPLAY_ORIENTATION_0 = 0,
        DISPLAY_ORIENTATION_90 = 1,
        DISPLAY_ORIENTATION_180 = 2,
        DISPLAY_ORIENTATION_270 = 4
    }
    /**< Display Type */
    internal enum _DISPPLAYTYPE_T{
        DISPLAY_TYPE_NONE = 0,
        /// <summary>
        /// Members set from character literals take the character's code: '1' is 49, ':' is 58 (the
        /// character after '9'), 'd' is 100. Two pairs share a value ('5' and '6'), so turning such
        /// a number back into a name yields only one of the two names.
        /// </summary>
        DISPLAY_TYPE_TOPOLY_D6100 = '1',
        DISPLAY_TYPE_TRULY_D6100 = '2',
        DISPLAY_TYPE_TOPOLY_D6500 = '3',
        DISPLAY_TYPE_LG_D6500 = '4',
        DISPLAY_TYPE_TRULY_D6500 = '5',
        DISPLAY_TYPE_OTM3225C    = '5',
        DISPLAY_TYPE_FINETECH_D6500 = '6',
        DISPLAY_TYPE_ST7781R = '6',
        DISPLAY_TYPE_ITUS_D6100 = '7',		
        DISPLAY_TYPE_PDS_D6100 = '8',
        DISPLAY_TYPE_CASIO_27H2N25XTC = '9',
        DISPLAY_TYPE_TRULY_PM255 = ':', 
        DISPLAY_TYPE_TOPPLY_IU9060 = 'd',
        DISPLAY_TYPE_FINETECH_IU9060 = 'e',
        DISPLAY_TYPE_TRULY_IU9060 = 'f'
    }

    internal enum _DISP_BACKLIGHT
    {
        /// <summary>
        /// ENABLE and DISABLE are 1 and 0, with -1 kept apart from both as the error value.
        /// </summary>
        DISP_BACKLIGHT_ENABLE = 0x01,
        DISP_BACKLIGHT_DISABLE = 0x00,     

        DISP_BACKLIGHT_ERROR = -1
    }

    internal enum _DISP_BRIGHTNESS
    {
        /// <summary>
        /// Levels rise in steps of 5 from 5 to 20, and the error value is -1, so a negative reading
        /// cannot be mistaken for a level.
        /// </summary>
        DISP_BRIGHTNESS_LOW = 5,
        DISP_BRIGHTNESS_MEDIUM = 10,
        DISP_BRIGHTNESS_HIGH = 15,
        DISP_BRIGHTNESS_FULL = 20,

        DISP_BRIGHTNESS_ERROR = -1,

    }

    internal enum _GPS
    {
        DEVICEAPI_GPSI_POWER_ON =   0x01,
        DEVICEAPI_GPSI_LAST,

        /// <summary>
        /// GPS major 10 gives 0x000A0000, and POWER_ON becomes 0x000A0001.
        /// </summary>
        DEVICEAPI_GPS = ((int)_MAJOR.DEVICEAPI_MAJORI_GPS << 16),
        DEVICEAPI_GPS_POWER_ON = DEVICEAPI_GPS | DEVICEAPI_GPSI_POWER_ON
    }

    internal enum _GSENSOR
    {
        DEVICEAPI_GSENSORI_GET_ACCEL_XYZ = 0x01,
        DEVICEAPI_GSENSORI_LAST,

        /// <summary>
        /// G-sensor major 17 gives 0x00110000, and GET_ACCEL_XYZ becomes 0x00110001.
        /// </summary>
        DEVICEAPI_GSENSOR = ((int)_MAJOR.DEVICEAPI_MAJORI_GSENSOR << 16),
        DEVICEAPI_GSENSOR_GET_ACCEL_XYZ = DEVICEAPI_GSENSOR | DEVICEAPI_GSENSORI_GET_ACCEL_XYZ
    }
    internal enum _KBD_KEYMAP
    {
        /// <summary>
        /// Every error is a negative multiple of 10 and LOADED is 0, so a result below zero signals
        /// failure and the exact value tells which check failed.
        /// </summary>
        KBD_KEYMAP_OPEN_ERROR = -10,
        KBD_KEYMAP_SIGN_ERROR = -20,
        KBD_KEYMAP_CKSM_ERROR = -30,
        KBD_KEYMAP_SIZE_ERROR = -40,
        KBD_KEYMAP_VERSION_ERROR = -50,
        KBD_KEYMAP_KEYPAD_ERROR = -60,
        KBD_KEYMAP_TABLE_ERROR = -70,
        KBD_KEYMAP_LOADED = 0,		

        /// <summary>
        /// These two are not results; KBD_KEYMAPID_SIZE repeats the 16 also defined in _KBD_KEYID,
        /// so the two copies must be changed together.
        /// </summary>
        KBD_REMAP_KEYPAD = 1,				
        KBD_KEYMAPID_SIZE = 16
    }

    internal enum _KBD_KEYID
    {
        KBD_KEYMAPID_SIZE = 16,
        KBD_KEYDEFINITIONID_SIZE = 20
    };

    internal enum _KBD_MULTITAP_DELAY
    {
        /// <summary>
        /// Index n stands for 165 + 55 × n milliseconds, as the names show; for example index 3
        /// gives 165 + 165 = 330 ms, and index 9 gives 660 ms. The value -1 marks an error.
        /// </summary>
        KBD_MULTITAP_DELAY_165MS = 0,
        KBD_MULTITAP_DELAY_220MS,
        KBD_MULTITAP_DELAY_275MS,
        KBD_MULTITAP_DELAY_330MS,
        KBD_MULTITAP_DELAY_385MS,
        KBD_MULTITAP_DELAY_440MS,
        KBD_MULTITAP_DELAY_495MS,
        KBD_MULTITAP_DELAY_550MS,
        KBD_MULTITAP_DELAY_605MS,
        KBD_MULTITAP_DELAY_660MS,

        KBD_MULTITAP_DELAY_ERROR = -1
    }

    internal enum _KBD_STATE
    {
        /// <summary>
        /// Each key has a DOWN bit and the next higher ON bit; for example Shift uses 0x0004 and
        /// 0x0008, so both set is 0x000C.
        /// </summary>
        KBD_STATE_BLUE_DOWN = 0x0001,
        KBD_STATE_BLUE_ON = 0x0002,		
        KBD_STATE_SHIFT_DOWN = 0x0004,	
        KBD_STATE_SHIFT_ON = 0x0008,	
        KBD_STATE_CTRL_DOWN = 0x0010,	
        KBD_STATE_CTRL_ON = 0x0020,	
        KBD_STATE_ALT_DOWN = 0x0040,	
        KBD_STATE_ALT_ON = 0x0080,	
        KBD_STATE_RED_DOWN = 0x0100,	
        KBD_STATE_RED_ON = 0x0200,	
        KBD_STATE_YELLOW_DOWN = 0x0400,        
        KBD_STATE_YELLOW_ON = 0x0800,	
        KBD_STATE_CAPS_DOWN = 0x1000,
        KBD_STATE_CAPS_ON = 0x2000,
        /// <summary>
        /// ERROR is -1, which has every bit set, so testing a flag with AND on an error value
        /// reports every state as set; compare with -1 before testing bits.
        /// </summary>
        KBD_STATE_ERROR = -1
    };

    internal enum _KBD_TYPE
    {
        KBD_TYPE_ERROR = -1,
        KBD_TYPE_NONE = 0,
        KBD_TYPE_NUMERIC = 1,
        KBD_TYPE_ALPHA_NUM = 2,
        KBD_TYPE_QWERTY = 3
    };

    /*
        Keyboard Info Id : KEYBD
    */
    internal enum _KEYBD
    {
	    /// <summary>
	    /// Item indices run from 1 (TYPE) to 14 (BACKLIGHTON), making LAST 15.
	    /// </summary>
	    DEVICEAPI_KEYBDI_TYPE = 0x01,
	    DEVICEAPI_KEYBDI_MULTITAP_DELAY,
        DEVICEAPI_KEYBDI_INPUT_STATE,
        DEVICEAPI_KEYBDI_KEYMAP,
        DEVICEAPI_KEYBDI_KEYMAP_ID,
        DEVICEAPI_KEYBDI_PROGRAMABLE_KEY,
        DEVICEAPI_KEYBDI_INPUT_MODE,
        DEVICEAPI_KEYBDI_TRIGGER_TYPE,
        DEVICEAPI_KEYBDI_KEYENABLE,
        DEVICEAPI_KEYBDI_KEYENABLEALL,
        DEVICEAPI_KEYBDI_BACKLIGHTENABLE,
        DEVICEAPI_KEYBDI_BACKLIGHTTIMEOUT,
        DEVICEAPI_KEYBDI_BACKLIGHTBRIGHTNESS,
        DEVICEAPI_KEYBDI_BACKLIGHTON,
        DEVICEAPI_KEYBDI_LAST,

        /// <summary>
        /// Keyboard major 7 gives 0x00070000, so INPUT_STATE is 0x00070003 and BACKLIGHTON is
        /// 0x0007000E.
        /// </summary>
        DEVICEAPI_KEYBD = ((int)_MAJOR.DEVICEAPI_MAJORI_KEYBD << 16),
        DEVICEAPI_KEYBD_TYPE = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_TYPE,
	    DEVICEAPI_KEYBD_MULTITAP_DELAY = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_MULTITAP_DELAY,
        DEVICEAPI_KEYBD_INPUT_STATE	= DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_INPUT_STATE,
        DEVICEAPI_KEYBD_KEYMAP = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_KEYMAP,
        DEVICEAPI_KEYBD_KEYMAP_ID = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_KEYMAP_ID,
        DEVICEAPI_KEYBD_PROGRAMABLE_KEY = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_PROGRAMABLE_KEY,
        DEVICEAPI_KEYBD_INPUT_MODE = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_INPUT_MODE,
        DEVICEAPI_KEYBD_TRIGGER_TYPE = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_TRIGGER_TYPE,
        DEVICEAPI_KEYBD_KEYENABLE = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_KEYENABLE,
        DEVICEAPI_KEYBD_KEYENABLEALL = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_KEYENABLEALL,
        DEVICEAPI_KEYBD_BACKLIGHTENABLE = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_BACKLIGHTENABLE,
        DEVICEAPI_KEYBD_BACKLIGHTTIMEOUT = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_BACKLIGHTTIMEOUT,
        DEVICEAPI_KEYBD_BACKLIGHTBRIGHTNESS = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_BACKLIGHTBRIGHTNESS,
        DEVICEAPI_KEYBD_BACKLIGHTON = DEVICEAPI_KEYBD | DEVICEAPI_KEYBDI_BACKLIGHTON
    };

    internal enum _KEYBD_SIZE
    {
	    /// <summary>
	    /// Both are 20, the same SizeConst used for the three ByValTStr strings of
	    /// KEYBD_PROGRAMMABLE_KEY, so the lengths must be changed together to keep that layout
	    /// matching.
	    /// </summary>
	    KEYBD_KEYNAME_SIZE = 20,
	    KEYBD_ASSIGNED_SIZE = 20
    };

    internal enum _KEYBOARD_TYPE_T{
        KEYBOARD_TYPE_NONE = 0,
	    /// <summary>
	    /// Hardware keyboard IDs start at 0x10 and differ from the 1 to 3 numbering of _KBD_TYPE,
	    /// so values of one enum cannot be cast to the other.
	    /// </summary>
	    KEYBOARD_TYPE_28_D6100 = 0x10,
	    KEYBOARD_TYPE_28_D6500 = 0x11,
	    KEYBOARD_TYPE_52_D6500 = 0x12,
	    KEYBOARD_TYPE_NUMERIC = 0x13,
	    KEYBOARD_TYPE_ALPHANUMERIC = 0x14,
	    KEYBOARD_TYPE_QWERTY = 0x15
    };
    internal enum _LED
    {
        DEVICEAPI_LEDI_CONTROL = 0x01,
        DEVICEAPI_LEDI_LAST,
        /// <summary>
        /// LED major 16 gives 0x00100000, so CONTROL is 0x00100001.
        /// </summary>
        DEVICEAPI_LED = ((int)_MAJOR.DEVICEAPI_MAJORI_LED << 16),
        DEVICEAPI_LED_CONTROL = DEVICEAPI_LED | DEVICEAPI_LEDI_CONTROL
    };
    internal enum _LED_CONTROL
    {
        /// <summary>
        /// In this first group each colour owns a two-bit field: ON sets the low bit and OFF sets
        /// both, e.g. red 0x01 and 0x03, green 0x04 and 0x0C, blue 0x10 and 0x30.
        /// </summary>
        LED_CONTROL_RED_ON = 0x01,
        LED_CONTROL_RED_OFF = 0x03,
        LED_CONTROL_GREEN_ON = 0x04,
        LED_CONTROL_GREEN_OFF = 0x0C,
        LED_CONTROL_BLUE_ON = 0x10,
        LED_CONTROL_BLUE_OFF = 0x30,

        /// <summary>
        /// From here on the numbers repeat across groups: 0x01 is RED_ON, STATUS_RED, P_GREEN_ON
        /// and STATUS_P_GREEN, and 0x0C is both GREEN_OFF and S_RED_OFF, so a raw value only has
        /// meaning together with the group the caller chose.
        /// </summary>
        LED_STATUS_RED = 0x01,
        LED_STATUS_BLUE = 0x02,
        LED_STATUS_GREEN = 0x04,

        /// <summary>
        /// These groups use plain sequential codes rather than bit fields, running 0x01 to 0x0C for
        /// control and 0x01 to 0x06 for status.
        /// </summary>
        LED_CONTROL_P_GREEN_ON = 0x01,
        LED_CONTROL_P_GREEN_OFF = 0x02,
        LED_CONTROL_P_RED_ON = 0x03,
        LED_CONTROL_P_RED_OFF = 0x04,

        LED_CONTROL_K_BLUE_ON = 0x05,
        LED_CONTROL_K_BLUE_OFF = 0x06,
        LED_CONTROL_K_YELLOW_ON = 0x07,
        LED_CONTROL_K_YELLOW_OFF = 0x08,

        LED_CONTROL_S_GREEN_ON = 0x09,
        LED_CONTROL_S_GREEN_OFF = 0x0A,
        LED_CONTROL_S_RED_ON = 0x0B,
        LED_CONTROL_S_RED_OFF = 0x0C,

        LED_STATUS_P_GREEN = 0x01,
        LED_STATUS_P_RED = 0x02,
        LED_STATUS_K_BLUE = 0x03,
        LED_STATUS_K_YELLOW = 0x04,
        LED_STATUS_S_GREEN = 0x05,
        LED_STATUS_S_RED = 0x06
    };
     /* Defines the major Ids of subsystems*/
    internal enum _MAJOR
    {
        /// <summary>
        /// Each number goes into the upper 16 bits of a command code; LAST is 20, one past USB.
        /// </summary>
        DEVICEAPI_MAJORI_UTIL = 1,
        DEVICEAPI_MAJORI_VERINFO = 2,        
        DEVICEAPI_MAJORI_SYSINFO = 3,
        DEVICEAPI_MAJORI_SYSTEM = 4,        
        DEVICEAPI_MAJORI_POWER = 5,
        DEVICEAPI_MAJORI_TOUCH = 6,
        DEVICEAPI_MAJORI_KEYBD = 7,
        DEVICEAPI_MAJORI_BACKLIGHT = 8,
        DEVICEAPI_MAJORI_PHONE = 9,
        DEVICEAPI_MAJORI_GPS = 10,
        DEVICEAPI_MAJORI_WIFI = 11,
        DEVICEAPI_MAJORI_BT = 12,
        DEVICEAPI_MAJORI_RFID = 13,
        DEVICEAPI_MAJORI_BUZZER = 14,
        DEVICEAPI_MAJORI_VIBRATOR = 15,
        DEVICEAPI_MAJORI_LED = 16,
        DEVICEAPI_MAJORI_GSENSOR = 17,
        DEVICEAPI_MAJORI_STORAGE = 18,
        DEVICEAPI_MAJORI_USB = 19,
        DEVICEAPI_MAJORI_LAST    
    };
     internal enum _MASK{
        /// <summary>
        /// The major mask leaves out bit 31, so masked codes stay positive as int. Example:
        /// 0x000C000B AND the major mask gives 0x000C0000, which shifted right 16 is 12
        /// (Bluetooth); AND the minor mask gives 11 (MAC_ADDRESS).
        /// </summary>
        DEVICEAPI_MAJORI_MASK = 0x7FFF0000,
        DEVICEAPI_MINORI_MASK = 0x0000FFFF	
    };

    internal enum _NAND_TYPE_T{
        NAND_TYPE_NONE = 0,
	    NAND_TYPE_K9F1G08 = 0x4B39,
	    NAND_TYPE_K9F2G08 = 0x4B41,
	    NAND_TYPE_NAND01GR3B2B = 0x4E13,
	    NAND_TYPE_NAND02GR3B2C = 0x4E23,
	    NAND_TYPE_NAND01GR4B2B = 0x4E14,
	    NAND_TYPE_NAND02GR4B2C = 0x4E24,
	    NAND_TYPE_NAND04GW3B2D = 0x4E43,
	    NAND_TYPE_TOSHIBA2GX16 = 0x5424,
        NAND_TYPE_TC58NYG0S3EBAI4 = 0x5413,
        NAND_TYPE_TC58NYG1S3EBAI5 = 0x5423,
        NAND_TYPE_TC58NYG2S3EBAI5 = 0x5443,
        NAND_TYPE_TC58NVG2S3EBAI5 = 0x5433
    };
    internal enum _PHONE
    {
        DEVICEAPI_PHONEI_POWER_ON = 0x01,
        DEVICEAPI_PHONEI_LAST,

        /// <summary>
        /// Phone major 9 gives 0x00090000, and POWER_ON becomes 0x00090001.
        /// </summary>
        DEVICEAPI_PHONE = ((int)_MAJOR.DEVICEAPI_MAJORI_PHONE << 16),
        DEVICEAPI_PHONE_POWER_ON = DEVICEAPI_PHONE | DEVICEAPI_PHONEI_POWER_ON
    };
    internal enum _POWER
    {
        /// <summary>
        /// Item indices run from 1 to 7, so LAST is 8.
        /// </summary>
        DEVICEAPI_POWERI_BATTERY_SUSPEND_TIME = 0x01,
        DEVICEAPI_POWERI_EXTERNAL_SUSPEND_TIME,
        DEVICEAPI_POWERI_IPM_MODE,
        DEVICEAPI_POWERI_BATTERY_INFO,
        DEVICEAPI_POWERI_BATTERY_THRESHOLD,
        DEVICEAPI_POWERI_BUTTON_ENABLE,
        DEVICEAPI_POWERI_BATTERY_HEALTH,
        DEVICEAPI_POWERI_LAST,

        /// <summary>
        /// Power major 5 gives 0x00050000; BATTERY_HEALTH, item 7, becomes 0x00050007.
        /// </summary>
        DEVICEAPI_POWER = ((int)_MAJOR.DEVICEAPI_MAJORI_POWER << 16),
        DEVICEAPI_POWER_BATTERY_SUSPEND_TIME = DEVICEAPI_POWER | DEVICEAPI_POWERI_BATTERY_SUSPEND_TIME,
        DEVICEAPI_POWER_EXTERNAL_SUSPEND_TIME = DEVICEAPI_POWER | DEVICEAPI_POWERI_EXTERNAL_SUSPEND_TIME,
        DEVICEAPI_POWER_IPM_MODE = DEVICEAPI_POWER | DEVICEAPI_POWERI_IPM_MODE,
        DEVICEAPI_POWER_BATTERY_INFO = DEVICEAPI_POWER | DEVICEAPI_POWERI_BATTERY_INFO,
        DEVICEAPI_POWER_BATTERY_THRESHOLD = DEVICEAPI_POWER | DEVICEAPI_POWERI_BATTERY_THRESHOLD,
        DEVICEAPI_POWER_BUTTON_ENABLE = DEVICEAPI_POWER | DEVICEAPI_POWERI_BUTTON_ENABLE,
        DEVICEAPI_POWER_BATTERY_HEALTH = DEVICEAPI_POWER | DEVICEAPI_POWERI_BATTERY_HEALTH
    };

    internal enum _POWERSTATUS
    {
        ON = 1,
        OFF = 0
    }
    internal enum _RADIO_BLUETOOTH_T{
        /// <summary>
        /// Radio type IDs here and in the next enums are explicit and leave gaps, so they cannot
        /// serve as array indices.
        /// </summary>
        RADIO_BLUETOOTH_NONE = 0,
	    RADIO_BLUETOOTH_CSR_BlueCore4ROM = 3,
	    RADIO_BLUETOOTH_TI = 30,	
    }
    internal enum _RADIO_GPS_T {
        RADIO_GPS_NONE = 0,
	    RADIO_GPS_HC25 = 1,
	    RADIO_GPS_PH8 = 2,
    }

    internal enum _RADIO_GSM_T{
        RADIO_GSM_NONE = 0,
	    RADIO_GSM_HC25 = 1,
	    RADIO_GSM_PH8 = 2
    }
    internal enum _RADIO_WIFI_T {
        RADIO_WIFI_NONE = 0,
        RADIO_WIFI_USI_SD8686_SDIO = 3,
        RADIO_WIFI_SUMMIT = 20,
        RADIO_WIFI_JORJIN = 30
    }
    internal enum _RFID {
        /// <summary>
        /// Item indices run from 1 (TAG_TYPES) to 9 (KILL_TAG), making LAST 10.
        /// </summary>
        DEVICEAPI_RFIDI_TAG_TYPES = 0x01,
        DEVICEAPI_RFIDI_TAG_FILTER,
        DEVICEAPI_RFIDI_ANTENNA_NUMBER,
        DEVICEAPI_RFIDI_ANTENNA,
        DEVICEAPI_RFIDI_TAG_REPORT,

        DEVICEAPI_RFIDI_WRITE_TAG,
        DEVICEAPI_RFIDI_LOCK_TAG,
        DEVICEAPI_RFIDI_LOCK_TAG_EX,        
        DEVICEAPI_RFIDI_KILL_TAG,
        DEVICEAPI_RFIDI_LAST,

        /// <summary>
        /// RFID major 13 gives 0x000D0000, so KILL_TAG is 0x000D0009.
        /// </summary>
        DEVICEAPI_RFID = ((int)_MAJOR.DEVICEAPI_MAJORI_RFID << 16),
        DEVICEAPI_RFID_TAG_TYPES = DEVICEAPI_RFID | DEVICEAPI_RFIDI_TAG_TYPES,
        DEVICEAPI_RFID_TAG_FILTER = DEVICEAPI_RFID | DEVICEAPI_RFIDI_TAG_FILTER,
        DEVICEAPI_RFID_ANTENNA_NUMBER = DEVICEAPI_RFID | DEVICEAPI_RFIDI_ANTENNA_NUMBER,
        DEVICEAPI_RFID_ANTENNA = DEVICEAPI_RFID | DEVICEAPI_RFIDI_ANTENNA,
        DEVICEAPI_RFID_TAG_REPORT = DEVICEAPI_RFID | DEVICEAPI_RFIDI_TAG_REPORT,        

        DEVICEAPI_RFID_WRITE_TAG = DEVICEAPI_RFID | DEVICEAPI_RFIDI_WRITE_TAG,
        DEVICEAPI_RFID_LOCK_TAG = DEVICEAPI_RFID | DEVICEAPI_RFIDI_LOCK_TAG,
        DEVICEAPI_RFID_LOCK_TAG_EX = DEVICEAPI_RFID | DEVICEAPI_RFIDI_LOCK_TAG_EX,        
        DEVICEAPI_RFID_KILL_TAG = DEVICEAPI_RFID | DEVICEAPI_RFIDI_KILL_TAG
    };
    internal enum _RFID_TYPE_T{
        RFID_TYPE_NONE = 0,
	    /// <summary>
	    /// Character literals again: '1' is 49 and '2' is 50.
	    /// </summary>
	    RFID_TYPE_MIPS_MTR_R900 = '1',
	    RFID_TYPE_MINERVA = '2'	
    }
    internal enum _SCANNER_CLASS_T{
        SCANNER_CLASS_NONE = 0,
        SCANNER_CLASS_IMAGER = 1
    }
    internal enum _SCANNER_TYPE_T{

        /// <summary>
        /// Same model names as MODULE_TYPE in this namespace but different numbers (IT4000 is 5
        /// here and 1 there, N4313 is 23 here and 10 there), so values must be mapped by name, not
        /// cast.
        /// </summary>
        SCANNER_TYPE_UNKNOWN = -1,
        SCANNER_TYPE_NONE = 0,
        SCANNER_TYPE_IT4000 = 5,
        SCANNER_TYPE_IT4100 = 6,
        SCANNER_TYPE_IT4300 = 7,
        SCANNER_TYPE_IT5100 = 8,
        SCANNER_TYPE_IT5300 = 9,
        SCANNER_TYPE_IS4813 = 14,
        SCANNER_TYPE_SE955  = 20,
        SCANNER_TYPE_SE4500 = 21,
        SCANNER_TYPE_SE655  = 22,
        SCANNER_TYPE_N4313 = 23
    }
}
