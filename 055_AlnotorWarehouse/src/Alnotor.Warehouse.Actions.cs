/*
 * Adds one scan to a line buffer kept in the action session. The scan is either a scanned packed
 * product or, when no product is selected, a storage-only line for the current first and second
 * storages. Begin picks the declared lines to check against and narrows them to the product,
 * storages and comparing fields. It rejects the scan when nothing matches or when the total would
 * exceed the declared quantity. Accepted lines go through CommitItem, and buffered totals per
 * product and field values are cached in the session between scans.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Linq;   
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;

using Alnotor;
using Alnotor.DataCollection;
using Alnotor.Execution;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;

using System.Web;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;


namespace Alnotor.Warehouse
{
	/// <summary>
	/// COM-visible action with a fixed Guid and ProgId; its configuration fields are shared by
	/// every Begin call, per-scan state lives in the session, and locker guards only the lazily
	/// rebuilt comparing-field data.
	/// </summary>
	[ Guid( "b5857bd0-f1d3-4d24-9768-36451f62c4a4" ) ]
	[ ProgId( "Alnotor.Warehouse.FillBufferAction" ) ]
	[ ClassInterface( ClassInterfaceType.AutoDual ) ]
	public class FillBufferAction : Action, ISynchronousAction
	{
		/// <summary>
		/// When set, a scan that exceeds the declared quantity is split instead of rejected: the
		/// fitting part is buffered and the excess is written back to the product's Quantity. Only
		/// the branch for a product without a Quantities list does the split.
		/// </summary>
		private bool fillWithRemains = false;
		private bool checkQuantity = true;
		private string errorQuantityMessage = "Ошибка. Товара больше, чем разрешает документ.";
		private string noProductInDocumentMessage = "Ошибка. Такой товар отсутствует в документе.";
		private bool ignoreFieldsInDocument = false;
		private string quantityErrorDirection = "";
		private string noProductErrorDirection = "";
		private StringCollection comparingFieldNames = new StringCollection();
		private string bufferName = "";
		/// <summary>
		/// Lazily computed answers to whether a first or second storage name is among the comparing
		/// fields; null means not yet computed, and both are reset to null whenever the normalized
		/// list is rebuilt.
		/// </summary>
		private bool? _isFirstStorageInComparingFields = null;
		private bool? _isSecondStorageInComparingFields = null;
		private bool combineItems = true;
		private readonly object locker = new object();

		/// <summary>
		/// Running buffered quantity, in units, for one product and one snapshot of field values;
		/// the cache keeps a list of these per product id.
		/// </summary>
		public class BufferQuantityInfo
		{
			public decimal Quantity { get; set; }
			public List<KeyValuePair<string, object>> Fields
			{
				get
				{
					return _fields;
				}
			}

			private List<KeyValuePair<string, object>> _fields = new List<KeyValuePair<string, object>>();

			/// <summary>
			/// A stored pair must equal the product's field under the same key by object.Equals, so
			/// null equals null; an info with no pairs matches any product.
			/// </summary>
			public bool Compare(PackedProduct packedProduct)
			{
				foreach (var pair in Fields)
				{
					if (!object.Equals(pair.Value, packedProduct.GetField(pair.Key)))
					{
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// With ignoreFields the snapshot stays empty. With no configured names every field of
			/// the product is copied; otherwise only the named fields are copied, skipping storage
			/// names, because a storage change clears the whole cache instead.
			/// </summary>
			public static BufferQuantityInfo Create(PackedProduct packedProduct, StringCollection tfields, bool ignoreFields)
			{
				var bufferQuantityInfo = new BufferQuantityInfo();
				if (ignoreFields) return bufferQuantityInfo;

				if (tfields.Count == 0)
				{
					foreach (FieldValue currentField in packedProduct.Fields)
					{
						bufferQuantityInfo.Fields.Add(new KeyValuePair<string, object>(currentField.FieldName, currentField.Value));
					}
				}
				else
				{
					foreach (string currentFieldName in tfields)
					{
						if (!IsStorageName(currentFieldName))
							bufferQuantityInfo.Fields.Add(new KeyValuePair<string, object>(currentFieldName, packedProduct.GetField(currentFieldName)));
					}
				}

				return bufferQuantityInfo;
			}
		}

		/// <summary>
		/// The list is rebuilt under the lock with a second check, so only one thread replaces it.
		/// The rebuild is triggered by a count difference alone, e.g. 2 raw names against 0 cached.
		/// It also clears the storage flags so they are recomputed from the new list.
		/// </summary>
		private StringCollection NormalizedComparingFields
		{
			get
			{
				if (_normalizedComparingFieldNames.Count != comparingFieldNames.Count)
				{
					lock (locker)
					{
						if (_normalizedComparingFieldNames.Count != comparingFieldNames.Count)
						{
							_normalizedComparingFieldNames = CreateComparingFieldsCollection();
							_isFirstStorageInComparingFields = null;
							_isSecondStorageInComparingFields = null;
						}
					}
				}

				return _normalizedComparingFieldNames;
			}
		}

		public bool CheckQuantity
		{
			get { return checkQuantity; }
			set { checkQuantity = value; }
		}

		public bool FillWithRemains
		{
			get { return fillWithRemains; }
			set { fillWithRemains = value; }
		}

		public string ErrorQuantityMessage
		{
			get { return errorQuantityMessage; }
			set { errorQuantityMessage = value; }
		}

		public string NoProductInDocumentMessage
		{
			get { return noProductInDocumentMessage; }
			set { noProductInDocumentMessage = value; }
		}

		public bool IgnoreFieldsInDocument
		{
			get { return ignoreFieldsInDocument; }
			set { ignoreFieldsInDocument = value; }
		}

		public string QuantityErrorDirection
		{
			get { return quantityErrorDirection; }
			set { quantityErrorDirection = value; }
		}

		public string NoProductErrorDirection
		{
			get { return noProductErrorDirection; }
			set { noProductErrorDirection = value; }
		}

		public StringCollection ComparingFieldNames
		{
			get { return comparingFieldNames; }
		}

        /// <summary>
        /// The getter is true when OverrideDeclared, with surrounding braces trimmed, equals
        /// SelectedLine. Setting true fills OverrideDeclared only when it is empty, and setting
        /// false changes nothing.
        /// </summary>
        [Obsolete("Use OverrideDeclared instead of it")]
		public bool UseSelectedLine
		{
			get
			{
                var name = OverrideDeclared;
                return name != null && name.Trim(new[] { '{', '}' }) == "SelectedLine";
			}
			set
			{
                if (value && string.IsNullOrEmpty(OverrideDeclared))
                {
                    OverrideDeclared = "SelectedLine";
                }
			}
		}

        public string OverrideDeclared { get; set; }

		public string BufferName
		{
			get { return bufferName; }
			set { bufferName = value; }
		}

		public bool CombineItems
		{
			get { return combineItems; }
			set { combineItems = value; }
		}

		/// <summary>
		/// Throws when the session has no document. The finally block writes the cache and storage
		/// ids back to the session on every exit, including the early error returns.
		/// </summary>
		public ActionResult Begin(ActionSession session, SimpleApplication parentApp)
		{
			if (session.Document == null)
			{
				throw new Exception(LR.Get("В сессии не выбран документ, работа действия невозможна."));
			}

			var doc = session.Document;
			var documentType = doc.DocumentType;

			DeviceInfo device = null;
			ServerSession ss = ServerSession.Get();
			if (ss != null)
				device = ss.DeviceInfo;
			if (device == null)
				device = new DeviceInfo();
			
			// Cache from the previous scan, keyed by product id; a missing or differently typed
			// value starts a fresh one.
			Dictionary<string, List<BufferQuantityInfo>> bufferQuantityCache = session["__bufferQuantityCache__"] as Dictionary<string, List<BufferQuantityInfo>>;
			if (bufferQuantityCache == null)
				bufferQuantityCache = new Dictionary<string, List<BufferQuantityInfo>>();
			string bufferFirstStorageIdCache = session["__bufferFirstStorageIdCache__"] as string;
			string bufferSecondStorageIdCache = session["__bufferSecondStorageIdCache__"] as string;

			try
			{
				DocumentItemCollection buffer = null;
				DocumentItemCollection itemsToSave = new DocumentItemCollection();
				PackedProduct product = session[SessionKeys.SelectedProduct] as PackedProduct;

				string bufferName = this.BufferName;
				// An empty or null BufferName falls back to the default buffer key, and a missing
				// buffer is created and stored so later scans find the same collection.
				if (bufferName == null || bufferName == "")
					bufferName = SessionKeys.Buffer;
				buffer = session[bufferName] as DocumentItemCollection;
				if (buffer == null)
				{
					buffer = new DocumentItemCollection();
					session[bufferName] = buffer;
				}

				if (buffer.Count == 0)
					bufferQuantityCache.Clear();

				// The storage id is the cell's Id or, when the session holds a pallet instead, its
				// barcode; with neither it stays an empty string.
				string firstStId = "";
				Cell firstStorage = session[SessionKeys.FirstStorage] as Cell;
				if (firstStorage != null)
					firstStId = firstStorage.Id;
				else
				{
					Pallet palletFirstStorage = session[SessionKeys.FirstStorage] as Pallet;
					if (palletFirstStorage != null)
						firstStId = palletFirstStorage.Barcode;
				}

				string secondStId = "";
				Cell secondStorage = session[SessionKeys.SecondStorage] as Cell;
				if (secondStorage != null)
					secondStId = secondStorage.Id;
				else
				{
					Pallet palletSecondStorage = session[SessionKeys.SecondStorage] as Pallet;
					if (palletSecondStorage != null)
						secondStId = palletSecondStorage.Barcode;
				}

				// Cached totals were counted for the previous storage pair, so switching either
				// storage clears them.
				if (bufferFirstStorageIdCache != firstStId || bufferSecondStorageIdCache != secondStId)
					bufferQuantityCache.Clear();

				bufferFirstStorageIdCache = firstStId;
				bufferSecondStorageIdCache = secondStId;

				// A DocumentItem found by the template is wrapped in a one-line collection and a
				// collection is used as is. Anything else, or nothing, falls back to the
				// document's declared items.
				DocumentItemCollection declared = null;
				if (!string.IsNullOrEmpty(OverrideDeclared))
				{
					object declaredObj = session.FindTemplateValue(OverrideDeclared, true);
					if (declaredObj != null)
					{
						var di = declaredObj as DocumentItem;
						if (di != null)
						{
							declared = new DocumentItemCollection();
							declared.Add(di);
						}
						else
						{
							declared = declaredObj as DocumentItemCollection;
						}
					}
				}
				if (declared == null)
					declared = doc.DeclaredItems;


				// Both messages are expanded through the session's templates before use, so they
				// may contain placeholders.
				string error1 = session.ProcessTemplate(noProductInDocumentMessage);
				string error2 = session.ProcessTemplate(errorQuantityMessage);

				// Without a product, a storage-only line of quantity 1 is recorded, carrying the
				// SSCC of the session's pallet when there is one.
				if (product == null)
				{
					if (firstStId != null || secondStId != null)
					{
						if (!ignoreFieldsInDocument)
						{
							declared = AdvancedOps.FilterLines(null, declared, documentType, firstStId, secondStId, this.NormalizedComparingFields);
						}
						if (checkQuantity)
						{
							// The scan is rejected when no declared line fits the storages and
							// fields, or when every fitting line is already full (FullLinesCount
							// equals Count).
							if (declared.Count == 0)
							{
								session["errormessage"] = error1;
								return new ActionResult(noProductErrorDirection, ApplicationState.Normal, error1);
							}

							if (declared.FullLinesCount == declared.Count)
							{
								session["errormessage"] = error2;
								return new ActionResult(quantityErrorDirection, ApplicationState.Normal, error2);
							}
						}


						DocumentItem newLine = new DocumentItem();
						newLine.FirstStorageId = firstStId;
						newLine.SecondStorageId = secondStId;
						newLine.CurrentQuantity = 1;

						var pallet = session[SessionKeys.SSCCPallet] as Pallet;
						if (pallet != null)
							newLine.SSCC = pallet.Barcode;

						itemsToSave.Add(newLine);

					}
					else
					{
						throw new Exception(LR.Get("Ошибка при занесении в буффер. Не выбран ни товар, ни один из идентификаторов хранения."));
					}

				}
				else
				{
					// Declared lines are narrowed first to this product id and then, unless fields
					// are ignored, to the storages and comparing fields.
					declared = declared.FindByProductId(product.Product.Id);
					if (!ignoreFieldsInDocument)
					{
						declared = AdvancedOps.FilterLines(product, declared, documentType, firstStId, secondStId, this.NormalizedComparingFields);
					}

					decimal restQuantity = 0;
					if (checkQuantity)
					{
						if(declared.Count == 0)
						{
							session["errormessage"] = error1;
							return new ActionResult(noProductErrorDirection, ApplicationState.Normal, error1);
						}

						// Declared and already counted quantities are converted to the product's
						// units so they can be added to the buffered amount and the scanned packs.
						decimal selectedDeclaredQuantity = declared.GetDeclaredQuantityInUnits(product.Product);
                        decimal selectedCurrentQuantity = declared.GetCurrentQuantityInUnits(product.Product);
						decimal quantityInBuffer = GetQuantityInBuffer(product, buffer, documentType, firstStId, secondStId, bufferQuantityCache);

						// Example: 6 units counted, 2 in the buffer and one scanned pack of 6
						// units give 6 + 2 + 6 = 14. Against 10 declared, the difference is 4 and
						// the scan exceeds the declaration.
						decimal newQuantity = selectedCurrentQuantity + quantityInBuffer;
						decimal summaryCurrentQuantity = newQuantity;


						// A product with a Quantities list adds each entry times its packing's
						// units; otherwise the single Quantity times the product's packing is
						// added.
						if (product.Quantities.Count > 0)
						{
							foreach (QuantityItem item in product.Quantities)
							{
								newQuantity += item.Quantity * item.Packing.UnitsQuantity;
							}
						}
						else
						{
							newQuantity += product.Quantity * product.Packing.UnitsQuantity;
						}

						// The difference, the total before this scan and the declared total are
						// left in the session whatever the outcome.
						decimal difference = Math.Abs(newQuantity - selectedDeclaredQuantity);
						session["lastdifference"] = difference;
                        session["lastsummarycurrent"] = summaryCurrentQuantity;
						session["lastsummarydeclared"] = selectedDeclaredQuantity;

						// Rounding both sides to 7 decimals keeps tiny remainders from unit
						// conversions from turning an exact match into an overrun.
						if (Math.Round(newQuantity, 7) > Math.Round(selectedDeclaredQuantity, 7))
						{
							if (fillWithRemains)
							{
								// The excess is converted back to packs. In the example above, 4 /
								// 6 ≈ 0.667 packs, so the buffered line gets 1 − 0.667 ≈ 0.333 and
								// the product keeps 0.667.
								restQuantity = difference / product.Packing.UnitsQuantity;
							}
							else
							{
								session["errormessage"] = error2;
								return new ActionResult(quantityErrorDirection, ApplicationState.Normal, error2);
							}
						}
					}

					// With a Multiline quantity policy each packing entry becomes its own line;
					// otherwise all entries are converted into one base-packing line.
					if (product.Quantities.Count > 0)
					{
						if ((product.Product.QuantityPolicy != null) && product.Product.QuantityPolicy.Multiline)
						{
							foreach (QuantityItem item in product.Quantities)
							{
								DocumentItem newLine = DocumentItem.Create(product, documentType);
								newLine.PackingId = item.Packing.Id;
								newLine.FirstStorageId = firstStId;
								newLine.SecondStorageId = secondStId;
								newLine.CurrentQuantity = item.Quantity;
								itemsToSave.Add(newLine);
							}
						}
						else
						{
							Packing basePacking = product.Product.BasePacking;
							{
								DocumentItem newLine = DocumentItem.Create(product, documentType);
								newLine.PackingId = basePacking.Id;
								newLine.FirstStorageId = firstStId;
								newLine.SecondStorageId = secondStId;

								decimal count = 0;
								foreach (QuantityItem item in product.Quantities)
								{
									count += basePacking.ConvertFrom(item.Quantity, item.Packing);
								}
								newLine.CurrentQuantity = count;
								itemsToSave.Add(newLine);
							}
						}

					}
					else
					{
						// restQuantity is nonzero only after a split, so normally the whole
						// scanned Quantity is buffered.
						DocumentItem newLine = DocumentItem.Create(product, documentType);
						newLine.FirstStorageId = firstStId;
						newLine.SecondStorageId = secondStId;
						newLine.CurrentQuantity = product.Quantity - restQuantity;
						if (fillWithRemains)
						{
							product.Quantity = restQuantity;
						}
						itemsToSave.Add(newLine);
					}
				}

				// Lines are committed only after all of them are built, so a rejection above
				// leaves the buffer untouched. The cache then adds each line's quantity in units.
				foreach (DocumentItem newItem in itemsToSave)
				{
					CommitItem(buffer, documentType, newItem, null, this.NormalizedComparingFields);
					if (checkQuantity)
					{
						AddBufferQuantityToCache(product, newItem.CurrentQuantityInUnits, bufferQuantityCache);
					}
				}

				return new ActionResult(NextDirection, ApplicationState.Normal, "");
			}
			finally
			{
				// При этом виде цикла сессия по-новому проинициализируется после прохода по колонкам, и нужно будет сохранить объекты в сессии для следующего сканирования.
				session["__bufferQuantityCache__"] = bufferQuantityCache;
				session["__bufferFirstStorageIdCache__"] = bufferFirstStorageIdCache;
				session["__bufferSecondStorageIdCache__"] = bufferSecondStorageIdCache;
			}
		}

		/// <summary>
		/// Either appends the line or adds its CurrentQuantity to an equal buffer line and returns
		/// that line. bindingDeclared is matched by reference, and Begin always passes null.
		/// </summary>
		private DocumentItem CommitItem(DocumentItemCollection buffer, DocumentType documentType, DocumentItem item, DocumentItem bindingDeclared, StringCollection comparingFields)
		{
			item.BindedLine = bindingDeclared;

			if (!combineItems)
			{
				buffer.Add(item);
				return item;
			}


			DocumentItem existedItem = null;
			foreach (DocumentItem bufItem in buffer)
			{
				if (bufItem.ProductId != item.ProductId || bufItem.PackingId != item.PackingId)
					continue;

				if ((bufItem.BindedLine != bindingDeclared))
					continue;

				// Without comparing fields, two lines are equal only when both storages, declared
				// quantity, SSCC and both dates all match.
				if (comparingFields == null || comparingFields.Count == 0)
				{
					if (AdvancedOps.CompareStrings(bufItem.FirstStorageId, item.FirstStorageId)
						&& AdvancedOps.CompareStrings(bufItem.SecondStorageId, item.SecondStorageId)
						&& bufItem.DeclaredQuantity == item.DeclaredQuantity
						&& AdvancedOps.CompareStrings(bufItem.SSCC, item.SSCC)
						&& bufItem.RegisteredDate == item.RegisteredDate
						&& bufItem.ExpiredDate == item.ExpiredDate)
					{
						existedItem = bufItem;
						break;
					}
					continue;
				}

				// With comparing fields, storages take part only if a storage name is listed, and
				// SSCC and ExpiredDate only if listed. Every listed field must then match, with
				// null equal only to null.
				if (IsFirstStorageInComparingFields && !AdvancedOps.CompareStrings(bufItem.FirstStorageId, item.FirstStorageId))
					continue;
				if (IsSecondStorageInComparingFields && !AdvancedOps.CompareStrings(bufItem.SecondStorageId, item.SecondStorageId))
					continue;

				// SSCC вре хвые! что бы они не сводились вместе при свертке
				if (comparingFields.Contains("SSCC") && !AdvancedOps.CompareStrings(bufItem.SSCC, item.SSCC))
					continue;

				if (!(comparingFields.Contains("RegistrationDate") && !comparingFields.Contains("RegisteredDate")) && bufItem.RegisteredDate != item.RegisteredDate)
					continue;

				if (comparingFields.Contains("ExpiredDate") && bufItem.ExpiredDate != item.ExpiredDate)
					continue;

				bool differFields = false;
				foreach (string tfield in comparingFields)
				{
					object bufFieldValue = bufItem.GetField(tfield);
					object itemFieldValue = item.GetField(tfield);
					if (bufFieldValue == null)
					{
						if (itemFieldValue != null)
						{
							differFields = true;
							break;
						}
					}
					else if (!bufFieldValue.Equals(itemFieldValue))
					{
						differFields = true;
						break;
					}
				}

				if (differFields)
					continue;

				existedItem = bufItem;
				break;
			}

			if (existedItem != null)
			{
				// On a merge, each extra field of the new line that is not a comparing field, has
				// no value template in the document type, and is Int32, Double or Decimal is
				// summed into the existing line. A failing column lookup just skips the field.
				existedItem.CurrentQuantity += item.CurrentQuantity;
                // в несвернутых строках собираем доп. поля, которые НЕ входят в CustomCompareInFillBuffer
                if (comparingFields != null && comparingFields.Count > 0)
                {
                    foreach (FieldValue fv in item.Fields)
                    {
						if (!comparingFields.Contains(fv.FieldName))     // не добавилось раньше
						{
							FieldInfo fi = null;
							try { fi = documentType.Columns.FindByFieldName(fv.FieldName); }
							catch{}

							if (fi != null && string.IsNullOrEmpty(fi.ValueTemplate))    // не задан шаблон, то значение задается сканированием, можно суммировать
							{
								if (fi.FieldTypeCode == TypeCode.Int32) existedItem.SetField(fv.FieldName, Convert.ToInt32(fv.Value) + Convert.ToInt32(existedItem.GetField(fv.FieldName)));
								else if (fi.FieldTypeCode == TypeCode.Double) existedItem.SetField(fv.FieldName, Convertion.ToDouble(fv.Value) + Convertion.ToDouble(existedItem.GetField(fv.FieldName)));
								else if (fi.FieldTypeCode == TypeCode.Decimal) existedItem.SetField(fv.FieldName, Convert.ToDecimal(fv.Value) + Convert.ToDecimal(existedItem.GetField(fv.FieldName)));
							}
						}
                    }
                }
				return existedItem;
			}
			else
			{
				buffer.Add(item);
				return item;
			}
		}

        /// <summary>
        /// Adds the committed units to the matching cache entry, creating one at zero when none
        /// matches; storage-only lines have no product and are not cached.
        /// </summary>
        private void AddBufferQuantityToCache(PackedProduct packedProduct, decimal quantity, Dictionary<string, List<BufferQuantityInfo>> bufferQuantityCache)
		{
			if (packedProduct == null)
				return;

			var bufferQuantityInfo = GetCacheQuantityInfo(packedProduct, NormalizedComparingFields, bufferQuantityCache);

			bufferQuantityInfo.Quantity += quantity;
		}

		/// <summary>
		/// Looks up the product id. With ignored fields, it accepts the list only when it has
		/// exactly one entry; otherwise it returns the first entry whose field snapshot matches the
		/// product.
		/// </summary>
		private BufferQuantityInfo FindCacheQuantityInfo(PackedProduct packedProduct, Dictionary<string, List<BufferQuantityInfo>> bufferQuantityCache)
		{
			string productId = packedProduct.Product.Id;
			if (bufferQuantityCache.ContainsKey(productId))
			{
				var list = bufferQuantityCache[productId];
				if (ignoreFieldsInDocument)
				{
					if (list.Count == 1)
						return list[0];
				}
				else
				{
					foreach (var info in list)
					{
						if (info.Compare(packedProduct))
							return info;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false on a cache miss so the caller falls back to filtering the buffer.
		/// </summary>
		private bool GetBufferQuantityCache(PackedProduct packedProduct, Dictionary<string, List<BufferQuantityInfo>> bufferQuantityCache, out decimal quantity)
		{
			quantity = 0;
			var bufferQuantityInfo = FindCacheQuantityInfo(packedProduct, bufferQuantityCache);
			if (bufferQuantityInfo == null)
				return false;
			// но кол-во может быть и отрицательным...
			quantity = bufferQuantityInfo.Quantity;
			return true;
		}

		private BufferQuantityInfo GetCacheQuantityInfo(PackedProduct packedProduct, StringCollection tfields, Dictionary<string, List<BufferQuantityInfo>> bufferQuantityCache)
		{
			BufferQuantityInfo res = FindCacheQuantityInfo(packedProduct, bufferQuantityCache);
			if (res != null)
				return res;

			return CreateCacheQuantityInfo(packedProduct, tfields, bufferQuantityCache);
		}

		/// <summary>
		/// Appends a new snapshot entry to the product's list, creating the list on first use; it
		/// does not look for an existing match, which GetCacheQuantityInfo does first.
		/// </summary>
		private BufferQuantityInfo CreateCacheQuantityInfo(PackedProduct packedProduct, StringCollection tfields, Dictionary<string, List<BufferQuantityInfo>> bufferQuantityCache)
		{
			string productId = packedProduct.Product.Id;
			List<BufferQuantityInfo> list;
			if (bufferQuantityCache.ContainsKey(productId))
			{
				list = bufferQuantityCache[productId];
			}
			else
			{
				list = new List<BufferQuantityInfo>();
				bufferQuantityCache[productId] = list;
			}

			var bufferQuantityInfo = BufferQuantityInfo.Create(packedProduct, tfields, this.ignoreFieldsInDocument);
			list.Add(bufferQuantityInfo);
			return bufferQuantityInfo;
		}

        /// <summary>
        /// On a cache miss the buffer is filtered by product id, then, unless fields are ignored,
        /// by storages and fields. Without comparing fields both storages and all the product's
        /// fields are used; otherwise storages are used only when listed. The total is returned
        /// without being cached.
        /// </summary>
        private decimal GetQuantityInBuffer(PackedProduct packedProduct, DocumentItemCollection buffer, DocumentType documentType, string firstStId, string secondStId, Dictionary<string, List<BufferQuantityInfo>> bufferQuantityCache)
		{
			decimal bufferQuantity;
			if (GetBufferQuantityCache(packedProduct, bufferQuantityCache, out bufferQuantity))
			{
				return bufferQuantity;
			}

			DocumentItemCollection buf = buffer.FindByProductId(packedProduct.Product.Id);
			if (!ignoreFieldsInDocument)
			{
				if (this.comparingFieldNames.Count == 0)
				{
					buf = buf.FindByFirstCellIdWithCommon(firstStId);
					buf = buf.FindBySecondCellIdWithCommon(secondStId);
					buf = buf.FindByFields(packedProduct.Fields);
				}
				else
				{
					if (IsFirstStorageInComparingFields)
						buf = buf.FindByFirstCellIdWithCommon(firstStId);
					if (IsSecondStorageInComparingFields)
						buf = buf.FindBySecondCellIdWithCommon(secondStId);
					buf = buf.FindByFields(NormalizedComparingFields, packedProduct, documentType);
				}
			}

			decimal bufQuantity = buf.GetCurrentQuantityInUnits(packedProduct.Product);
			return bufQuantity;
		}

		/// <summary>
		/// Strips every brace and surrounding space, so "{ Lot }" becomes "Lot"; the order and
		/// count of names are kept.
		/// </summary>
		private StringCollection CreateComparingFieldsCollection()
		{
			StringCollection newComparingParams = new StringCollection();
			foreach (string field in comparingFieldNames)
			{
				// Чистим имёна полей от скобочек.
				string name = field.Replace("{", "");
				name = name.Replace("}", "");
				name = name.Trim();
				newComparingParams.Add(name);
			}
			return newComparingParams;
		}

		/// <summary>
		/// Computes both storage flags once under the lock, with a second check so concurrent
		/// callers do not repeat the work.
		/// </summary>
		private void ValidateStorageComparingFlags()
		{
			if (_isFirstStorageInComparingFields != null)
				return;
			lock (locker)
			{
				if (_isFirstStorageInComparingFields != null)
					return;

				bool first = false;
				bool second = false;
				GetStoragesInFieldList(NormalizedComparingFields, out first, out second);
				// The second flag is set first: the check outside the lock looks at the first flag alone.
				_isSecondStorageInComparingFields = second;
				_isFirstStorageInComparingFields = first;
			}
		}

		/// <summary>
		/// Case-sensitive String.Compare against four fixed names; any other spelling is not
		/// treated as a storage.
		/// </summary>
		public static bool IsFirstStorageName(string fieldName)
		{
			return String.Compare(fieldName, "FirstCellId") == 0 ||
				   String.Compare(fieldName, "FirstStorage") == 0 ||
				   String.Compare(fieldName, "FirstStorageId") == 0 ||
				   String.Compare(fieldName, "FirstStorageBarcode") == 0;

		}

		public static bool IsSecondStorageName(string fieldName)
		{
			return String.Compare(fieldName, "SecondCellId") == 0 ||
				   String.Compare(fieldName, "SecondStorage") == 0 ||
				   String.Compare(fieldName, "SecondStorageId") == 0 ||
				   String.Compare(fieldName, "SecondStorageBarcode") == 0;
		}

		public static bool IsStorageName(string fieldName)
		{
			return IsFirstStorageName(fieldName) || IsSecondStorageName(fieldName);

		}

        public static void GetStoragesInFieldList(StringCollection fieldList, out bool first, out bool second)
        {
            first = false;
            second = false;
            foreach (string field in fieldList)
            {
				if (IsFirstStorageName(field))
				{
					first = true;
                }
				else if (IsSecondStorageName(field))
				{
					second = true;
                }
            }
        }

		/// <summary>
		/// Reading either flag first makes sure both are computed. The nested lock taken through
		/// NormalizedComparingFields inside the lock is allowed because Monitor locks are
		/// reentrant.
		/// </summary>
		private bool IsFirstStorageInComparingFields
		{
			get
			{
				ValidateStorageComparingFlags();
				return _isFirstStorageInComparingFields.Value;
			}
		}

		private bool IsSecondStorageInComparingFields
		{
			get
			{
				ValidateStorageComparingFlags();
				return _isSecondStorageInComparingFields.Value;
			}
		}

		private StringCollection _normalizedComparingFieldNames = new StringCollection();
	}
}
