/*
 * Implements IDocumentStorage by forwarding each call unchanged to the static methods of
 * Alnotor.Warehouse.DataStorage, so the proxy holds no state of its own.
 */
using System.Collections.Generic;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik.Server
{
	public class DocStorageProxy : IDocumentStorage
	{
		#region IDocumentStorage Members

		public string[] SetDocumentsInternal(ICollection<Document> loadedDocs, bool checkForDemo, string deviceInfoXml)
		{
			return Alnotor.Warehouse.DataStorage.SetDocumentsInternal(loadedDocs, checkForDemo, deviceInfoXml);
		}

		public void RaiseRemoveDocumentEvent(string[] ids, string clientIp)
		{
			Alnotor.Warehouse.DataStorage.RaiseRemoveDocumentEvent(ids, clientIp);
		}

		public void RemoveDocument(Document storageDoc, string documentId)
		{
			// Always passes false as DataStorage.RemoveDocument's third argument.
			Alnotor.Warehouse.DataStorage.RemoveDocument(storageDoc, documentId, false);
		}

		#endregion
	}
}
