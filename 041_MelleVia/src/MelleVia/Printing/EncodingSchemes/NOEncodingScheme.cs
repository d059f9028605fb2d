using System;
using System.Collections.Generic;
using System.Drawing;

using Alnotor.DataCollection.Xml;

namespace MelleVia.Printing.EncodingSchemes
{
	/// <summary>
	/// Схема без RFID кодирования: этикетка только печатается.
	/// </summary>
	public class NOEncodingScheme : EncodingScheme
	{
		#region Статичные данные

		internal static IEnumerable<EncodingScheme> GetDefaultVariations()
		{
			// The only variation; its Id and Name are assigned here since the class sets neither
			// itself.
			return new List<EncodingScheme> {
				new MelleVia.Printing.EncodingSchemes.NOEncodingScheme { Id = "NOENCODING", Name = "Печать без RFID кодирования" }
			};
		}

		#endregion

		public NOEncodingScheme()
		{
			EncodingObject = "";
		}

		public override string Id { get; protected set; }
		[XmlSerializable(XmlSerializationType.None)]
		public override string Name { get; protected set; }
		[XmlSerializable(XmlSerializationType.None)]
		public override string[] LicenseLimitationKeys { get { return new string[0]; } }
		public override bool NeedReadTID { get { return false; } }

		#region Метод Encode (перегрузка)

		/// <summary>
		/// Упаковать заданные данные в новый тег
		/// </summary>
		/// <param name="tid">TID памяти, или TID представление тега для записи</param>
		/// <param name="label">Этикетка для декодирования</param>
		/// <returns>Данные для записи, или null, если кодирование данных невозможно</returns>
		public override EncodingResult Encode(RfidTag.TID_BANK tid, Bitmap label)
		{
			// Callers must not pass this scheme to encoding; it has no tag data to produce.
			throw new NotSupportedException("Схема не поддерживает кодирование.");
		}

		#endregion //Encode

		protected override ZXing.Result[] Decode(Bitmap image)
		{
			// Label images are never decoded for this scheme, so any call here is an error.
			throw new NotSupportedException("Схема не поддерживает декодирование этикетки.");
		}
	}
}
