using System;

namespace Alnotor.MOTP
{
	public class Utils
	{
		/// <summary>
		/// Декодирование МРП, записанной в МОТП
		/// </summary>
		/// <param name="value">Значение, считанное из МОТП</param>
		/// <returns>Декодированное значение МРП</returns>
		public static decimal GetMRP(string value)
		{
			// Null or empty input gives a price of 0.
			if (String.IsNullOrEmpty(value)) return 0;
			// Only the first four characters are decoded; longer input is cut and shorter input is
			// passed as is.
			var motpValue = value.Length > 4 ? value.Substring(0, 4) : value;
			// The decoded value is in hundredths, so a decoded 12345 gives 123.45.
			return SharedUtil.Mrp.MrpEncoder.Decode(motpValue) / 100m;
		}
	}
}
