/*
 * Builds a per-document product book from a document's declared items. An item whose product
 * cannot be reused from the existing book or from the item itself is turned into a new or extended
 * product, with a packing derived from the item's fields. ProcessDocumentProducts drives the work.
 * AddPacking, helped by GetPacking, FindEqPacking and GenerateUniquePackingId, decides whether an
 * item's packing merges into a similar one or is added under a unique id. The book's folder name
 * comes from the document id with path-unsafe characters replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Alnotor.Warehouse
{
	public class DocumentProductsHelper
	{
		private const string DEFAULT_PRODUCT_NAME = "Поз.";
		private const string DEFAULT_PACKING_NAME = "шт";
		private const string DOCUMENT_PRODUCTS_DIR_PREFIX = "Products_";
		private const string UNKNOWN_PRODUCT_ID = "*";

		/// <summary>
		/// Matches any single character invalid in a path, plus drive, separator and wildcard
		/// characters, so a document id can become one folder name.
		/// </summary>
		private static Regex _pathRegex;

		static DocumentProductsHelper()
		{
			List<char> invalidPathChars = new List<char>();
			invalidPathChars.AddRange(Path.GetInvalidPathChars()); //control chars + '|', '"', '<', '>'
			invalidPathChars.AddRange(new char[] { ':', '*', '?', '\\', '/' });
			// The whole character set is escaped so that characters such as '\' and '?' are
			// literal inside the character class.
			string escapedInvalids = new string(invalidPathChars.ToArray());
			_pathRegex = new Regex(String.Format("[{0}]", Regex.Escape(escapedInvalids)));
		}

		/// <summary>
		/// Returns the product collection only when something changed, otherwise null. Each item is
		/// first completed from its virtual fields, and with createDocProductsBook false nothing
		/// else happens. Otherwise a product found in the existing book or on the item is reused
		/// when it agrees with the item. On disagreement, the item's packing goes to a product
		/// keyed by the item's id, its marking or a generated GUID per name.
		/// </summary>
		public static ProductCollection ProcessDocumentProducts(Document doc, bool createDocProductsBook, ProductSchema scheme, string dataFolderPath = null)
		{
			var ret = new ProductCollection();
			var newMarkingToIdMap = new Dictionary<string, string>();
			bool modified = false;
			// Without a data folder there is no existing book to load, and all products come from
			// the items.
			var docProductsBookPath = String.IsNullOrEmpty(dataFolderPath) ? "" : Path.Combine(dataFolderPath, GetDocumentProductsDir(doc));
			ProductCollection existingBookingBook = null;
			if (!String.IsNullOrEmpty(docProductsBookPath) && Directory.Exists(docProductsBookPath))
			{
				existingBookingBook = ProductsBook.LoadProducts(docProductsBookPath);
			}
			foreach (DocumentItem docItem in doc.DeclaredItems)
			{
				//for PT-773
				if (docItem.ProductId == UNKNOWN_PRODUCT_ID) continue;
				
				//quit FillByVirtualProductPackingFields(false) from ProcessPackingsBook since it can be processed later
				if (String.IsNullOrEmpty(docItem.ProductId) || String.IsNullOrEmpty(docItem.PackingId))
				{
					docItem.FillByVirtualProductPackingFields(!createDocProductsBook);
				}
				if (!createDocProductsBook) continue;
				bool needAdd = true;
				Product product = null;

				// PT-753 need to create copy of product from existing book, because this products can be modified by user
				if (existingBookingBook != null)
				{
					product = existingBookingBook.FindById(docItem.ProductId);
					// Products from the existing book enter the result up front and are removed
					// again below if the item disagrees with them.
					if (product != null && !ret.Contains(product)) ret.Add(product);
				}

				if (!String.IsNullOrEmpty(docItem.ProductId) && product == null) product = docItem.Product;

				if (product == null)
				{
					needAdd = false;
				}
				else
				{
					// A product is reused only if its name and marking equal the item's. Its
					// barcode must also equal the item's, or one of its packings must carry the
					// item's barcode.
					if (product.Name != docItem.ProductName) needAdd = false;
					else if (product.Marking != docItem.ProductMarking) needAdd = false;
					else if (product.Barcode != docItem.ProductBarcode)
					{
						if (product.Packings.FindByBarcode(docItem.ProductBarcode).Count == 0) needAdd = false;
					}
					if (!needAdd && ret.Contains(product))
						ret.Remove(product);
				}
				if (!needAdd)
				{
					// The key falls back from id to marking to a GUID shared by all items with the
					// same name, so same-named items without id or marking land in one product.
					string productId = null;
					if (!String.IsNullOrEmpty(docItem.ProductId)) productId = docItem.ProductId;
					else if (!String.IsNullOrEmpty(docItem.ProductMarking)) productId = docItem.ProductMarking;
					else if (!String.IsNullOrEmpty(docItem.ProductName))
					{
						string id;
						if (newMarkingToIdMap.TryGetValue(docItem.ProductName, out id)) productId = id;
						else
						{
							productId = Guid.NewGuid().ToString();
							newMarkingToIdMap[docItem.ProductName] = productId;
						}
					}
					if (String.IsNullOrEmpty(productId))
					{
						// Items with no id, marking or name are skipped and keep their virtual
						// fields, because the clearing call at the end of the loop is not reached.
						continue; //no way to find product this packing located at...
					}
					// Stores the derived key on the item, which counts as a modification.
					if (String.IsNullOrEmpty(docItem.ProductId))
					{
						docItem.ProductId = productId;
						modified = true;
					}
					// A later item for a product already created in this run only adds its packing
					// to that product.
					var newProduct = ret.FindById(productId);
					if (newProduct == null)
					{
						// A non-null product here is the mismatched one found earlier; it is
						// updated in place with the item's name and marking.
						if (product == null)
						{
							modified = true;
							product = new Product();
							// The item's ProductId equals productId at this point, because the
							// step above filled it when it was empty.
							product.Id = docItem.ProductId;
						}
						if (!String.IsNullOrEmpty(docItem.ProductName))
						{
							product.Name = docItem.ProductName;
							modified = true;
						}
						if (!String.IsNullOrEmpty(docItem.ProductMarking))
						{
							product.Marking = docItem.ProductMarking;
							modified = true;
						}
						// The name falls back to the marking, then to DEFAULT_PRODUCT_NAME.
						if (String.IsNullOrEmpty(product.Name))
						{
							if (!String.IsNullOrEmpty(product.Marking)) product.Name = product.Marking;
							else product.Name = DEFAULT_PRODUCT_NAME;
							modified = true;
						}

						modified |= AddPacking(docItem, product, scheme, out _);

						ret.Add(product);
					}
					else
					{
						modified |= AddPacking(docItem, newProduct, scheme, out _);
					}
				}
				// Runs for every item that reached this point, whether its product was reused or
				// newly built.
				docItem.ClearVirtualProductPackingFields();
			}

			return modified ? ret : null;
		}

		public static string GetDocumentProductsDir(Document doc)
		{
			return GetDocumentProductsDir(doc.Id);
		}

		/// <summary>
		/// For example, id "a/b:c" becomes "Products_a_b_c".
		/// </summary>
		public static string GetDocumentProductsDir(string docId)
		{
			var currentPath = _pathRegex.Replace(docId, "_");
			return DOCUMENT_PRODUCTS_DIR_PREFIX + currentPath;
		}

		/// <summary>
		/// The packing id falls back to the name and then DEFAULT_PACKING_NAME, the name falls back
		/// to the id, and a units quantity of zero becomes 1. Only item fields the schema knows by
		/// name, alias or uni are copied.
		/// </summary>
		private static Packing GetPacking(DocumentItem docItem, Product product, ProductSchema scheme)
		{
			Packing pack = new Packing();
			pack.Id = docItem.PackingId;
			pack.Name = docItem.PackingName;
			pack.Barcode = docItem.ProductBarcode;
			var qty = docItem.PackingUnitsQuantity;
			pack.UnitsQuantity = (qty != 0) ? qty : 1;
			if (String.IsNullOrEmpty(pack.Id))
			{
				if (!String.IsNullOrEmpty(pack.Name)) pack.Id = pack.Name;
				else pack.Id = DEFAULT_PACKING_NAME;
			}
			if (String.IsNullOrEmpty(pack.Name))
			{
				if (!String.IsNullOrEmpty(pack.Id)) pack.Name = pack.Id;
				else pack.Name = DEFAULT_PACKING_NAME;
			}
			foreach (var fV in docItem.Fields)
			{
				//filter system fields (price / text1 / .. )
				if (scheme.Fields.FindByFieldName(fV.FieldName) != null
					|| scheme.Fields.FindByAlias(fV.FieldName) != null
					|| scheme.Fields.FindByUni(fV.FieldName) != null)
				{
					pack.SetField(fV.FieldName, fV.Value);
				}
			}
			return pack;
		}


		/// <summary>
		/// Returns the first packing whose fields agree with the new one. Every field of the larger
		/// field set, except price and quantity, must exist in the smaller set with an equal value,
		/// and on equal counts the existing packing's fields are iterated. For example, a new
		/// {color=red} against an existing {color=red, size=L} fails, because size is missing from
		/// the new set.
		/// </summary>
		private static Packing FindEqPacking(Packing newP, PackingCollection packs) // ищем "похожую пачку"
		{
			if (packs == null || packs.Count == 0) return null;
			var newFieldValues = newP.Fields;
			foreach (var p in packs)
			{
				bool q = true;
				FieldValueCollection fieldValuesBig;
				FieldValueCollection fieldValuesSmall;
				if (newFieldValues.Count > p.Fields.Count) //перебираем поля большей коллекции и ищем их в меньшей
				{
					fieldValuesBig = newFieldValues;
					fieldValuesSmall = p.Fields;
				}
				else
				{
					fieldValuesSmall = newFieldValues;
					fieldValuesBig = p.Fields;
				}
				foreach (var fV in fieldValuesBig)
				{
					// Skip price and qty comparison because of products resource does not matched with the document resource (when price is different than in prdocut resource)
					//when price is different than in document resource 
					// Caused issue of adding products with the same name but different price (prices are updated, but taken from the old values, not ones from the document)
					if (fV.FieldName == "price" || fV.FieldName == "qty" || fV.FieldName == "Цена" || fV.FieldName == "Колво")
						continue;

					var ff = fieldValuesSmall.FindByFieldName(fV.FieldName);
					if (ff != null)
					{
						if (!ff.Equals(fV))
						{
							q = false;
							break;
						}
					}
					else
					{
						q = false;
						break;
					}
				}

				if (q)
					return p;
			}
			return null;
		}

		/// <summary>
		/// Returns basedOn when no packing uses that id. Otherwise it appends '_' and one more than
		/// the number of ids starting with basedOn_. For example, with "box" and "box_1" present
		/// the result is "box_2".
		/// </summary>
		private static string GenerateUniquePackingId(string basedOn, PackingCollection packs)
		{
			var existingPack = packs.FindById(basedOn);
			if (existingPack == null) return basedOn;
			int count = 0;
			foreach (Packing p in packs)
				if (p.Id.StartsWith(basedOn + "_"))
					count++;

			return String.Format("{0}_{1}", basedOn, count + 1);
		}


		/// <summary>
		/// Looks for a similar packing among those with the same name and units quantity. A match
		/// receives the item's non-empty barcodes it lacks; otherwise the new packing is appended
		/// under a unique id. The out parameter returns the packing actually used. The return value
		/// is true when the item's packing id or the product's base packing id was filled in.
		/// </summary>
		private static bool AddPacking(DocumentItem docItem, Product product, ProductSchema scheme, out Packing pack)
		{
			var modified = false;
			pack = GetPacking(docItem, product, scheme); // заполняем данные из документа для сравнения
			Packing eqPack = FindEqPacking(pack, product.Packings.FindByName(pack.Name).FindByUnitsQuantity(pack.UnitsQuantity)); // находим "похожую" пачку
			if (eqPack == null)
			{
				//check duplicate ID
				pack.Id = GenerateUniquePackingId(pack.Id, product.Packings);
				product.Packings.Add(pack);
			}
			else //добавляем штрихкод в более подходящую "похожую пачку", если есть строчные атрибуты - то считаем, что одна строчка/пачка
			{
				foreach (string b in pack.Barcodes)
				{
					if (!eqPack.Barcodes.Contains(b) && !String.IsNullOrEmpty(b)) eqPack.Barcodes.Add(b);
				}
				pack = eqPack; // Use actual packing from products later
			}
			//Сохраняем взад(дубликаты штрихкодов не пишем)
			if (String.IsNullOrEmpty(docItem.PackingId))
			{
				docItem.PackingId = pack.Id;
				modified = true;
			}
			// The first packing attached to a product with no base packing becomes its base.
			if (String.IsNullOrEmpty(product.BasePackingId))
			{
				product.BasePackingId = pack.Id; // дефолтная пачка
				modified = true;
			}
			return modified;
		}
	}
}
