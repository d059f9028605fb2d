/*
 * Shared connectivity types: what a connector does on timeout, how application names are matched,
 * and the server event kinds that handlers are registered for. Also declares the interfaces every
 * connector exposes (an Id and an Enabled switch) and the extended one that adds a timeout and
 * per-action display text and result types.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity
{
    [ComVisible(false)]
    public enum TimeoutBehavaior : int
    {
        ThrowException,
        ReInvoke,
    }

    public enum AppNameMatchingType : int
    {
        Exact,
        WildCard,
        RegEx,
    }

    [Flags]
    public enum EventType : int
    {
        /// <summary>
        /// AllEvents is 0 and ErrorProcessor is 32768, set apart from the numbered events 1 to 25.
        /// </summary>
        AllEvents = 0,

		//Warehouse documents
        GetDocument=1,
        DocumentFinished=2,
        DocumentAppointed=3,
        ListDocuments=4,
		
        TableRequest=5,
        ProductNotFound=6,
        ProductsNotFound=7,

		DocumentAdded=8,
        DocumentAdding=9,
        DocumentAppointing=10,
        DocumentChanged=11,
        DocumentReleased=12,
        DocumentRemoved=13,
        
		ListProducts=14,
        GetProductByPartOfName = 15, //Poisk tovarov po podstroke
        EnvironmentUpdated=16,
        GetCellById=17,
		GetCellByBarcode=18,

        BeginProductsUploading=19,
		ProductUploading=20,
		ProductsUploaded=21,
		BeginTableUploading=22,
		RowUploading=23,
		TableUploaded=24,
        LicenseUploaded=25,

        ErrorProcessor=32768,
    }

    [ComVisible(false)]
    public interface IConnectivityBase
    {
        string Id { get; }
        bool Enabled { get; set; }
    }

    [Guid("47EEB47D-4104-4db5-A255-AC5CF5D78CAE")]
    [ComVisible(false)]
    public interface IConnector : IConnectivityBase
    {
        int Timeout { get; set; }
        /// <summary>
        /// Held as a string, unlike the TimeoutBehavaior enum declared above.
        /// </summary>
        string TimeoutBehavaior { get; set; }

        string GetDisplayTextForAction(InvokeMethodAction action);
        Type GetResultType(InvokeMethodAction action);
    }

    [Obsolete()]
    public enum FlowDirection : int
    {
        FromSmarts = 0,
        ToSmarts = 1,
    }
}
