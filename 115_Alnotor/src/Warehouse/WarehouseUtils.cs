/*
 * Keeps warehouse products and documents in COM-visible typed collections and offers searches over
 * them. ProductCollection mirrors its list in two hashtables, one keyed by Id and one by the
 * object itself. Its insert, remove and clear hooks keep both tables in step, so Id lookups and
 * duplicate checks need no scan; DocumentCollection scans its list instead. Both classes offer
 * exact-match FindBy filters and a case-insensitive word search over fields, nested items and
 * custom fields, and products can also be matched by a scanned barcode. FilterDocumentsForPropName
 * compiles property getters and caches them, so a filter can be chosen by property name at run
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using MultiLang;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Product list whose idToProduct and productLookup tables must match the inner list at all
	/// times; OnSet throws, so items can only be inserted, removed or cleared, and each of those
	/// paths updates the tables.
	/// </summary>
	[EntityType(EntityTypeCode.BusinessObjectCollection)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.ProductCollection")]
	[ComVisible(true)]
	public class ProductCollection : BusinessObjectCollection
	{
		/// <summary>
		/// Returns true when any packing's Id, Name, Barcode, Marking or string custom field
		/// contains the word; a product with a null Packings list never matches.
		/// </summary>
		bool PackingsContContainsWord(Product product, string word)
		{
			if (product.Packings == null)
				return false;
			foreach (var packing in product.Packings)
			{
				if (packing.Id.ContainsCurrentCultureIgnoreCase(word))
					return true;
				if (packing.Name.ContainsCurrentCultureIgnoreCase(word))
					return true;
				if (packing.Barcode.ContainsCurrentCultureIgnoreCase(word))
					return true;
				if (packing.Marking.ContainsCurrentCultureIgnoreCase(word))
					return true;
				if (packing.FieldsContainsWord(word))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Tests the product's own text fields first, then its custom fields, then its packings,
		/// and stops at the first hit.
		/// </summary>
		bool CheckContainsWordProduct(Product element, string word)
		{
			if (element.Id.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if(element.Name.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if(element.Barcode.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if(element.BasePackingId.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if(element.Marking.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if(element.FieldsContainsWord(word))
				return true;
			if(PackingsContContainsWord(element, word))
				return true;
			return false;
		}

		/// <summary>
		/// Builds a new collection holding the same Product instances that match; each Add runs the
		/// new collection's OnInsert checks again. For example, searching "box" finds a product
		/// whose only match is a packing named "Box 12".
		/// </summary>
		public ProductCollection FindProductsAnyPropContainsWord(string word)
		{
			if (Count == 0)
				return new ProductCollection();
			var res = new ProductCollection();
			foreach (var d in this)
			{
				if (CheckContainsWordProduct(d, word))
					res.Add(d);
			}

			return res;
		}

		/// <summary>
		/// Maps each product's Id to the product, which lets FindById answer without a scan;
		/// OnInsert fills it, and OnRemoveComplete and OnClearComplete empty it.
		/// </summary>
		private Hashtable idToProduct = new Hashtable();
		/// <summary>
		/// Used as a set of inserted objects, keyed by the object itself, so OnInsert can refuse
		/// the same instance without calling List.Contains.
		/// </summary>
		private Hashtable productLookup = new Hashtable();
		/// <summary>
		/// When false, the type check and the duplicate and empty-Id checks are skipped, but the
		/// lookup tables are still updated.
		/// </summary>
		bool validateInsertion = true;

		public ProductCollection()
		{
		}

		/// <summary>
		/// This is the deserialization constructor. It puts the stored items straight into the
		/// private list field of CollectionBase through reflection, so OnInsert never runs and
		/// idToProduct and productLookup are filled here from the stored items.
		/// </summary>
		ProductCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The stored item array is wrapped as the new inner list, and the tables are then
			// rebuilt from it; items that are not Products are kept in the list but are left out
			// of both tables.
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			System.Reflection.FieldInfo fld = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			fld.SetValue(this, new ArrayList(items));
			foreach (object item in items)
			{
				Product product = item as Product;
				if (product == null)
					continue;
				productLookup[product] = true;
				if (product.Id != null)
					idToProduct[product.Id] = product;
			}
		}

		[Alnotor.DataCollection.Xml.XmlSerializable]
		public bool ValidateInsertion
		{
			get
			{
				return validateInsertion;
			}
			set
			{
				validateInsertion = value;
			}
		}

		/// <summary>
		/// The type check follows the ValidateInsertion switch, so when it is off any object
		/// reaches OnInsert.
		/// </summary>
		protected override void OnValidate(object element)
		{
			if (validateInsertion)
			{
				CheckCollectionItemType(element, typeof(Product));
			}
			base.OnValidate(element);
		}

		/// <summary>
		/// Runs before the item enters the list, so throwing here leaves the list and both tables
		/// unchanged. The order is a same-instance check, then a non-empty Id, then a free Id.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			Product product = null;
			if (validateInsertion)
			{
				if (productLookup.Contains(value)) // Для сериализации! IndexOf + Insert не использовался.
					throw new ArgumentException(GetType().ToString() + TR.Translate("AZA0rg-4", " cannot contain dublicates."));
				product = value as Product;
				if (string.IsNullOrEmpty(product.Id))
					throw new ArgumentException(TR.Translate("AmyOmw-467", "Product Id cannot be null or empty."));
				if (this.FindById(product.Id) != null)
					throw new ArgumentException(TR.Translate("AmyO3w-471", "ProductCollection already contains element with Id = ") + product.Id.ToString() + TR.Translate("AmyO3Q-470", "."));
			}
			else
				product = value as Product;
			// The tables are updated before base.OnInsert; the product is indexed by Id even when
			// validation is off, and Hashtable rejects a null key.
			productLookup[value] = true;
			idToProduct[product.Id] = product;
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Runs only after the list removal has succeeded, so the tables lose the entry only once
		/// it has actually left the list.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			Product product = value as Product;
			this.idToProduct.Remove(product.Id);
			productLookup.Remove(product);
			base.OnRemoveComplete(index, value);
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			productLookup.Clear();
			this.idToProduct.Clear();
		}

		/// <summary>
		/// Replacing an item through the IList indexer is refused, so the tables never need to swap
		/// an old entry for a new one.
		/// </summary>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			throw new NotSupportedException();
		}

		public int Add(Product product)
		{
			return List.Add(product);
		}

		public int IndexOf(Product product)
		{
			return List.IndexOf(product);
		}

		public bool Contains(Product product)
		{
			return List.Contains(product);
		}

		public void Remove(Product product)
		{
			List.Remove(product);
		}

		public Product this[int index]
		{
			get
			{
				return List[index] as Product;
			}
		}

		/// <summary>
		/// Uses the Id table for a constant-time lookup; a null or empty id, or an empty
		/// collection, gives null instead of throwing.
		/// </summary>
		public Product FindById(string id)
		{
			if (Count == 0)
				return null;
			else if (id == null || id == string.Empty)
				return null;
			else
				return this.idToProduct[id] as Product;
		}

		/// <summary>
		/// Uses an ordinal == comparison, so a differing case or a trailing space does not match;
		/// the FindBy filters below work the same way, each on its own property.
		/// </summary>
		public ProductCollection FindByName(System.String name)
		{
			if (Count == 0)
				return new ProductCollection();
			else
			{
				var result = new ProductCollection();
				foreach(var element in this)
					if(element.Name == name)
						result.Add(element);
				return result;
			}
		}

		public ProductCollection FindByUnitId(System.String unitId)
		{
			if (Count == 0)
				return new ProductCollection();
			else
			{
				var result = new ProductCollection();
				foreach(var element in this)
					if(element.UnitId == unitId)
						result.Add(element);
				return result;
			}
		}

		public ProductCollection FindByUnitConvertionRate(System.Double unitConvertionRate)
		{
			if (Count == 0)
				return new ProductCollection();
			else
			{
				var result = new ProductCollection();
				foreach(var element in this)
					if(element.UnitConvertionRate == unitConvertionRate)
						result.Add(element);
				return result;
			}
		}

		public ProductCollection FindByBarcode(System.String barcode)
		{
			if (Count == 0)
				return new ProductCollection();
			else
			{
				var result = new ProductCollection();
				foreach(var element in this)
					if(element.Barcode == barcode)
						result.Add(element);
				return result;
			}
		}

		public ProductCollection FindByBasePackingId(System.String basePackingId)
		{
			if (Count == 0)
				return new ProductCollection();
			else
			{
				var result = new ProductCollection();
				foreach(var element in this)
					if(element.BasePackingId == basePackingId)
						result.Add(element);
				return result;
			}
		}

		public ProductCollection FindByMarking(System.String marking)
		{
			if (Count == 0)
				return new ProductCollection();
			else
			{
				var result = new ProductCollection();
				foreach(var element in this)
					if(element.Marking == marking)
						result.Add(element);
				return result;
			}
		}

		public ProductCollection FindByQuantityPolicy(Alnotor.Warehouse.QuantityPolicy quantityPolicy)
		{
			if (Count == 0)
				return new ProductCollection();
			else
			{
				var result = new ProductCollection();
				foreach(var element in this)
					if(element.QuantityPolicy == quantityPolicy)
						result.Add(element);
				return result;
			}
		}

		public ProductCollection FindByVersionNumber(System.Int32 versionNumber)
		{
			if (Count == 0)
				return new ProductCollection();
			else
			{
				var result = new ProductCollection();
				foreach(var element in this)
					if(element.VersionNumber == versionNumber)
						result.Add(element);
				return result;
			}
		}

		/// <summary>
		/// Resolves a scanned code to product and packing pairs. Only packings with a non-empty
		/// Barcodes list are tried. A barcode that TemplateParser does not treat as a template must
		/// equal the scan exactly. A template barcode is parsed against the scan, and its first
		/// successful parse fills a new PackedProduct. Once a product with a QuantityPolicy has
		/// matched, its remaining packings are skipped; without a QuantityPolicy, later packings
		/// can add more pairs.
		/// </summary>
		public PackedProductCollection FindByPackingBarcode(string barcode)
		{
			PackedProductCollection res = new PackedProductCollection();
			foreach (var product in this)
			{
				if (product.Packings == null)
					continue;
				foreach (var packing in product.Packings)
				{
					try
					{
						if (packing.Barcodes.Count > 0)
						// Если есть калиброванные штрихкоды
						{
							ParsingResult pr = null;
							bool found = false;
							foreach (var pbarcode in packing.Barcodes)
							{
								// A null description means this barcode is a plain literal rather
								// than a template.
								var templateDescription = TemplateParser.ProcessTemplate(pbarcode);
								if (templateDescription == null)
								{
									if (pbarcode == barcode)
									{
										PackedProduct pp = new PackedProduct();
										pp.Product = product;
										pp.Packing = packing;
										res.Add(pp);
										// A literal match is already added here; found only
										// decides whether the product's other packings are
										// skipped.
										if (product.QuantityPolicy != null)
											found = true;
										break;
									}
								}
								else
								{
									// A non-null result ends the scan of this packing's barcodes,
									// and the result is used below; a null result moves on to the
									// next barcode.
									pr = TemplateParser.Parse(barcode, templateDescription);
									if (pr != null)
										break;
								}
							}
							if (found)
								break;
							// No template matched, and any literal match was already added above,
							// so the next packing is tried.
							if (pr == null)
								continue;
							PackedProduct packedProduct = new PackedProduct();
							packedProduct.Product = product;
							packedProduct.Packing = packing;
							// Fill takes the values parsed from the scan, so unlike a literal
							// match this pair carries data decoded from the barcode.
							packedProduct.Fill(pr);
							res.Add(packedProduct);
							if (packedProduct.Product.QuantityPolicy != null)
								break;
						}
					}
					catch { }
                }
			}
			return res;
		}
	}

	/// <summary>
	/// Document list that, unlike ProductCollection, keeps no Id index; FindById and the duplicate
	/// checks in OnInsert scan the whole list.
	/// </summary>
	[EntityType(EntityTypeCode.BusinessObjectCollection)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.DocumentCollection")]
	[ComVisible(true)]
	public class DocumentCollection : BusinessObjectCollection
	{
		/// <summary>
		/// Text checks for a single document line, including custom fields; null or empty values
		/// never match.
		/// </summary>
		bool CheckContainsWordDocumentItem(DocumentItem element, string word)
		{
			if (element.PackingName.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.PackingId.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.ProductId.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.ProductMarking.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.ProductName.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.SecondStorageBarcode.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.SecondStorageId.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.FieldsContainsWord(word))
				return true;
			return false;
		}

		/// <summary>
		/// Returns at the first matching line of the given item collection.
		/// </summary>
		bool CheckContainsWordDocumentCollection(DocumentItemCollection dic, string word)
		{
			foreach (var docItem in dic)
			{
				if (CheckContainsWordDocumentItem(docItem, word))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Searches the declared items first and then the current items.
		/// </summary>
		bool CheckContainsWordDocumentItemCollections(Document element, string word)
		{
			if (CheckContainsWordDocumentCollection(element.DeclaredItems, word))
				return true;
			if (CheckContainsWordDocumentCollection(element.CurrentItems, word))
				return true;
			return false;
		}

		/// <summary>
		/// A match in any custom field of any row in any table is enough.
		/// </summary>
		bool CheckContainsWordDocumentTables(Document element, string word)
		{
			foreach (var table in element.Tables)
			{
				foreach (var row in table.Rows)
					if (row.FieldsContainsWord(word))
						return true;
			}
			return false;
		}

		/// <summary>
		/// Appointment holds user ids separated by '|'; each id is resolved through usersMap and
		/// the word is matched against the user's name. For example, with Appointment "7|9" and map
		/// 9 to "Store Keeper", the word "keeper" matches. Ids that are not in the map are skipped.
		/// </summary>
		bool FindInAppoinment(string userId, string word, Dictionary<string, string> usersMap)
		{
			if (string.IsNullOrEmpty(userId))
				return false;
			string[] splittedUserId = userId.Split('|');
			foreach (var oneUserId in splittedUserId)
			{
				if (usersMap.ContainsKey(oneUserId))
				{
					var cUserName = usersMap[oneUserId];
					if (cUserName.ContainsCurrentCultureIgnoreCase(word))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks the document's own fields first, which is cheap; the per-line and table searches
		/// run only when fullSearch is set.
		/// </summary>
		bool CheckContainsWordDocument(Document element, string word, Dictionary<string, string> usersMap, bool fullSearch)
		{
			if (element.Name.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.DocumentTypeName.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.Id.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.Barcode.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.Description.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.UserName.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.UserId.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.Appointment.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (FindInAppoinment(element.Appointment, word, usersMap))
				return true;
			if (element.WarehouseId.ContainsCurrentCultureIgnoreCase(word))
				return true;
			if (element.FieldsContainsWord(word))
				return true;
			if (fullSearch)
			{
				if (CheckContainsWordDocumentItemCollections(element, word))
					return true;
				if (CheckContainsWordDocumentTables(element, word))
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Builds a map from user Id to name; if two users share an Id, the later name wins, and a
		/// null collection gives an empty map.
		/// </summary>
		Dictionary<string, string> GetUsersMap(UserCollection users)
		{
			var resUsersMap = new Dictionary<string, string>();
			if (users == null)
				return resUsersMap;
			foreach (var u in users)
				resUsersMap[u.Id] = u.Name;
			return resUsersMap;
		}

		/// <summary>
		/// The user map is built once per call and shared across all documents, rather than rebuilt
		/// for each one.
		/// </summary>
		public DocumentCollection FindByAnyPropContainsWord(string word, UserCollection users, bool fullSearch)
		{
			if (Count == 0)
				return new DocumentCollection();
			var usersMap = GetUsersMap(users);
			var res = new DocumentCollection();
			foreach (var d in this)
			{
				if (CheckContainsWordDocument(d, word, usersMap, fullSearch))
					res.Add(d);
			}
			return res;
		}

		public DocumentCollection() { }
		/// <summary>
		/// Every element is type-checked before any is added, so a bad element leaves the
		/// collection empty. AddRange goes straight to InnerList, so OnInsert and its duplicate
		/// checks do not run here.
		/// </summary>
		public DocumentCollection(ICollection collection)
		{
			if (collection == null) throw new ArgumentNullException("collection");

			foreach (object value in collection)
				OnValidate(value);

			this.InnerList.AddRange(collection);
		}

		/// <summary>
		/// Puts the stored items straight into CollectionBase's private list; this class has no
		/// lookup tables, so nothing has to be rebuilt.
		/// </summary>
		DocumentCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			System.Reflection.FieldInfo fld = typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			fld.SetValue(this, new ArrayList(items));
		}

		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(Document));
			base.OnValidate(element);
		}

		/// <summary>
		/// Refuses a second reference to the same document and any document whose Id is already
		/// present; both checks scan the list.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (List.Contains(value))
				throw new ArgumentException(GetType().ToString() + TR.Translate("AZA0rg-4", " cannot contain dublicates."));
			var doc = value as Document;
			if (this.FindById(doc.Id) != null)
				throw new ArgumentException(TR.Translate("AZ6vjw-268", "DocumentCollection already contains element with Id = ") + doc.Id.ToString() + ".");
			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
		}

		public int Add(Document document)
		{
			return List.Add(document);
		}

		public int IndexOf(Document document)
		{
			return List.IndexOf(document);
		}

		public bool Contains(Document document)
		{
			return List.Contains(document);
		}

		public void Remove(Document document)
		{
			List.Remove(document);
		}

		public new Document this[int index]
		{
			get
			{
				return List[index] as Document;
			}
		}

		/// <summary>
		/// A linear search that returns the first document whose Id equals the given id under
		/// ordinal comparison.
		/// </summary>
		public Document FindById(System.String id)
		{
			if (Count == 0)
				return null;
			foreach (var element in this)
				if (element.Id == id)
					return element;
			return null;
		}

		public DocumentCollection FindByName(System.String name)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.Name == name)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByUserId(System.String userId)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.UserId == userId)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByUserName(System.String userName)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.UserName == userName)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByAppointment(System.String appointment)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.Appointment == appointment)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByCreateDate(System.DateTime createDate)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.CreateDate == createDate)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByDocumentTypeName(System.String documentTypeName)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.DocumentTypeName == documentTypeName)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByModified(System.Boolean modified)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.Modified == modified)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByInProcess(System.Boolean inProcess)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.InProcess == inProcess)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByFinished(System.Boolean finished)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.Finished == finished)
					result.Add(element);
			return result;
		}

		/// <summary>
		/// Combines the document-level Finished flag with the given user's state. For finished
		/// true, a document is taken if it is finished overall or if that user's state is finished.
		/// For finished false, a document that is finished overall is dropped, and the rest are
		/// taken unless that user has a finished state. So a document with no state for the user
		/// counts as unfinished for that user.
		/// </summary>
		public DocumentCollection FindByFinished(string userId, System.Boolean finished)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
			{
				if (finished)
				{
					if (element.Finished)
					{
						result.Add(element);
						continue;
					}
				}
				else
				{
					if (element.Finished)
					{
						continue;
					}
				}

				var state = element.States.FindByUserId(userId);
				if (finished)
				{
					if (state != null && state.Finished)
						result.Add(element);
				}
				else
				{
					if (state == null || !state.Finished)
						result.Add(element);
				}
			}
			return result;
		}

		public DocumentCollection FindByWarehouseId(System.String warehouseId)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.WarehouseId == warehouseId)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByBarcode(System.String barcode)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.Barcode == barcode)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByPriority(System.Int32 priority)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.Priority == priority)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByDescription(System.String description)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.Description == description)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByDistributeByBarcode(System.Boolean distributeByBarcode)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.DistributeByBarcode == distributeByBarcode)
					result.Add(element);
			return result;
		}

		public DocumentCollection FindByServerHosted(System.Boolean serverHosted)
		{
			if (Count == 0)
				return new DocumentCollection();
			var result = new DocumentCollection();
			foreach (var element in this)
				if (element.ServerHosted == serverHosted)
					result.Add(element);
			return result;
		}
	}


	/// <summary>
	/// String tests shared by the word searches in both collections.
	/// </summary>
	public static class StringExtension
	{
		/// <summary>
		/// A null or empty source never matches. An empty word matches any non-empty source,
		/// because IndexOf returns 0 for it, and a null word makes IndexOf throw
		/// ArgumentNullException.
		/// </summary>
		public static bool ContainsCurrentCultureIgnoreCase(this string str, string word)
		{
			if (string.IsNullOrEmpty(str))
				return false;
			return str.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0;
		}

		/// <summary>
		/// Only custom fields whose values are strings are searched; values of any other type are
		/// skipped.
		/// </summary>
		public static bool FieldsContainsWord(this IExpandable ie, string word)
		{
			foreach (var field in ie.Fields)
			{
				var strv = field.Value as string;
				if (strv == null)
					continue;
				if (strv.ContainsCurrentCultureIgnoreCase(word))
					return true;
            }
			return false;
		}
	}

	/// <summary>
	/// Filters collections by a property named at run time, with a compiled getter cached for each
	/// property name.
	/// </summary>
	public static class FilterDocumentsForPropName
	{
		/// <summary>
		/// Compiles o =&gt; o.field into a delegate, so later reads avoid per-call reflection.
		/// </summary>
		public static Func<T, TResult> CreatePropertyOrFieldReaderDelegate<T, TResult>(string field)
		{
			var param = System.Linq.Expressions.Expression.Parameter(typeof(T), "o");
			return System.Linq.Expressions.Expression.Lambda<Func<T, TResult>>(System.Linq.Expressions.Expression.PropertyOrField(param, field), param).Compile();
		}

		/// <summary>
		/// The lock guards only the lookup and the store, not the compile. Two threads that miss at
		/// the same time can both compile a getter, and the one that stores last is kept. propName
		/// must be a public property of T, and the getter's result type is that property's type.
		/// </summary>
		static object FindFuncForProp<T>(Dictionary<string, object> dict, string propName)
		{
			lock (dict)
			{
				if (dict.ContainsKey(propName))
					return dict[propName];
			}

			var t = typeof(T);
			var propInfo = t.GetProperty(propName);
			var meth = typeof(FilterDocumentsForPropName).GetMethod("CreatePropertyOrFieldReaderDelegate");
			// The generic method is closed over the property's actual type, so GetFunc can later
			// tell the getters apart with a type pattern.
			var gmeth = meth.MakeGenericMethod(new Type[] { t, propInfo.PropertyType });
			var result = gmeth.Invoke(null, new object[] { propName });
			lock (dict)
			{
				dict[propName] = result;
			}
			return result;
		}

		/// <summary>
		/// Chooses a comparison from the property's type, and value must be a boxed instance of a
		/// matching type: a boxed long given for an int property throws InvalidCastException. For
		/// any other property type, nullable ones included, the method returns null.
		/// </summary>
		public static Func<T, bool> GetFunc<T>(Dictionary<string, object> dict, string propName, object value)
		{
			var innerFunc = FindFuncForProp<T>(dict, propName);
			switch (innerFunc)
			{
				case Func<T, string> strFunc:
					{
						string str = (string)value;
						// String properties use a case-insensitive substring match, not equality,
						// so the value "inv" matches "Invoice".
						return (T item) => strFunc(item).ContainsCurrentCultureIgnoreCase(str);
					}
				case Func<T, int> intFunc:
					{
						int i = (int)value;
						return (T item) => intFunc(item) == i;
					}
				case Func<T, double> dblFunc:
					{
						double d;
						// A decimal value is accepted for a double property and converted first,
						// so 2.5m compares equal to 2.5.
						if (value is decimal)
						{
							var dec = (decimal)value;
							d = decimal.ToDouble(dec);
						}
						else
							d = (double)value;
						return (T item) => dblFunc(item) == d;
					}
				case Func<T, decimal> decimalFunc:
					{
						decimal dm = (decimal)value;
						return (T item) => decimalFunc(item) == dm;
					}
				case Func<T, bool> boolFunc:
					{
						bool b = (bool)value;
						return (T item) => boolFunc(item) == b;
					}
				case Func<T, DateTime> dateTimeFunc:
					{
						DateTime date = (DateTime)value;
						// Only the item's date part is compared, while the value is used exactly
						// as given. An item stamped at 14:30 matches a value holding the same date
						// at midnight, but a value that carries a time never matches.
						return (T item) => DateTime.Equals(dateTimeFunc(item).Date, date);
					}
				default:
					return null;
			}
		}

		/// <summary>
		/// Uses the document cache and returns a new DocumentCollection of the matches.
		/// </summary>
		public static DocumentCollection FilterDocumentsForProp(this DocumentCollection items, string propName, object value)
		{
			var func = GetFunc<Document>(compilerdProps, propName, value);
			var res = new DocumentCollection();
			foreach (var d in items)
			{
				if (func(d))
					res.Add(d);
			}
			return res;
		}

		/// <summary>
		/// Uses its own cache, because the caches are keyed only by property name and the same name
		/// can have a different type on Product than on Document.
		/// </summary>
		public static ProductCollection FilterProductsForProp(this ProductCollection items, string propName, object value)
		{
			var func = GetFunc<Product>(compilerdProductProps, propName, value);
			var res = new ProductCollection();
			foreach (var d in items)
			{
				if (func(d))
					res.Add(d);
			}
			return res;
		}

		/// <summary>
		/// One getter cache per element type, shared by all callers; FindFuncForProp locks each
		/// cache during its lookup and store.
		/// </summary>
		static Dictionary<string, object> compilerdProps = new Dictionary<string, object>();
		static Dictionary<string, object> compilerdProductProps = new Dictionary<string, object>();
	}
}
