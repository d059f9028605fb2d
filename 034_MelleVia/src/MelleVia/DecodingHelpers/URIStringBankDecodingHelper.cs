/*
 * Decodes a colon-separated EPC URI for the SSCC and SGTIN schemes into an Epc wrapped in a
 * BankDecodingResultNode. DecodeEPCTagIdGs1ISO finds the scheme key, splits the segment after it
 * on dots and hands the pieces to the matching private decoder, which fills in the result fields;
 * the other overrides return null. Any exception raised during decoding, including a parse
 * failure, becomes an error result instead of propagating. Access goes through the lazily created
 * Instance, because the constructor is private.
 */
using System;
using MelleVia.BinaryCoding;
using MelleVia.DecodingHelpers;
using MelleVia.GS1;

namespace MelleVia.DecodingHelpers
{
	/// <summary>
	/// Декодер URI-строковых данных.
	/// Однако, т.к. реально по этой схеме могут быть закодированы разные стандарты GS1 и прочие,
	/// поддержка реально имеется только для конкретного случая - URI Epc 
	/// Инстанцировать напрямую нельзя, использовать как Instance.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class URIStringBankDecodingHelper : BankDecodingHelperBase
	{
		static URIStringBankDecodingHelper _instance;
		private URIStringBankDecodingHelper() { }

		public static URIStringBankDecodingHelper Instance {
			get {
				if (_instance == null) {
					_instance = new URIStringBankDecodingHelper();
				}
				return _instance;
			}
		}

		#region implementation
		public override BankDecodingResultNode DecodeEPCFull(string data)
		{
			return null;
		}

		public override BankDecodingResultNode DecodeEPCTagIdGs1ISO(string data, bool isEpc)
		{
			// Only EPC data is handled; for any other data no node is created at all.
			if (!isEpc) {
				return null;
			}
			BankDecodingResultNode result = new BankDecodingResultNode();
			result.Data = data;
			result.DecodeMethod = BankDecodingMethod.EpcTagIdGS1;
			result.ConvertorType = BankDecodingDataType.Uri;
			try {
				// Lower-casing lets "sscc" and "sgtin" match whatever case the URI uses. The
				// serial text keeps its case.
				string[] keys = data.ToLower().Split(new char[] { ':' });
				string[] parts = data.Split(new char[] { ':' });
				int sgtinStart = -1;
				// SSCC is checked first, so a URI that contains both keys is decoded as SSCC.
				if ((sgtinStart = Array.IndexOf(keys, "sscc")) >= 0) {
					// The key must not be the last segment, because the digits follow it: for
					// "urn:epc:id:sscc:1234567.89" the key is at index 3 and parts[4] holds the
					// data.
					if (sgtinStart >= parts.Length - 1) {
						throw new Exception("Недостаточно информации для декодирования");
					}
					string[] sgtinParts = parts[sgtinStart + 1].Split(new char[] { '.' });
					DecodeSSCCInternal(sgtinParts, result);
				} else {
					sgtinStart = Array.IndexOf(keys, "sgtin");
					if (sgtinStart >= parts.Length - 1) {
						throw new Exception("Недостаточно информации для декодирования");
					}
					string[] sgtinParts = parts[sgtinStart + 1].Split(new char[] { '.' });
					DecodeSGTINInternal(sgtinParts, result);
				}
			} catch (Exception e) {
				result.SetErrorResult(e.Message);
			}
			return result;
		}

		private void DecodeSGTINInternal(string[] parts, BankDecodingResultNode result)
		{
			if (parts.Length < 3) {
				throw new Exception("Недостаточно данных для распознавания SGTIN");
			}
			Epc e = null;
			// Three pieces mean company prefix, product code and serial, with filter 1 assumed,
			// while four pieces put the filter first. For "1234567.123456.42" this gives prefix
			// 1234567, product 123456 and serial "42"; any pieces past the fourth are ignored.
			if (parts.Length == 3) {
				ulong companyPrefix = ulong.Parse(parts[0]);
				uint productCode = uint.Parse(parts[1]);
				string serialNumber = parts[2];
				e = Epc.FromSGTIN(1, companyPrefix, productCode, serialNumber);
			} else {
				byte filter = byte.Parse(parts[0]);
				ulong companyPrefix = ulong.Parse(parts[1]);
				uint productCode = uint.Parse(parts[2]);
				string serialNumber = parts[3];
				e = Epc.FromSGTIN(filter, companyPrefix, productCode, serialNumber);
			}

			result.Result = BankDecodingStringFormat.Instance.FormatObjectIdentity(e);
			result.ResultDescription = result.Result;
			result.ResultObject = e;
			result.ResultIsOK = true;
		}

		private void DecodeSSCCInternal(string[] parts, BankDecodingResultNode result)
		{
			if (parts.Length < 2) {
				throw new Exception("Недостаточно данных для распознавания SCC");
			}
			Epc e = null;
			// Two pieces mean prefix and serial reference, with filter 2 assumed, while three or
			// more put the filter first and ignore anything after the third.
			if (parts.Length == 2) {
				ulong companyPrefix = ulong.Parse(parts[0]);
				ulong serialReference = ulong.Parse(parts[1]);
				e = Epc.FromSSCC(2, companyPrefix, serialReference);
			} else {
				byte filter = byte.Parse(parts[0]);
				ulong companyPrefix = ulong.Parse(parts[1]);
				ulong serialReference = ulong.Parse(parts[2]);
				e = Epc.FromSSCC(filter, companyPrefix, serialReference);
			}

			result.Result = BankDecodingStringFormat.Instance.FormatObjectIdentity(e);
			result.ResultDescription = result.Result;
			result.ResultObject = e;
			result.ResultIsOK = true;
		}

		public override BankDecodingResultNode DecodeEPCTagIdPC(string data)
		{
			return null;
		}

		public override BankDecodingResultNode DecodeTID(string data)
		{
			return null;
		}
		#endregion
	}
}
