using System;

namespace MelleVia.GS1
{
	/// <summary>
	/// Enum helper class to EpcScheme
	/// </summary>
	public static class EPCSchemeHelper
	{
		/// <summary>
		/// get need for add serial part
		/// </summary>
		/// <param name="scheme">scheme</param>
		/// <returns>need add serial part</returns>
		public static Boolean NeedAddSerialToURI( EpcScheme scheme )
		{
			switch( scheme )
			{
				// These schemes carry no separate serial component in the URI.
				case EpcScheme.SSCC:
				case EpcScheme.SGLN:
				case EpcScheme.GSRN:
					return false;

				default:
					return true;
			}
		}

		/// <summary>
		/// Get EPC Tag URI 
		/// </summary>
		/// <param name="scheme">EPC Scheme</param>
		/// <returns>EPC URI schema</returns>
		public static String GetEPCTagURIPrefix( EpcScheme scheme )
		{
			// 96 bits is the default length when the caller gives none.
			return GetEPCTagURIPrefix( scheme, 96 );
		}

		/// <summary>
		/// Get EPC Tag URI 
		/// </summary>
		/// <param name="scheme">EPC Scheme</param>
		/// <param name="bitLength">EPC Bit length 64 | 96 | 198</param>
		/// <returns>EPC URI schema</returns>
		public static String GetEPCTagURIPrefix( EpcScheme scheme, int bitLength )
		{
			// The prefix is the lower-cased enum name, so renaming an EpcScheme member changes the
			// URI.
			String retval = scheme.ToString().ToLower();

			switch( scheme )
			{
				// Only these schemes get a bit-length suffix, for example "sgtin-96"; bitLength is
				// appended as given and is not checked.
				case EpcScheme.SGTIN:
				case EpcScheme.SSCC:
				case EpcScheme.GRAI:
				case EpcScheme.GIAI:
				case EpcScheme.GDTI:
					retval += "-" + bitLength.ToString();
					break;
			}

			return retval;
		}
	}
}
