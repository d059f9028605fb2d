using System.Collections.Generic;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// A converter an application adds to a database's connection barcode (ConnectionBarcode.AddConverter):
	/// it rewrites the barcode text and may add connection strings. Written from ConnectionBarcode's calls.
	/// </summary>
	public interface IConnectionBarcodeConverter
	{
		string ConvertBarcode(string barcode);

		List<string> AddAdditionalConnectionString(List<string> connectionStrings);
	}
}
