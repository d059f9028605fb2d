/*
 * Exposes SOAP web methods that terminals and clients call to check remote-event subscriptions,
 * relay debug calls, read and write the pallet book, get server time, and take warehouse documents
 * for processing. Every public method logs entry and exit through ProcessMessage in a try/finally,
 * and passes failures to ProcessException before rethrowing; NeedExchangeTerminal instead swallows
 * the failure. Document hand-out runs in a fixed order: deserialize the DeviceInfo, resolve its
 * user and group, pick the appointed documents, capture each one, then mark it in process and
 * serialize it. When a step fails, the catch blocks restore each captured document's previous
 * owner and clear its in-process flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web.Services;

using Alnotor.Warehouse.DataService.Authorization;

namespace Alnotor.Warehouse
{
	public partial class DataStorage : System.Web.Services.WebService
	{
		#region Удаленные события

		/// <summary>
		/// Reports whether the named event is subscribed. It looks up a public static property of
		/// ServerEvents with that name by reflection, and counts the event as subscribed only when
		/// the property holds a non-empty string.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public bool IsRemoteEventSubscribed(string eventName)
		{
			PropertyInfo pi = typeof(ServerEvents).GetProperty(eventName, BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty);
			if (pi == null)
			{
				Log.Write(String.Format("Внешнее событие с именем '{0}' не найдено.", eventName));
				return false;
			}

			// A property that is not of type string makes the cast throw; that case is logged and
			// treated as not subscribed.
			try
			{
				string eventValue = (string)pi.GetValue(null, null);
				if (!String.IsNullOrEmpty(eventValue))
					return true;
			}
			catch (Exception e)
			{
				Log.Write(String.Format("Не удалось получить значение внешнего события с именем '{0}'.", eventName), e);
			}

			return false;
		}

		#endregion

		#region Отладка

		/// <summary>
		/// Each debug method below only forwards its arguments to ServerEvents.ConnectivityManager,
		/// which holds the debug sessions and pending calls keyed by session id.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string ConnectInvokeDebug(string id)
		{
			return ServerEvents.ConnectivityManager.ConnectInvokeDebug(id);
		}

		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public void DisconnectInvokeDebug(string sessionId)
		{
			ServerEvents.ConnectivityManager.DisconnectInvokeDebug(sessionId);
		}

		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetInvokeDebugCall(string sessionId)
		{
			var call = ServerEvents.ConnectivityManager.GetDebugCall(sessionId);
			// With no pending call for the session, the client gets an empty string rather than a
			// serialized object.
			if (call == null) return "";
			return SaveObjectToString(call);
		}

		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public void SetInvokeDebugResult(string sessionId, string callId, object result)
		{
			ServerEvents.ConnectivityManager.SetDebugResult(sessionId, callId, result);
		}

		#endregion

		#region Управление палетами

		/// <summary>
		/// deviceInfoXml is only written to the log. The reply is the raw XML content of the file
		/// at PalletsBookPath.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetPalletsBook(string deviceInfoXml)
		{
			try
			{
				ProcessMessage("GetPalletsBook вход ", deviceInfoXml);

				return (LoadXmlContent(PathConfiguration.PalletsBookPath));
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetPalletsBook выход", deviceInfoXml);
			}
		}

		/// <summary>
		/// Writing the pallet book is allowed only for the Administrator and Manager roles; reading
		/// is also open to User.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		public void SetPalletsBook(string xml)
		{
			try
			{
				ProcessMessage("SetPalletsBook вход ");
				// The deserialized value is not kept here; Persist is called straight after.
				serializer.Deserialize(xml);
				PalletsBook.Persist();
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				// On failure, PalletsBook.Update is called before rethrowing. This is the same
				// call GetPallets makes before it reads.
				PalletsBook.Update();
				throw;
			}
			finally
			{
				ProcessMessage("SetPalletsBook выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetPallets()
		{
			try
			{
				ProcessMessage("GetPallets вход");
				// Update runs before serialization, so each read goes through PalletsBook.Update
				// first.
				PalletsBook.Update();
				return serializer.Serialize(PalletsBook.Pallets);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetPallets выход");
			}
		}

		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		public void SetPallets(string strXml)
		{
			try
			{
				ProcessMessage("SetPallets вход");
				var pallets = serializer.Deserialize(strXml) as PalletCollection;
				// Input that does not deserialize to a PalletCollection returns silently, leaving
				// the current pallets unchanged and unpersisted. The exit message is still logged
				// by the finally block.
				if (pallets == null) return;
				PalletsBook.Pallets = pallets;
				PalletsBook.Persist();
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				PalletsBook.Update();
				throw;
			}
			finally
			{
				ProcessMessage("SetPallets выход");
			}
		}

		#endregion

		#region Базовые методы

		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetTimeZone()
		{
			try
			{
				ProcessMessage("GetTimeZone вход");

				TimeSpan t = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
				// Only the whole-hour part of the UTC offset is returned. For example, +05:30
				// gives "5" and -03:30 gives "-3".
				int z = t.Hours;
				return z.ToString();
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetTimeZone выход\r\n");
			}
		}

		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.Manager)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetCurrentDateTime()
		{
			try
			{
				ProcessMessage("GetCurrentDateTime вход ");

				DateTime n = DateTime.Now;
				n = n.ToUniversalTime();
				// The "s" format writes the UTC time as yyyy-MM-ddTHH:mm:ss with no offset suffix,
				// so the caller must treat it as UTC.
				return n.ToString("s");
			}
			catch (Exception ex)
			{
				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetCurrentDateTime выход\r\n");
			}
		}

		/// <summary>
		/// Unlike the other methods, this one does not rethrow. Any failure, including a DeviceInfo
		/// that fails to deserialize, is logged and reported as NeedExchangeState.NotChanged.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public NeedExchangeState NeedExchangeTerminal(string deviceInfoXml, bool onlyPersonal)
		{
			try
			{
				ProcessMessage("NeedExchangeTerminal вход ", deviceInfoXml);
				var deviceInfo = LoadObjectFromString(deviceInfoXml) as DeviceInfo;
				return _intNeedExchangeDocuments(deviceInfo, onlyPersonal);
			}
			catch (Exception ex)
			{
				ProcessException(ex);
			}
			finally
			{
				ProcessMessage("NeedExchangeTerminal выход", deviceInfoXml);
			}
			return NeedExchangeState.NotChanged;
		}

		#endregion

		#region Обработка документов

		// захватываем документ (защита от частичной отработки запроса)
		private bool CaptureDocument(Document document, DeviceInfo di, bool decreased = true)
		{
			// A false result means the document was not captured for this device. Callers then
			// skip the document and leave its counts and state unchanged.
			return _capturing.CaptureDocument(document, di, decreased);
		}

		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetDocumentIdsForProcessing(string deviceInfoString, bool onlyPersonal)
		{
			DocumentCollection documents = null;
			DeviceInfo di = null;
			// These tables remember each captured document's previous UserId and UserName, keyed
			// by document id. The catch block uses them to put back the prior owner of only those
			// documents this call had already taken over.
			var userIds = new Hashtable();
			var userNames = new Hashtable();

			try
			{
				ProcessMessage("GetDocumentIdsForProcessing вход ", deviceInfoString);

				//получаем информацию об устройстве
				di = LoadObjectFromString(deviceInfoString) as DeviceInfo;

				// An unreadable DeviceInfo yields an empty reply. A missing user or group is an
				// error instead.
				if (di == null)
					return "";

				//получаем текущего пользователя по устройству
				var user = Environment.Instance.Users.FindById(di.UserId);
				if (user == null)
					throw new Exception("Cannot find user " + di.UserId);
				var group = user.Group;
				if (group == null)
					throw new Exception("Cannot find group " + user.GroupId);

				//получаем перечень документов по устройству
				documents = GetAppointedDocs(di, user, group, onlyPersonal);

				// No appointed documents, or a null from the selection, means an empty reply and
				// nothing is captured.
				if ((documents == null) || (documents.Count == 0))
					return "";

				//если установлен фильтр для передачи документа на устройство, фильтруем выдаваемые на устройство документы.
				var filteredDocuments = new DocumentCollection();
				foreach (var document in documents)
				{
					var dt = document.DocumentType;
					string exp = dt.FilterForSendingToDevice;
					if (string.IsNullOrEmpty(exp))
					{
						filteredDocuments.Add(document);
						continue;
					}

					var actionSession = new ActionSession(document, dt);
					actionSession.SetVariableValue("DeviceInfo", di);

					try
					{
						AssignChange transition;
						object val = actionSession.EvaluateExpression(exp);
						if (val == null)
						{
							Log.Write(string.Format("Выражение {0} возвращает null. Ожидается true или false.", exp));
						}
						// Only a boolean true admits the document. A null result is logged and
						// excluded, and so is any non-boolean value.
						if (val is bool && (bool)val)
						{
							filteredDocuments.Add(document);
						}
					}
					catch (Exception ex)
					{
						// A failing expression excludes just that document; the remaining
						// documents are still filtered.
						Log.Write("Filter documents for sending", ex);
					}
				}
				documents = filteredDocuments;

				StringCollection result = new StringCollection();

				//отдаем документы на устройство
				foreach (var doc in documents)
				{
					// Documents that fail to capture are silently left out, so the returned id
					// list can be shorter than the filtered list.
					if (CaptureDocument(doc, di))
					{
						DecreaseDocCount(doc);

						// The previous owner is recorded before being overwritten, so that a later
						// failure can restore it.
						userIds[doc.Id] = doc.UserId;
						userNames[doc.Id] = doc.UserName;

						doc.UserId = user.Id;
						doc.UserName = user.Name;
						// The in-process flag is set with the device's user id, which the catch
						// block also passes when clearing it.
						doc.SetStateInProcess(di.UserId, true);
						result.Add(doc.Id);
					}
				}

				// The reply is the serialized StringCollection of captured document ids. It is an
				// empty collection when nothing was captured.
				return SaveObjectToString(result);
			}
			catch (Exception ex)
			{
				if (documents != null)
				{
					foreach (var doc in documents)
					{
						// Only documents present in userIds were captured by this call, so the
						// rollback leaves others untouched.
						if (userIds.Contains(doc.Id))
						{
							doc.UserId = userIds[doc.Id] as string;
							doc.UserName = userNames[doc.Id] as string;
							doc.SetStateInProcess(di.UserId, false);
						}
					}
				}

				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetDocumentIdsForProcessing выход", deviceInfoString);
			}
		}

		/// <summary>
		/// Follows the same steps as GetDocumentIdsForProcessing but skips the
		/// FilterForSendingToDevice step, and returns full document XML instead of ids.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetDocumentsForProcessing(string deviceInfoString, bool onlyPersonal)
		{
			DocumentCollection documents = null;
			DeviceInfo di = null;
			var userIds = new Hashtable();
			var userNames = new Hashtable();
			// Collects one DocumentDescription per captured document. It is serialized as the last
			// element of the reply.
			DocumentDescriptionCollection ddc = new DocumentDescriptionCollection();

			try
			{
				ProcessMessage("GetDocumentsForProcessing вход ", deviceInfoString);

				//получаем информацию об устройстве
				di = LoadObjectFromString(deviceInfoString) as DeviceInfo;

				if (di == null)
					return "";

				//получаем текущего пользователя по устройству
				var user = Environment.Instance.Users.FindById(di.UserId);
				if (user == null)
					throw new Exception("Cannot find user " + di.UserId);
				var group = user.Group;
				if (group == null)
					throw new Exception("Cannot find group " + user.GroupId);

				//получаем перечень документов по устройству
				documents = GetAppointedDocs(di, user, group, onlyPersonal);

				if ((documents == null) || (documents.Count == 0))
					return "";

				StringCollection docXmls = new StringCollection();

				//отдаем документы на устройство
				foreach (var document in documents)
				{
					if (CaptureDocument(document, di))
					{
						DecreaseDocCount(document);

						userIds[document.Id] = document.UserId;
						userNames[document.Id] = document.UserName;

						document.UserId = user.Id;
						document.UserName = user.Name;
						document.SetStateInProcess(di.UserId, true);

						var docDesc = new DocumentDescription(document);

						ddc.Add(docDesc);
						// Each captured document is serialized on its own. For example, two
						// captured documents give three strings: doc1, doc2 and then the
						// description collection.
						docXmls.Add(SaveObjectToString(document, true));
					}
				}

				// The description collection is appended even when nothing was captured, so the
				// reply then holds just one string.
				string docDecsXml = SaveObjectToString(ddc);
				docXmls.Add(docDecsXml);

				return SaveObjectToString(docXmls);
			}
			catch (Exception ex)
			{
				if (documents != null)
				{
					foreach (var doc in documents)
					{
						if (userIds.Contains(doc.Id))
						{
							doc.UserId = userIds[doc.Id] as string;
							doc.UserName = userNames[doc.Id] as string;
							doc.SetStateInProcess(di.UserId, false);
						}
					}
				}

				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetDocumentsForProcessing выход", deviceInfoString);
			}
		}

		/// <summary>
		/// Selects documents for the user by hashed lookup, in priority order. Personal
		/// appointments (user.Id) come first, then the group (group.Id), then unassigned ones
		/// (appointment "" or null). All are restricted to document types the group may handle.
		/// </summary>
		private static DocumentCollection GetAppointmentDocsHashing(string warehouseId, User user, UserGroup group, bool onlyPersonal)
		{
			DocumentCollection documents = DocumentStorage.Documents.FindByProcessingDocumentsUsingHash(warehouseId, false, false, false, false, user.Id);
			documents = FilterByDocumentTypes(documents, group);

			// The empty-and-personal-only check runs before the count check, so onlyPersonal stops
			// the search only when no personal document exists.
			if ((documents.Count == 0) && (onlyPersonal))
				return null;

			// Every personal document found is returned, unsorted; GetAppointedDocs may cap the
			// count later.
			if (documents.Count > 0)
				return documents;

			documents = DocumentStorage.Documents.FindByProcessingDocumentsUsingHash(warehouseId, false, false, false, false, group.Id);
			documents = FilterByDocumentTypes(documents, group);
			if (documents.Count == 0)
			{
				// Unassigned documents may carry either an empty or a null appointment, so both
				// lookups are merged into one list.
				documents = DocumentStorage.Documents.FindByProcessingDocumentsUsingHash(warehouseId, false, false, false, false, "");
				documents = FilterByDocumentTypes(documents, group);
				foreach (var doc in FilterByDocumentTypes(DocumentStorage.Documents.FindByProcessingDocumentsUsingHash(warehouseId, false, false, false, false, null), group))
					documents.Add(doc);
				if (documents.Count == 0)
					return null;
			}

			// сортируем на случай более одного документа и выбираем документ с наименьшей датой
			documents.Sort();
			// Group and unassigned picks are narrowed to the first document after sorting. For
			// example, three group documents give a one-element collection.
			Document requiredDocument = documents[0];
			documents = new DocumentCollection();
			documents.Add(requiredDocument);
			return documents;
		}

		/// <summary>
		/// Does the same selection as GetAppointmentDocsHashing, but by filtering the whole
		/// collection instead of hashed lookups.
		/// </summary>
		private static DocumentCollection GetAppointmentDocsCycleFind(string warehouseId, User user, UserGroup group, bool onlyPersonal)
		{
			// The chain narrows to this warehouse's documents that are not in process, not
			// finished, not distributed by barcode and not server hosted. An empty set ends the
			// search at once.
			DocumentCollection documents = DocumentStorage.Documents.FindByWarehouseId(warehouseId).FindByInProcess(false).FindByFinished(false).FindByDistributeByBarcode(false).FindByServerHosted(false);

			if (documents.Count == 0)
				return null;

			DocumentCollection result = FilterByDocumentTypes(documents.FindByAppointment(user.Id), group);

			if (result.Count > 0)
				return result;
			else if (onlyPersonal)
				return null;

			// As in the hashing variant, a group appointment wins over unassigned documents. Only
			// the first one after Sort is handed out.
			result = FilterByDocumentTypes(documents.FindByAppointment(group.Id), group);
			if (result.Count == 0)
			{
				result = FilterByDocumentTypes(documents.FindByAppointment(""), group);
				foreach (Document doc in FilterByDocumentTypes(documents.FindByAppointment(null), group))
					result.Add(doc);
				if (result.Count == 0)
					return null;
			}

			// сортируем на случай более одного документа и выбираем документ с наименьшей датой
			result.Sort();
			Document requiredDocument = result[0];
			result = new DocumentCollection();
			result.Add(requiredDocument);
			return result;
		}

		/// <summary>
		/// UseHashing picks between the two selection strategies, and both take the same arguments.
		/// </summary>
		private static DocumentCollection GetAppointedDocs(DeviceInfo deviceInfo, User user, UserGroup group, bool onlyPersonal)
		{
			DocumentCollection documents = null;
			// Each strategy returns null when nothing is appointed; the null is passed through
			// unchanged.
			if (DocumentStorage.Documents.UseHashing)
				documents = GetAppointmentDocsHashing(deviceInfo.WarehouseId, user, group, onlyPersonal);
			else
				documents = GetAppointmentDocsCycleFind(deviceInfo.WarehouseId, user, group, onlyPersonal);

			// проверяем лимит
			if (documents == null || ExchangeLimitDocCount <= 0 || documents.Count <= ExchangeLimitDocCount)
				return (documents);

			// With a positive ExchangeLimitDocCount, only the first N documents in collection
			// order are kept. For example, five personal documents with a limit of 3 yield the
			// first three. Only personal selections can exceed one document.
			DocumentCollection result = new DocumentCollection();
			for (int i = 0; i < ExchangeLimitDocCount; ++i)
				result.Add(documents[i]);
			return (result);
		}

		/// <summary>
		/// Keeps the documents whose DocumentTypeName is listed in the group's DocumentTypeNames.
		/// </summary>
		private static DocumentCollection FilterByDocumentTypes(DocumentCollection documents, UserGroup group)
		{
			// An empty input is returned as the same instance rather than a new collection.
			if (documents.Count == 0) return documents;

			DocumentCollection result = new DocumentCollection();
			foreach (Document doc in documents)
				if (group.DocumentTypeNames.Contains(doc.DocumentTypeName))
					result.Add(doc);
			return result;
		}

		/// <summary>
		/// Hands a single document to the device by id. Unlike the list methods, an unreadable
		/// DeviceInfo throws instead of returning an empty reply.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetDocumentForProcessingByIdInZip(string deviceInfoString, string documentId, string documentTypeName)
		{
			DeviceInfo di = null;
			StringCollection docXmls = new StringCollection();
			Document document = null;
			try
			{
				ProcessMessage("GetDocumentForProcessingByIdInZip вход ", deviceInfoString);

				//получаем информацию об устройстве
				di = LoadObjectFromString(deviceInfoString) as DeviceInfo;
				if (di == null)
					throw new Exception("Cannot deserialize deviceInfo " + deviceInfoString);

				//получаем текущего пользователя по устройству
				var user = Environment.Instance.Users.FindById(di.UserId);
				if (user == null)
					throw new Exception("Cannot find user " + di.UserId);

				#region Загрузка документа

				// A document missing from storage is requested from the GetDocument server event.
				// Without a registered event, or with a null result, the reply is null.
				document = DocumentStorage.Documents.FindById(documentId);
				if (document == null)
				{
					if (!ServerEvents.IsExistsGetDocumentEvent()) return null;
					// The event is asked in ByCode mode, so the returned document is looked up
					// again by its own Id to find an older copy.
					object result = ServerEvents.InvokeGetDocument(documentId, documentTypeName, ServerEvents.GetDocumentMode.ByCode, di, ContextSafe);
					if (result == null) return null;
					if (result is Document)
					{
						document = (Document)result;

						// Если документ существовал раньше, то перегружаем его.
						var oldDoc = DocumentStorage.Documents.FindById(document.Id);
						// An older copy with the same Id is removed and its count decreased before
						// the new one is added and counted. This keeps exactly one entry per id.
						if (oldDoc != null)
						{
							DocumentStorage.Documents.Remove(oldDoc);
							DecreaseDocCount(oldDoc);
						}

						// Персистим новый документ и добавляем в список.
						DocumentStorage.Documents.Add(document);
						IncreaseDocCount(document);
						// Before persisting, the new document is taken off the removing time
						// table, and it is backed up as "new" only when unfinished.
						RemoveFromRemovingTimeTable(document.Id);
						// Persist backup
						if (!document.Finished)
							BackupDocument(document, "new");
						DocumentStorage.Persist(document);
					}
					else if (result is InvokeResult)
					{
						// An InvokeResult from the event is sent back as the only element of the
						// collection, and the document is not captured.
						docXmls.Add(SaveObjectToString(result));
						return SaveObjectToString(docXmls);
					}
					else
					{
						return null;
					}
				}

				#endregion

				// Получение описания типа документа
				DocumentType docType = Environment.Instance.DocumentTypes.FindByName(document.DocumentTypeName);

				// Server-hosted documents skip capture here; GetServerHostedDocumentForEdit builds
				// their reply.
				if (document.ServerHosted)
				{
					// Запросила выдачу документа на ТСД
					return GetServerHostedDocumentForEdit(document, user);
				}

				// A document already in process is described but not handed over, unless its type
				// allows ShowInProcessServerDocuments.
				if (document.InProcess && ((docType == null) || (!docType.ShowInProcessServerDocuments)))
				{
					// Ссылку на документ не отдаем
					docXmls.Add(SaveObjectToString(new DocumentDescription(document)));
				}
				else if (CaptureDocument(document, di))
				{
					DecreaseDocCount(document);

					var docDesc = new DocumentDescription(document);
					docXmls.Add(SaveObjectToString(docDesc));

					document.UserId = di.UserId;
					document.UserName = user.Name;
					document.SetStateInProcess(di.UserId, true);

					// The document is packed with PackDocument, which receives the raw device info
					// string. An empty package is treated as an error, and that clears the
					// in-process state in the catch.
					string docXml = PackDocument(document, deviceInfoString);

					if (String.IsNullOrEmpty(docXml))
						throw new Exception("Не удалось запаковать документ для отправки на ТСД.");
					docXmls.Add(docXml);
				}

				// If capture fails, the reply is an empty collection. Otherwise it holds the
				// description followed by the packed document.
				return SaveObjectToString(docXmls);
			}
			catch (Exception ex)
			{
				// Once a document has been resolved, any failure clears its in-process flag before
				// rethrowing.
				if (document != null)
					document.SetStateInProcess(di.UserId, false);

				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetDocumentForProcessingByIdInZip выход", deviceInfoString);
			}
		}

		/// <summary>
		/// Behaves like GetDocumentForProcessingByIdInZip, except that the document is serialized
		/// with SaveObjectToString instead of PackDocument.
		/// </summary>
		[WebMethod]
		[AuthorizationPermit(Security.RoleUserGroup.Administrator)]
		[AuthorizationPermit(Security.RoleUserGroup.User)]
		public string GetDocumentForProcessingById(string deviceInfoString, string documentId, string documentTypeName)
		{
			DeviceInfo di = null;
			StringCollection docXmls = new StringCollection();
			Document document = null;
			try
			{
				ProcessMessage("GetDocumentsForProcessing вход ", deviceInfoString);

				//получаем информацию об устройстве
				di = LoadObjectFromString(deviceInfoString) as DeviceInfo;
				if (di == null)
					throw new Exception("Cannot deserialize deviceInfo " + deviceInfoString);

				//получаем текущего пользователя по устройству
				var user = Environment.Instance.Users.FindById(di.UserId);
				if (user == null)
					throw new Exception("Cannot find user " + di.UserId);

				document = DocumentStorage.Documents.FindById(documentId);
				if (document == null)
				{
					if (!ServerEvents.IsExistsGetDocumentEvent()) return null;
					object result = ServerEvents.InvokeGetDocument(documentId, documentTypeName, ServerEvents.GetDocumentMode.ByCode, di, ContextSafe);
					if (result == null) return null;
					if (result is Document)
					{
						document = (Document)result;

						// Если документ существовал раньше, то перегружаем его.
						var oldDoc = DocumentStorage.Documents.FindById(document.Id);
						if (oldDoc != null)
						{
							DocumentStorage.Documents.Remove(oldDoc);
							DecreaseDocCount(oldDoc);
						}

						// Персистим новый документ и добавляем в список.
						DocumentStorage.Documents.Add(document);
						IncreaseDocCount(document);
						RemoveFromRemovingTimeTable(document.Id);
						// Persist backup
						if (!document.Finished)
							BackupDocument(document, "new");
						// Here only server-hosted documents from the event are persisted; others
						// are kept in the in-memory collection and backup.
						if (document.ServerHosted)
							DocumentStorage.Persist(document);
					}
					else if (result is InvokeResult)
					{
						docXmls.Add(SaveObjectToString(result));
						return SaveObjectToString(docXmls);
					}
					else
					{
						return null;
					}
				}

				// Получение описания типа документа
				DocumentType docType = Environment.Instance.DocumentTypes.FindByName(document.DocumentTypeName);

				if (document.ServerHosted)
				{
					// Запросила выдачу документа на ТСД
					return GetServerHostedDocumentForEdit(document, user);
				}
				if (document.InProcess && ((docType == null) || (!docType.ShowInProcessServerDocuments)))
				{
					// Ссылку на документ не отдаем
					docXmls.Add(SaveObjectToString(new DocumentDescription(document)));
				}
				else if (CaptureDocument(document, di))
				{
					DecreaseDocCount(document);

					var docDesc = new DocumentDescription(document);
					docXmls.Add(SaveObjectToString(docDesc));

					document.UserId = di.UserId;
					document.UserName = user.Name;
					document.SetStateInProcess(di.UserId, true);

					// The full document XML follows its description. The device reads the
					// description first, then the document.
					docXmls.Add(SaveObjectToString(document, true));
				}

				return SaveObjectToString(docXmls);
			}
			catch (Exception ex)
			{
				if (document != null)
					document.SetStateInProcess(di.UserId, false);

				ProcessException(ex);
				throw;
			}
			finally
			{
				ProcessMessage("GetDocumentForProcessingById выход", deviceInfoString);
			}
		}

		#endregion
	}
}
