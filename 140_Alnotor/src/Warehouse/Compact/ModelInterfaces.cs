// The Alnotor.Warehouse.Compact interfaces the model (Alnotor.Warehouse.Com) implements and calls, moved here
// from CompactInterfaces.cs (the client's interfaces stay there).
using System;
using Alnotor.Barcoding;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.Compact
{
	public interface IProductsAccessor : IDisposable
	{
		int Count { get; }

		string Version { get; }

		string SubVersion { get; }

		void ClearCache();

		bool ContainsWithId(string id);

		Product FindById(string id);

		Product FindByIndex(int index);

		PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase);

		/// <summary>
		/// FindByPackingBarcode and FindByProductBarcode each accept either parsed BarcodeData or a
		/// raw string.
		/// </summary>
		PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick);

		PackedProductCollection FindByPackingBarcode(string barcode, bool quick);

		PackedProductCollection FindByProductBarcode(BarcodeData barcodeData, bool quick);

		PackedProductCollection FindByProductBarcode(string barcode, bool quick);

		bool IsLookupSearchAvailable();

		System.Collections.IList SearchInLookup(string query, bool onlyInNames);
	}

	/// <summary>
	/// Inside Alnotor.Warehouse.Compact, this name is found before System.Linq.IQueryable from any
	/// using directive. In other namespaces of the assembly that import both, the short name is
	/// ambiguous.
	/// </summary>
	internal interface IQueryable
	{
		System.Collections.ICollection SelectLines(ILocalScope localScope, DocumentQuery dq);

		object SelectLine(ILocalScope localScope, DocumentQuery dq);

		int DeleteLines(ILocalScope localScope, DocumentQuery dq);
	}

	public interface IServerQueryObject
	{
		void FillQuery(DocumentQuery newdq, DocumentQuery olddq);
	}

	public interface ITable
	{
		DocumentTableInfo Info { get; }

		string Name { get; }

		int Count { get; }
	}
}
