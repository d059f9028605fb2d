using System.Linq;
using Alnotor.Core;
using MelleVia.KIZ.DB;
using MelleVia.KIZ.DB.Abstract;
using MelleVia.KIZ.DB.IncomingDocs;
using MelleVia.KIZ.DB.ReferenceBooks;

namespace MelleVia.KIZ.DB.Helpers
{
	public static class DocumentsHelper
	{
		internal static MarcyroniaExchangeDocument GetLastExchangeDocument(ICanExchangeWithGism docWhichCanExchangeWithGism)
		{
			// Returns null when no exchange document carries the recorded DocID.
			return docWhichCanExchangeWithGism.ExchangeDocuments.FirstOrDefault(x => x.DocID == docWhichCanExchangeWithGism.LastExchangeDocument_DocID);
		}

		/// <summary>
		/// Проверяет можно ли редактировать документ на основании его состояния
		/// Может быть как в документах непосредственно отправляемых в Маркировку, так и в документах,
		/// которые используют документы выше отправленные в Маркировку, даже если сами они еще не отправлялись.
		/// В подобных документах можно редактировать любые данные кроме данных для отправки в Маркировку,
		/// например маркируемые товары можно добавлять, удалять или изменить ИНФО состояние.
		/// </summary>
		/// <param name="docWhichCanExchangeWithGism"></param>
		/// <returns>
		/// <c>true</c> если последний связанный обменный документ отсутствует
		/// или находится в состоянии Created, Canceled или Error
		/// </returns>
		public static bool CanEditDocument(ICanExchangeWithGism docWhichCanExchangeWithGism)
		{
			// A null document also counts as editable, because the null-conditional makes the
			// first test true.
			if (docWhichCanExchangeWithGism?.LastExchangeDocument == null ||
				docWhichCanExchangeWithGism.LastExchangeDocument.State == MarcyroniaExchangeDocumentStates.Created ||
				docWhichCanExchangeWithGism.LastExchangeDocument.State == MarcyroniaExchangeDocumentStates.Canceled ||
				docWhichCanExchangeWithGism.LastExchangeDocument.State == MarcyroniaExchangeDocumentStates.Error)
				return true;

			return false;
		}

		/// <summary>
		/// Если в родительском документе все дочерние документы можно редактировать
		/// то родительский тоже можно.
		/// Также если не пройдены верификации на состояния пораждённые WAIT_FOR_PREVIOUS
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public static bool CanEditDocument(IParentDocument document)
		{
			// An empty Children list makes this true, since All holds for no elements. A child
			// waiting for a previous document is editable here even though the single-document
			// overload rejects that state.
			return document.Children.All(x => CanEditDocument((ICanExchangeWithGism)x) || x.LastExchangeDocument?.State == MarcyroniaExchangeDocumentStates.WaitForPrevious);
		}

		internal static void AddExchangeDocument(MarcyroniaExchangeDocument exchangeDoc, ICanExchangeWithGism docWhichCanExchangeWithGism)
		{
			// Copies the owner's identity and row count onto the exchange document before linking
			// it.
			exchangeDoc.ParentId = docWhichCanExchangeWithGism.Id;
			exchangeDoc.ParentDocumentType = docWhichCanExchangeWithGism.DocumentType;
			exchangeDoc.Title = docWhichCanExchangeWithGism.DocumentTitle;
			exchangeDoc.RowCount = docWhichCanExchangeWithGism.RowCount;
			docWhichCanExchangeWithGism.ExchangeDocuments.Add(exchangeDoc);
			// Must follow the Add so the last-document pointer names an exchange document already
			// in the collection.
			docWhichCanExchangeWithGism.LastExchangeDocument_DocID = exchangeDoc.DocID;
		}

		internal static string GetTitle(IDocument document)
		{
			// Dots separate the time parts, e.g. "Order 05.03.2021 14.07.09".
			return $"{document.DocumentTypeString} {document.CreateDateTime:dd.MM.yyyy HH.mm.ss}";
		}
	}
}
