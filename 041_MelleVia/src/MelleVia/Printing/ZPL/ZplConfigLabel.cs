/*
 * Parses the plain-text configuration listing that a ZPL printer returns into a name-to-value
 * table, and exposes the calibration-related entries as numbers. FillFromRawConfigLabel must run
 * first. It finds the column where the word DARKNESS begins and uses that column to split every
 * line into a value on the left and a parameter name on the right. The typed properties then look
 * up their own name in that shared table and parse the text on each read, returning 0 when the
 * name is absent. GetWebCaliratingSettings copies those parsed values into a
 * ZplWebCalibratingSettings object that builds the calibration command.
 */
using System;
using System.Collections.Generic;

namespace MelleVia.Printing.ZPL
{
	/// <summary>
	/// Минимальная информация по конфигурации принтера, которая
	/// достаточно для калибровки принтера.
	/// </summary>
	public class ZplConfigLabel
	{
		/// <summary>
		/// Получает длины этикетки
		/// </summary>
		public Int32 LabelLength
        {
            get
            {
				// Same lookup-or-zero pattern as every property below, so 0 stands for both "not
				// in the listing" and a real zero, and the same 0 comes back before
				// FillFromRawConfigLabel has ever run.
				if (_info.ContainsKey(LABEL_LENGTH))
				{
					// Int32.Parse accepts a signed integer only, so text such as "160" parses but
					// "160.5" or "160 DOTS" throws FormatException from this getter.
					return Int32.Parse(_info[LABEL_LENGTH]);
				}
				return 0;
            }
        }

		/// <summary>
		/// Получает настройку "взять метку" при калибровке.
		/// </summary>
		public Byte TakeLabel
        {
            get 
			{
				if (_info.ContainsKey(TAKE_LABEL))
				{
					// Byte.Parse limits these entries to whole numbers 0–255; text outside that
					// range throws OverflowException, and non-numeric text throws FormatException,
					// on every read.
					return Byte.Parse(_info[TAKE_LABEL]);
				}
				return 0;
			}
        }

		/// <summary>
		/// Получает настройку Web Sensor
		/// </summary>
		public Byte WebSensor
        {
            get 
			{
				if (_info.ContainsKey(WEB_SENSOR))
				{
					return Byte.Parse(_info[WEB_SENSOR]);
				}
				return 0;
			}
        }
		/// <summary>
		/// Получает настройку Media Sensor
		/// </summary>
		public Byte MediaSensor
        {
            get 
			{
				if (_info.ContainsKey(MEDIA_SENSOR))
				{
					return Byte.Parse(_info[MEDIA_SENSOR]);
				}
				return 0;
			}
        }
		/// <summary>
		/// получает уровень гейна на световой барьер.
		/// </summary>
		public Byte TransGain
        {
			get
			{
				if (_info.ContainsKey(TRANS_GAIN))
				{
					return Byte.Parse(_info[TRANS_GAIN]);
				}
				return 0;
			}
        }
		/// <summary>
		/// Получает уровень интенсивности светового барьера.
		/// </summary>
		public Byte TransBase
        {
            get
			{
				if (_info.ContainsKey(TRANS_BASE))
				{
					return Byte.Parse(_info[TRANS_BASE]);
				}
				return 0;
			}
        }
		/// <summary>
		/// Получает уровень яркости световго барьера.
		/// </summary>
		public Byte TransLed
        {
            get
			{
				if (_info.ContainsKey(TRANS_LED))
				{
					return Byte.Parse(_info[TRANS_LED]);
				}
				return 0;
			}
        }
		/// <summary>
		/// Получает яркость светодиода для датчика маркировки.
		/// </summary>
		public Byte MarkLed
        {
            get
			{
				if(_info.ContainsKey(MARK_LED))
				{
					return Byte.Parse(_info[MARK_LED]);
				}
				return 0;
			}
        }
		/// <summary>
		/// Получает уровень гейна для датчика маркировки
		/// </summary>
		public Byte MarkGain
        {
            get 
			{
				if (_info.ContainsKey(MARK_GAIN))
				{
					return Byte.Parse(_info[MARK_GAIN]);
				}
				return 0;
			}
        }
		/// <summary>
		/// Получает тип настроки "отметка"
		/// </summary>
		public Byte MarkSensor
        {
            get 
			{
				if (_info.ContainsKey(MARK_SENSOR))
				{
					return Byte.Parse(_info[MARK_SENSOR]);
				}
				return 0;
			}
        }
		/// <summary>
		/// Получает настройку "отметка медии"
		/// </summary>
		public Byte MarkMedSensor
        {
            get 
			{
				if (_info.ContainsKey(MARK_MED_SENSOR))
				{
					return Byte.Parse(_info[MARK_MED_SENSOR]);
				}
				return 0;
			}
        }
		/// <summary>
		/// Получает тип настройки датчика ленты риббона
		/// </summary>
		public Byte RibbonSensor
        {
            get 
			{
				if (_info.ContainsKey(RIBBON_SENSOR))
				{
					return Byte.Parse(_info[RIBBON_SENSOR]);
				}
				return 0;
			}
        }

		/// <summary>
		/// Получает уровень гейна для датчика ленты риббона
		/// </summary>
		public Byte RibbonGain
        {
            get
			{
				if (_info.ContainsKey(RIBBON_GAIN))
				{
					return Byte.Parse(_info[RIBBON_GAIN]);
				}
				return 0;
			}
        }

		/// <summary>
		/// Keys compare case-insensitively, so a name spelled in any case still matches the
		/// upper-case constants. The table is rebuilt only by FillFromRawConfigLabel and read by
		/// the properties.
		/// </summary>
		private Dictionary<string, string> _info = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

		/// <summary>
		/// A null configLabel throws NullReferenceException at the Split call, after the table has
		/// already been cleared.
		/// </summary>
		public void FillFromRawConfigLabel(string configLabel)
		{
			// Cleared before any early return, so a listing that cannot be parsed leaves an empty
			// table instead of values from an earlier call.
			_info.Clear();
			// Only CRLF separates lines; RemoveEmptyEntries drops blank lines, and text joined
			// only by a bare LF stays inside one field.
			string[] raw_fields = configLabel.Split( new string[] { "\r\n"}, StringSplitOptions.RemoveEmptyEntries );

			if (raw_fields == null || raw_fields.Length == 0)
			{
				return;
			}
			// The column where DARKNESS starts becomes the boundary between the value column and
			// the name column for every line.
			Int32 defPos = -1;
			foreach (string raw_field in raw_fields)
			{
				// The loop keeps the first line where DARKNESS appears after column 0. A match at
				// column 0 is rejected because it would leave no room for a value to its left.
				defPos = raw_field.IndexOf(DARKNESS);
				if (defPos > 0)
				{
					break;
				}
			}
			// If no line qualified, defPos holds the last line's result (-1 or 0), and the table
			// stays empty, so every property reads 0.
			if (defPos <= 0)
			{
				return;
			}
			foreach (string raw_field in raw_fields)
			{
				// A line shorter than the boundary column holds no name part and is skipped.
				if (raw_field.Length < defPos)
				{
					continue;
				}
				// With defPos 20, a line whose first 20 characters are spaces followed by "160"
				// and whose remainder is "LABEL LENGTH" yields value "160".
				string value = raw_field.Substring(0, defPos).Trim();
				// Trimming removes the padding, so the same line yields the key "LABEL LENGTH",
				// matching the LABEL_LENGTH constant.
				string name = raw_field.Substring(defPos).Trim();
				// The indexer assigns instead of adding, so a name that occurs on several lines
				// keeps the value from the last of them without throwing.
				_info[name] = value;
			}
		}
		/// <summary>
		/// Возвращает настройки принтера для калибровки из параметров конфигурации принтера.
		/// </summary>
		public ZplWebCalibratingSettings GetWebCaliratingSettings()
		{
			// Each property parses again here, so a missing entry becomes 0 and unparsable text
			// throws during this call. The Trans* values land in the Transmissive* properties.
			return new ZplWebCalibratingSettings()
			{
				LabelLength = LabelLength,
				MarkGain = MarkGain,
				MarkLed = MarkLed,
				MarkMedSensor = MarkMedSensor,
				MediaSensor = MediaSensor,
				RibbonGain = RibbonGain,
				RibbonSensor = RibbonSensor,
				TakeLabel = TakeLabel,
				TransmissiveBase = TransBase,
				TransmissiveGain = TransGain,
				TransmissiveLed = TransLed,
				WebSensor = WebSensor,
				MarkSensor = MarkSensor
			};
		}

		#region Names
		/// <summary>
		/// Besides naming a listing entry, DARKNESS marks the column split used in
		/// FillFromRawConfigLabel. The listing must therefore contain this word, spelled to match,
		/// for anything to parse.
		/// </summary>
		public const string DARKNESS = "DARKNESS";
		public const string PRINT_SPEED = "PRINT SPEED";
		public const string TEAR_OFF = "TEAR OFF";
		public const string PRINT_MODE = "PRINT MODE";
		public const string MEDIA_TYPE = "MEDIA TYPE";
		public const string SENSOR_SELECT = "SENSOR SELECT";
		public const string PRINT_METHOD = "PRINT METHOD";
		public const string PRINT_WIDTH = "PRINT WIDTH";
		/// <summary>
		/// The only name read as Int32 rather than Byte; it feeds LabelLength.
		/// </summary>
		public const string LABEL_LENGTH = "LABEL LENGTH";
		public const string PRINT_HEAD_ID = "PRINT HEAD ID";
		public const string MAXIMUM_LENGTH = "MAXIMUM LENGTH";
		public const string EARLY_WARNING = "EARLY WARNING";
		public const string USB_COMM = "USB COMM.";
		public const string PARALLEL_COMM = "PARALLEL COMM.";
		public const string SERIAL_COMM = "SERIAL COMM.";
		public const string BAUD = "BAUD";
		public const string DATA_BITS = "DATA BITS";
		public const string PARITY = "PARITY";
		public const string HOST_HANDSHAKE = "HOST HANDSHAKE";
		public const string PROTOCOL = "PROTOCOL";
		public const string COMMUNICATIONS = "COMMUNICATIONS";
		public const string CONTROL_PREFIX = "CONTROL PREFIX";
		public const string FORMAT_PREFIX = "FORMAT PREFIX";
		public const string DELIMITER_CHAR = "DELIMITER CHAR";
		public const string ZPL_MODE = "ZPL MODE";
		public const string MEDIA_POWER_UP = "MEDIA POWER UP";
		public const string HEAD_CLOSE = "HEAD CLOSE";
		public const string BACKFEED = "BACKFEED";
		public const string LABEL_TOP = "LABEL TOP";
		public const string LEFT_POSITION = "LEFT POSITION";
		public const string REPRINT_MODE = "REPRINT MODE";
		/// <summary>
		/// WEB SENSOR through MARK LED are the names the calibration properties look up. The other
		/// constants are not read by the properties.
		/// </summary>
		public const string WEB_SENSOR = "WEB SENSOR";
		public const string MEDIA_SENSOR = "MEDIA SENSOR";
		public const string RIBBON_SENSOR = "RIBBON SENSOR";
		public const string TAKE_LABEL = "TAKE LABEL";
		public const string MARK_SENSOR = "MARK SENSOR";
		public const string MARK_MED_SENSOR = "MARK MED SENSOR";
		public const string TRANS_GAIN = "TRANS GAIN";
		public const string TRANS_BASE = "TRANS BASE";
		public const string TRANS_LED = "TRANS LED";
		public const string RIBBON_GAIN = "RIBBON GAIN";
		public const string MARK_GAIN = "MARK GAIN";
		public const string MARK_LED = "MARK LED";
		public const string MODES_ENABLED = "MODES ENABLED";
		public const string MODES_DISABLED = "MODES DISABLED";
		public const string RESOLUTION = "RESOLUTION";
		public const string LINK_OS_VERSION = "LINK-OS VERSION";
		public const string FIRMWARE = "FIRMWARE";
		public const string XML_SCHEMA = "XML SCHEMA";
		public const string HARDWARE_ID = "HARDWARE ID";
		public const string RAM = "RAM";
		public const string ONBOARD_FLASH = "ONBOARD FLASH";
		public const string FORMAT_CONVERT = "FORMAT CONVERT";
		public const string IDLE_DISPLAY = "IDLE DISPLAY";
		public const string RTC_DATE = "RTC DATE";
		public const string RTC_TIME = "RTC TIME";
		public const string ZBI = "ZBI";
		public const string ZBI_VERSION = "ZBI VERSION";
		public const string ZBI_STATUS = "ZBI STATUS";
		public const string RFID_READER = "RFID READER";
		public const string RFID_HW_VERSION = "RFID HW VERSION";
		public const string RFID_FW_VERSION = "RFID FW VERSION";
		public const string RFID_REGION_CODE = "RFID REGION CODE";
		public const string RFID_COUNTRY_CODE = "RFID COUNTRY CODE";
		public const string RFID_ERR_STATUS = "RFID ERR STATUS";
		public const string RFID_READ_PWR = "RFID READ PWR";
		public const string RFID_WRITE_PWR = "RFID WRITE PWR";
		public const string PROG_POSITION = "PROG. POSITION";
		public const string RFID_VALID_CTR = "RFID VALID CTR";
		public const string RFID_VOID_CTR = "RFID VOID CTR";
		public const string ADAPTIVE_ANTENNA = "ADAPTIVE ANTENNA";
		public const string RFID_ANTENNA = "RFID ANTENNA";
		public const string SLOT_1 = "SLOT 1";
		public const string SLOT_2 = "SLOT 2";
		public const string MASS_STORAGE_COUNT = "MASS STORAGE COUNT";
		public const string HID_COUNT = "HID COUNT";
		public const string USB_HOST_LOCK_OUT = "USB HOST LOCK OUT";

		/// <summary>
		/// Holds the name constants in the order they are declared above.
		/// </summary>
		private static string[] ParamNames = new string[]
		{
			DARKNESS, PRINT_SPEED, TEAR_OFF, PRINT_MODE, MEDIA_TYPE, SENSOR_SELECT, PRINT_METHOD, PRINT_WIDTH,
			LABEL_LENGTH, PRINT_HEAD_ID, MAXIMUM_LENGTH, EARLY_WARNING, USB_COMM, PARALLEL_COMM, SERIAL_COMM,
			BAUD, DATA_BITS, PARITY, HOST_HANDSHAKE, PROTOCOL, COMMUNICATIONS, CONTROL_PREFIX, FORMAT_PREFIX,
			DELIMITER_CHAR, ZPL_MODE, MEDIA_POWER_UP, HEAD_CLOSE, BACKFEED, LABEL_TOP, LEFT_POSITION,
			REPRINT_MODE, WEB_SENSOR, MEDIA_SENSOR, RIBBON_SENSOR, TAKE_LABEL, MARK_SENSOR, MARK_MED_SENSOR,
			TRANS_GAIN, TRANS_BASE, TRANS_LED, RIBBON_GAIN, MARK_GAIN, MARK_LED, MODES_ENABLED, MODES_DISABLED,
			RESOLUTION, LINK_OS_VERSION, FIRMWARE, XML_SCHEMA, HARDWARE_ID, RAM, ONBOARD_FLASH, FORMAT_CONVERT,
			IDLE_DISPLAY, RTC_DATE, RTC_TIME, ZBI, ZBI_VERSION, ZBI_STATUS, RFID_READER, RFID_HW_VERSION,
			RFID_FW_VERSION, RFID_REGION_CODE, RFID_COUNTRY_CODE, RFID_ERR_STATUS, RFID_READ_PWR, RFID_WRITE_PWR,
			PROG_POSITION, RFID_VALID_CTR, RFID_VOID_CTR, ADAPTIVE_ANTENNA, RFID_ANTENNA, SLOT_1, SLOT_2,
			MASS_STORAGE_COUNT, HID_COUNT, USB_HOST_LOCK_OUT
		};
		
		#endregion
	}
}
