/*
 * Declares three enums, all hidden from COM: an object kind (array or value list), a version with
 * an Unknown member, and an action kind.
 */
namespace Alnotor.Connectivity.OneC
{
	[System.Runtime.InteropServices.ComVisible(false)]
    public enum OneCObjectType
    {
        Array,
        ValueList
    }

	[System.Runtime.InteropServices.ComVisible(false)]
    public enum OneCVersion
    {
        v7,
        v8,
        Unknown
    }

	[System.Runtime.InteropServices.ComVisible(false)]
    public enum OneCActions
    {
        ListSize,
        GetValue,
        TableRowsCount
    }
}
