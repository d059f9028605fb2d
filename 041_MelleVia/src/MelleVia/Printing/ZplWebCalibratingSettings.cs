using System.Text;
using MelleVia.Printing.ZPL;

namespace MelleVia.Printing
{
	/// <summary>
	/// Настройки принтера для проведения автоматической калибровки с web-сенсором
	/// </summary>
	public class ZplWebCalibratingSettings
	{
		/// <summary>
		/// Plain holder for the values read from the printout; all fields default to 0 until set.
		/// </summary>
		private byte _webSensor;
		private byte _mediaSensor;
		private byte _ribbonSensor;

		private byte _ribbonGain;
		private byte _markSensor;
		private byte _markMedSensor;

		private byte _markLed;
		private byte _markGain;
		private byte _transmissiveGain;

		private byte _transmissiveBase;
		private byte _transmissiveLed;
		private byte _takeLabel;

		private int _labelLength;
		/// <summary>
		/// Получает Web сенсор для калибровки.
		/// </summary>
		public byte WebSensor
		{
			get { return _webSensor; }
			set { _webSensor = value; }
		}
		/// <summary>
		/// Получает Гейн для светового барьера.
		/// </summary>
		public byte TransmissiveGain
		{
			get { return _transmissiveGain; }
			set { _transmissiveGain = value; }
		}
		/// <summary>
		/// Получает яркость светодиода для датчкиа маркировки.
		/// </summary>
		public byte MarkLed
		{
			get { return _markLed; }
			set { _markLed = value; }
		}
		/// <summary>
		/// Получает сенсор ленты риббона для калибровки.
		/// </summary>
		public byte RibbonSensor
		{
			get { return _ribbonSensor; }
			set { _ribbonSensor = value; }
		}

		/// <summary>
		/// Получает гейн на датчик ленты риббона.
		/// </summary>
		public byte RibbonGain
		{
			get { return _ribbonGain; }
			set { _ribbonGain = value; }
		}
		/// <summary>
		/// Получает гейн для датчика маркировки.
		/// </summary>
		public byte MarkGain
		{
			get { return _markGain; }
			set { _markGain = value; }
		}
		/// <summary>
		/// Получает медиа сенсор для калибровки.
		/// </summary>
		public byte MediaSensor
		{
			get { return _mediaSensor; }
			set { _mediaSensor = value; }
		}

		/// <summary>
		/// Получает параметра "Захват/выброс этикетки"
		/// </summary>
		public byte TakeLabel
		{
			get { return _takeLabel; }
			set { _takeLabel = value; }
		}

		/// <summary>
		/// Получает сенсор маркировки медии для калибровки.
		/// </summary>
		public byte MarkMedSensor
		{
			get { return _markMedSensor; }
			set { _markMedSensor = value; }
		}

		/// <summary>
		/// Получает уровень интенсивности светового барьера
		/// </summary>
		public byte TransmissiveBase
		{
			get { return _transmissiveBase; }
			set { _transmissiveBase = value; }
		}

		/// <summary>
		/// Получает уровень яркости светового барьера
		/// </summary>
		public byte TransmissiveLed
		{
			get { return _transmissiveLed; }
			set { _transmissiveLed = value; }
		}

		public int LabelLength
		{
			get { return _labelLength; }
			set { _labelLength = value; }
		}

		public byte MarkSensor
		{
			get { return _markSensor; }
			set { _markSensor = value; }
		}

		/// <summary>
		/// Возвращает сформированную Zpl-команду калибровки принтера в соответствии с параметрами настройки.
		/// </summary>
		public string GetZplLabel()
		{
			StringBuilder result = new StringBuilder();
			// The two zero arguments are passed as literals rather than from settings; TakeLabel,
			// RibbonGain, MarkGain and TransmissiveGain are not used in the generated commands.
			result.Append(ZplCommand.Instance.MediaSensors(this.WebSensor, this.MediaSensor, this.RibbonSensor,
				this.LabelLength, 0, 0, this.MarkSensor, this.MarkMedSensor, this.MarkLed));
			// Commands are appended in this order: sensor setup first, then transmissive baseline,
			// then transmissive brightness.
			result.Append(ZplCommand.Instance.TransmissiveSensorBaseLine(this.TransmissiveBase));
			result.Append(ZplCommand.Instance.TransmissiveSensorBrightness(this.TransmissiveLed));
			return result.ToString();
		}
	}
}
