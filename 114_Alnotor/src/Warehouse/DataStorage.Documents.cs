/*
 * Web service methods that hand warehouse documents to mobile devices and take uploaded documents
 * back, all working on the in-memory DocumentStorage.Documents collection. Most calls carry a
 * serialized DeviceInfo, and its UserId and WarehouseId decide which documents a caller sees:
 * documents appointed to that user come first, and unappointed ones are the fallback. Fetching by
 * barcode picks a single document, asks a server event for one when nothing matches locally,
 * captures it and answers with a serialized string collection. Uploads go through
 * SetDocumentsInternal, which replaces or forks stored copies, merges per-user states, persists
 * and backs up each document, and fires the added and finished events at the end. DecreaseDocCount
 * and IncreaseDocCount track documents as they are taken and released, and CheckDocAvailability
 * keeps short-lived reservations against those counts under a shared lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Alnotor.Collections;
using Alnotor.Licensing;
using Alnotor.ZalvaVik;
using Alnotor.Parsing;
using Alnotor.Security;
using Alnotor.Warehouse.DataService.Authorization;
using Alnotor.Warehouse;
using Alnotor.Connectivity;
using Alnotor.Connectivity.OneC;
using Alnotor.Warehouse.DataService;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Предоставляет служебные функции клиентской части системы, отвечающей за сохранение/обработку/передачу документов.
	/// </summary>
	public partial class DataStorage : WebService
	{
		#region Service methods

		/// <summary>
		/// Получить документ по штрих-коду.
		/// </summary>
		/// <param name="barcode">Штрих-код документа.</param>
		/// <param name="docTypeName">Имя типа документа.</param>
		/// <param name="deviceInfoString">Сериализованные сведения об устройстве.</param>
		/// <returns>Сериализованная коллекция строк с описанием документа и самим документом.</returns>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public string GetDocumentByBarcode(string barcode, string docTypeName, string deviceInfoString)
		{
			// Declared outside the try so that the catch block can clear this user's in-process
			// state on a document that was already selected.
			Document document = null;
            DeviceInfo deviceInfo = null;
			StringCollection strCollection = new StringCollection();

			try
			{
				ProcessMessage("GetDocumentByBarcode вход ", deviceInfoString);
				// If the string does not deserialize to a DeviceInfo, the call returns an empty
				// string without touching storage.
				deviceInfo = LoadObjectFromString(deviceInfoString) as DeviceInfo;
				if (deviceInfo == null) return "";
				User user = Alnotor.Warehouse.Environment.Instance.Users.FindById(deviceInfo.UserId);
				// An unknown user throws, and the catch block logs the exception and rethrows it
				// to the client.
				if (user == null)
					throw new Exception("Cannot find user " + deviceInfo.UserId);
				// Clears the shared per-user informing flags for every user, not only for the
				// caller.
				distributedDocsInformings.Clear();

				// Candidates must match the barcode, the document type and the device's warehouse,
				// and must be marked for distribution by barcode.
				var docs = DocumentStorage.Documents.FindByBarcode(barcode).FindByDocumentTypeName(docTypeName).FindByWarehouseId(deviceInfo.WarehouseId).FindByDistributeByBarcode(true);
				// Documents that FindByAllAppointments returns for this user take precedence; if
				// there are several, they are sorted and only the first one is kept, so at most
				// one document is handed out.
				var notfinished = docs.FindByAllAppointments(deviceInfo.UserId);
				if (notfinished.Count > 0)
				{
					notfinished.Sort();
					DocumentCollection tmpNotfinished = new DocumentCollection();
					tmpNotfinished.Add(notfinished[0]);
					notfinished = tmpNotfinished;
				}
				else
				{
					// With nothing appointed to the user, unappointed documents are tried, first
					// those with an empty appointment and then those with a null appointment;
					// again only the first in sort order is kept.
					notfinished = docs.FindByAppointment("");
					if (notfinished.Count == 0)
						notfinished = docs.FindByAppointment(null);
					if (notfinished.Count != 0)
					{
						notfinished.Sort();
						DocumentCollection tmpNotfinished = new DocumentCollection();
						tmpNotfinished.Add(notfinished[0]);
						notfinished = tmpNotfinished;
					}
				}

				if (notfinished.Count != 0) document = notfinished[0];
				if (document == null)
				{
					// No local match: without a registered GetDocument event handler the caller
					// gets an empty string.
					if (!ServerEvents.IsExistsGetDocumentEvent()) return string.Empty;
					// The handler's result is dispatched on its runtime type: a Document is stored
					// and then served like a local match, an InvokeResult or a description list is
					// returned at once, and anything else, null included, yields an empty string.
					object evObj = ServerEvents.InvokeGetDocument(barcode, docTypeName, ServerEvents.GetDocumentMode.ByBarcode, deviceInfo, ContextSafe);
					if (evObj == null)
						return string.Empty;
					if (evObj is Document)
					{
						document = (Document)evObj;
						// A stored document with the same Id is removed and uncounted first, so
						// the replacement is not counted twice.
						var oldDoc = DocumentStorage.Documents.FindById(document.Id);
						if (oldDoc != null)
						{
							DocumentStorage.Documents.Remove(oldDoc);
							DecreaseDocCount(oldDoc);
						}
						DocumentStorage.Documents.Add(document);
						IncreaseDocCount(document);
						RemoveFromRemovingTimeTable(document.Id);

						// Only unfinished documents get a backup tagged "new", and only
						// server-hosted ones are persisted at this point.
						if (document.Finished == false)
							BackupDocument(document, "new");
						if (document.ServerHosted) 
							DocumentStorage.Persist(document);
					}
					else if (evObj is InvokeResult)
					{
						// The InvokeResult becomes the single item of the returned collection; no
						// document body is sent.
						strCollection.Add(SaveObjectToString(evObj));
						return SaveObjectToString(strCollection);
					}
					else if (evObj is DocumentDescriptionCollection)
					{
						// Each description is serialized on its own and the collection is
						// serialized around them, so the client gets a list of choices instead of
						// a document.
						foreach (DocumentDescription description in (DocumentDescriptionCollection)evObj)
							strCollection.Add(SaveObjectToString(description));
						return SaveObjectToString(strCollection);
					}
					else return string.Empty;
				}
				
				// Server-hosted documents skip the capture below and are returned through
				// GetServerHostedDocumentForEdit.
				if (document.ServerHosted)
				{
					return GetServerHostedDocumentForEdit(document, user);
				}
				
				// A document held in process by someone other than this user is not captured; the
				// reply carries only its description.
				if ((document.InProcess) && (!document.GetStateInProcess(deviceInfo.UserId)))
				{
					strCollection.Add(SaveObjectToString(new DocumentDescription(document)));
				}
				else 
				{
					// On a successful capture the reply holds two items in order, the description
					// followed by the full document, and the document is counted as taken and
					// marked in process for this user. If the capture fails, an empty collection
					// is returned.
					if (CaptureDocument(document, deviceInfo, true) == true)
					{
						DecreaseDocCount(document);
						DocumentDescription dd = new DocumentDescription(document);
						strCollection.Add(SaveObjectToString(dd));
						dd.InProcess = true;
						document.SetStateInProcess(deviceInfo.UserId, true);
						strCollection.Add(SaveObjectToString(document, true)); 
					}
				}
				return SaveObjectToString(strCollection);
			}
			catch (Exception ex)
			{
				// The selected document is released for this user before the exception is logged
				// and rethrown; deviceInfo is set here, because a document is only selected after
				// it was read.
				if (document != null)
				{
					document.SetStateInProcess(deviceInfo.UserId, false);
				}
				ProcessException(ex);
				throw;
			}
			finally
			{
				// Runs on every exit path, including the early returns.
				ProcessMessage("GetDocumentByBarcode выход" , deviceInfoString);
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public string[] SubmitDocuments(string[] ids, string deviceInfoXml)
		{
			// Holds the ids that the deletion callback confirmed; it is returned on both success
			// and failure, so the client learns about partial progress.
			ArrayList submittedIds = new ArrayList();
			DeviceInfo deviceInfo = null;
			try
			{
				deviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
				ProcessMessage("SubmitDocument вход ", deviceInfoXml);
				// A null id array returns an empty array and fires no event.
				if (ids == null) return new string[0];
				foreach (string id in ids)
				{	
					// The per-id lock from DocumentStorage serializes this deletion with other
					// work on the same document, and the finally block releases it even if
					// DeleteScheduledDoc throws.
					object locker = DocumentStorage.GetDocumentLock(id);
					Monitor.Enter(locker);
					try
					{
						// Whenever _capturing invokes this delegate, the device's licence is
						// destroyed and the document id is recorded as submitted.
						_capturing.DeleteScheduledDoc(id, deviceInfo, delegate (string _docId, bool _needToRelease)
						{
							LicenseManager.DestroyLicence(deviceInfo.DeviceId);
							submittedIds.Add(_docId);
						});
					}
					finally
					{
						Monitor.Exit(locker);
					}
				}
				// A single DocumentAppointed event receives every submitted id after the loop has
				// finished.
				ServerEvents.InvokeDocumentAppointed((submittedIds.ToArray(typeof(string)) as string[]), GetClientIp(ContextSafe), deviceInfo);
				return (submittedIds.ToArray(typeof(string)) as string[]);
			}
			catch (Exception ex)
			{
				// Unlike most methods here, the exception is logged but not rethrown, and the ids
				// collected so far are returned.
				ProcessException(ex);
				return (submittedIds.ToArray(typeof(string)) as string[]);
			}
			finally
			{
				ProcessMessage("SubmitDocument выход", deviceInfoXml);
			}
		}


		/// <summary>
		/// Возвращает документ по его идентификатору.
		/// </summary>
		/// <param name="id">Уникальный идентификатор документа.</param>
		/// <returns>Сериализованный документ.</returns>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Supervisors)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public string GetDocumentById(string id)
		{
			try
			{
				ProcessMessage("GetDocumentById вход ");
				// A plain lookup by id in storage, with no device filtering, capture or state
				// change.
				return SaveObjectToString(DocumentStorage.Documents.FindById(id));
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetDocumentById выход\r\n");
			}
		}

		/// <summary>
		/// Получить количество незавершенных документов заданных типов, назначенных заданному пользователю.
		/// </summary>
		/// <param name="docTypeNames">Массив имен требуемых типов документов.</param>
		/// <returns>Массив количества документов заданных типов, доступных данному пользователю.</returns>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public int[] GetDistributedDocumentsCountForTypes(string[] docTypeNames, string deviceInfoString)
		{
			try
			{
				ProcessMessage("GetDistributedDocumentsCount вход ", deviceInfoString);

				// The array is sized before DeviceInfo is read, so an unreadable device gets one
				// zero per requested type, in the same order as docTypeNames.
				int[] result = new int[docTypeNames.Length];
				DeviceInfo deviceInfo = LoadObjectFromString(deviceInfoString) as DeviceInfo;
				if (deviceInfo == null) return result;
				
				int k = 0;
				foreach(string docTypeName in docTypeNames)
				{
					// Only free documents are counted: not in process, not finished, distributable
					// by barcode and in the device's warehouse.
					DocumentCollection foundDocs = DocumentStorage.Documents.FindByDocumentTypeName(docTypeName).FindByWarehouseId(deviceInfo.WarehouseId).FindByInProcess(false).FindByFinished(false).FindByDistributeByBarcode(true);
					// The precedence is the same as in GetDocumentByBarcode. For example, 2
					// documents appointed to the user and 5 unappointed give 2, while 0 appointed
					// and 5 unappointed give 5.
					DocumentCollection dCollection = foundDocs.FindByAppointment(deviceInfo.UserId);
					if (dCollection.Count == 0)
					{
						dCollection = foundDocs.FindByAppointment("");
						if (dCollection.Count == 0)
							dCollection = foundDocs.FindByAppointment(null);
					}
					// Sets this user's flag to true; FillDistributedCounting resets it to false
					// when a document becomes available to the user.
					distributedDocsInformings[deviceInfo.UserId] = true;
					result[k] = dCollection.Count;
					k++;
				}
				return result;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetDistributedDocumentsCount выход", deviceInfoString);
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public int GetDistributedDocumentsCount(string docTypeName, string deviceInfoString)
		{
			try
			{
				ProcessMessage("GetDistributedDocumentsCount вход ", deviceInfoString);

				DeviceInfo deviceInfo = LoadObjectFromString(deviceInfoString) as DeviceInfo;
				if (deviceInfo == null) return 0;
				
				// A single-type version of the counting in GetDistributedDocumentsCountForTypes,
				// with the same filters and the same fallback order.
				DocumentCollection foundDocs = DocumentStorage.Documents.FindByDocumentTypeName(docTypeName).FindByWarehouseId(deviceInfo.WarehouseId).FindByInProcess(false).FindByFinished(false).FindByDistributeByBarcode(true);
				DocumentCollection dCollection = foundDocs.FindByAppointment(deviceInfo.UserId);
				if (dCollection.Count == 0)
				{
					dCollection = foundDocs.FindByAppointment("");
					if (dCollection.Count == 0)
						dCollection = foundDocs.FindByAppointment(null);
				}
				distributedDocsInformings[deviceInfo.UserId] = true;
				return dCollection.Count;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetDistributedDocumentsCount выход", deviceInfoString);
			}
		}

		/// <summary>
		/// Get the list of all Server Hosted documents and descriptions of the current warehouse
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public string GetServerHostedDescriptions(string docTypeName, string deviceInfoString)
		{
			try
			{
				ProcessMessage("GetServerHostedDescriptions вход ", deviceInfoString);
				DocumentType docType = null;
				DeviceInfo deviceInfo = LoadObjectFromString(deviceInfoString) as DeviceInfo;
				// Returns null here, not an empty string as GetDocumentByBarcode does.
				if (deviceInfo == null) return null;

				// The warehouse-wide set is reused later for non-server-hosted documents and for
				// matching event-supplied descriptions by id.
				DocumentCollection allDocs = Alnotor.Warehouse.DocumentStorage.Documents.FindByWarehouseId(deviceInfo.WarehouseId);

				DocumentCollection foundDocs = allDocs.FindByServerHosted(true);
				// With a type name, the list is narrowed to that type, and finished documents are
				// dropped unless the type shows them; docType stays null when the type name is
				// empty or unknown, which disables the type-based steps further down.
				if (!string.IsNullOrEmpty(docTypeName))
				{
					foundDocs = foundDocs.FindByDocumentTypeName(docTypeName);
					docType = Alnotor.Warehouse.Environment.Instance.DocumentTypes.FindByName(docTypeName);
					if (null != docType && !docType.ShowFinishedServerDocuments) foundDocs = foundDocs.FindByFinished(false);
				}
				// Only server-hosted documents that FindByAllAppointments returns for this user
				// are described.
				foundDocs = foundDocs.FindByAllAppointments(deviceInfo.UserId);
				DocumentDescriptionCollection docDescrs = new DocumentDescriptionCollection();
				foreach (Document doc in foundDocs)
					docDescrs.Add(new DocumentDescription(doc));
				if (!string.IsNullOrEmpty(docTypeName))
				{
					// Non-server-hosted documents of this type are added only when the type lists
					// them, and finished or in-process ones are dropped according to the type's
					// two Show flags.
					if (null != docType && docType.ShowDocumentsFromServerInList)
					{
						var foundNonServerHostedDocs = allDocs.FindByDocumentTypeName(docTypeName).FindByAllAppointments(deviceInfo.UserId);
						foundNonServerHostedDocs = foundNonServerHostedDocs.FindByServerHosted(false);
						if (!docType.ShowFinishedServerDocuments) foundNonServerHostedDocs = foundNonServerHostedDocs.FindByFinished(false);
						if (!docType.ShowInProcessServerDocuments) foundNonServerHostedDocs = foundNonServerHostedDocs.FindByInProcess(false);
						foreach (Document doc in foundNonServerHostedDocs)
							docDescrs.Add(new DocumentDescription(doc));
					}
				}
				else // else filter docs each by his document type
				{
					// Without a type name, each non-server-hosted document is checked against its
					// own type's three flags; documents whose type cannot be found are skipped.
					foreach (Document doc in allDocs.FindByAllAppointments(deviceInfo.UserId).FindByServerHosted(false))
					{
						DocumentType docTypeInList = Alnotor.Warehouse.Environment.Instance.DocumentTypes.FindByName(doc.DocumentTypeName);
						if (null != docTypeInList && docTypeInList.ShowDocumentsFromServerInList)
							if (docTypeInList.ShowFinishedServerDocuments || !doc.Finished)
								if (docTypeInList.ShowInProcessServerDocuments || !doc.InProcess)
								{
									docDescrs.Add(new DocumentDescription(doc));
								}
					}
				}
				// Descriptions supplied by the event are appended unless their id is already in
				// the list. When a type is known and a stored document has that id, it is skipped
				// if the type hides server documents, or if this user's own in-process or finished
				// state is hidden by the type.
				if (ServerEvents.IsExistsGetDocumentListEvent())
				{
					DocumentDescriptionCollection ddCol = ServerEvents.InvokeGetDocumentsList(docTypeName, deviceInfo, ContextSafe);
					if (ddCol != null)
					{
						foreach (DocumentDescription dd in ddCol)
						{
							if (docDescrs.FindById(dd.Id).Count == 0) // Это док уже может быть, если раньше он был получен из соответствующих ему типов таблицы
							{
								if (docType != null)
								{
									var doc = allDocs.FindById(dd.Id);
									if (doc != null)
									{
										if (docType.ShowDocumentsFromServerInList == false ||
											(docType.ShowInProcessServerDocuments == false && doc.GetStateInProcess(deviceInfo.UserId)) ||
											(docType.ShowFinishedServerDocuments == false && doc.GetStateFinished(deviceInfo.UserId))) continue; // если док уже обработан, то не добавляем такой док
									}
								}
								// Event-supplied descriptions take the device's warehouse.
								dd.WarehouseId = deviceInfo.WarehouseId;
								docDescrs.Add(dd);
							}
						}
					}
				}
				// The type-specific filter and sorting expression apply only when a known type was
				// requested; otherwise Sort uses the collection's default ordering.
				if (docType != null)
				{
					// Фильтруем отдельным видом отбора и задаем поля для сортировки:
					docDescrs = docDescrs.Filter(docType.FilterForShowingInList, deviceInfo);
					docDescrs.SortingExpression = docType.SortingInList;
				}
				distributedDocsInformings[deviceInfo.UserId] = true;
				docDescrs.Sort();

				object objectToResult = docDescrs;
				// Once the list exceeds MAX_DOCUMENTS_PROXY_COUNT, whatever
				// ServerCollectionCollector.AddCollection returns is serialized in place of the
				// list itself.
				if (docDescrs.Count > MAX_DOCUMENTS_PROXY_COUNT)
					objectToResult = ServerCollectionCollector.AddCollection(docDescrs);
				return SaveObjectToString(objectToResult);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetServerHostedDescriptions выход", deviceInfoString);
			}
		}

		/// <summary>
		/// Получить все документы отправленные на сервер.
		/// </summary>
		/// <returns>Список всех сериализованных документов отправленных на сервер.</returns>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Supervisors)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public string GetAllDocuments(string documentTypeName)
		{
			// Passes false, so documents of every finish state are returned.
			return GetAllDocumentsWithFinishedCheck(documentTypeName, false);
		}

		/// <summary>
		/// Получить все документы отправленные на сервер.
		/// </summary>
		/// <returns>Список всех сериализованных документов отправленных на сервер.</returns>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Supervisors)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public string GetAllDocumentsWithFinishedCheck(string documentTypeName, bool checkForFinish)
		{
			try
			{
				ProcessMessage("GetAllDocuments вход ");

				DocumentCollection collection = Alnotor.Warehouse.DocumentStorage.Documents;
				// A null or empty type name returns the whole storage, with no warehouse or user
				// filtering.
				if (documentTypeName != "" && documentTypeName != null)
				{
					collection = collection.FindByDocumentTypeName(documentTypeName);
				}

				if (checkForFinish)
				{
					// When checkForFinish is true, only finished documents are kept.
					collection = collection.FindByFinished(true);
				}

				string result;
				// The same serialization context is used for the proxied path and the direct path.
				DocumentSerializationContext ctx = new DocumentSerializationContext(true);
				if (collection.Count > MAX_DOCUMENTS_PROXY_COUNT)
					result = SaveObjectToString(ServerCollectionCollector.AddCollection(collection, ctx));
				else
					result = SaveObjectToString(collection, ctx);
				return result;
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetAllDocuments выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Supervisors)]
		public void SetDocuments(string documentCollectionXml)
		{
			ProcessMessage("SetDocuments вход ");
			// No device description is passed and demo checks are off, so documents are stored as
			// data loaded on the server side and not as terminal uploads.
			SetDocumentsInternal(documentCollectionXml, null);
			ProcessMessage("SetDocuments выход\r\n");
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public bool SetDocumentFromTerminal(string strDocument, string deviceInfoXml)
		{
			try
			{
				ProcessMessage("SetDocumentFromTerminal вход", deviceInfoXml);
				// The direct cast throws on anything that is not a Document; the catch block logs
				// the exception and rethrows it.
				var doc = (Document)LoadObjectFromString(strDocument);
				var docs = new DocumentCollection();
				docs.Add(doc);
				var ids = SetDocumentsInternal(docs, true, deviceInfoXml);
				// When the upload is stored as a per-user copy, SetDocumentsInternal renames the
				// Id of this same object but reports the original Id, so this comparison yields
				// false.
				if (ids != null && ids.Length > 0 && ids[0] == doc.Id) return true;
				else return false;
			}
			catch (Exception ex)
			{
				ProcessException(ex, "SetDocumentFromTerminal");
				throw;
			}
			finally
			{
				ProcessMessage("SetDocumentFromTerminal выход", deviceInfoXml);
			}
		}

		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public string[] SetDocumentsFromTerminal(string documentCollectionXml, string deviceInfoXml)
		{
			try
			{
				ProcessMessage("SetDocumentsFromTerminal вход ", deviceInfoXml);
				// There is no catch here; SetDocumentsInternal logs failures and either returns
				// partial results or rethrows.
				return SetDocumentsInternal(documentCollectionXml, true, deviceInfoXml);
			}
			finally
			{
				ProcessMessage("SetDocumentsFromTerminal выход", deviceInfoXml);
			}
		}

		static private string[] SetDocumentsInternal(string documentCollectionXml, string deviceInfoXml)
		{
			return SetDocumentsInternal(documentCollectionXml, false, deviceInfoXml);
		}

		static private string[] SetDocumentsInternal(string documentCollectionXml, bool checkForDemo, string deviceInfoXml)
		{
			return SetDocumentsInternal(LoadObjectFromString(documentCollectionXml) as DocumentCollection, checkForDemo, deviceInfoXml);
		}

		static public string[] SetDocumentsInternal(ICollection<Document> loadedDocs, bool checkForDemo, string deviceInfoXml)
		{
            // Collects the ids reported to the caller; when an exception hits after some documents
            // were stored, this partial list is returned instead of rethrowing.
            ArrayList uploadedDocIds = new ArrayList();
			// notifyList holds new unfinished documents loaded without a device, and
			// notifyFinishList holds documents finished by the device user; both are announced in
			// the finally block, even after a failure.
			StringCollection notifyList = new StringCollection();
			StringCollection notifyFinishList = new StringCollection();
			DeviceInfo deviceInfo = null;

			try
			{
				// Without an HTTP context the IP is empty; it is written only to documents that
				// arrive without a DeviceIP.
				var clientIp = ContextSafe == null ? "" : ContextSafe.Request.UserHostAddressSafe();
				deviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
				var stats = Statistics.Get().GetServer(verGuid).GetAppInstance(AppInstance);
				// Statistics are kept per device when a DeviceInfo is present, and otherwise on
				// the app-instance object itself.
				var statDevice = deviceInfo != null ? stats.GetDevice(deviceInfo) : (Statistics)stats;
				// Both batch-level passes run over every document before any of them is stored.
				DocumentStorage.SimpleCheckDocuments(loadedDocs, statDevice);
                DocumentStorage.ProcessDocumentFields(loadedDocs, statDevice);
				
				foreach (var document in loadedDocs)
				{
					var statDocument = statDevice.GetDocument(document);
					try
					{
						// Every BeginUpload is paired with the EndUpload in the finally block,
						// even when storing the document throws.
						statDocument.BeginUpload();

						if (checkForDemo)
						{
							// A non-empty string from the licence check means the document is cut
							// down to the demo limits.
							bool docCutting = intCheckLicenseForDevice(document.DeviceId, document.DocumentTypeName, null) != "";
							LicenseManager.ProcessCutDocIfDemoLicense(document, docCutting); // при необходимости урезаем док
						}
						// Удаляем предыдущие версии документа
						DocumentState lastState = null;
						// Captured before States is cleared, so the uploader's own state survives
						// the rebuild below.
						if (deviceInfo != null) lastState = document.States.FindByUserId(deviceInfo.UserId);
						if (string.IsNullOrEmpty(document.DeviceIP))
							document.DeviceIP = clientIp;
						var dc = DocumentStorage.Documents.FindById(document.Id);
						string copyId = "";
						if (dc != null)
						{
							// The states are rebuilt from this user's uploaded state alone;
							// without a device lastState is null, so the uploaded states are
							// dropped and no stored ones are merged in.
							document.States.Clear();
							if (lastState != null)
								document.States.Add(lastState);
							
							// The stored copy is replaced when it is unfinished, when the upload
							// comes without a device, or when both copies carry the same UserName.
							if (dc.Finished == false || deviceInfo == null || dc.UserName == document.UserName)
							{
								//Сбор информации о состояниях при обработке
								if (deviceInfo != null)
								{
									// Stored states of the other users are kept. For example, with
									// stored states for users A and B and A uploading her own
									// state, the result is A's uploaded state plus B's stored one;
									// if the upload had no state for A, A's stored state is kept
									// as well.
									foreach (DocumentState ds in dc.States)
									{
										if (!(ds.UserId == deviceInfo.UserId && lastState != null))
											document.States.Add(ds);
									}
								}
								
								DocumentStorage.Documents.Remove(dc);
								DecreaseDocCount(dc);
							}
							else
							{
								// The stored document was finished under another user name: this
								// user's states on it are reset, and the upload is kept beside it
								// as a copy. For example, document "D1" with UserId "U7" is stored
								// as "D1_U7", its name prefixed with the user name, and any
								// earlier "D1_U7" is replaced.
								dc.SetStateFinished(deviceInfo.UserId, false);
								dc.SetStateInProcess(deviceInfo.UserId, false);
								copyId = document.Id;
								document.Id = document.Id + "_" + document.UserId;
								document.Name = String.Format("(версия {0}) {1}", document.UserName, document.Name);

								var oldCopy = DocumentStorage.Documents.FindById(document.Id);
								if (oldCopy != null)
								{
									DocumentStorage.Documents.Remove(oldCopy);
									DecreaseDocCount(oldCopy);
								}
							}
						}
						// Every uploaded document is counted and removed from the removing
						// timetable, whether it is a replacement, a copy or new.
						DocumentStorage.Documents.Add(document);
						IncreaseDocCount(document);
						RemoveFromRemovingTimeTable(document.Id);
						// From a device: the in-process state of this user is cleared, and a
						// document finished by this user is queued for the finish event and backed
						// up with a tag naming the user id. Without a device: unfinished documents
						// are queued as added and backed up as "new".
						if (deviceInfo != null)
						{
							document.SetStateInProcess(deviceInfo.UserId, false);
							if (document.GetStateFinished(deviceInfo.UserId))
							{
								notifyFinishList.Add(document.Id);
								BackupDocument(document, "finished_by_user_" + deviceInfo.UserId);
							}
						}
						else
						{
							if (!document.Finished)
							{
								notifyList.Add(document.Id);
								BackupDocument(document, "new");
							}
						}
						// Product processing runs only for uploads without a device; any error is
						// logged and swallowed, so the document is still persisted.
						if (deviceInfo == null) // обработка только при загрузке данных, а не при выполнении их методом на стороне сервера
						{
							var createReport = ServerDocumentsProductsManager.CreateDocumentProductsBook;
							try
							{
								string docPath = DocumentStorage.GetPath(document.Id, true);
                                var productCollection = DocumentProductsHelper.ProcessDocumentProducts(document,
									createReport, Environment.Instance.ProductSchema, docPath);
                                if (productCollection != null && productCollection.Count > 0)
                                {
                                    ServerDocumentsProductsManager.PersistDocumentProducts(document.Id, productCollection);
                                    if (document.ServerHosted)
                                        ServerDocumentsProductsManager.AddDocumentProductsBook(document.Id, productCollection);
                                }
							}
							catch (Exception e)
							{
								ProcessException(e);
							}
						}
						DocumentStorage.Persist(document);
						// For a copy the original id is reported, not the renamed one.
						uploadedDocIds.Add( string.IsNullOrEmpty(copyId)? document.Id : copyId);
					}
					finally
					{
						statDocument.EndUpload();
					}
                }
				// Records how many documents this call stored, on the device statistics when a
				// device is present.
				if (deviceInfo == null)
					stats.SetValue("Alnotor.Statistics.Document.UploadCount", uploadedDocIds.Count);
				else
					stats.GetDevice(deviceInfo).SetValue("Alnotor.Statistics.Document.UploadCount", uploadedDocIds.Count);
                
                return (uploadedDocIds.ToArray(typeof(string)) as string[]);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				// Partial success returns the stored ids; if nothing was stored, the exception is
				// rethrown.
				if (uploadedDocIds.Count > 0)
					return (uploadedDocIds.ToArray(typeof(string)) as string[]);
				else
					throw;
			}
			finally
			{
				ProcessMessage("SetDocuments выход\r\n");
				// DocumentAdded fires only when an event name is configured and the list is
				// non-empty.
				if (notifyList.Count > 0 && !string.IsNullOrEmpty(ServerEvents.DocumentAdded))
					ServerEvents.InvokeDocumentCall(ServerEvents.DocumentAdded, notifyList.ToArray(), GetClientIp(ContextSafe), deviceInfo);
				if (notifyFinishList.Count > 0 && ServerEvents.IsExistsDocumentFinishedEvent())
				{
					ServerEvents.InvokeDocumentCompleted(notifyFinishList.ToArray(), GetClientIp(ContextSafe), deviceInfo, true);
				}
			}
		}

		/// <summary>
		/// Проставление статуса "в процессе обработки" для пользователя, передавшего данный документ.
		/// </summary>
		/// <param name="documentXml">Сериализованный XML документа.</param>
		/// <param name="deviceInfoXml">репликация вида устройства клиента</param>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public void SetInProcessDocument(string documentXml, string deviceInfoXml)
		{
			try
			{
				ProcessMessage("SetInProcessDocument вход ");
				// Input that is not a Document returns silently, before any storage change.
				Document currentDocument = LoadObjectFromString(documentXml) as Document;
				if (currentDocument == null)
					return;

				// The stored document is swapped for the uploaded object as it is, whatever states
				// it carries; no counters or removing-timetable entries are touched here.
				Document oldDoc = DocumentStorage.Documents.FindById(currentDocument.Id);
				if (oldDoc != null)
				{
					// Если документ уже был, то сохраняем новый документ вместо старого
					DocumentStorage.Documents.Remove(oldDoc);
				}
				DocumentStorage.Documents.Add(currentDocument);
				DocumentStorage.Persist(currentDocument);
				BackupDocument(currentDocument, "inprocess");
				// A failure in the DocumentChanged event is logged but does not fail the call,
				// because the document is already persisted and backed up.
				try
				{
					DeviceInfo deviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
					ServerEvents.InvokeDocumentCall(ServerEvents.DocumentChanged, new string[] { currentDocument.Id }, DataStorage.GetClientIp(ContextSafe), deviceInfo);
				}
				catch (Exception ex)
				{
					ProcessException(ex);
				}

			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("SetInProcessDocument выход\r\n");
			}
		}

		/// <summary>
		/// Release documents from "in process" status.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(RoleUserGroup.Mobile)]
		[AuthorizationPermit(RoleUserGroup.Admins)]
		public void ReleaseDocuments(string stringCollXml, string deviceInfoXml)
		{
			try
			{
				ProcessMessage("ReleaseDocuments вход ", deviceInfoXml);
				StringCollection docIds = LoadObjectFromString(stringCollXml) as StringCollection;
				// A null or empty id list returns before the DeviceInfo is read and fires no
				// event.
				if (docIds == null || docIds.Count == 0) return;
				DeviceInfo deviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
				foreach (string i in docIds)
				{
					Document doc = DocumentStorage.Documents.FindById(i);
					// Only documents that are currently in process are released: this user's state
					// is cleared and the document is counted as available again, the counterpart
					// of DecreaseDocCount in GetDocumentByBarcode, then it is persisted and backed
					// up as "release".
					if (doc != null && doc.InProcess == true)
					{
						doc.SetStateInProcess(deviceInfo.UserId, false);
						IncreaseDocCount(doc);
						RemoveFromRemovingTimeTable(doc.Id);
						DocumentStorage.Persist(doc);
						BackupDocument(doc, "release");
					}
				}
				// The event receives every requested id, including ids that were not found or not
				// in process.
				ServerEvents.InvokeDocumentCall(ServerEvents.DocumentReleased, docIds.ToArray(), GetClientIp(ContextSafe), deviceInfo);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("ReleaseDocuments выход", deviceInfoXml);
			}
		}
		#endregion

		/// <summary>
		/// Reserves documents for searchKey against the count kept by DocumentStorage, holding
		/// Lock.DocBlockingSyncRoot; an unknown key or a zero count returns false without adding a
		/// reservation.
		/// </summary>
		static bool CheckDocAvailability(string searchKey, bool getOne)
		{
			object locker = Lock.DocBlockingSyncRoot;
			Monitor.Enter(locker);
			try
			{
				int docCount;
				if (!DocumentStorage.TryGetCountFromKeyToDocCount(searchKey, out docCount)) return false;
				if (docCount == 0) return false;
				int blockedCount = 0;
				// Sums the quantities of this key's reservations; entries older than 30 seconds
				// are removed on the way, and i is stepped back because Remove shifts the later
				// items down.
				for (int i = 0; i < blockedDocs.Count; i++)
				{
					DocumentBlockingObject dbo = (DocumentBlockingObject)blockedDocs[i];
					if (dbo.Key != searchKey) continue;
					if ((DateTime.Now - dbo.BlockTime).TotalSeconds > 30) // 30 сек таймаут блокировки
					{
						blockedDocs.Remove(dbo);
						i = i - 1;
						continue;
					}
					blockedCount += dbo.Quantity;
				}
				// For example, with docCount 5 and active reservations summing to 3, getOne
				// reserves 1 and otherwise 2, all that remains; reservations summing to 5 or more
				// return false.
				if (blockedCount >= docCount)
					return false;
				DocumentBlockingObject newBlockingObject;
				if (getOne)
					newBlockingObject = new DocumentBlockingObject(searchKey, DateTime.Now, 1);
				else
					newBlockingObject = new DocumentBlockingObject(searchKey, DateTime.Now, docCount - blockedCount);
				blockedDocs.Add(newBlockingObject);
				return true;
			}
			finally
			{
				Monitor.Exit(locker);
			}
		}

		/// <summary>
		/// Resets the informing flag to false for every user the document is available to, creating
		/// the static dictionary on first use; the count and description methods set a user's flag
		/// back to true.
		/// </summary>
		static void FillDistributedCounting(Document doc)
		{
			if (distributedDocsInformings == null)
				distributedDocsInformings = new Dictionary<string, bool>();
			foreach (string user in doc.GetAllAvaibleUsersForDocument())
			{
				distributedDocsInformings[user] = false;
			}
			return;
		}
	}
}
