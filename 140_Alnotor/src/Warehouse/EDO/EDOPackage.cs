
/*
 * Holds a document ID and file name, both private properties.
 */
namespace Alnotor.Warehouse.EDO {
	public class EDOPackage {
		string DocumentID { get; set; }
		string FileName { get; set; }
	}
}
