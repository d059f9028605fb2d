/*
 * Builds a product book for a document from its expected lines, and derives file and directory
 * names for that book. Names come from the document description or from its id, with each
 * path-invalid character replaced by an underscore. ProcessDocumentProducts walks the lines and
 * checks each one against its linked inventory item. For a line that does not match, it creates or
 * reuses an item and passes it to AddPacking. AddPacking builds a packing with GetPacking, looks
 * for an equal one with FindEqPacking, and otherwise gives the new packing a free id through
 * GenerateUniquePackingId. The static constructor builds the regex that GetDocumentProductsDir
 * uses.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

namespace Alnotor.Warehouse
{
	public static class DocumentProductsHelper
	{
		private const string FILE_NAME_POSTFIX = ".Inventory";
		private const string BASE_FILE_NAME_TEMPLATE = "doc_{0}.Inventory";
		private const string DEFAULT_PRODUCT_NAME = "Pos."; //в случае полного отсутствия наим. и партномера
		private const string DEFAULT_PACKING_NAME = "piece";
		private const string DOCUMENT_PRODUCTS_DIR_PREFIX = "Products_";
		private const string UNKNOWN_PRODUCT_ID = "*";
		private static Regex _pathRegex;

		/// <summary>
		/// Uses the description-based name first, and falls back to the sanitized document id only
		/// when DocDescription is null.
		/// </summary>
		public static string GetDocumentProductsFileName(Document doc)
		{
			string result = GetDocumentProductsFileName(doc.DocDescription);
			if (result == null)
				result = GetDocumentProductsFileName(doc.Id);
			return result;
		}

		public static string GetDocumentProductsFileName(DocumentDescription docDesc)
		{
			if (docDesc != null)
				return Path.GetFileNameWithoutExtension(docDesc.GetCommonDocumentFileName()) + FILE_NAME_POSTFIX;
			else
				return null;
		}

		private static string GetDocumentProductsFileName(string docId)
		{

			var listChar = new List<Char>();
			listChar.AddRange(Path.GetInvalidPathChars());
			listChar.AddRange(new Char[] { ':', '*', '?', '\\', '/' }); //Символы, запрещенные к использованию в имени файла
			string invalidChars = new string(listChar.ToArray());
			// Regex.Escape keeps characters such as the backslash literal inside the character
			// class, so an id "A/1:2" becomes "doc_A_1_2.Inventory".
			var testRegex = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));
			var checkDocId = testRegex.Replace(docId, "_");
			return string.Format(BASE_FILE_NAME_TEMPLATE, checkDocId);
		}

		static DocumentProductsHelper()
		{
			// Get a list of invalid characters.
			List<char> charList = new List<char>();
			foreach (char chr in Path.GetInvalidPathChars())
				charList.Add(chr);
			charList.AddRange(new[] { ':', '*', '?', '\\', '/' });
			string invalidChars = new string(charList.ToArray());

			_pathRegex = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));
		}

		/// <summary>
		/// Returns null when no step set dirty, and otherwise the collected items; it also rewrites
		/// the document lines, filling ids and clearing their virtual product fields.
		/// </summary>
		public static InventoryItemCollection ProcessDocumentProducts(Document doc, bool createDocProductsBook, ProductSchema scheme, string dataFolderPath = null)
		{
			InventoryItemCollection result = new InventoryItemCollection();
			Dictionary<string, string> notIdLines = new Dictionary<string, string>();
			bool dirty = false;

			string baseDir;
			if (!String.IsNullOrEmpty(dataFolderPath))
				baseDir = Path.Combine(dataFolderPath, GetDocumentProductsDir(doc));

			InventoryItemCollection docProds = null;

			foreach (DocumentItem docItem in doc.ExpectedLines)
			{
				// A line marked "*" is skipped completely, so its virtual fields are left as they
				// are.
				if (docItem.InventoryItemId == UNKNOWN_PRODUCT_ID)
					continue;

				if (String.IsNullOrEmpty(docItem.InventoryItemId) || String.IsNullOrEmpty(docItem.UnitOfMeasureId))
					docItem.FillByVirtualProductPackingFields(!createDocProductsBook);

				if (createDocProductsBook)
				{
					bool ok = true;
					InventoryItem prod = null;
					if (docProds != null)
					{
						prod = docProds.FindById(docItem.InventoryItemId);
						if (prod != null && !result.Contains(prod))
							result.Add(prod);
					}
					if (!String.IsNullOrEmpty(docItem.InventoryItemId) && prod == null)
						prod = docItem.InventoryItem;
					if (prod == null)
						ok = false;
					else
					{
						// A line matches only if the name and part number are equal, and its
						// barcode equals the item's barcode or belongs to one of the item's
						// packings.
						if (prod.Name != docItem.InventoryItemName)
							ok = false;

						if (ok && prod.PartNumber != docItem.InventoryItemPartNumber)
							ok = false;

						if (ok && prod.Barcode != docItem.InventoryItemBarcode
							   && (prod.Packings.FindByBarcode(docItem.InventoryItemBarcode).Count == 0))
							ok = false;

						if (!ok && result.Contains(prod))
							result.Remove(prod);
					}

					if (!ok)
					{
						// The id comes from the explicit id, then the part number, then the name;
						// each name maps to one GUID for the whole call through notIdLines, so two
						// unnamed-id lines "Bolt" share one item.
						string prodId = null;
						if (!String.IsNullOrEmpty(docItem.InventoryItemId))
							prodId = docItem.InventoryItemId;
						else if (!String.IsNullOrEmpty(docItem.InventoryItemPartNumber))
							prodId = docItem.InventoryItemPartNumber;
						else if (!String.IsNullOrEmpty(docItem.InventoryItemName))
						{
							string id;
							if (notIdLines.TryGetValue(docItem.InventoryItemName, out id))
								prodId = id;
							else
							{
								prodId = Guid.NewGuid().ToString();
								notIdLines[docItem.InventoryItemName] = prodId;
							}
						}
						// A line with no id, part number or name is skipped before its virtual
						// fields are cleared.
						if (String.IsNullOrEmpty(prodId))
							continue;

						// When the id was derived rather than given, it is written back to the
						// line, which counts as a change.
						bool genId = String.IsNullOrEmpty(docItem.InventoryItemId);
						if (genId)
						{
							docItem.InventoryItemId = prodId;
							dirty = true;
						}

						// If an item with this id is already collected, the line only adds or
						// merges a packing on it.
						InventoryItem existedProd = result.FindById(prodId);
						if (existedProd == null)
						{
							if (!genId && docItem.IsEmptyVirtualProductPackingFields())
								continue;

							// A mismatched existing item is reused and overwritten with the line's
							// non-empty name and part number; a new item is created only when none
							// was found.
							if (prod == null)
							{
								dirty = true;
								prod = new InventoryItem();
								prod.Id = docItem.InventoryItemId;
							}

							if (!String.IsNullOrEmpty(docItem.InventoryItemName))
							{
								prod.Name = docItem.InventoryItemName;
								dirty = true;
							}
							if (!String.IsNullOrEmpty(docItem.InventoryItemPartNumber))
							{
								prod.PartNumber = docItem.InventoryItemPartNumber;
								dirty = true;
							}
							// Name fallback: with no name and part number "X-1", Name becomes
							// "X-1"; with neither, the default name is used.
							if (String.IsNullOrEmpty(prod.Name))
							{
								if (!String.IsNullOrEmpty(prod.PartNumber))
									prod.Name = prod.PartNumber;
								else
									prod.Name = DEFAULT_PRODUCT_NAME;
								dirty = true;
							}
							UnitOfMeasure pack;
							dirty |= AddPacking(docItem, prod, scheme, out pack);
							result.Add(prod);
						}
						else
						{
							UnitOfMeasure pack;
							dirty |= AddPacking(docItem, existedProd, scheme, out pack);
						}
					}

					//объект со строки уже нам ок не нужен - вся инфа добавлена в книгу товаров
					docItem.ClearVirtualProductPackingFields();
				}
			}

			if (!dirty)
				return null;
			return result;
		}

		public static string GetDocumentProductsDir(Document doc)
		{
			return GetDocumentProductsDir(doc.Id);
		}

		public static string GetDocumentProductsDir(string docId)
		{
			// For example, "12:34" gives "Products_12_34".
			string filteredDocId = _pathRegex.Replace(docId, "_");
			return DOCUMENT_PRODUCTS_DIR_PREFIX + filteredDocId;
		}

		/// <summary>
		/// A zero quantity becomes 1. A missing id takes the name, a missing name takes the id, and
		/// when both are missing both become "piece". Only line fields that the schema knows by
		/// field name, alias or uni are copied.
		/// </summary>
		private static UnitOfMeasure GetPacking(DocumentItem docItem, InventoryItem product, ProductSchema scheme)
		{
			UnitOfMeasure pack = new UnitOfMeasure();
			pack.Id = docItem.UnitOfMeasureId;
			pack.Name = docItem.UnitOfMeasureName;
			pack.Barcode = docItem.InventoryItemBarcode;
			var quantity = docItem.UnitOfMeasureQuantity;
			pack.UnitsQuantity = (quantity != 0m) ? quantity : 1m;

			// некоторые поля обязательны для упаковки
			if (String.IsNullOrEmpty(pack.Id))
			{
				if (!String.IsNullOrEmpty(pack.Name))
					pack.Id = pack.Name;
				else
					pack.Id = DEFAULT_PACKING_NAME;
			}
			if (String.IsNullOrEmpty(pack.Name))
			{
				if (!String.IsNullOrEmpty(pack.Id))
					pack.Name = pack.Id;
				else
					pack.Name = DEFAULT_PACKING_NAME;
			}

			// генерируем поля
			foreach (FieldValue fv in docItem.Fields)
			{
				if ((scheme.Fields.FindByFieldName(fv.FieldName) != null || scheme.Fields.FindByAlias(fv.FieldName) != null || scheme.Fields.FindByUni(fv.FieldName) != null))
					pack.SetField(fv.FieldName, fv.Value);
			}

			return pack;
		}

		/// <summary>
		/// Returns the first candidate whose fields agree, or null for a null or empty list. Only
		/// fields of the larger set are checked, and the existing packing's set is used on ties.
		/// Each checked field must also exist in the other set.
		/// </summary>
		private static UnitOfMeasure FindEqPacking(UnitOfMeasure newP, UnitOfMeasureCollection packs)
		{
			if (packs == null || packs.Count == 0)
				return null;

			var fieldsL = newP.Fields;
			for (int i = 0; i < packs.Count; i++)
			{
				var pack = packs[i];
				bool eq = true;
				FieldValueCollection thisFs, outFs;
				if (fieldsL.Count > pack.Fields.Count)
				{
					thisFs = fieldsL;
					outFs = pack.Fields;
				}
				else
				{
					outFs = fieldsL;
					thisFs = pack.Fields;
				}

				foreach (FieldValue thisF in thisFs)
				{
					// These four field names are excluded from the comparison, so packings
					// differing only in them count as equal.
					if (thisF.FieldName == "price"
					    || thisF.FieldName == "qty"
					    || thisF.FieldName == "Цена"
					    || thisF.FieldName == "Колво")
						continue;

					var outF = outFs.FindByFieldName(thisF.FieldName);
					if (outF != null)
					{
						if (!Object.Equals(outF, thisF))
						{
							eq = false;
							break;
						}
					}
					else
					{
						//поля нету - не считаем за совпадение
						eq = false;
						break;
					}
				}

				if (eq)
					return pack;
			}
			return null;
		}

		/// <summary>
		/// For "box" with existing "box" and "box_1", the count is 1 and "box_2" is free, so that
		/// is returned. With "box" and "box_5", the count is also 1 and "box_2" is returned.
		/// </summary>
		private static string GenerateUniquePackingId(string basedOn, UnitOfMeasureCollection packs)
		{
			if (packs.FindById(basedOn) == null)
				return basedOn;

			int existedPacksStartedWithBasedOn = 0;
			foreach (UnitOfMeasure pack in packs)
			{
				if (pack.Id.StartsWith(basedOn + "_"))
					existedPacksStartedWithBasedOn++;
			}
			// Counting prefixed ids does not guarantee a gap, so this probes upward until an
			// unused suffix is found.
			while (packs.FindById(String.Format("{0}_{1}", basedOn, existedPacksStartedWithBasedOn + 1)) != null)
				existedPacksStartedWithBasedOn++;
			return String.Format("{0}_{1}", basedOn, existedPacksStartedWithBasedOn + 1);
		}

		/// <summary>
		/// Candidates must share the packing's name and units quantity. A match receives the new
		/// non-empty barcodes and replaces pack; otherwise the new packing is added under a unique
		/// id. The return value is true only when an empty unit-of-measure id on the line or
		/// product was filled.
		/// </summary>
		private static bool AddPacking(DocumentItem docItem, InventoryItem product, ProductSchema scheme, out UnitOfMeasure pack)
		{
			bool dirty = false;
			pack = GetPacking(docItem, product, scheme);
			// сравнение упаковок по совпадению всех полей
			var packs = product.Packings.FindByName(pack.Name).FindByUnitsQuantity(pack.UnitsQuantity);
			UnitOfMeasure packWithSameFields = FindEqPacking(pack, packs);

			if (packWithSameFields == null)
			{
				pack.Id = GenerateUniquePackingId(pack.Id, product.Packings);
				product.Packings.Add(pack);
			}
			else
			{
				foreach (string b in pack.Barcodes)
				{
					if (!packWithSameFields.Barcodes.Contains(b) && !String.IsNullOrEmpty(b))
						packWithSameFields.Barcodes.Add(b);
				}
				pack = packWithSameFields;
			}
			if (String.IsNullOrEmpty(docItem.UnitOfMeasureId))
			{
				docItem.UnitOfMeasureId = pack.Id;
				dirty = true;
			}
			if (String.IsNullOrEmpty(product.UnitOfMeasureId))
			{
				product.UnitOfMeasureId = pack.Id;
				dirty = true;
			}

			return dirty;
		}
	}
}
