/*
 * Models a warehouse document as an expandable entity. It holds header attributes, per-user
 * processing states, document tables and two line lists: declared lines, which are the task, and
 * current lines, which record what was done. CommitItem narrows the declared lines with sorted
 * filters, then CommitDeclared spreads the scanned quantity over them and records each piece
 * through CommitCurrent as a current line bound by BindedLine. The DeleteItem overloads undo this,
 * subtracting from the bound declared line. The XML constructor and WriteObjectData load and save
 * everything, reporting progress through static counters that all instances share.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Guid fixes the COM identity of the type, and the other attributes attach the entity binding
	/// name, a description and editor visibility used by the entity system.
	/// </summary>
	[EntityType(EntityTypeCode.Expandable)]
	[EntityBind("Alnotor.Warehouse.Document")]
	[Summary("Документ. Основная единица взаимодействия между учетной системой и пользователем. Содержит описание задания, назначенного к выполнению, и, собственно результат выполнения задания", "")]
	[Guid("240bce8e-7811-4c3d-994e-ea84638fec48")]
	[Intellisense(true)]
	public class Document : Expandable, IXmlSelfSerializable
	{
		#region NameNormalization

		/// <summary>
		/// Every file and folder name built below passes the id through this normalizer. The names
		/// of one document therefore depend only on Id and, for the typed variants, on
		/// DocumentTypeName.
		/// </summary>
		private static string NormalizeDocumentName(string docName)
		{

			return FileNameNormalizer.NormalizeFileNameString(docName);
		}

		#endregion


		#region SpecialFunctions

		// Обратите внимание, что данный метод предполагает, что Ид документа настроен.
		// Т.∎ если документ слишком долго обрабатывался или возникала ошибка при открытии, 
		// имя файла может не соответствовать фактическому ид документа.

		/// <summary>Получить название файла для общего сохранения документа.</summary>
		/// <returns>Название файла.</returns>
		[ComVisible(false), Intellisense(false)]
		public string GetCommonDocumentFileName()
		{
			// For an id "A1" that normalizes to itself this gives "doc_A1.xml". The track, backup
			// and common attachments-folder names use the same "doc_" stem, so all files of one
			// document group together.
			return GetCommonDocumentFileNameWithoutExt(Id) + ".xml";
		}

		/// <summary>Получить название файла для общего сохранения истории изменений документа.</summary>
		/// <returns>Название файла.</returns>
		[ComVisible(false), Intellisense(false)]
		public string GetCommonTrackDocumentFileName() //Only for documents
		{
			// Same stem as the common xml file with a ".track" extension, so the change history
			// sits beside the document file; for id "A1" this is "doc_A1.track".
			return "doc_" + NormalizeDocumentName(Id) + ".track";
		}
		
		/// <summary>Получить название файла архивной копии документа.</summary>
		/// <returns>Название файла.</returns>
		[ComVisible(false), Intellisense(false)]
		public string GetBackupDocumentFileName(string backupType)
		{
			// The current local time goes into the name, so backups of one document taken in
			// different seconds get different names. Two backups of the same type within one
			// second get the same name.
			DateTime date = DateTime.Now;
			// The result has the form
			// doc_<id>_<day.month.year_hour.minute.second>_<backupType>.xml. backupType is
			// appended as given, without normalization.
			return "doc_" + NormalizeDocumentName(Id) + string.Format("_{0}_{1}", date.ToString("dd.MM.yyyy_hh.mm.ss"), backupType) + ".xml";
		}

		/// <summary>
		/// Same naming as GetBackupDocumentFileName but with the ".track" extension. The clock is
		/// read separately here, so a document backup and a track backup made one after the other
		/// can carry different seconds.
		/// </summary>
		[ComVisible(false), Intellisense(false)]
		public string GetBackupTrackDocumentFileName(string backupType)
		{
			DateTime date = DateTime.Now;

			return "doc_" + NormalizeDocumentName(Id) + string.Format("_{0}_{1}", date.ToString("dd.MM.yyyy_hh.mm.ss"), backupType) + ".track";

		}
		/// <summary>Получить название файла для сохранения документа.</summary>
		/// <returns>Название файла.</returns>
		[ComVisible(false), Intellisense(false)]
		public string GetDocumentFileNameByDocumentType()
		{
			// Typed variant whose stem starts with DocumentTypeName instead of "doc". For example,
			// type "Receipt" and id "A1" give "Receipt_A1.xml". With no type set, DocumentTypeName
			// returns "", which gives "_A1.xml".
			return GetDocumentFileNameByDocumentTypeWithoutExt() + ".xml";
		}

		[ComVisible(false), Intellisense(false)]
		public string GetTempDocumentFileNameByDocumentType()
		{
			// Temporary name with a "tmp_" prefix and ".tmp" extension; only the id goes through
			// the normalizer, and the type name is used as it stands.
			return "tmp_" + DocumentTypeName + "_" + NormalizeDocumentName(Id) + ".tmp";
		}

		private string GetDocumentFileNameByDocumentTypeWithoutExt()
		{
			// Shared stem for the typed xml name and the typed attachments folder, so both follow
			// any change of Id or DocumentTypeName together.
			return DocumentTypeName + "_" + NormalizeDocumentName(Id);

		}

		private static string GetCommonDocumentFileNameWithoutExt(string id)
		{
			// Static so the static GetCommonDocumentAttachmentsPath overload can build names from
			// a bare id without a Document instance.
			return "doc_" + NormalizeDocumentName(id);
		}

		/// <summary>Получить название папки для сохранения приложений документа.</summary>
		/// <returns></returns>
		[ComVisible(false), Intellisense(false)]
		public string GetDocumentAttachmentsPathByDocumentType()
		{
			// Relative folder name ending in a backslash, so a file name can be appended directly;
			// for example "Receipt_A1\".
			return GetDocumentFileNameByDocumentTypeWithoutExt() + "\\";
		}


		/// <summary>Получить название папки сохранения приложений для документа</summary>
		/// <returns></returns>
		[ComVisible(false), Intellisense(false)]
		public string GetCommonDocumentAttachmentsPath()
		{
			// Instance form that passes this document's Id to the static overload.
			return GetCommonDocumentAttachmentsPath(Id);
		}

		/// <summary>Получить название папки сохранения приложений для документа</summary>
		/// <returns></returns>
		[ComVisible(false), Intellisense(false)]
		public static string GetCommonDocumentAttachmentsPath(string id)
		{
			// For id "A1" this gives "doc_A1\", the folder that pairs with "doc_A1.xml".
			return GetCommonDocumentFileNameWithoutExt(id) + "\\";
		}

		#endregion


		#region Attachments

		/// <summary>
		/// Created on the first read of Attachments, with this document passed as its owner.
		/// Nothing in this class resets it afterwards.
		/// </summary>
		private DocumentAttachments attachments;

		/// <summary>DocumentAttachments</summary>
		[XmlSerializable()]
		public DocumentAttachments Attachments
		{
			get
			{
				if (attachments == null)
				{
					attachments = new DocumentAttachments(this);
				}
				return attachments;
			}
		}

		#endregion


		#region static_document_counter
		/// <summary>
		/// Shared by all instances and only incremented. Each instance copies the value after its
		/// own increment and keeps it as a sequence number for the finalizer's log line.
		/// </summary>
		private static int _static_document_counter;
		private int _documentCounter;

		private void InitDocumentCounter()
		{
			// Atomic increment of the shared counter; the next line then reads the shared field
			// back into this instance's _documentCounter.
			System.Threading.Interlocked.Increment(ref _static_document_counter);
			_documentCounter = _static_document_counter;


		}

		/// <summary>
		/// Finalizer that only writes a debug log line with the instance number and id when the
		/// garbage collector reclaims the document.
		/// </summary>
		~Document()
		{
			Log.Write(string.Format("~Document instance counter={0}, id={1}", _documentCounter, id), Log.LogType.Debug);
		}
		
		#endregion

		#region Fields

		/// <summary>
		/// Defaults to construction time. The XML constructor overwrites it from the
		/// "lastChangeDate" attribute, or with createDate when that attribute cannot be read as a
		/// date.
		/// </summary>
		private DateTime lastChangeDate = DateTime.Now;

		/// <summary>
		/// Declared lines describe the task; current lines record what was done. A current line may
		/// point to a declared line through BindedLine. The commit and delete methods change that
		/// declared line's CurrentQuantity by the same amount, converted to its packing, whenever
		/// they add or remove bound current quantity.
		/// </summary>
		private DocumentItemCollection declaredItems = new DocumentItemCollection();
		private DocumentItemCollection currentItems = new DocumentItemCollection();

		private string id;

		/// <summary>
		/// Backing field for DocDescription, created on first use. Several setters below copy their
		/// new value into it only when it already exists.
		/// </summary>
		private DocumentDescription connectedDescription;

		private string name;

		private string appointment;

		private string userId;
		private string userName;

		private DateTime createDate;
		private string documentTypeName;

		private string warehouseId;
		private string barcode;
		private int priority;

		private string description;
		private bool distributeByBarcode;

		private DocumentTableCollection tables = new DocumentTableCollection();

		/// <summary>
		/// The device fields start empty, and their setters turn null into "". WriteObjectData
		/// replaces DeviceId and deviceName with the running device's values before saving.
		/// </summary>
		private string deviceId = "";
		private string deviceName = "";
		private string deviceIP = "";
		/// <summary>
		/// Starts at 2, and the XML constructor replaces a loaded 0 with 2. A document therefore
		/// never holds 0 after construction or loading.
		/// </summary>
		private int licenseStatus = 2;
		/// <summary>
		/// When true the document is treated as held on the server. Row change tracking is not
		/// attached, and CreatedOnPDA returns false.
		/// </summary>
		private bool serverHosted;

		/// <summary>
		/// Holds one DocumentState per user id. Modified, InProcess and Finished report true when
		/// any user's state has the flag set.
		/// </summary>
		private DocumentStateCollection states = new DocumentStateCollection();

		private ErrorCollection errors = new ErrorCollection();

		#endregion

		/// <summary> The errors of the document's processing (ErrorAddAction adds them), written after its lines when there are any. </summary>
		public ErrorCollection Errors
		{
			get { return errors; }
		}

		private ClassificatorUsingCollection classificatorUsings = new ClassificatorUsingCollection();

		/// <summary> The classificators given to the document's objects by their ids (SetClassificatorAction adds them, ClassificatorCondition reads them), written after the errors when there are any. </summary>
		public ClassificatorUsingCollection ClassificatorUsings
		{
			get { return classificatorUsings; }
		}

		private ClassificatorCollection classificators = new ClassificatorCollection();

		/// <summary> The document's own classificators, looked up after the classificators book's. </summary>
		public ClassificatorCollection Classificators
		{
			get { return classificators; }
		}

		private StringCollection classificatorIds = new StringCollection();

		/// <summary> The ids of the document's classificators (ClassificatorCondition). </summary>
		public StringCollection ClassificatorIds
		{
			get { return classificatorIds; }
		}

		/// <summary>
		/// Constructor for new documents. It numbers the instance, tells both line lists that this
		/// document owns them, then attaches row tracking to the tables, which are still the empty
		/// initial collection here.
		/// </summary>
		public Document()
		{
			this.InitDocumentCounter();

			// InternalSetDocument binds each collection to this document. The XML constructor
			// repeats the call for the collections it reads, because those are new objects.
			declaredItems.InternalSetDocument(this);
			currentItems.InternalSetDocument(this);
			BeginViewTables();
		}

		/// <summary>Признак того, что документ был создан на терминале.</summary>
		public bool CreatedOnPDA
		{
			get
			{
				// A document counts as made on the terminal when it is not server-hosted and its
				// id starts with "new_". For example, "new_17" gives true on a device and false
				// when serverHosted is set. Id returns "" instead of null, so StartsWith always
				// has a string to work on.
				if (!serverHosted && this.Id.StartsWith("new_"))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Alias of CreatedOnPDA.
		/// </summary>
		[Intellisense(false)]
		public bool IsDeviceCreated { get { return CreatedOnPDA; } }


		#region AutosaveDriver

		/// <summary>
		/// Subscribes the row added/removed handlers on every table, so each row change is passed
		/// to ChangesTrackingManager; does nothing on a server-hosted document.
		/// </summary>
		[Intellisense(false)]
		public void BeginViewTables()
		{
			if (ServerHosted) return;

			foreach (DocumentTable table in Tables)
			{
				BeginViewTable(table);
			}
		}
		
		private void BeginViewTable(DocumentTable dt)
		{
			if (ServerHosted) return;

			// Removing the handler before adding it keeps exactly one subscription when a table is
			// watched again. Without this, a row change would be recorded twice after a second
			// BeginViewTables.
			dt.RealRows.Added -= Rows_Added;
			dt.RealRows.Added += Rows_Added;

			dt.RealRows.Removed -= Rows_Removed;
			dt.RealRows.Removed += Rows_Removed;
		}

		/// <summary>
		/// Detaches the handlers added by BeginViewTables. The DocumentTypeName setter calls this
		/// before switching the type and BeginViewTables after it.
		/// </summary>
		[Intellisense(false)]
		public void StopViewTables()
		{
			if (ServerHosted) return;

			foreach (DocumentTable dt in Tables)
			{
				dt.RealRows.Added -= Rows_Added;
				dt.RealRows.Removed -= Rows_Removed;
			}
		}

		/// <summary>
		/// Records a row removal as an AddRemoveInDocTableChange holding the table name, the row,
		/// its index and the flag false. Senders that are not a RowCollection, lists without a
		/// parent table, and items that are not a Row are ignored without recording anything.
		/// </summary>
		private void Rows_Removed(object sender, object o, int index)
		{
			if (ServerHosted) return;

			var list = sender as RowCollection;
			if (list == null) return;
			if (list.ParentTable == null) return;

			var row = o as Row;
			if (row == null) return;

			var change = new AddRemoveInDocTableChange(list.ParentTable.Name, row, index, false);

			ChangesTrackingManager.SaveForDocument(this, change);
		}

		/// <summary>
		/// Mirror of Rows_Removed with the flag true. The index is the position reported by the row
		/// collection's Added event.
		/// </summary>
		private void Rows_Added(object sender, object o, int index)
		{
			if (ServerHosted) return;

			var list = sender as RowCollection;
			if (list == null) return;
			if (list.ParentTable == null) return;

			var row = o as Row;
			if (row == null) return;

			var change = new AddRemoveInDocTableChange(list.ParentTable.Name, row, index, true);

			ChangesTrackingManager.SaveForDocument(this, change);
		}
		#endregion

		/// <summary>
		/// Зачисляет строку в список текущих строк, не затрагивая список
		/// заданных строк
		/// </summary>
		/// <param name="addingItem">строка</param>
		/// <param name="combineCurrentItems">Признак того, что нужно пытаться найти совпадения среди существующих строк</param>
		/// <param name="comparingFieldsForCurrentItems">набор полей для сопоставления</param>
		/// <param name="session">сессия действия пользователя</param>
		[Intellisense(false)]
		public void CommitItemOnlyInCurrentItems(DocumentItem addingItem, bool combineCurrentItems, StringCollection comparingFieldsForCurrentItems, ActionSession session)
		{
			// The declared list stays empty because this path never touches declared lines. It is
			// still stored in the session, so readers of "LastChangedDeclaredItems" see an empty
			// list rather than the lines of an earlier action.
			DocumentItemCollection lastChangedDeclaredItems = new DocumentItemCollection();
			DocumentItemCollection lastChangedCurrentItems = new DocumentItemCollection();

			try
			{
				// No binding line is passed, so the new or merged current line has BindedLine
				// null. No declared quantity is adjusted, not even in the licensing rollback.
				DocumentItem item = CommitCurrent(addingItem, null, null, combineCurrentItems, comparingFieldsForCurrentItems);
				if (!lastChangedCurrentItems.Contains(item)) lastChangedCurrentItems.Add(item);
			}
			finally
			{
				// Runs even when CommitCurrent throws; in that case the session receives the
				// still-empty current list.
				if (session != null)
				{
					session["LastChangedCurrentItems"] = lastChangedCurrentItems;
					session["LastChangedDeclaredItems"] = lastChangedDeclaredItems;
				}
			}
		}

		/// <summary>
		/// Builds the filter chain used by CommitItem. It adds a product filter when the item has a
		/// product id. Unless declared field values are ignored, it also adds the common filter
		/// when no comparing fields are given, or else a storage filter when any storage name is
		/// listed, followed by the fields filter. Braces and spaces are stripped from field names
		/// first, so "{ SSCC }" becomes "SSCC".
		/// </summary>
		private IList<IDocumentLinesFilter> GetItemFilters(DocumentItem addingItem, DocumentItemCollection prefilterDeclaredLines, StringCollection comparingFields, bool ignoreDeclaredFieldValues)
		{
			List<IDocumentLinesFilter> doclineFilters = new List<IDocumentLinesFilter>();

			if (addingItem.ProductId != "" && addingItem.ProductId != null)
				doclineFilters.Add(new DocumentItemCollection.ProductIdDocumentLinesFilter());

			// When declared field values are ignored, only the product filter can remain, so
			// matching is by product id alone. With an empty product id the list is empty, and the
			// prefiltered lines pass through unchanged.
			if (!ignoreDeclaredFieldValues)
			{
				StringCollection newComparingFields = new StringCollection();

				foreach (string fieldXPath in comparingFields)
				{
					string f = fieldXPath.Replace("{", "");
					f = f.Replace("}", "");
					f = f.Trim();
					newComparingFields.Add(f);
				}

				comparingFields = newComparingFields;

				if (comparingFields == null || comparingFields.Count == 0)
					doclineFilters.Add(new DocumentItemCollection.CommonDocumentLinesFilter());
				else
				{
					if (comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorageId") || comparingFields.Contains("FirstStorage") || comparingFields.Contains("FirstStorageBarcode") ||
						comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorageId") || comparingFields.Contains("SecondStorage") || comparingFields.Contains("SecondStorageBarcode"))
						doclineFilters.Add(new DocumentItemCollection.StorageDocumentLinesFilter());

					doclineFilters.Add(new DocumentItemCollection.FieldsDocumentLinesFilter());
				}
			}

			// sort filters, so that the smallest set is applied first
			doclineFilters.Sort(new DocumentLinesFilterComparer(this, prefilterDeclaredLines, addingItem, comparingFields));

			return doclineFilters;
		}

		/// <summary>Commit Item</summary>
		/// <param name="addingItem"></param>
		/// <param name="prefilterDeclaredLines"></param>
		/// <param name="comparingFields"></param>
		/// <param name="ignoreDeclaredFieldValues">Признак того, что при отсутствии совпадения по полям сопоставления не нужно отбирать строки документа с пересекающимися значениями полей строки документа</param>
		/// <param name="combineCurrentItems">Признак того, что нужно пытаться найти совпадения среди существующих строк</param>
		/// <param name="comparingFieldsForCurrentItems">Набор полей для сопоставления</param>
		/// <param name="session">сессия действия пользователя</param>
		[Intellisense(false)]
		public void CommitItem(DocumentItem addingItem,
			DocumentItemCollection prefilterDeclaredLines, StringCollection comparingFields, bool ignoreDeclaredFieldValues,
			bool combineCurrentItems, StringCollection comparingFieldsForCurrentItems,
			ActionSession session)
		{
			// A null prefilter means all declared lines; the filters then narrow this set, and
			// CommitDeclared works only within the result.
			if (prefilterDeclaredLines == null)
			{
				prefilterDeclaredLines = declaredItems;
			}

			IList<IDocumentLinesFilter> docLinesFilters = GetItemFilters(addingItem, prefilterDeclaredLines, comparingFields, ignoreDeclaredFieldValues);

			// apply filters to find the best document for this addingItem
			foreach (IDocumentLinesFilter filter in docLinesFilters)
			{
				// Each filter receives the previous filter's output, so the final set is what
				// passed all of them. An empty result leads CommitDeclared to create a new
				// declared line: on the new-line path for a product item, or on the empty-product
				// path otherwise.
				prefilterDeclaredLines =
					filter.FilterLines(this, prefilterDeclaredLines, addingItem, comparingFields);
			}

			// CommitDeclared also publishes the changed declared and current lines into the
			// session.
			CommitDeclared(addingItem, prefilterDeclaredLines, comparingFields, combineCurrentItems, comparingFieldsForCurrentItems, session);
		}

		/// <summary>
		/// Filters lines directly, without the filter objects. With no comparing fields it chains
		/// first cell, second cell, SSCC, registered date, expired date and all item fields against
		/// the document type. Otherwise it applies the cell filters only when their names are
		/// listed, then matches the listed fields. Names are stripped of braces and spaces as in
		/// GetItemFilters.
		/// </summary>
		internal DocumentItemCollection FilterLines(DocumentItemCollection baseItems, DocumentItem item, StringCollection comparingFields)
		{
			DocumentItemCollection newDeclaredFilter = baseItems;

			StringCollection newComparingFields = new StringCollection();

			foreach (string fieldXPath in comparingFields)
			{
				string f = fieldXPath.Replace("{", "");
				f = f.Replace("}", "");
				f = f.Trim();
				newComparingFields.Add(f);
			}
			
			comparingFields = newComparingFields;

			if (comparingFields == null || comparingFields.Count == 0)
			{   
				newDeclaredFilter = baseItems.FindByFirstCellIdWithCommon(item.FirstStorageId).FindBySecondCellIdWithCommon(item.SecondStorageId).FindBySSCC(item.SSCC).
				FindByRegisteredDate(item.RegisteredDate).FindByExpiredDate(item.ExpiredDate).FindByFields(item.Fields, this.DocumentType);
			}
			else
			{
				// When only second-cell names are listed, the first step is skipped.
				// newDeclaredFilter still holds baseItems, so the second-cell filter starts from
				// the full set.
				if (comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorageId") || comparingFields.Contains("FirstStorage") || comparingFields.Contains("FirstStorageBarcode"))

					newDeclaredFilter = baseItems.FindByFirstCellIdWithCommon(item.FirstStorageId);

				if (comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorageId") || comparingFields.Contains("SecondStorage") || comparingFields.Contains("SecondStorageBarcode"))

					newDeclaredFilter = newDeclaredFilter.FindBySecondCellIdWithCommon(item.SecondStorageId);


				newDeclaredFilter = newDeclaredFilter.FindByFields(comparingFields, item, this.DocumentType);
			}

			return newDeclaredFilter;
		}

		/// <summary>
		/// Добавить расчетную строку с указанием привязки к объявленной строке документа
		/// </summary>
		/// <param name="item"></param>
		/// <param name="bindingDeclared"></param>
		/// <param name="comparingFields"></param>
		/// <param name="combineCurrentItems">Признак того, что нужно пытаться найти совпадения среди существующих строк</param>
		/// <param name="comparingFieldsForCurrentItems">Набор полей для сопоставления</param>
		/// <returns></returns>
		private DocumentItem CommitCurrent(DocumentItem item, DocumentItem bindingDeclared, StringCollection comparingFields, bool combineCurrentItems, StringCollection comparingFieldsForCurrentItems)
		{
			// The incoming item is bound first. A merge target is chosen only among current lines
			// with this same binding, so whichever line is returned carries it.
			item.BindedLine = bindingDeclared;

			if (!combineCurrentItems)
			{
				// Without combining, every commit becomes its own current line, marked as created
				// by the device.
				item.CreatedBy = CreatedBy.Device;

				try
				{
					currentItems.Add(item);
				}
				catch (Licensing.LicensingException)
				{
					// If licensing refuses the add, the quantity the caller already credited to
					// the bound declared line is taken back, converted from the item's packing
					// into the declared line's packing, and then the exception is rethrown.
					// Callers add to the declared line before calling here.
					if (bindingDeclared != null)
					{
						bindingDeclared.CurrentQuantity -=
							bindingDeclared.Packing.ConvertFrom(item.CurrentQuantity, item.Packing);
					}
					throw;
				}

				return item;
			}
			// Merge search. A candidate must match the item's product, packing and bound declared
			// line. With no comparing fields it must also match both storages, the declared
			// quantity, SSCC and both dates, and the first such line is taken.
			DocumentItem suitableItem = null;

			foreach (DocumentItem currentItem in currentItems)
			{
				if (currentItem.ProductId != item.ProductId)
					continue;
				if (currentItem.PackingId != item.PackingId)
					continue;
				if (currentItem.BindedLine != bindingDeclared)
					continue;

				if (comparingFieldsForCurrentItems == null || comparingFieldsForCurrentItems.Count == 0)
				{
					if (!Alnotor.Warehouse.Compact.AdvancedOps.CompareStrings(currentItem.FirstStorageId, item.FirstStorageId))
						continue;

					if (!Alnotor.Warehouse.Compact.AdvancedOps.CompareStrings(currentItem.SecondStorageId, item.SecondStorageId))
						continue;

					if (currentItem.DeclaredQuantity != item.DeclaredQuantity)
						continue;

					if (!Alnotor.Warehouse.Compact.AdvancedOps.CompareStrings(currentItem.SSCC, item.SSCC))
						continue;


					if (currentItem.RegisteredDate != item.RegisteredDate)
						continue;

					if (currentItem.ExpiredDate != item.ExpiredDate)
						continue;


					suitableItem = currentItem;
					break;
				}

				// With comparing fields, the storage, SSCC and date checks apply only when their
				// names are listed. "RegistrationDate" and "RegisteredDate" are both accepted for
				// the registered date.
				bool fIsItemSuitable = true;
				if (comparingFieldsForCurrentItems.Contains("FirstCellId") || comparingFieldsForCurrentItems.Contains("FirstStorage") || comparingFieldsForCurrentItems.Contains("FirstStorageBarcode"))
					if (!Compact.AdvancedOps.CompareStrings(currentItem.FirstStorageId, item.FirstStorageId))
						fIsItemSuitable = false;

				if (comparingFieldsForCurrentItems.Contains("SecondCellId") || comparingFieldsForCurrentItems.Contains("SecondStorage") || comparingFieldsForCurrentItems.Contains("SecondStorageBarcode"))
					if (!Compact.AdvancedOps.CompareStrings(currentItem.SecondStorageId, item.SecondStorageId))
						fIsItemSuitable = false;

				if (comparingFieldsForCurrentItems.Contains("SSCC") && 
					!Compact.AdvancedOps.CompareStrings(currentItem.SSCC, item.SSCC))
					fIsItemSuitable = false;

				if ((comparingFieldsForCurrentItems.Contains("RegistrationDate") || comparingFieldsForCurrentItems.Contains("RegisteredDate")) && (currentItem.RegisteredDate != item.RegisteredDate))
					fIsItemSuitable = false;

				if (comparingFieldsForCurrentItems.Contains("ExpiredDate") && (currentItem.ExpiredDate != item.ExpiredDate))
					fIsItemSuitable = false;

				//fields

				if (fIsItemSuitable)
				{
					// Every listed name is then read through GetField on both lines, including
					// names already checked above. The first unequal value rejects the candidate.
					bool fIsFieldsEquals = true;

					foreach (string fieldName in comparingFieldsForCurrentItems)
					{
						object oExpectedValue = currentItem.GetField(fieldName);
						object oCurrentValue = item.GetField(fieldName);

						// A string on one side and null on the other are compared as "", so a
						// missing text field matches an empty one. Non-string values use Equals,
						// so a boxed int 1 and a boxed double 1.0 do not match.
						if (oExpectedValue is string && oCurrentValue == null)
							oCurrentValue = "";
						if (oCurrentValue is string && oExpectedValue == null)
							oExpectedValue = "";

						// Both values null counts as a match for that field; a single null counts
						// as a mismatch.
						if (oExpectedValue == null)
						{
							if (oCurrentValue == null)
								continue;
							fIsFieldsEquals = false;
							break;
						}

						if (!oExpectedValue.Equals(oCurrentValue))
						{
							fIsFieldsEquals = false;
							break;
						}
					}

					if (fIsFieldsEquals)
					{
						suitableItem = currentItem;
						break;
					}
					else
					{
						continue;
					}
				}
			}
			
			// плюсуем в подходящую строку, если найдена
			if (suitableItem != null)
			{
				// When merging, the quantity is added to the existing line, and the incoming item
				// object is not stored.
				suitableItem.CurrentQuantity += item.CurrentQuantity;
				
				// With comparing fields, each item field not used for matching is summed into the
				// merged line. This happens only when its document-type column has no value
				// template and is Int32, Double or Decimal; other fields keep the merged line's
				// value. For example, a field "boxes" of 3 merged into a line holding 5 becomes 8.
				if (comparingFieldsForCurrentItems != null && comparingFieldsForCurrentItems.Count > 0)
				{
				
					foreach (FieldValue field in item.Fields )
					{
						if(!comparingFieldsForCurrentItems.Contains(field.FieldName))
						{
							
							FieldInfo finfo = null;
							// A failed type or column lookup leaves finfo null, so that field is
							// not summed.
							try { finfo = Environment.DocumentTypes.FindByName(DocumentTypeName).Columns.FindByFieldName(field.FieldName); }
							catch { /* ...sorry... */ }
				
							if( finfo != null && String.IsNullOrEmpty(finfo.ValueTemplate)) 
							{
							
								if (finfo.FieldTypeCode == TypeCode.Int32 )
								{
									suitableItem.SetField(field.FieldName, Convert.ToInt32(field.value) + Convert.ToInt32(suitableItem.GetField(field.FieldName)));
								}
								else if (finfo.FieldTypeCode == TypeCode.Double )
								{
									
									suitableItem.SetField(field.FieldName, Convertion.ToDouble(field.value) + Convertion.ToDouble(suitableItem.GetField(field.FieldName)));
								}
								else if (finfo.FieldTypeCode == TypeCode.Decimal )
								{
									suitableItem.SetField(field.FieldName, Convert.ToDecimal(field.value) + Convert.ToDecimal(suitableItem.GetField(field.FieldName)));
								}
							
							}
						}
					}
				}
				
				
				return suitableItem;
			}
			//или добавляем новую, если плюсовать некуда
			item.CreatedBy = CreatedBy.Device;

			// No match was found: the item is added as a new device-created current line, with the
			// same licensing rollback as the non-combining branch.
			try
			{
				currentItems.Add(item);
			}
			catch (Licensing.LicensingException)
			{
				if (bindingDeclared != null)
				{
					bindingDeclared.CurrentQuantity -= bindingDeclared.Packing.ConvertFrom(item.CurrentQuantity, item.Packing);
				}
				throw;
			}

			return item;
		}

		/// <summary>
		/// Lines without a product are counted one unit per commit. With prefiltered lines, the
		/// first one gets +1, and a clone of the item is recorded as its current line. With none,
		/// the item itself becomes a new device-created declared line with CurrentQuantity 1, and
		/// its clone becomes the bound current line.
		/// </summary>
		private void CommitDeclared_EmptyProductId(DocumentItem item, DocumentItemCollection prefilteredItems, StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems, DocumentItemCollection lastChangedDeclaredItems, DocumentItemCollection lastChangedCurrentItems)
		{
			if (prefilteredItems.Count > 0)
			{
				prefilteredItems[0].CurrentQuantity += 1;

				// A clone is committed, so the caller's item object does not end up in
				// currentItems on this path.
				DocumentItem currentItem = CommitCurrent(item.Clone(), prefilteredItems[0], comparingFields, combineCurrent, comparingFieldsForCurrentItems);
				if (!lastChangedCurrentItems.Contains(currentItem)) lastChangedCurrentItems.Add(currentItem);

				if (!lastChangedDeclaredItems.Contains(prefilteredItems[0]))
					lastChangedDeclaredItems.Add(prefilteredItems[0]);
			}
			else
			{
				item.CreatedBy = CreatedBy.Device;
				item.CurrentQuantity = 1;
				// The declared line is added before CommitCurrent, so it already exists in
				// DeclaredItems when its clone is bound to it.
				declaredItems.Add(item);

				DocumentItem currentItem = CommitCurrent(item.Clone(), item, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
				if (!lastChangedCurrentItems.Contains(currentItem)) lastChangedCurrentItems.Add(currentItem);

				if (!lastChangedDeclaredItems.Contains(item))
					lastChangedDeclaredItems.Add(item);
			}
		}

		/// <summary>
		/// Reads the item's product. A missing product and any failure while reading it both become
		/// an exception whose message starts with "block1: ". CommitDeclared then wraps that
		/// exception again as the inner one.
		/// </summary>
		private Product CommitDeclared_GetItemProduct(DocumentItem item)
		{

			Product product;
			try
			{
				product = item.Product;

				if (product == null)
					throw new Exception(string.Format(Alnotor.LR.Get("Product with id = {0} was not found."), item.ProductId));
			}

			catch (Exception e)
			{
				throw new Exception("block1: " + e.Message);
			}

			return product;
		}

		/// <summary>
		/// Same pattern for the packing, with the same "block1: " prefix; the message text tells
		/// which lookup failed.
		/// </summary>
		private Packing CommitDeclared_GetItemPacking(DocumentItem item)
		{

			Packing itemPacking;
			try
			{
				itemPacking = item.Packing;

				if (itemPacking == null)
				{
					throw new Exception(
						string.Format(Alnotor.LR.Get("A package with id = {0} for a product with id = {1} was not found."),
							item.PackingId, item.ProductId));
				}

			}
			catch (Exception e)
			{
				throw new Exception("block1: " + e.Message);
			}

			return itemPacking;
		}

			/// <summary>
			/// With exactly one prefiltered line, the whole quantity goes there whatever room the
			/// line has, so it can exceed DeclaredQuantity. In the same packing the quantities add
			/// directly: declared 10 with current 4, plus a scan of 3, gives current 7, and the new
			/// current line shows declared 10 and quantity 3. In a different packing, each side is
			/// converted into the other's packing.
			/// </summary>
			private void CommitDeclared_OnlyOnePrefilteredItem(DocumentItem item, DocumentItem prefilteredItem, StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems, DocumentItemCollection lastChangedDeclaredItems, DocumentItemCollection lastChangedCurrentItems)
		{
			DocumentItem line = prefilteredItem;
			DocumentItem newItem = item.Clone();


			if (line.PackingId == newItem.PackingId)
			{
				newItem.DeclaredQuantity = line.DeclaredQuantity;
				line.CurrentQuantity += newItem.CurrentQuantity;
			}
			else
			{
				newItem.DeclaredQuantity = item.Packing.ConvertFrom(line.DeclaredQuantity, line.Packing);
				line.CurrentQuantity += line.Packing.ConvertFrom(item.CurrentQuantity, item.Packing);
			}

			DocumentItem currentItem = CommitCurrent(newItem, line, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

			if (!lastChangedCurrentItems.Contains(currentItem))
				lastChangedCurrentItems.Add(currentItem);

			if (!lastChangedDeclaredItems.Contains(line))
				lastChangedDeclaredItems.Add(line);
		}

		/// <summary>
		/// Fills declared lines that have the item's packing, in collection order, each up to its
		/// open amount DeclaredQuantity - CurrentQuantity. For example, lines at 10/8 and 5/0 with
		/// remaining 6: the first takes 2 (now 10/10), the second takes 4 (now 5/4), remaining ends
		/// at 0, and two current lines of 2 and 4 are created.
		/// </summary>
		private DocumentItemCollection CommitDeclared_SamePackings(DocumentItem item, string packingId,
			DocumentItemCollection prefilteredItems, StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems,
			DocumentItemCollection lastChangedDeclaredItems, DocumentItemCollection lastChangedCurrentItems, ref decimal remaining)
		{
			DocumentItemCollection samePackings = null;
			try
			{
				samePackings = prefilteredItems.FindByPackingId(packingId);
			}
			catch (Exception e)
			{
				throw new Exception("block2: " + e.Message);
			}

			// A null lookup result is reported as "block3" rather than treated as empty. The
			// returned set is reused later by the overfill fallback.
			if (samePackings == null)
				throw new Exception("block3");

			if (samePackings.Count > 0)
			{
				foreach (DocumentItem line in samePackings)
				{
					try
					{
						decimal declaredLeft = line.DeclaredQuantity - line.CurrentQuantity;
						if (declaredLeft > 0)
						{
							if (declaredLeft >= remaining)
							{
								line.CurrentQuantity = line.CurrentQuantity + remaining;
								DocumentItem newItem = item.Clone();
								newItem.DeclaredQuantity = line.DeclaredQuantity;
								newItem.CurrentQuantity = remaining;
								DocumentItem currentItem = CommitCurrent(newItem, line, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

								if (!lastChangedCurrentItems.Contains(currentItem))
									lastChangedCurrentItems.Add(currentItem);

								if (!lastChangedDeclaredItems.Contains(line))
									lastChangedDeclaredItems.Add(line);

								remaining = 0;
								break;
							}
							else
							{
								line.CurrentQuantity = line.DeclaredQuantity;
								remaining -= declaredLeft;

								DocumentItem newItem = item.Clone();
								newItem.DeclaredQuantity = line.DeclaredQuantity;
								newItem.CurrentQuantity = declaredLeft;

								DocumentItem currentItem = CommitCurrent(newItem, line, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
								if (!lastChangedCurrentItems.Contains(currentItem))
									lastChangedCurrentItems.Add(currentItem);

								if (!lastChangedDeclaredItems.Contains(line))
									lastChangedDeclaredItems.Add(line);
							}
						}
					}
					catch (Alnotor.Licensing.LicensingException)
					{
						// Licensing errors pass through unchanged so callers can recognize them;
						// any other error is wrapped as "block4:" with the original kept as the
						// inner exception.
						throw;
					}
					catch (Exception e)
					{
						throw new Exception("block4:", e);
					}
				}
			}

			return samePackings;
		}

		/// <summary>
		/// Runs only when the item's packing is not the product's base packing. It fills declared
		/// lines kept in the base packing, compares room in base units, and records each current
		/// line's quantity in the item's packing. Each current line's declared quantity is its
		/// declared line's amount expressed in the item's packing.
		/// </summary>
		private DocumentItemCollection CommitDeclared_BasePacking(DocumentItem item, Product product, Packing packing,
			DocumentItemCollection prefilteredItems, StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems,
			DocumentItemCollection lastChangedDeclaredItems, DocumentItemCollection lastChangedCurrentItems, ref decimal remaining)
		{
			DocumentItemCollection basePackings = null;
			try
			{
				basePackings = prefilteredItems.FindByPackingId(product.BasePackingId);
			}
			catch (Exception e)
			{
				throw new Exception("block5: " + e.Message);
			}

			if (basePackings == null)
				throw new Exception("block6");
			Packing basePacking = product.BasePacking;

			if (basePackings.Count > 0)
			{
				// remainingInBase and remaining hold the same leftover in two packings. Both
				// decrease in the partial-fill branch, so they stay in step across lines.
				decimal remainingInBase = packing.ConvertTo(remaining, basePacking);
				foreach (DocumentItem line in basePackings)
				{
					try
					{
						decimal declaredLeft = line.DeclaredQuantity - line.CurrentQuantity;
						if (declaredLeft > 0)
						{
							if (declaredLeft >= remainingInBase)
							{
								line.CurrentQuantity = line.CurrentQuantity + remainingInBase;
								DocumentItem newItem = item.Clone();
								newItem.DeclaredQuantity = line.GetDeclaredQuantityInPacking(packing);
								newItem.CurrentQuantity = remaining;
								DocumentItem currentItem = CommitCurrent(newItem, line, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

								if (!lastChangedCurrentItems.Contains(currentItem))
									lastChangedCurrentItems.Add(currentItem);

								if (!lastChangedDeclaredItems.Contains(line))
									lastChangedDeclaredItems.Add(line);

								remaining = 0;

								break;
							}
							else
							{
								// The part that fits, declaredLeft base units, is converted into
								// the item's packing. That amount becomes the current line's
								// quantity and is subtracted from remaining.
								decimal newQty = packing.ConvertFrom(declaredLeft, basePacking);
								line.CurrentQuantity = line.DeclaredQuantity;
								remaining -= newQty;
								remainingInBase -= declaredLeft;

								DocumentItem newItem = item.Clone();
								newItem.DeclaredQuantity = line.GetDeclaredQuantityInPacking(packing);
								newItem.CurrentQuantity = newQty;

								DocumentItem currentItem = CommitCurrent(newItem, line, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
								if (!lastChangedCurrentItems.Contains(currentItem))
									lastChangedCurrentItems.Add(currentItem);

								if (!lastChangedDeclaredItems.Contains(line))
									lastChangedDeclaredItems.Add(line);
							}
						}
					}
					catch (Alnotor.Licensing.LicensingException)
					{
						throw;
					}
					catch (Exception e)
					{
						throw new Exception("block7:", e);
					}
				}
			}

			return basePackings;
		}

		/// <summary>
		/// Fill pass over every prefiltered line, whatever its packing. Each line's packing is
		/// looked up in the product's packings, then through ProductsManager, and the leftover is
		/// converted into it. Lines filled by the earlier passes have no room left and are skipped
		/// by the declaredLeft test.
		/// </summary>
		private void CommitDeclared_PackingRecalc(DocumentItem item, Product product, Packing packing,
			DocumentItemCollection prefilteredItems, StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems,
			DocumentItemCollection lastChangedDeclaredItems, DocumentItemCollection lastChangedCurrentItems, ref decimal remaining)
		{
			//другой упаковке в предфильтрованных строках
			for (int i = 0; i < prefilteredItems.Count; i++)
			{
				decimal remainingInLine = 0;
				DocumentItem line = prefilteredItems[i];
				Packing linePacking = null;
				try
				{
					// For each line, remainingInLine starts from the overall leftover, expressed
					// in the item's packing.
					remainingInLine = remaining;

					linePacking = packing;
					if (line.PackingId != packing.Id)
					{
						linePacking = product.Packings.FindById(line.PackingId);
						if (linePacking == null)
						{
							linePacking = ProductsManager.FindPackingById(product.Id, line.PackingId);
							if (linePacking == null)
							{
								throw new ApplicationException(LR.Get("Package not found by id:") + " '" + line.PackingId + "'");
							}
						}
					}
				}
				catch (Exception e)
				{
					throw new Exception("block8: " + e.Message + ", " + e.InnerException);
				}

				try
				{
					decimal declaredLeft = line.DeclaredQuantity - line.CurrentQuantity;
					if (declaredLeft > 0)
					{
						decimal remainingInLineInLinePacking = linePacking.ConvertFrom(remainingInLine, packing);
						// Both sides are rounded to 7 decimal places before comparing. Conversion
						// noise such as 2.00000000001 against 2 then does not make an amount that
						// fits look too large.
						if (Math.Round(declaredLeft, 7) >= Math.Round(remainingInLineInLinePacking, 7))
						{
							line.CurrentQuantity += remainingInLineInLinePacking;
							DocumentItem newItem = item.Clone();
							newItem.DeclaredQuantity = packing.ConvertFrom(line.DeclaredQuantity, linePacking);
							newItem.CurrentQuantity = remainingInLine;
							DocumentItem currentItem = CommitCurrent(newItem, line, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

							if (!lastChangedCurrentItems.Contains(currentItem))
								lastChangedCurrentItems.Add(currentItem);

							if (!lastChangedDeclaredItems.Contains(line))
								lastChangedDeclaredItems.Add(line);

							remaining = 0;
							decimal toconvert = line.CurrentQtyInUnits;
							break;
						}
						else
						{
							// Partial fill: the line is set to its declared amount, and the part
							// it took, converted into the item's packing, is subtracted from the
							// leftover.
							line.CurrentQuantity = line.DeclaredQuantity;
							DocumentItem newItem = item.Clone();
							newItem.DeclaredQuantity = packing.ConvertFrom(line.DeclaredQuantity, linePacking);
							newItem.CurrentQuantity = packing.ConvertFrom(declaredLeft, linePacking);
							DocumentItem currentItem = CommitCurrent(newItem, line, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

							if (!lastChangedCurrentItems.Contains(currentItem))
								lastChangedCurrentItems.Add(currentItem);

							if (!lastChangedDeclaredItems.Contains(line))
								lastChangedDeclaredItems.Add(line);

							remainingInLine -= packing.ConvertFrom(declaredLeft, linePacking);
							remaining = remainingInLine;
						}
					}
				}
				catch (Alnotor.Licensing.LicensingException)
				{
					throw;
				}
				catch (Exception e)
				{
					throw new Exception("block9: " + e.InnerException);
				}
			}
		}

		/// <summary>
		/// Fallback when no declared line has room left. The whole leftover goes onto the given
		/// line, which pushes it past its declared quantity, and one current line records it.
		/// </summary>
		private void CommitDeclared_ToAnyLineWithCurrentPacking(DocumentItem item, DocumentItem sameLine,
			StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems,
			DocumentItemCollection lastChangedDeclaredItems, DocumentItemCollection lastChangedCurrentItems, ref decimal remaining)
		{
			try
			{
				sameLine.CurrentQuantity = sameLine.CurrentQuantity + remaining;
				DocumentItem newItem = item.Clone();
				newItem.CurrentQuantity = remaining;
				newItem.DeclaredQuantity = sameLine.DeclaredQuantity;
				DocumentItem currentItem = CommitCurrent(newItem, sameLine, comparingFields, combineCurrent, comparingFieldsForCurrentItems);

				if (!lastChangedCurrentItems.Contains(currentItem))
					lastChangedCurrentItems.Add(currentItem);

				if (!lastChangedDeclaredItems.Contains(sameLine))
					lastChangedDeclaredItems.Add(sameLine);

				remaining = 0;
			}
			catch (Alnotor.Licensing.LicensingException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new Exception("block10:", e);
			}
		}

		/// <summary>
		/// Last fallback. A clone of the item becomes a new device-created declared line with
		/// DeclaredQuantity 0 and CurrentQuantity equal to the leftover, and a further clone
		/// becomes its bound current line.
		/// </summary>
		private void CommitDeclared_NewLine(DocumentItem item, StringCollection comparingFields, bool combineCurrent, StringCollection comparingFieldsForCurrentItems, DocumentItemCollection lastChangedDeclaredItems, DocumentItemCollection lastChangedCurrentItems, ref decimal remaining)
		{
			try
			{
				DocumentItem insertingItem = item.Clone();
				insertingItem.DeclaredQuantity = 0;
				insertingItem.CurrentQuantity = remaining;
				insertingItem.CreatedBy = CreatedBy.Device;

				// The current line is committed before the declared line is added, so a licensing
				// refusal leaves declaredItems untouched.
				DocumentItem currentItem = CommitCurrent(insertingItem.Clone(), insertingItem, comparingFields, combineCurrent, comparingFieldsForCurrentItems);
				declaredItems.Add(insertingItem);

				if (!lastChangedCurrentItems.Contains(currentItem))
					lastChangedCurrentItems.Add(currentItem);

				if (!lastChangedDeclaredItems.Contains(insertingItem))
					lastChangedDeclaredItems.Add(insertingItem);
			}
			catch (Alnotor.Licensing.LicensingException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new Exception("block11:", e);
			}
		}
		/// <summary>
		/// Spreads item.CurrentQuantity, given in the item's packing, over the prefiltered declared
		/// lines, recording each piece as a current line bound to the line that received it. The
		/// passes run in this order: single-line shortcut, same packing, base packing, any packing,
		/// overfill of the first same-packing line, and finally a new declared line. Each pass ends
		/// the chain once remaining reaches 0.
		/// </summary>
		private void CommitDeclared(DocumentItem item, DocumentItemCollection prefilteredItems, StringCollection comparingFields, bool combineCurrent,
			StringCollection comparingFieldsForCurrentItems, ActionSession session)
		{
			DocumentItemCollection lastChangedDeclaredItems = new DocumentItemCollection();
			DocumentItemCollection lastChangedCurrentItems = new DocumentItemCollection();

			try
			{
				// These checks sit inside the try, so the null errors reach the caller wrapped in
				// the localized "Error filling in document lines." exception.
				if (prefilteredItems == null)
					throw new Exception("items cannot be null.");

				if (item == null)
					throw new Exception("item cannot be null.");

				if (string.IsNullOrEmpty(item.ProductId))
				{
					CommitDeclared_EmptyProductId(item, prefilteredItems, comparingFields, combineCurrent, comparingFieldsForCurrentItems, lastChangedDeclaredItems, lastChangedCurrentItems);
					return;
				}


// Product and packing are fetched before the single-line shortcut, so a missing product or packing
// fails the commit even when only one line matched.
Product product = CommitDeclared_GetItemProduct(item);
Packing packing = CommitDeclared_GetItemPacking(item);

				// remaining stays in the item's packing throughout; the helper passes take it by
				// ref and lower it.
				decimal remaining = item.CurrentQuantity;

				//впихиваем строку до последней строки, фиксируя оставшееся количество
				if (prefilteredItems.Count == 1)
				{
					// The single-line case returns at once and bypasses the room checks of the
					// later passes.
					CommitDeclared_OnlyOnePrefilteredItem(item, prefilteredItems[0], comparingFields, combineCurrent, comparingFieldsForCurrentItems, lastChangedDeclaredItems, lastChangedCurrentItems);
					return;
				}


				DocumentItemCollection samePackings = CommitDeclared_SamePackings(item, item.PackingId, prefilteredItems, comparingFields, combineCurrent, comparingFieldsForCurrentItems, lastChangedDeclaredItems, lastChangedCurrentItems, ref remaining);

				if (remaining == 0)
					return;

				// The base-packing pass is skipped when the item already uses the base packing,
				// because the same-packing pass has covered those lines.
				if (packing.Id != product.BasePackingId)
				{

					//могут упаковки существовать и они одинаковы
					//сначала попробуем докинуть в базовой упаковке
					DocumentItemCollection basePackings = CommitDeclared_BasePacking(item, product, packing, prefilteredItems, comparingFields, combineCurrent, comparingFieldsForCurrentItems, lastChangedDeclaredItems, lastChangedCurrentItems, ref remaining);

					if (remaining == 0)
						return;
				}

				CommitDeclared_PackingRecalc(item, product, packing, prefilteredItems, comparingFields, combineCurrent, comparingFieldsForCurrentItems, lastChangedDeclaredItems, lastChangedCurrentItems, ref remaining);

				if (remaining == 0)
					return;

				//если ещё не докидывали - в любую строку
				if (samePackings.Count > 0)
				{
					// samePackings comes from the first pass; its first line receives everything
					// that is still left.
					CommitDeclared_ToAnyLineWithCurrentPacking(item, samePackings[0], comparingFields, combineCurrent, comparingFieldsForCurrentItems, lastChangedDeclaredItems, lastChangedCurrentItems, ref remaining);

					if (remaining == 0)
						return;
				}

				//нашли партию для новой строки
				//теперь заводим новую строку и запоминаем ее
				CommitDeclared_NewLine(item, comparingFields, combineCurrent, comparingFieldsForCurrentItems, lastChangedDeclaredItems, lastChangedCurrentItems, ref remaining);
			}
			catch (Alnotor.Licensing.LicensingException)
			{
				// Licensing errors pass through unwrapped; every other error is wrapped with a
				// localized message and kept as the inner exception.
				throw;
			}
			catch (Exception e)
			{
				throw new Exception(LR.Get("Error filling in document lines."), e);
			}
			finally
			{
				// Published in finally, so after a failure the session holds the lines that were
				// changed before it.
				if (session != null)
				{
					session["LastChangedCurrentItems"] = lastChangedCurrentItems;
					session["LastChangedDeclaredItems"] = lastChangedDeclaredItems;
				}
			}
		}

		/// <summary>
		/// The list is copied first, so deletions cannot alter the collection being iterated, for
		/// example when the caller passes CurrentItems itself. Returns true when at least one line
		/// was found and removed.
		/// </summary>
		[Intellisense(false)]
		public bool DeleteItems(DocumentItemCollection removingItems)
		{
			bool result = false;
			// очищаем связь с общим кэшем
			DocumentItemCollection l = new DocumentItemCollection();
			foreach (DocumentItem oldItem in removingItems)
				l.Add(oldItem);
			removingItems = l;

			foreach (DocumentItem deletingItem in removingItems)
			{
				bool deleted = DeleteItem(deletingItem);
				// |= keeps the result true once any line is deleted; later misses do not reset it.
				result |= deleted;
			}
			return result;
		}

		/// <summary>
		/// Опустошает строку по указанному количеству.
		/// </summary>
		/// <param name="item">Опустошаемая строка.</param>
		/// <returns></returns>
		[Intellisense(false)]
		public bool DeleteItem(DocumentItem item)
		{
			// Looks the line up by Uid among the current lines, so a clone carrying the same Uid
			// deletes the stored line. Returns false when no line matches.
			item = currentItems.FindByUid(item.Uid);

			if (item == null)
				return false;

			DocumentItem declaredLine = item.BindedLine;
			this.currentItems.Remove(item);
			if (declaredLine == null)
				return true;

			declaredLine.ClearCache();
			// The current quantity is subtracted as it is when the packings match or the declared
			// line has no packing. Otherwise it is first converted into the declared line's
			// packing.
			if (declaredLine.PackingId == null ||
				declaredLine.PackingId == "" ||
				declaredLine.PackingId == item.PackingId)
			{
				declaredLine.CurrentQuantity -= item.CurrentQuantity;
			}
			else
			{
				decimal convQty = declaredLine.Packing.ConvertFrom(item.CurrentQuantity, item.Packing);
				declaredLine.CurrentQuantity -= convQty;
			}
			// A device-created declared line that falls to 0 is removed too. Lines added by
			// CommitDeclared_NewLine or by the empty-product path therefore disappear with their
			// last current line, while lines of the original task stay even at 0.
			if (declaredLine.CurrentQuantity == 0 && declaredLine.CreatedBy == CreatedBy.Device)
			{
				this.declaredItems.Remove(declaredLine);
			}

			return true;
		}

		/// <summary>
		/// Опустошает строки по указанному количеству.
		/// </summary>
		/// <param name="item">Опустошаемая строка.</param>
		/// <param name="quantity">Количество для удаления.</param>
		/// <param name="packing">Упаковка, в которой указано количество. 
		/// Если <code>null</code>, считается, что
		/// количество указано в базовой упаковке строк.</param>
		/// <returns></returns>
		[Intellisense(false)]
		public decimal DeleteItems(DocumentItemCollection items, decimal quantity, Packing packing)
		{
			// Removes an amount from the given current lines and returns the part that could not
			// be removed, in the requested packing; 0 means everything was removed. All lines must
			// share one product id, and the list is copied so removals do not touch the caller's
			// collection.
			if (items.Count == 0)
				return quantity; // если нет ничего, то все осталось

			if (quantity == 0)
				return quantity; // если нет ничего, то все осталось

			string productid = items[0].ProductId;
			foreach (DocumentItem item in items)
				if (item.ProductId != productid)
					throw new Exception(Alnotor.LR.Get("Deletion is not possible. The collection contains different products."));

			// очищаем связь с общим кэшем
			var l = new DocumentItemCollection();
			foreach (DocumentItem oldItem in items)
				l.Add(oldItem);
			items = l;

			// Lines without a product have no packing, so quantities are compared and subtracted
			// as plain numbers.
			if (productid == "" || productid == null)
			{
				// empty items

				DocumentItemCollection withSameQuantity = items.FindByCurrentQuantity(quantity);
				// An exact match is preferred: the first line whose CurrentQuantity equals the
				// requested amount is deleted whole, and 0 is returned.
				if (withSameQuantity.Count > 0)
				{
					// target row = first one found with same quantity
					DeleteItem(withSameQuantity[0]);
					return 0;
				}

				decimal cqi = items.GetCurrentQuantityInUnits(); // we have no packing, trust everything we 
				if (cqi < quantity) // if lines are less than item, we have this data left to add
					return quantity - cqi;

				// Otherwise lines are used up in order. Whole lines are deleted while they fit,
				// and the first larger line is reduced in place together with its bound declared
				// line. For example, lines of 2 and 5 with a quantity of 6: the 2 is deleted and
				// the 5 becomes 1.
				decimal quantitytoremove = quantity; // work var
				for (int c = 0; c < items.Count; c++)
				{
					if (quantitytoremove == 0)
						break; // exhaustedq

					if (items[c].CurrentQuantity <= quantitytoremove)
					{
						// removing whole row
						DocumentItem line = items[c];

						quantitytoremove -= line.CurrentQuantity; // жрем остаток

						DeleteItem(line);  // delete through all steps, including the bound line
						items.Remove(line); // remove from our collection
						c--; // correct iterator by one position back, because of shift to removed line place
					}
					else
					{
						// A partial reduction does not remove a device-created declared line even
						// when that line reaches 0; only DeleteItem does that.
						items[c].CurrentQuantity = items[c].CurrentQuantity - quantitytoremove;
						if (items[c].BindedLine != null)
							items[c].BindedLine.CurrentQuantity = items[c].BindedLine.CurrentQuantity - quantitytoremove;

						quantitytoremove = 0; // exhausted. Remaining is 0   
					}
				}
			}
			else
			{
				// items not empty
				if (packing == null)
					packing = items[0].Product.BasePacking; // обработка, если null

				// The requested amount is converted into the common unit given by ConvertTo with a
				// null target. Each line is compared in that same unit, so lines in different
				// packings can match.
				decimal basequantity = packing.ConvertTo(quantity, null);

				// пробуем удалить из точно найденой строки
				for (int i = 0; i < items.Count; i++)
				{
					// Exact match first: a line holding exactly the requested amount in common
					// units is deleted whole.
					if (items[i].Packing.ConvertTo(items[i].CurrentQuantity, null) == basequantity)
					{
						DeleteItem(items[i]);
						return 0;
					}
				}

				decimal currentQuantity = items.GetCurrentQuantityInUnits(); // Note: In different packings will be wrong
				if (currentQuantity < basequantity) // cannot do nothing - we try to delete more, than have here
				{
					decimal basereturn = basequantity - currentQuantity;
					// When the lines hold less than requested, nothing is removed, and the
					// shortfall is returned converted back into the requested packing.
					return packing.ConvertFrom(basereturn, null); // return in another packing
				}

				// Otherwise lines are used up in order as in the product-less branch, but in
				// common units. A partly used line and its bound declared line are each reduced by
				// the amount converted into their own packing.
				for (int c = 0; c < items.Count; c++)
				{
					if (basequantity == 0)
						break; // исчерпали

					DocumentItem currentItem = items[c];
					decimal cqt = currentItem.Packing.ConvertTo(currentItem.CurrentQuantity, null);
					if (cqt <= basequantity) // If enough to do not split the row
					{
						//decrease remaining-to-decrease
						basequantity -= cqt;
						DeleteItem(currentItem); // Операция не бросает исключений
						items.Remove(currentItem);
						c--;
					}
					else
					{
						// too many to delete - will split line
						currentItem.CurrentQuantity -=
							currentItem.Packing.ConvertFrom(basequantity, null);
						if (currentItem.BindedLine != null)
							currentItem.BindedLine.CurrentQuantity -=
								currentItem.BindedLine.Packing.ConvertFrom(basequantity, null);

						basequantity = 0; // exhausted without missing row to delete
					}
				}
			}

			return 0;// сообщаем, что все хорошо
		}

		/// <summary>
		/// Wraps a single line in a collection and returns the same leftover as DeleteItems.
		/// </summary>
		[Intellisense(false)]
		public decimal DeleteItem(DocumentItem item, decimal quantity, Packing packing)
		{
			DocumentItemCollection l = new DocumentItemCollection();
			l.Add(item);
			return this.DeleteItems(l, quantity, packing);
		}

		#region DocumentFields

		/// <summary>Id</summary>
		[LocalizedName("Id", "ru-RU")]
		[LocalizedName("Id", "")]
		[Summary("Уникальный идентификатор документа.", "")]
		[Primary]
		public string Id
		{
			// Null is reported as "", so Id never returns null; the file-name methods above rely
			// on this.
			get
			{
				if (id != null) return id;
				return "";
			}
			set
			{
				// OnIdChanged runs only on a real change. The names built above follow the new Id,
				// and files saved under the old one are not renamed here.
				if (id != value)
				{
					id = value;
					this.OnIdChanged();
				}
			}
		}

		/// <summary>OnIdChanged</summary>
		protected virtual void OnIdChanged()
		{
			// Override on derived classes.
		}

		/// <summary>DocDescription</summary>
		[XmlSerializable()]
		internal DocumentDescription DocDescription
		{
			// Created on first use. Once it exists, the Name, CreateDate, Barcode, Priority,
			// DistributeByBarcode, Modified, InProcess and Finished setters copy their values into
			// it.
			get
			{
				if (connectedDescription == null)
				{
					connectedDescription = new DocumentDescription(this);
				}
				return connectedDescription;
			}
			set
			{
				connectedDescription = value;
			}
		}

		/// <summary>
		/// Получить полный путь к папке аттачментов
		/// </summary>
		[Intellisense(false)]
		public string AttachmentsAbsoluteFolder
		{
			// Any failure while building the path yields "" instead of an exception, so "" stands
			// for no folder.
			get
			{
				try
				{
					return DocumentAttachments.GetAttachmentsFolderName(this, true);
				}
				catch
				{
					return "";
				}
			}
		}

		/// <summary>Получить полный путь к папке локальных аттачментов</summary>
		[Intellisense(false)]
		public string LocalAttachmentsAbsoluteFolder
		{
			get
			{
				try
				{
					return DocumentAttachments.GetLocalAttachmentsFolderName(this, true);
				}
				catch
				{
					return "";
				}
			}
		}

		/// <summary>Name</summary>
		[LocalizedName("Name", "ru-RU")]
		[LocalizedName("Name", "")]
		[Summary("Название документа.", "")]
		public string Name
		{
			get
			{
				if (name != null) return name;
				return "";
			}
			set
			{
				if (name != value)
				{
					name = value;
					if (connectedDescription != null)
						connectedDescription.Name = value;
					OnNameChanged();
				}
			}
		}

		/// <summary>
		/// Возвращает или задает значение, указывающее Name документа. 
		/// Если Name не задан, вернется Id документа
		/// </summary>
		[Intellisense(false)]
		public string NameOrId
		{
			get
			{
				// Falls back to Id when Name is null or empty; because Id never returns null,
				// neither does this property.
				if (string.IsNullOrEmpty(Name))
					return Id;

				return Name;
			}
		}

		/// <summary>OnNameChanged</summary>
		protected virtual void OnNameChanged()
		{
			// Override on derived classes.
		}

		/// <summary>Назначение документа</summary>
		[LocalizedName("Appointment", "ru-RU")]
		[LocalizedName("Appointment", "")]
		[Summary("Код назначения документа - имя пользователя или группы, которым данный документ назначается (назначался) на исполнение.", "")]
		public string Appointment
		{
			get { return appointment; }
			set
			{
				if (appointment != value)
				{
					appointment = value;
					OnAppointmentChanged();
				}
			}
		}

		/// <summary>OnAppointmentChanged</summary>
		protected virtual void OnAppointmentChanged()
		{
			// Override on derived classes.
		}

		/// <summary>UserId</summary>
		[LocalizedName("UserId", "ru-RU")]
		[LocalizedName("UserId", "")]
		[Summary("Id пользователя, который выполнил документ.", "")]
		public string UserId
		{
			get { return userId; }
			set
			{
				if (userId != value)
				{
					userId = value;
					OnUserIdChanged();
				}
			}
		}

		/// <summary>OnUserIdChanged</summary>
		protected virtual void OnUserIdChanged()
		{
			// Override on derived classes.
		}

		/// <summary>UserName</summary>
		[LocalizedName("UserName", "ru-RU")]
		[LocalizedName("UserName", "")]
		[Summary("Имя пользователя, который выполнил документ.", "")]
		public string UserName
		{
			get { return userName; }
			set
			{
				if (userName != value)
				{
					userName = value;
					// Setting a user name also fills an empty UserId with the same value; an
					// existing UserId is kept.
					if (userId == null || userId.Length == 0) userId = value;
					OnUserNameChanged();
				}
			}
		}

		/// <summary>OnUserNameChanged</summary>
		protected virtual void OnUserNameChanged()
		{
			// Override on derived classes.
		}

		/// <summary>LastChangeDate</summary>
		[LocalizedName("LastChangeDate", "ru-RU")]
		[LocalizedName("LastChangeDate", "")]
		[Summary("Дата изменения на сервере.", "")]
		[Intellisense(false)]
		public DateTime LastChangeDate
		{
			get { return lastChangeDate; }
			set { lastChangeDate = value; }
		}

		/// <summary>CreateDate</summary>
		[LocalizedName("CreateDate", "ru-RU")]
		[LocalizedName("CreateDate", "")]
		[Summary("Дата создания документа.", "")]
		public DateTime CreateDate
		{
			get { return createDate; }
			set
			{
				if (createDate != value)
				{
					createDate = value;
					if (connectedDescription != null)
						connectedDescription.CreateDate = value;
					OnCreateDateChanged();
				}
			}
		}

		/// <summary>OnCreateDateChanged</summary>
		protected virtual void OnCreateDateChanged()
		{
			// Override on derived classes.
		}
		
		/// <summary>DocumentTypeName</summary>
		[LocalizedName("DocumentType", "ru-RU")]
		[LocalizedName("DocumentType", "")]
		[Summary("Должно соответствовать одному из доступных пользователю типов документов. Подробнее смотрите <see cref=\"Alnotor.Warehouse.DocumentType\">DocumentType</see>.", "")]
		public string DocumentTypeName
		{
			// Never returns null. The typed file names and the field and table lookups use this
			// value.
			get { if (documentTypeName != null) return documentTypeName; return ""; }
			set
			{
				if (documentTypeName != value)
				{
					// Row tracking is detached and reattached around the change; both calls do
					// nothing on a server-hosted document.
					StopViewTables();
					documentTypeName = value;
					BeginViewTables();
					this.OnDocumentTypeNameChanged();
				}
			}
		}

		/// <summary>Возвращает или задает значение, указывающее тип документа наскладских транзакций</summary>
		[XmlSerializable()]
		[Intellisense(false)]
		public DocumentType DocumentType
		{
			get
			{
				// Resolved by name from the environment's type list on every read; null when no
				// type name is set.
				if (string.IsNullOrEmpty(documentTypeName))
					return null;

				return Environment.DocumentTypes.FindByName(documentTypeName);
			}
		}

		/// <summary>OnDocumentTypeNameChanged</summary>
		protected virtual void OnDocumentTypeNameChanged()
		{
			// Override on derived classes.
		}

		/// <summary>DeclaredItems</summary>
		[LocalizedName("DeclaredItems", "ru-RU")]
		[LocalizedName("DeclaredItems", "")]
		[Summary("Список операций, которые требуется выполнить пользователю в рамках документа.", "")]
		[DefaultValue("code: new Alnotor.Warehouse.DocumentItemCollection()")]
		public DocumentItemCollection DeclaredItems { get { return declaredItems; } }

		/// <summary>CombinedItems</summary>
		[XmlSerializable()]
		public DocumentItemCollection CombinedItems { get { return CombineItems(); } }      // Just aggregation, doesn't store

		/// <summary>
		/// Builds a merged view without changing the document. Every declared line is cloned, and
		/// unbound current lines are copied as they are. Bound current lines that differ from their
		/// declared line in SSCC or storages, or that carry any field value, are split out of that
		/// line's clone. What is left of each declared clone is added only when one of its
		/// quantities is non-zero.
		/// </summary>
		private DocumentItemCollection CombineItems()
		{
			DocumentItemCollection combined = new DocumentItemCollection();

			Hashtable ht = new Hashtable();

			foreach (DocumentItem item in this.DeclaredItems)
			{
				// Keyed by the declared line object, so BindedLine must refer to an object held in
				// DeclaredItems for the lookup below to find its clone.
				ht[item] = item.Clone(false);
			}

			foreach (DocumentItem item in this.CurrentItems) // перебираем номенклатура
			{
				if (item.BindedLine == null)
					combined.Add(item.Clone(false));
				else
				{
					DocumentItem newdeclare = ht[item.BindedLine] as DocumentItem;
					// A current line bound to a line outside DeclaredItems makes the whole view
					// fail.
					if (newdeclare == null)
						throw new Exception(Alnotor.LR.Get("Error generating CombinedItems. BindedLine was not found in the declared part."));

					if (item.SSCC != newdeclare.SSCC ||
						item.FirstStorageId != newdeclare.FirstStorageId ||
						item.SecondStorageId != newdeclare.SecondStorageId || !item.Fields.IsEmptyAll)
					{
						DocumentItem newcurrent = item.Clone(false);
						// Example: declared clone at 10/10 and a current line of 4 with another
						// SSCC. The copy gets declared 4, and the clone drops to 6/6. If the clone
						// were at 12/12 and the current line were 12 against declared 10, the
						// clone would become 0/0 and be left out.
						if (newcurrent.CurrentQuantity > newdeclare.DeclaredQuantity)
						{
							newdeclare.DeclaredQuantity = 0;  // was exceeding, need to throw away
							newdeclare.CurrentQuantity = newdeclare.CurrentQuantity - newcurrent.CurrentQuantity;
							combined.Add(newcurrent);
						}
						else
						{
							newcurrent.DeclaredQuantity = newcurrent.CurrentQuantity; // plan = fact
							newdeclare.DeclaredQuantity = newdeclare.DeclaredQuantity - newcurrent.CurrentQuantity;  // move currents part from doced to free
							newdeclare.CurrentQuantity = newdeclare.CurrentQuantity - newcurrent.CurrentQuantity;
							combined.Add(newcurrent);
						}
					}
				}
			}

			foreach (DocumentItem declaredItem in this.DeclaredItems)
			{
				DocumentItem newdeclare = ht[declaredItem] as DocumentItem;


				// The lookup always finds a clone here, because the table was filled from this
				// same list; clones at 0/0 are omitted.
				if (newdeclare.DeclaredQuantity != 0 || newdeclare.CurrentQuantity != 0)
				{
					combined.Add(newdeclare);
				}
			}

			return combined;
		}

		/// <summary>Modified</summary>
		[LocalizedName("Modified", "ru-RU")]
		[LocalizedName("Modified", "")]
		[Summary("Признак того, что документ был изменен.", "")]
		public bool Modified
		{
			get
			{
				// True as soon as any user's state is modified.
				foreach (DocumentState s in states)
				{
					if (s.Modified) return s.Modified;
				}
				return false;
			}
			set
			{
				// The flag is stored under the current user's id, or "" when there is no user.
				// Clearing it clears only that state, so the getter can stay true through another
				// user's state.
				string userId = "";
				if (MainApp.CurrentUser != null)
				{
					userId = MainApp.CurrentUser.Id;
				}
				SetStateModified(userId, value);

				if (connectedDescription != null)
					connectedDescription.Modified = value;

				// In debug mode, setting the flag to true also notifies the debugger.
				if (value == true && MainApp.IsDebug)
				{
					MainApp.Debugger.OnDocumentChanged(this);
				}
			}
		}

		/// <summary>ModifiedDate</summary>
		[Intellisense(false)]
		public DateTime ModifiedDate
		{
			get
			{
				// Returns the earliest ModifiedDate among modified states, or MinValue when none
				// is modified; MaxValue serves only as the starting point of the search.
				DateTime _result = DateTime.MaxValue;

				foreach (DocumentState state in states)
				{
					if (state.Modified && state.ModifiedDate < _result)
					{
						_result = state.ModifiedDate;
					}
				}

				return (_result == DateTime.MaxValue) ?
					DateTime.MinValue :
					_result;
			}
		}

		/// <summary>InProcess</summary>
		[LocalizedName("InProcess", "ru-RU")]
		[LocalizedName("InProcess", "")]
		[Summary("Признак того, что документ захвачен пользователем на обработку.", "")]
		[Intellisense(false)]
		public bool InProcess
		{
			get
			{
				foreach (DocumentState s in states)
				{
					if (s.InProcess) return s.InProcess;
				}
				return false;
			}
			set
			{
				string userId = "";
				if (MainApp.CurrentUser != null)
				{
					userId = MainApp.CurrentUser.Id;
				}
				SetStateInProcess(userId, value);

				if (connectedDescription != null)
					connectedDescription.InProcess = value;
			}
		}

		/// <summary>Finished</summary>
		[LocalizedName("Finished", "ru-RU")]
		[LocalizedName("Finished", "")]
		[Summary("Признак того, что обработка документа пользователем была завершена, и его можно забирать назад в учетную систему.", "")]
		public bool Finished
		{
			get
			{
				foreach (DocumentState s in states)
				{
					if (s.Finished) return s.Finished;
				}
				return false;
			}
			set
			{
				string userId = "";

				if (MainApp.CurrentUser != null)
				{
					userId = MainApp.CurrentUser.Id;
				}

				SetStateFinished(userId, value);

				if (connectedDescription != null)
					connectedDescription.Finished = value;
			}
		}

		public DateTime FinishedDate
		{
			get
			{
				// Returns the latest FinishedDate among finished states, or MinValue when none is
				// finished.
				var _result = DateTime.MinValue;
				foreach (DocumentState state in states)
				{
					if (state.Finished && state.FinishedDate > _result)
					{
						_result = state.FinishedDate;
					}
				}
				return _result;
			}
		}

		/// <summary>CurrentItems</summary>
		[LocalizedName("CurrentItems", "ru-RU")]
		[LocalizedName("CurrentItems", "")]
		[Summary("Коллекция операций, выполненных пользователем. ", "")]
		[DefaultValue("code: new Alnotor.Warehouse.DocumentItemCollection()")]
		public DocumentItemCollection CurrentItems { get { return currentItems; } }

		/// <summary>WarehouseId</summary>
		[LocalizedName("WarehouseId", "ru-RU")]
		[LocalizedName("WarehouseId", "")]
		[Summary("Идентификатор склада, к которому привязан документ.", "")]
		public string WarehouseId
		{
			get { return warehouseId; }
			set
			{
				if (warehouseId != value)
				{
					warehouseId = value;
					OnWarehouseIdChanged();
				}
			}
		}

		/// <summary>OnWarehouseIdChanged</summary>
		protected virtual void OnWarehouseIdChanged()
		{
			// Override on derived classes.
		}

		/// <summary>Barcode</summary>
		[LocalizedName("Barcode", "")]
		[Summary("Штрихкод документа.", "")]
		public string Barcode
		{
			get { return barcode; }
			set
			{
				if (barcode != value)
				{
					barcode = value;
					if (connectedDescription != null)
						connectedDescription.Barcode = value;
					OnBarcodeChanged();
				}
			}
		}

		/// <summary>OnBarcodeChanged</summary>
		protected virtual void OnBarcodeChanged()
		{
			// Override on derived classes.
		}

		/// <summary>Priority</summary>
		[LocalizedName("Priority", "")]
		[Summary("Приоритет документа. Более приоритетные документы раньше отдаются на терминал для обработки.", "")]
		public int Priority
		{
			get { return priority; }
			set
			{
				if (priority != value)
				{
					priority = value;
					if (connectedDescription != null)
						connectedDescription.Priority = value;
					OnPriorityChanged();
				}
			}
		}

		/// <summary>OnPriorityChanged</summary>
		protected virtual void OnPriorityChanged()
		{
			// Override on derived classes.
		}

		[LocalizedName("Description", "")]
		[Summary("Описание документа.", "")]
		[Intellisense(false)]
		public string Description
		{
			get { return description; }
			set
			{
				if (description != value)
				{
					description = value;
					OnDescriptionChanged();
				}
			}
		}

		/// <summary>OnDescriptionChanged</summary>
		protected virtual void OnDescriptionChanged()
		{
			// Override on derived classes.
		}

		[LocalizedName("DistributeByBarcode", "")]
		[Obsolete("Смотри AutoAppointed")]
		[Intellisense(false)]
		public bool DistributeByBarcode
		{
			get { return distributeByBarcode; }
			set
			{
				if (distributeByBarcode != value)
				{
					distributeByBarcode = value;
					if (connectedDescription != null)
						connectedDescription.DistributeByBarcode = value;
					OnDistributeByBarcodeChanged();
				}
			}
		}

		///<summary>AutoAppointed</summary>
		[XmlSerializable()]
		public bool AutoAppointed
		{
			// Inverse view of the distributeByBarcode field. Unlike DistributeByBarcode, this
			// setter neither updates the description nor raises OnDistributeByBarcodeChanged.
			get { return !this.distributeByBarcode; }
			// The setter stores the inverse of value in distributeByBarcode.
			set { distributeByBarcode = !value; }
		}

		/// <summary>
		/// Virtual, so derived types can supply their own value. The tracking methods read this
		/// property, while CreatedOnPDA reads the field directly.
		/// </summary>
		public virtual bool ServerHosted
		{
			get { return serverHosted; }
			set
			{
				serverHosted = value;
			}
		}

		/// <summary>OnDistributeByBarcodeChanged</summary>
		protected virtual void OnDistributeByBarcodeChanged()
		{
			// Override on derived classes.
		}

		public bool Overloaded
		{
			get
			{
				// True when any declared line reports an Overload above 0; Underloaded and
				// UnderloadedOrOverloaded scan the lines the same way.
				foreach (DocumentItem i in declaredItems)
					if (i.Overload > 0) return true;
				return false;
			}
		}

		public bool Underloaded
		{
			get
			{
				foreach (DocumentItem i in declaredItems)
					if (i.Underload > 0) return true;
				return false;
			}
		}

		public bool UnderloadedOrOverloaded
		{
			get
			{
				foreach (DocumentItem i in declaredItems)
					if (i.UnderloadedOrOverloaded) return true;
				return false;
			}
		}

		public bool Completed
		{
			get
			{
				// Completed when no declared line has CurrentQuantity below DeclaredQuantity. An
				// empty document counts as completed, and overfilled lines do not prevent it.
				foreach (DocumentItem i in declaredItems)
					if (i.CurrentQuantity < i.DeclaredQuantity) return false;
				return true;
			}
		}

		/// <summary>Tables</summary>
		[Intellisense(false)]
		public DocumentTableCollection Tables
		{
			get { return tables; }
		}

		#endregion


		#region Search

		/// <summary>GetAssociatedFieldInfo</summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		[Intellisense(false)]
		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			// Fields of the document type take precedence. An unknown type, or a name the type
			// lacks, falls back to the base lookup.
			DocumentType dt = Environment.DocumentTypes.FindByName(DocumentTypeName);

			if (dt == null)
				return base.GetAssociatedFieldInfo(fieldName);

			FieldInfo fi = dt.Fields.FindByFieldName(fieldName);

			if (fi != null)
				return fi;

			return base.GetAssociatedFieldInfo(fieldName);
		}

		/// <summary>GetAssociatedFieldGroup</summary>
		/// <param name="groupName"></param>
		/// <returns></returns>
		[Intellisense(false)]
		public override FieldGroup GetAssociatedFieldGroup(string groupName)
		{
			DocumentType dt = Environment.DocumentTypes.FindByName(DocumentTypeName);

			if (dt == null)
				return base.GetAssociatedFieldGroup(groupName);

			// GetFieldGroup searches the type's fields for the group; if nothing is found, the
			// base lookup is used.
			FieldGroup fg = GetFieldGroup(groupName, dt.Fields);

			if (fg != null)
				return fg;

			return base.GetAssociatedFieldGroup(groupName);
		}

		#endregion


		#region DocumentRelations

		[Intellisense(false)]
		public Warehouse Warehouse
		{
			get
			{
				// Looked up by WarehouseId on every read, not cached.
				return Environment.Warehouses.FindById(warehouseId);
			}
		}
		#endregion

		#region DocumentExtendedFields


		/// <summary>DeviceId</summary>
		[Intellisense(false)]
		public string DeviceId
		{
			get { return deviceId; }
			set
			{
				if (value == null) value = "";
				deviceId = value;
			}
		}

		/// <summary>DeviceName</summary>
		[Intellisense(false)]
		public string DeviceName
		{
			get { return deviceName; }
			set
			{
				if (value == null) value = "";
				deviceName = value;
			}
		}

		/// <summary>DeviceIP</summary>
		[Intellisense(false)]
		public string DeviceIP
		{
			get { return deviceIP; }
			set
			{
				if (value == null) value = "";
				deviceIP = value;
			}
		}

		/// <summary>LicenseStatus</summary>
		[Intellisense(false)]
		public int LicenseStatus
		{
			get { return licenseStatus; }
			set { licenseStatus = value; }
		}

		/// <summary>States</summary>
		[Intellisense(false)]
		public DocumentStateCollection States { get { return states; } }

		/// <summary>GetStateFinished</summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		[Intellisense(false)]
		public bool GetStateFinished(string userId)
		{
			// A user without a state reads as false for each of these flags.
			DocumentState state = States.FindByUserId(userId);
			return (state == null) ? false : state.Finished;
		}

		/// <summary>GetStateInProcess</summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		[Intellisense(false)]
		public bool GetStateInProcess(string userId)
		{
			DocumentState state = States.FindByUserId(userId);
			return (state == null) ? false : state.InProcess;
		}

		/// <summary>GetStateModified</summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		[Intellisense(false)]
		public bool GetStateModified(string userId)
		{
			DocumentState state = States.FindByUserId(userId);
			return (state == null) ? false : state.Modified;
		}

		/// <summary>SetStateFinished</summary>
		/// <param name="userId"></param>
		/// <param name="finished"></param>
		[Intellisense(false)]
		public void SetStateFinished(string userId, bool finished)
		{
			// Updates the user's state, or adds a new state for that user id when none exists.
			DocumentState state = States.FindByUserId(userId);
			if (state != null)
			{
				state.Finished = finished;
			}
			else
			{
				state = new DocumentState();
				state.UserId = userId;
				state.Finished = finished;
				States.Add(state);
			}
		}

		/// <summary>SetStateModified</summary>
		/// <param name="userId"></param>
		/// <param name="modified"></param>
		[Intellisense(false)]
		public void SetStateModified(string userId, bool modified)
		{
			DocumentState state = States.FindByUserId(userId);
			if (state != null)
			{
				state.Modified = modified;
			}
			else
			{
				state = new DocumentState();
				state.UserId = userId;
				state.Modified = modified;
				States.Add(state);
			}
		}

		/// <summary>SetStateInProcess</summary>
		/// <param name="userId"></param>
		/// <param name="inProcess"></param>
		[Intellisense(false)]
		public void SetStateInProcess(string userId, bool inProcess)
		{
			// Updates InProcess on the state found for userId when there is one.
			DocumentState state = States.FindByUserId(userId);
			if (state != null)
			{
				state.InProcess = inProcess;
			}
			else
			{
				state = new DocumentState();
				string _userId = "";
				if (MainApp.CurrentUser != null)
				{
					_userId = MainApp.CurrentUser.Id;
				}
				state.UserId = _userId;
				state.InProcess = inProcess;
				States.Add(state);
			}
		}

		/// <summary>IncreaseProcessingTimes</summary>
		/// <param name="userId"></param>
		/// <param name="time"></param>
		[Intellisense(false)]
		public void IncreaseProcessingTime(string userId, TimeSpan time)
		{
			// Adds the time to the found state's accumulated ProcessingTime.
			DocumentState state = States.FindByUserId(userId);
			if (state != null)
			{
				state.ProcessingTime = state.ProcessingTime + time;
			}
			else
			{
				state = new DocumentState();
				string _userId = "";
				if (MainApp.CurrentUser != null)
				{
					_userId = MainApp.CurrentUser.Id;
				}
				state.UserId = _userId;
				state.ProcessingTime = time;
				States.Add(state);
			}
		}
		#endregion


		#region ExtendedGlobalTables

		/// <summary>
		/// When the environment knows a global table by this name, an empty DocumentTable is
		/// created, bound to this document, watched for row changes and added to Tables; otherwise
		/// the method returns null. Later GetField calls find the table in Tables.
		/// </summary>
		private DocumentTable GetGlobalTable(string tableName)
		{
			if (Environment.Tables.FindByName(tableName) != null)
			{
				DocumentTable dt = new DocumentTable();
				dt.Name = tableName;
				dt.SetIsTableInDocument(this);
				this.BeginViewTable(dt);
				tables.Add(dt);
				return dt;
			}
			return null;
		}

		/// <summary>GetField</summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		[Intellisense(false)]
		public override object GetField(string fieldName)
		{
			// Names with field info skip tables. Any other name resolves to an existing table
			// first, then to a table declared by the document type (created on demand), then to a
			// global table, and finally to the base lookup.
			if (GetAssociatedFieldInfo(fieldName) == null)
			{
				if (this.tables != null)
				{
					DocumentTable foundTable = this.tables.FindByName(fieldName);
					if (foundTable != null)
					{
						// Binding the table again on each read keeps tables loaded or added
						// elsewhere tied to this document.
						foundTable.SetIsTableInDocument(this);
						return foundTable;
					}
					else
					{
						// If the document type has a table named so, create this member
						// note: we don't create name-value fields
						DocumentType dt = Environment.DocumentTypes.FindByName(this.documentTypeName);
						if (dt != null && dt.Tables.FindByName(fieldName) != null)
						{
							var newTable = new DocumentTable();
							newTable.Name = fieldName;
							this.tables.Add(newTable);
							newTable.SetIsTableInDocument(this);
							this.BeginViewTable(newTable);
							return newTable;
						}
						var foundGlobalTable = this.GetGlobalTable(fieldName);
						if (foundGlobalTable != null)
						{
							return foundGlobalTable;
						}
					}
				}
				else
				{
					var foundGlobalTable = this.GetGlobalTable(fieldName);
					if (foundGlobalTable != null)
					{
						return foundGlobalTable;
					}
				}
			}

			return base.GetField(fieldName);
		}

		#endregion


		#region SpecialEvents

		/// <summary>OnFieldSetted</summary>
		/// <param name="fieldName"></param>
		/// <param name="value"></param>
		protected override void OnFieldSetted(string fieldName, object value)
		{
			// Changing =) So - means OnChanged
			Modified = true;
		}


		#endregion

		#region OtherImplementations

		/// <summary>Document</summary>
		/// <param name="schema"></param>
		/// <param name="formater"></param>

		[Intellisense(false)]
		public Document(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Reads the attributes first, then Fields, States, Tables, DeclaredItems,
			// CurrentItems, Errors and ClassificatorUsings. A FormatException propagates from
			// anywhere; other failures while reading a node are ignored. Collections that end up
			// null are replaced with empty ones, so later code can iterate them.
			try
			{
				// The field initializers have already run, so every collection starts empty and is
				// then replaced by what was read.
				InitDocumentCounter();

				barcode = formater.ReadAttribute(schema, "barcode");
				createDate = (DateTime)Alnotor.DataCollection.Convertion.Convert(formater.ReadAttribute(schema, "createDate"),
					typeof(DateTime));
				object ochangeDate = Alnotor.DataCollection.Convertion.Convert(formater.ReadAttribute(schema, "lastChangeDate"),
					typeof(DateTime));
				// A lastChangeDate that converts to null falls back to createDate.
				lastChangeDate = (ochangeDate == null) ? createDate : (DateTime)ochangeDate;

				description = formater.ReadAttribute(schema, "description");

				deviceId = formater.ReadAttribute(schema, "deviceId");
				deviceIP = formater.ReadAttribute(schema, "deviceIP");
				deviceName = formater.ReadAttribute(schema, "deviceName");

				// Convert.ToBoolean and Convert.ToInt32 give false and 0 for a null string. If
				// ReadAttribute returns null for an absent attribute, such flags load as false and
				// numbers as 0.
				distributeByBarcode = Convert.ToBoolean(formater.ReadAttribute(schema, "distributeByBarcode"));
				// Fields are assigned directly, bypassing the property setters. No change hooks
				// run, nothing is copied into the description, and tracking is attached only once
				// at the end.
				documentTypeName = formater.ReadAttribute(schema, "documentTypeName");
				id = formater.ReadAttribute(schema, "id");
				licenseStatus = Convert.ToInt32(formater.ReadAttribute(schema, "licenseStatus"));
				if (licenseStatus == 0) licenseStatus = 2;
				name = formater.ReadAttribute(schema, "name");
				priority = Convert.ToInt32(formater.ReadAttribute(schema, "priority"));
				serverHosted = Convert.ToBoolean(formater.ReadAttribute(schema, "serverHosted"));
				appointment = formater.ReadAttribute(schema, "appointment");
				userId = formater.ReadAttribute(schema, "userId");
				userName = formater.ReadAttribute(schema, "userName");
				warehouseId = formater.ReadAttribute(schema, "warehouseId");

				try
				{
					fields = formater.ReadNode(this, schema, "Fields") as FieldValueCollection;
				}
				catch (FormatException)
				{
					throw;
				}
				catch
				{
					// sorry, it's compatibility
				}

				try
				{
					states = formater.ReadNode(this, schema, "States") as DocumentStateCollection;
				}
				catch (FormatException)
				{
					throw;
				}
				catch
				{
					// sorry, it's compatibility
				}

				// Refreshes the loading progress between the larger nodes while a loading message
				// is shown.
				OnLoadingUpdate();

				try
				{
					tables = formater.ReadNode(this, schema, "Tables") as DocumentTableCollection;
					if (tables != null)
					{
						// Loaded tables are bound to this document before their rows are tracked.
						foreach (DocumentTable dt in tables) dt.SetIsTableInDocument(this);
					}
				}
				catch (FormatException)
				{
					throw;
				}
				catch
				{
					// sorry, it's compatibility
				}

				OnLoadingUpdate();

				try
				{
					// InternalSetDocument is needed because the loaded collection is a new object
					// that does not yet know its owner.
					declaredItems = formater.ReadNode(this, schema, "DeclaredItems") as DocumentItemCollection;
					if (declaredItems == null) declaredItems = new DocumentItemCollection();
					declaredItems.InternalSetDocument(this);
				}
				catch (FormatException)
				{
					throw;
				}
				catch
				{
					// sorry, it's compatibility
				}

				try
				{
					currentItems = formater.ReadNode(this, schema, "CurrentItems") as DocumentItemCollection;
					if (currentItems == null) currentItems = new DocumentItemCollection();
					currentItems.InternalSetDocument(this);
				}
				catch (OutOfMemoryException)
				{
					// An out-of-memory failure while reading the current lines propagates instead
					// of being ignored like the other errors.
					throw;
				}
				catch (FormatException)
				{
					throw;
				}
				catch
				{
					// sorry, it's compatibility
				}

				try
				{
					errors = formater.ReadNode(this, schema, "Errors") as ErrorCollection;
				}
				catch (FormatException)
				{
					throw;
				}
				catch
				{
				}
				// Errors and ClassificatorUsings are written only when non-empty, so a missing
				// node loads as an empty collection.
				if (errors == null) errors = new ErrorCollection();

				try
				{
					classificatorUsings = formater.ReadNode(this, schema, "ClassificatorUsings") as ClassificatorUsingCollection;
				}
				catch (FormatException)
				{
					throw;
				}
				catch
				{
				}
				if (classificatorUsings == null) classificatorUsings = new ClassificatorUsingCollection();

				// Hides a message window that is still showing once all nodes are read.
				if (MessageWindow.Visible)
				{
					MessageWindow.HideMessage();
				}

				if (fields == null) fields = new FieldValueCollection();
				if (tables == null) tables = new DocumentTableCollection();
				if (states == null) states = new DocumentStateCollection();

				// Column indexes are built only after both line lists are complete.
				declaredItems.BuildColumnsIndex();
				currentItems.BuildColumnsIndex();
			}
			catch (FormatException)
			{
				throw;
			}

			// Tracking is attached after the tables are filled, so the rows that were loaded are
			// not recorded as additions.
			BeginViewTables();
		}

		[Intellisense(false)]
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// The progress counters are static: the total is the size of both line lists, and
			// IncreaseSavedLines advances linesSaved. They are reset in finally, so the next save
			// starts from zero.
			linesSaved = 0;
			allLinesCount = DeclaredItems.Count + CurrentItems.Count;

			try
			{
				formater.WriteAttribute(schema, "barcode", barcode);
				formater.WriteAttribute(schema, "createDate", createDate);
				formater.WriteAttribute(schema, "lastChangeDate", lastChangeDate);

				formater.WriteAttribute(schema, "description", description);

				// Device id and name are replaced with the current device's values before writing,
				// so the file names the device that last saved it. deviceIP is written as it
				// stands.
				DeviceId = CommonDevice.GetDeviceId();
				deviceName = CommonDevice.GetDeviceName();
				formater.WriteAttribute(schema, "deviceId", deviceId);
				formater.WriteAttribute(schema, "deviceIP", deviceIP);
				formater.WriteAttribute(schema, "deviceName", deviceName);
				formater.WriteAttribute(schema, "distributeByBarcode", distributeByBarcode);
				formater.WriteAttribute(schema, "documentTypeName", documentTypeName);
				// finished, inProcess and modified are written as aggregated flags. The
				// constructor does not read them back, so the per-user values come only from
				// States.
				formater.WriteAttribute(schema, "finished", Finished);

				formater.WriteAttribute(schema, "id", id);
				formater.WriteAttribute(schema, "inProcess", InProcess);
				formater.WriteAttribute(schema, "licenseStatus", licenseStatus);
				formater.WriteAttribute(schema, "modified", Modified);
				formater.WriteAttribute(schema, "name", name);
				formater.WriteAttribute(schema, "priority", priority);
				formater.WriteAttribute(schema, "serverHosted", serverHosted);
				formater.WriteAttribute(schema, "appointment", appointment);
				formater.WriteAttribute(schema, "userId", userId);
				formater.WriteAttribute(schema, "userName", userName);
				formater.WriteAttribute(schema, "warehouseId", warehouseId);

				formater.WriteNode(schema, "Fields", fields);
				formater.WriteNode(schema, "States", states);
				formater.WriteNode(schema, "Tables", tables);
				formater.WriteNode(schema, "DeclaredItems", declaredItems);
				formater.WriteNode(schema, "CurrentItems", currentItems);
				// Written only when non-empty; the constructor turns a missing node into an empty
				// collection.
				if (errors.Count > 0)
					formater.WriteNode(schema, "Errors", errors);
				if (classificatorUsings.Count > 0)
					formater.WriteNode(schema, "ClassificatorUsings", classificatorUsings);
			}
			finally
			{
				allLinesCount = 0;
				linesSaved = 0;
				oldPersents = 0;
			}
		}

		/// <summary>
		/// Static loading-progress state shared by all documents: the stream being read, the last
		/// percent shown, and when it was shown.
		/// </summary>
		static System.IO.Stream loadingStream = null;

		static int persLoaded = 0;

		static DateTime lastShowLoadingTime;

		/// <summary>
		/// Starts the progress display at 0% for the given stream; OnLoadingUpdate later reads that
		/// stream's Position and Length.
		/// </summary>
		internal static void BeginShowDocumentLoading(System.IO.Stream stream)
		{
			MessageWindow.ShowMessage(string.Format(LR.Get("upload: {0}%"), 0));
			persLoaded = 0;
			loadingStream = stream;
			lastShowLoadingTime = DateTime.Now;
		}

		internal static void EndShowDocumentLoading(bool err)
		{
			if (loadingStream != null)
			{
				// On success, a final 100% is shown if it was not reached yet. The window is
				// hidden either way, and the call does nothing when loading was never started.
				if (!err && persLoaded != 100)
				{
					MessageWindow.ShowMessage(string.Format(LR.Get("upload: {0}%"), 100));
				}
				loadingStream = null;
				persLoaded = 0;
				MessageWindow.HideMessage();
			}
		}

		internal static void OnLoadingUpdate()
		{
			if (!MessageWindow.Visible || loadingStream == null) return;

			// Updates at most every 3 seconds and only upward. For example, Position 300 of Length
			// 1200 gives 25, which is shown only when it exceeds the last percent shown.
			double diffsec = (DateTime.Now - lastShowLoadingTime).TotalSeconds;
			if (diffsec < 3) return;
			lastShowLoadingTime = DateTime.Now;


			int perLoadedActual = (int)((double)loadingStream.Position / (double)loadingStream.Length * 100);
			if (perLoadedActual > persLoaded)
			{
				persLoaded = perLoadedActual;
				MessageWindow.ShowMessage(string.Format(LR.Get("upload: {0}%"), persLoaded));
			}
		}
		static int allLinesCount = 0;
		static int linesSaved = 0;
		static int oldPersents = 0;
		internal static void IncreaseSavedLines()
		{
			if (allLinesCount == 0 || !MessageWindow.Visible) return;

			linesSaved++;

			int persSaved = linesSaved * 100 / allLinesCount;
			if (persSaved >= oldPersents + 2)
			{
				oldPersents = persSaved;
				MessageWindow.ShowMessage(string.Format(LR.Get("saved {0}%"), persSaved));
			}
		}

		/// <summary>ToString</summary>
		/// <returns></returns>
		[Intellisense(false)]
		public override string ToString()
		{
			// Returns the raw name field, which can be null, whereas Name returns "".
			return name;
		}

		#endregion

		/// <summary>Utility class for filters sorting</summary>
		public class DocumentLinesFilterComparer : IComparer<IDocumentLinesFilter>
		{
			/// <summary>
			/// Holds the context each filter needs to report whether it is indexed and how many
			/// lines it indexes for the item being added.
			/// </summary>
			private Document document;
			private DocumentItemCollection items;
			private DocumentItem addingItem;
			private StringCollection comparingFields;

			public DocumentLinesFilterComparer(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
			{
				this.document = document;
				this.items = items;
				this.addingItem = addingItem;
				this.comparingFields = comparingFields;

			}

			//Filters with fewer items has the smallest values
			public int Compare(IDocumentLinesFilter x, IDocumentLinesFilter y)
			{
				// all indexed filters are always before unindexed filters
				if (x.IsIndexed(items, comparingFields) && !y.IsIndexed(items, comparingFields))
					return -1;

				// Two unindexed filters compare as equal, so List.Sort, which is not stable, may
				// leave them in any order. Indexed filters are ordered by IndexedLinesCount
				// ascending, and the sign of the difference decides the order; for example, a
				// filter indexing 3 lines goes before one indexing 40.
				if (!x.IsIndexed(items, comparingFields) && y.IsIndexed(items, comparingFields))
					return 1;

				if (!x.IsIndexed(items, comparingFields) && !y.IsIndexed(items, comparingFields))
					return 0;

				// then put smaller sets first
				return x.IndexedLinesCount(document, items, addingItem, comparingFields) - y.IndexedLinesCount(document, items, addingItem, comparingFields);
			}
		}
	}

}
