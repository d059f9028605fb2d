// The model interfaces of 140 that no other copy of the model holds, moved here from WarehouseInterfaces.cs
// so that the Alnotor.Warehouse.Com assembly compiles them (the rest of that file repeats 115's
// Interfaces.generated.cs).

namespace Alnotor.Warehouse
{
	public interface IDocumentLinesFilter
	{
		bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields);

		int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields);

		DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields);
	}

	public interface ISearchable
	{
		bool IsIndexedField(string fieldName);

		System.Collections.IList SearchByField(string fieldName, object value);

		object SearchFirstByField(string fieldName, object value);
	}

	internal interface ISelectionInfoHolder
	{
		DocumentQuerySelectionInfo SelectionInfo { get; }
	}

	public interface IServerHostedItem
	{
		string Uid { get; }
	}
}
