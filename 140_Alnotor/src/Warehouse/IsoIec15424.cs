/*
 * Strips a three-character prefix of ']', a letter and a digit from scanned barcodes; "]C1"
 * payloads are also passed through Ean128.Format.
 */
using System;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Spezialts/spec/ - http://www.aimglobal.org/technologies/symbologies/Symbologies_Spec.zip 
	/// </summary>
	public class IsoIec15424
	{
		public static bool IsCompatible(string barcode)
		{
			if (string.IsNullOrEmpty(barcode) || barcode.Length <= 3)
			{
				return false;
			}
			// Length above 3 makes indices 1 and 2 valid and leaves a payload, e.g. "]C1x".
			if (barcode.StartsWith("]") && char.IsLetter(barcode[1]) && char.IsDigit(barcode[2]))
			{
				return true;
			}
			return false;
		}

		public static string Parse(string barcode)
		{
			if (barcode.StartsWith("]C1"))
			{
				string bc = barcode.Substring(3);
				string cbc = Ean128.Format(bc);
				// An empty formatting result falls back to the raw payload.
				if (string.IsNullOrEmpty(cbc))
				{
					cbc = bc;
				}
				return cbc;
			}
			// Other prefixes are simply dropped, e.g. "]E0123" gives "123".
			return barcode.Substring(3);
		}
	}
}
