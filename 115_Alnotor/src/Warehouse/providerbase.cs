/*
 * Turns flat rows of values into products, warehouse cells and document table rows, and hands them
 * in batches to abstract methods that a derived storage provider implements. Each kind follows the
 * same sequence: a Begin...Arr call builds a column schema and resets state, each Add...Arr call
 * converts one row and flushes a batch once it is large enough, and End...Arr flushes the rest and
 * drops the state. The state lives in fields, so every Add call works on whatever the last Begin
 * of that kind set up. FieldSize limits apply to all three kinds. Document table uploads also
 * raise events through which handlers can supply containers and filter rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using System.Reflection;
using System.Net.NetworkInformation;

using Alnotor.Reflect;
using Alnotor.DataCollection;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Базовый класс поставщика доступа к хранилищу ZalvaVik.
	/// </summary>
	[ComVisible(false)]
	public abstract class StorageAccessProviderBase
	{
		private const string PRODUCT_UPLOAD_ERROR = "Ошибка при выгрузке строки данных товара.";

		// На чуть более продвинутом компьютере очистка проходит за 3 секунды,
		// в связи с этим времени на выгрузку данных (5 сек.) может не хватать
		// (при загрузке десятков тысяч товарных позиций)
		private const long _lMemoryPressure = 1024 * 1024 * 1024; // ~1 Gb

		/// <summary>
		/// Static, so these row counters are shared by every provider instance in the process.
		/// InitUpload resets them and AddProductToUploadArr advances them for every row, including
		/// rows that throw.
		/// </summary>
		private static uint _nAddedRowToProductUploading = 0;
		private static uint _summRowsCount = 0;

		/// <summary>
		/// Current product batch. It is replaced with a fresh collection after each flush to
		/// AddProductsToUpload, so a lookup only sees products of the batch still being filled.
		/// </summary>
		private ProductCollection uploadProducts;
		private ProductCollection allUploadProducts;

		#region Product Upload

		#region Entry points

		/// <summary>
		/// The array wrappers call BeginUploadProducts once per upload, AddProductsToUpload once
		/// per flushed batch, and EndUploadProducts once at the end.
		/// </summary>
		public abstract void BeginUploadProducts(bool anyWay, bool overwriteProducts, bool fullTextSearch);
		protected abstract void AddProductsToUpload(ProductCollection products);
		protected abstract void EndUploadProducts();
		public abstract ProductCollection GetProducts();

		#endregion

		#region Обертки для выгрузки через массивы
		/// <summary>
		/// One node per input column. A node can hold several field names, and all of them receive
		/// that column's value.
		/// </summary>
		private List<Schema_Node> product_schema = null;
		/// <summary>
		/// Index of the first column that maps Product.Id, or -1. With -1, products are matched by
		/// other fields and their ids are generated.
		/// </summary>
		private int prodIdIndex = -1;
		private int packIdIndex = -1;
		/// <summary>
		/// Counter that gives each new product a temporary id while no id column exists.
		/// AddProductToUploadArr overwrites that id with AutoGenerateProductId at the end of the
		/// same row.
		/// </summary>
		private int autoProductId = 0;
		/// <summary>
		/// Product touched by the previous row. Consecutive rows of the same product skip the
		/// collection search. It is always set right after a flush, so it never points into an
		/// already flushed batch.
		/// </summary>
		private Product lastProduct = null;

		/// <summary>
		/// Starts a fresh product upload: drops the old batches, disables insertion validation on
		/// the new collections, and zeroes the id counter and the shared row counters.
		/// </summary>
		private void InitUpload()
		{
			// ReleaseMemory also sets _fieldLimits to null, so FieldSize limits assigned before
			// BeginUploadProductsArr are lost. Limits must be set after the upload has begun.
			ReleaseMemory();

			uploadProducts = new ProductCollection();
			uploadProducts.ValidateInsertion = false;

			allUploadProducts = new ProductCollection();
			allUploadProducts.ValidateInsertion = false;

			autoProductId = 0;
			_nAddedRowToProductUploading = 0;
			_summRowsCount = 0;

			lastProduct = null;
		}

		private IDictionary<string, int> _fieldLimits;

		/// <summary>
		/// Maps a schema field name to a fixed string length. Lazily created, so it is never null
		/// for readers, and an empty map means no limits.
		/// </summary>
		public virtual IDictionary<string, int> FieldSize
		{
			get
			{
				if (_fieldLimits == null)
					_fieldLimits = new Dictionary<string, int>();
				
				return _fieldLimits;
			}
			set
			{
				_fieldLimits = value;
			}
		}

		/// <summary>
		/// Drops the product batches and field limits, then forces a full collection and waits for
		/// finalizers. Any exception from this is swallowed.
		/// </summary>
		protected void ReleaseMemory()
		{
			try
			{
				uploadProducts = null;
				allUploadProducts = null;
				_fieldLimits = null;
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch { }
		}

		/// <summary>
		/// Builds the column schema from translated names and finds the product and packing id
		/// columns. On any failure the product state is reset and the exception is rethrown. Memory
		/// pressure is only added on success, and EndUploadProductsArr removes it again.
		/// </summary>
		public void InitProductSchema(string[] schema, bool allowGenerateIds)
		{
			try
			{
				// Every name is translated into a temporary list before any field is changed, so
				// an empty name throws without leaving half a schema behind.
				var temp = new List<Schema_Node>(schema.Length);
				foreach (string s in schema)
				{
					temp.Add(new Schema_Node(TranslateProductsSchemaNames(s)));
				}
				// Creates the batches only if no upload is active. Called from
				// BeginUploadProductsArr, InitUpload has already run, so nothing is reset twice.
				if (uploadProducts == null)
					InitUpload();
				product_schema = temp;

				prodIdIndex = -1;
				packIdIndex = -1;
				// Only the first column that contains each id field counts. A later column with
				// the same field is treated as an ordinary value column.
				for (int i = 0; i < product_schema.Count; i++)
				{
					if (prodIdIndex < 0 && product_schema[i].ContainsField("Product.Id"))
						prodIdIndex = i;
					if (packIdIndex < 0 && product_schema[i].ContainsField("Packing.Id"))
						packIdIndex = i;
				}
				// Without permission to generate ids, a schema must map both Product.Id and
				// Packing.Id.
				if (!allowGenerateIds)
				{
					if (prodIdIndex < 0)
						throw new Exception(TR.Translate("AZA6aQ-83", "Колонка с кодом товара не задана в схеме выгрузки."));
					if (packIdIndex < 0)
						throw new Exception(TR.Translate("AZA6ag-84", "Колонка с кодом упаковки не задана в схеме выгрузки."));
				}
			}
			catch (Exception)
			{
				uploadProducts = null;
				lastProduct = null;
				product_schema = null;
				prodIdIndex = -1;
				packIdIndex = -1;
				throw;
			}
			GC.AddMemoryPressure(_lMemoryPressure);
		}
		/// <summary>
		/// Required entry point before AddProductToUploadArr. It runs in this order: state reset,
		/// schema, then the subclass's BeginUploadProducts.
		/// </summary>
		public void BeginUploadProductsArr(string[] schema, bool anyway, bool overwriteProducts, bool fullTextSearch, bool allowGenerateIds)
		{
			InitUpload();
			InitProductSchema(schema, allowGenerateIds);
			this.BeginUploadProducts(anyway, overwriteProducts, fullTextSearch);
		}

		/// <summary>
		/// Normalizes one schema entry to a "Product." or "Packing." prefix and swaps the field
		/// part for its alias, if it has one. For example, "Упак.Barcode" becomes
		/// "Packing.Barcode", and an unprefixed "Name" becomes "Product.Name". The whole entry is
		/// translated before Schema_Node splits it on '|' or ';'.
		/// </summary>
		private string TranslateProductsSchemaNames(string schemaName)
		{
			if (string.IsNullOrEmpty(schemaName))
				throw new Exception(TR.Translate("AZA6bA-85", "Имя поля в схеме выгрузки товаров не может быть пустым."));

			//normalize Product and Packing
			schemaName = schemaName.Replace("Товар.", "Product.");
			schemaName = schemaName.Replace("Продукт.", "Product.");
			schemaName = schemaName.Replace("Упаковка.", "Packing.");
			schemaName = schemaName.Replace("Упак.", "Packing.");

			// Names with no recognised prefix are treated as product fields.
			if (!schemaName.StartsWith("Product.") && !schemaName.StartsWith("Packing."))
				schemaName = string.Format("{0}.{1}", "Product", schemaName);

			bool isProduct = false;
			string fieldname = "";

			if (schemaName.StartsWith("Product."))
			{
				isProduct = true;
				// Both "Product." and "Packing." are 8 characters long, so Substring(8) leaves the
				// bare field name.
				fieldname = schemaName.Substring(8);
			}
			else
			{
				if (schemaName.StartsWith("Packing."))
					fieldname = schemaName.Substring(8);
				else
					fieldname = schemaName;
			}

			//names from the field alias-resource
			Dictionary<string, string> propsTable = null;

			if (isProduct)
				propsTable = ReflectionAliases.GetPropertiesTable(typeof(Product));
			else
				propsTable = ReflectionAliases.GetPropertiesTable(typeof(Packing));

			// Replace swaps every occurrence of the field name in the prefixed string for the
			// alias from the type's alias table.
			if (propsTable.ContainsKey(fieldname))
			{
				string alias = propsTable[fieldname];
				if (!string.IsNullOrEmpty(alias))
					schemaName = schemaName.Replace(fieldname, alias);
			}

			return schemaName;
		}

		/// <summary>
		/// Returns the first packing whose field values agree with newP's, or null. For each
		/// candidate, the side with more fields is walked, and each of its fields must exist on the
		/// other side with an equal value. If the fuller set has any field the other lacks, that
		/// candidate fails.
		/// </summary>
		private Packing FindEqPacking(Packing newP, PackingCollection packs)
		{
			if (packs == null || packs.Count == 0) return null;

			FieldValueCollection thisFVC = newP.Fields;
			foreach (Packing p in packs)
			{
				bool match = true;
				FieldValueCollection myFVC, opFVC;
				// If the counts are equal, the candidate's own fields are the ones walked.
				if (thisFVC.Count > p.Fields.Count)
				{
					myFVC = thisFVC;
					opFVC = p.Fields;
				}
				else
				{
					opFVC = thisFVC;
					myFVC = p.Fields;
				}
				foreach (FieldValue myFV in myFVC)
				{
					FieldValue opFV = opFVC.FindByFieldName(myFV.FieldName);
					if (opFV != null)
					{
						if (!opFV.Equals(myFV))
						{
							match = false;
							break;
						}
					}
					else
					{
						match = false;
						break;
					}
				}
				if (match) return p;
			}
			return null;
		}

		/// <summary>
		/// Returns basedOn unchanged if no packing has that id. Otherwise it counts packings whose
		/// id starts with basedOn plus "_" and appends that count plus one. For example, with "шт"
		/// and "шт_1" present, the result is "шт_2".
		/// </summary>
		private string GenerateUniquePackingId(string basedOn, PackingCollection packs)
		{
			//проверить что упаковка с таким кодом вообще есть
			Packing found = packs.FindById(basedOn);
			if (found == null)
			{
				return basedOn; //нет таких упаковок - не трогаем код
			}

			int max = 0;
			foreach (Packing p in packs)
			{
				if (p.Id.StartsWith(basedOn + "_")) max++;
			}
			return string.Format("{0}_{1}", basedOn, max + 1);
		}

		/// <summary>
		/// Converts one row into a product and packing within the current batch. It finds or
		/// creates the product, fills product fields only when the product is new, builds a packing
		/// from the remaining columns, and then either merges that packing into an equal existing
		/// one or adds it under a free id. Product field errors and packing field errors are logged
		/// and the row goes on. Lookup failures and a wrong value count throw.
		/// </summary>
		public void AddProductToUploadArr(object[] values)
		{
			try
			{
				if (product_schema == null || uploadProducts == null)
					throw new Exception(TR.Translate("AZA6dg-87", "Перед непосредственной выгрузкой товаров необходимо проинициализировать выгрузку функцией BeginUploadProductsArr 'Начать выгрузку товаров' массива!"));

				// srclen keeps the caller's original length. A short row is padded with nulls to
				// match the schema, but only the supplied columns are read later. A longer row
				// throws, and the message shows the 1-based running row number.
				int srclen = values.Length;
				if (srclen < product_schema.Count)
				{
					object[] tmp = new object[product_schema.Count];
					values.CopyTo(tmp, 0);
					values = tmp;
				}
				else if (srclen != product_schema.Count)
					throw new Exception(
						string.Format(
						TR.Translate("AZA6eg-88", "Строка: {0}. Переданное количество значений не соответствует заданной схеме выгрузки."),
						_summRowsCount + 1));

				Product prod = null;
				bool isUploaded = false;
				string sid = "";
				string packId = "";

				// Without a product id column, the product is matched by the first mapped field in
				// this order: marking, then barcode, then name, then packing barcode. The packing
				// id is the packing id column's, else "шт". If none of these fields is mapped, every
				// row creates a new product.
				if (prodIdIndex == -1)
				{
					// Without a product id column, the packing id falls back to "шт" when its
					// column is missing or blank.
					packId = packIdIndex >= 0 ? Convert.ToString(values[packIdIndex], CultureInfo.InvariantCulture).Trim() : "";
					if (string.IsNullOrEmpty(packId))
						packId = "шт";

					int reqIndex;
					if ((reqIndex = Schema_Node.IndexOf(product_schema, "Product.Marking")) != -1)
					{
						string marking = Convert.ToString(values[reqIndex]);
						// Each branch first checks the previous row's product, then searches the
						// current batch and takes the first hit.
						if (lastProduct != null && lastProduct.Marking == marking)
						{ prod = lastProduct; }
						else
						{
							ProductCollection pc = uploadProducts.FindByMarking(marking);
							prod = pc.Count == 0 ? null : pc[0];
						}
					}
					else if ((reqIndex = Schema_Node.IndexOf(product_schema, "Product.Barcode")) != -1)
					{
						string barcode = Convert.ToString(values[reqIndex]);
						if (lastProduct != null && lastProduct.Barcode == barcode)
						{ prod = lastProduct; }
						else
						{
							ProductCollection pc = uploadProducts.FindByBarcode(barcode);
							prod = pc.Count == 0 ? null : pc[0];
						}
					}
					else if ((reqIndex = Schema_Node.IndexOf(product_schema, "Product.Name")) != -1)
					{
						string name = Convert.ToString(values[reqIndex]);
						if (lastProduct != null && lastProduct.Name == name)
						{ prod = lastProduct; }
						else
						{
							ProductCollection pc = uploadProducts.FindByName(name);
							prod = pc.Count == 0 ? null : pc[0];
						}
					}
					else if ((reqIndex = Schema_Node.IndexOf(product_schema, "Packing.Barcode")) != -1)
					{
						string barcode = Convert.ToString(values[reqIndex]);
						if (lastProduct != null && lastProduct.BasePacking.Barcodes.Contains(barcode))
						{ prod = lastProduct; }
						else
						{
							PackedProductCollection pc = uploadProducts.FindByPackingBarcode(barcode);
							prod = pc.Count == 0 ? null : pc[0].Product;
						}
					}
				}
				else
				{
					// With an id column, an empty id throws. The id is trimmed before lookup.
					sid = Convert.ToString(values[prodIdIndex], CultureInfo.InvariantCulture);
					if (string.IsNullOrEmpty(sid))
						throw new Exception(TR.Translate("AZA6iA-89", "Код объекта в строке пустой или не определен."));
					sid = sid.Trim();

					if (packIdIndex >= 0)
					{
						packId = Convert.ToString(values[packIdIndex], CultureInfo.InvariantCulture);
					}
					// Without a packing id value, the code falls back to the Packing.Name column
					// when one is mapped, otherwise to "шт". A null name becomes an empty id after
					// the trim below.
					if (string.IsNullOrEmpty(packId))
					{
						packId = "шт";
						int i = Schema_Node.IndexOf(product_schema, "Packing.Name");
						if (i >= 0)
						{
							packId = values[i] as string;
						}
					}

					packId = packId == null ? "" : packId.Trim();

					// Only the current batch is searched. A product whose rows resume after its
					// batch was flushed becomes a new Product with the same id in the next batch.
					prod = (lastProduct != null && lastProduct.Id == sid) ? lastProduct : uploadProducts.FindById(sid);
				}

				if (prod != null)
				{
					isUploaded = true;
				}
				else
				{
					// Flushing is checked only when a new product is about to be created, and only
					// once the batch holds at least 1000 packings in total. So all rows of the
					// product being filled stay in one batch. Before handing over the batch, each
					// product without a base packing gets its first packing's id as base.
					int tp = 0;
					foreach (Product p in uploadProducts) tp += p.Packings.Count;
					if (tp >= 1000)
					{
						// Для товаров с неопределенной базовой упаковкой подбираем базовую
						foreach (Product p in uploadProducts)
						{
							if (String.IsNullOrEmpty(p.BasePackingId))
							{
								if (p.Packings.Count > 0)
									p.BasePackingId = p.Packings[0].Id;
							}
						}

						AddProductsToUpload(uploadProducts);
						uploadProducts = new ProductCollection();
						uploadProducts.ValidateInsertion = false;
					}
					prod = new Product();
					// The counter-based id only exists until AutoGenerateProductId replaces it
					// below.
					if (prodIdIndex == -1)
					{
						sid = autoProductId.ToString();
						++autoProductId;
					}
					prod.Id = sid;
					uploadProducts.Add(prod);
				}
				lastProduct = prod;

				Packing pack = new Packing();
				pack.UnitsQuantity = 1;

				// Only supplied columns are visited. The id columns are skipped because their
				// values were already used for lookup and ids.
				for (int i = 0; i < srclen; ++i)
				{
					if (i == prodIdIndex || i == packIdIndex) continue;
					foreach (string s in product_schema[i].Fields)
					{
						// These placeholder names mark schema columns whose values are ignored.
						string key = s;
						//Признак пустого места в схеме
						if (key == "{null}" ||
							key == "Product.{null}" ||
							key == "Product.tmp" ||
							key == "Packing.tmp")
						{
							continue;
						}

						// String values are cut or space-padded to exactly the limit. With a limit
						// of 5, "abcdefg" becomes "abcde" and "ab" becomes "ab   ". The change is
						// written back into values, which is the caller's array unless the row was
						// padded.
						if (FieldSize.Count > 0 && FieldSize.ContainsKey(key))
						{
							int size = FieldSize[key];
							if (values[i] is string)
							{
								if ((values[i] as string).Length > size)
									values[i] = (values[i] as string).Substring(0, size);
								else
									values[i] = (values[i] as string).PadRight(size);
							}
						}

						// Product fields are only set on the row that created the product. Later
						// rows for the same product add packing data only. Null, DBNull and empty
						// strings never overwrite a field.
						if (key.StartsWith("Product.", StringComparison.CurrentCultureIgnoreCase))
						{
							if (isUploaded || values[i] == null || values[i] is DBNull)
							{
								continue;
							}
							else if (values[i] is string && (values[i] as string) == "")
							{
								continue;
							}

							key = key.Substring(8);
							try
							{
								prod.SetField(key, values[i]);
							}
							catch (Exception ex)
							{
								Exception ne = new Exception(string.Format(
									"Строка: {2}. Ошибка заполнения поля товара '{0}' значением '{1}'!",
									product_schema[i],
									(values[i] == null ? "null" : values[i].ToString()),
									_summRowsCount + 1),
									ex);
								Log.Write(ne);
							}
						}
						else
						{
							if (values[i] == null || values[i] is DBNull)
							{
								continue;
							}
							else if (values[i] is string && (values[i] as string) == "")
							{
								continue;
							}

							// Any field without the Product prefix goes to the packing. A
							// "Packing." prefix is stripped, and other names are passed on
							// unchanged.
							if (key.StartsWith("Packing.", StringComparison.CurrentCultureIgnoreCase))
								key = key.Substring(8);
							try
							{
								pack.SetField(key, values[i]);
							}
							catch (Exception ex)
							{
								Exception ne = new Exception(string.Format(
									TR.Translate("AZA6jQ-90", "Строка: {2}. Ошибка заполнения поля упаковки '{0}' значением '{1}'!"),
									product_schema[i],
									(values[i] == null ? "null" : values[i].ToString()),
									_summRowsCount + 1),
									ex);
								Log.Write(ne);
							}
						}
					}
				}

				//добавление упаковки товара
				if (!isUploaded)
				{
					// A product created by this row always takes its packing under the resolved
					// packing id.
					pack.Id = packId;
					prod.Packings.Add(pack);
				}
				else
				{
					// For an existing product, the packing is looked up by id when an id column
					// exists. If that fails, or no id column exists, it looks for a packing with
					// the same name and equal field values.
					Packing eq = null;
					if (packIdIndex != -1)
					{
						//если есть код упаковки, то найти упаковку по её коду
						eq = prod.Packings.FindById(packId);
						//если не нашли по коду упаковки, то в сложных сценариях мы можем не
						//знать код упаковки, поэтому добавляем ещё попытку найти нашу упаковку
						//по её параметрам, которые заполнены в новой упаковке
						if (eq == null)
							eq = FindEqPacking(pack, prod.Packings.FindByName(pack.Name));
					}
					else
						eq = FindEqPacking(pack, prod.Packings.FindByName(pack.Name));

					// With no equal packing, the new one is added under an id not yet taken within
					// this product.
					if (eq == null)
					{
						//после получения всех данных упаковки проверяем, что код упаковки не занят
						pack.Id = GenerateUniquePackingId(packId, prod.Packings);
						prod.Packings.Add(pack);
					}
					else
					{
						//досыпаем штрихкоды в существующую
						foreach (string b in pack.Barcodes)
							if (!string.IsNullOrEmpty(b) && !eq.Barcodes.Contains(b)) eq.Barcodes.Add(b);
						// With an equal packing, its missing non-empty barcodes are copied in, and
						// it becomes the packing used for the base packing check below.
						pack = eq;
					}
				}

				// Without an id column, the product id is recomputed after every row from its
				// current fields.
				if (prodIdIndex == -1 || string.IsNullOrEmpty(prod.Id))
					prod.Id = AutoGenerateProductId(prod);

				if (string.IsNullOrEmpty(prod.BasePackingId))
					prod.BasePackingId = pack.Id;

				// This also fires when both are empty, leaving Barcode empty.
				if (prod.Barcode == prod.Marking)
					prod.Barcode = "";
			}
			finally
			{
				// Post-increment: a full collection runs once the counter has passed 30000, and
				// the count then restarts from zero.
				if (_nAddedRowToProductUploading++ > 30000)
				{
					_nAddedRowToProductUploading = 0;
					GC.Collect();
				}

				_summRowsCount++;
			}
		}

		/// <summary>
		/// Flushes the last batch, filling in base packings as the flush in AddProductToUploadArr
		/// does, then calls EndUploadProducts. The product state is dropped even if that fails. The
		/// return value is always true when no exception escapes.
		/// </summary>
		public bool EndUploadProductsArr()
		{
			try
			{
				if (uploadProducts != null && uploadProducts.Count > 0)
				{
					// Для товаров с неопределенной базовой упаковкой подбираем базовую
					foreach (Product p in uploadProducts)
					{
						if (String.IsNullOrEmpty(p.BasePackingId))
						{
							if (p.Packings.Count > 0)
								p.BasePackingId = p.Packings[0].Id;
						}
					}

					AddProductsToUpload(uploadProducts);
				}
				EndUploadProducts();
			}
			finally
			{
				uploadProducts = null;
				allUploadProducts = null;
				product_schema = null;
				GC.Collect();
				// Pairs with the AddMemoryPressure call in InitProductSchema.
				GC.RemoveMemoryPressure(_lMemoryPressure);
			}
			return true;
		}

		/// <summary>
		/// Builds "P_{hash of name_barcode_marking}_{hash of concatenated string fields}". A
		/// leading minus replaces its underscore, so hashes -5 and 7 give "P-5_7".
		/// </summary>
		internal string AutoGenerateProductId(Product product)
		{
			string s = string.Format("{0}_{1}_{2}", product.Name, product.Barcode, product.Marking);
			string autoId = string.Format("P_{0}_{1}", s.GetHashCode(), CollectProductFieldValues(product).GetHashCode());
			autoId = autoId.Replace("_-", "-");
			return autoId;
		}

		/// <summary>
		/// Concatenates the values of the product's fields whose associated field type is "String".
		/// Fields that fail are logged at full-debug level and skipped.
		/// </summary>
		private string CollectProductFieldValues(Product product)
		{
			FieldValueCollection fvc = product.Fields;
			StringBuilder builder = new StringBuilder(fvc.Count * 15);

			foreach (FieldValue fv in fvc)
			{
				try
				{
					var fi = product.GetAssociatedFieldInfo(fv.FieldName);
					if (fi != null && fi.FieldType == "String")
						builder.Append((string)fv.Value);
				}
				catch (Exception exc)
				{
					Log.Write(string.Format(TR.Translate("AZA6lw-91", "Ошибка при обработке поля '{0}'"), fv.FieldName), exc, Log.LogType.FullDebug);
				}
			}
			return builder.ToString();
		}

		#endregion

		/// <summary>
		/// The default implementation returns an empty array. It is virtual, so a derived provider
		/// can override it.
		/// </summary>
		protected virtual string[] GetWarehousesIds()
		{
			return new string[] { };
		}
		#endregion

		#region Cell Upload

		#region Entry points
		/// <summary>
		/// The cell wrappers call BeginUploadCells, AddCellsToUpload and EndUploadCells as one
		/// triple per warehouse for each flushed group.
		/// </summary>
		public abstract WarehouseCollection GetWarehouses();
		protected abstract void BeginUploadCells(string warehouseId, bool overWrite);
		protected abstract void AddCellsToUpload(CellCollection cells);
		protected abstract void EndUploadCells();
		#endregion

		#region Обертки для обработки массивов
		/// <summary>
		/// Names of the translated cell columns.
		/// </summary>
		private List<string> uploadCellsSchema = null;
		/// <summary>
		/// Pending cells grouped by warehouse id. The empty key holds rows that have no warehouse
		/// value.
		/// </summary>
		private Dictionary<string, CellCollection> uploadCellsDict = null;
		/// <summary>
		/// Warehouses that have already received a batch in this upload. Only their first batch may
		/// overwrite.
		/// </summary>
		private List<string> uploadCellsWarehousesClosed = null;
		private int uploadCellsWarehouseFieldIndex = 0;
		private UInt32 uploadCellsAddedRows = 0;
		private bool uploadCellsOverwrite = false;

		/// <summary>
		/// Replaces a whole cell field name with its alias from the Cell alias table. Names that
		/// have no alias pass through unchanged.
		/// </summary>
		private string TranslateCellsSchemaNames(string schemaName)
		{
			if (string.IsNullOrEmpty(schemaName))
				throw new Exception(TR.Translate("AZA6mQ-92", "Имя поля в схеме выгрузки ячеек не может быть пустым."));

			Dictionary<string, string> propsTable = null;

			propsTable = ReflectionAliases.GetPropertiesTable(typeof(Cell));

			// для обычной выгруки 
			// пробуем сначала заменить целиком (без категории)
			if (propsTable.ContainsKey(schemaName))
			{
				string alias = propsTable[schemaName];
				if (!string.IsNullOrEmpty(alias))
					schemaName = schemaName.Replace(schemaName, alias);
			}

			return schemaName;
		}

		/// <summary>
		/// Required before AddCellToUploadArr. It translates the schema, resets the per-warehouse
		/// groups, and remembers the overwrite flag. If the schema has no WarehouseId column, the
		/// index stays -1 and all cells share the empty key.
		/// </summary>
		public void BeginUploadCellsArr(string[] schema, bool overwrite)
		{
			try
			{
				List<string> temp = new List<string>(schema.Length);
				foreach (string s in schema)
				{
					temp.Add(this.TranslateCellsSchemaNames(s));
				}
				uploadCellsDict = new Dictionary<string, CellCollection>();
				uploadCellsWarehousesClosed = new List<string>();

				uploadCellsSchema = temp;

				// Only the first WarehouseId column is used.
				uploadCellsWarehouseFieldIndex = -1;
				uploadCellsAddedRows = 0;
				uploadCellsOverwrite = overwrite;

				for (int i = 0; i < uploadCellsSchema.Count; i++)
				{
					if (uploadCellsSchema[i] == "WarehouseId")
					{
						uploadCellsWarehouseFieldIndex = i;
						break;
					}
				}
			}
			catch (Exception ue)
			{
				uploadCellsDict = null;
				uploadCellsSchema = null;
				throw ue;
			}
		}

		/// <summary>
		/// Fills one Cell from the row, adds it to its warehouse group, and uploads every group
		/// once all groups together hold 500 cells or more. Unlike products, a field error here
		/// throws, wrapped with the field and the value.
		/// </summary>
		public void AddCellToUploadArr(object[] values)
		{
			try
			{
				if (uploadCellsSchema == null || uploadCellsDict == null)
					throw new Exception(TR.Translate("AZA6nA-93", "Перед непосредственной выгрузкой ячеек необходимо проинициализировать выгрузку функцией BeginUploadCellsArr."));
				int srclen = values.Length;
				// Shorter rows are accepted and their missing columns are simply not set. Longer
				// rows throw.
				if (srclen > uploadCellsSchema.Count)
					throw new Exception(TR.Translate("AZA6ng-94", "Переданное количество значений не соответствует заданной схеме выгрузки."));

				string warehouseId = string.Empty;
				// The warehouse column selects the group and is skipped when fields are filled.
				if (uploadCellsWarehouseFieldIndex >= 0)
				{
					warehouseId = (string)Convertion.Convert(values[uploadCellsWarehouseFieldIndex], typeof(string));
				}
				CellCollection cellCollection;
				if (!(uploadCellsDict.TryGetValue(warehouseId, out cellCollection)))
				{
					cellCollection = new CellCollection();
					uploadCellsDict.Add(warehouseId, cellCollection);
				}

				Cell cell = new Cell();

				for (int i = 0; i < srclen; ++i)
				{
					if (uploadCellsWarehouseFieldIndex >= 0 && uploadCellsWarehouseFieldIndex == i)
					{
						continue;
					}
					string key = uploadCellsSchema[i];
					if (values[i] == null || values[i] is DBNull)
					{
						continue;
					}
					else if (values[i] is string && (values[i] as string) == "")
					{
						continue;
					}

					if (FieldSize.Count > 0 && FieldSize.ContainsKey(key))
					{
						int size = FieldSize[key];
						if (values[i] is string)
						{
							if ((values[i] as string).Length > size)
								values[i] = (values[i] as string).Substring(0, size);
							else
								values[i] = (values[i] as string).PadRight(size);
						}
					}

					// Reached only for non-empty values. String values are first fitted to their
					// FieldSize limit as for products.
					try { cell.SetField(key, values[i]); }
					catch (Exception ex)
					{
						throw new Exception(string.Format(
							TR.Translate("AZA6oA-95", "Ошибка заполнения поля ячейки '{0}' значением '{1}'!"),
							uploadCellsSchema[i],
							(values[i] == null ? "null" : values[i].ToString())),
							ex);
					}
				}
				cellCollection.Add(cell);

				// The groups are cleared, not removed, after a flush, so this total restarts near
				// zero.
				int totalCellCount = 0;
				foreach (CellCollection cc in uploadCellsDict.Values)
				{
					totalCellCount += cc.Count;
				}
				if (totalCellCount >= 500)
				{
					this.UploadCellsInternal(true);
				}
			}
			finally
			{
				// A full collection with finalizers runs once the row counter passes 1000.
				if (uploadCellsAddedRows++ > 1000)
				{
					uploadCellsAddedRows = 0;
					GC.Collect();
					GC.WaitForPendingFinalizers();
				}
			}
		}

		/// <param name="clean">Если true, то выгруженные в хранилище ячейки из uploadCellsDict выгружаются</param>
		private void UploadCellsInternal(bool clean = false)
		{
			// Sends every group to storage. With clean set, each group is emptied afterwards so
			// its cells are not sent again. EndUploadCellsArr passes false because it discards the
			// groups itself.
			if (uploadCellsDict != null)
			{
				if (uploadCellsDict.Count > 0)
				{
					foreach (KeyValuePair<string, CellCollection> kvp in uploadCellsDict)
					{
						this.UploadCellsInternal(kvp.Key, kvp.Value); // выгружаем сразу
						if (clean) // Очищаем, если надо
						{
							CellCollection cells = kvp.Value;
							cells.Clear();
						}
					}
				}
			}
		}

		/// <summary>
		/// An empty warehouse id sends the same cells to every warehouse that GetWarehouses
		/// returns. Otherwise the cells go only to the named warehouse.
		/// </summary>
		private void UploadCellsInternal(string warehouseId, CellCollection cells)
		{
			if (cells == null) return;
			if (cells.Count == 0) return;

			// выгружаем ячейки в новый склад/имена складов
			if (warehouseId == string.Empty)
			{
				WarehouseCollection allWhs = this.GetWarehouses();
				if (allWhs != null)
				{
					foreach (Warehouse wh in allWhs)
					{
						// Overwrite applies only to a warehouse's first batch. For example, with
						// overwrite on and 1200 cells for "W1", the first batch of 500 overwrites
						// and later batches append.
						bool overWrite = (!uploadCellsWarehousesClosed.Contains(wh.Id) && uploadCellsOverwrite);

						this.BeginUploadCells(wh.Id, overWrite);
						this.AddCellsToUpload(cells);
						this.EndUploadCells();

						if (!(uploadCellsWarehousesClosed.Contains(wh.Id)))
						{
							// запоминаем, чтобы не менять флаг overWrite
							uploadCellsWarehousesClosed.Add(wh.Id);
						}
					}
				}
			}
			else // заполняем идентификатор склада явно
			{
				bool overWrite = (!uploadCellsWarehousesClosed.Contains(warehouseId) && uploadCellsOverwrite);
				this.BeginUploadCells(warehouseId, overWrite);
				this.AddCellsToUpload(cells);
				this.EndUploadCells();
				if (!(uploadCellsWarehousesClosed.Contains(warehouseId)))
				{
					// запоминаем, чтобы не менять флаг overWrite
					uploadCellsWarehousesClosed.Add(warehouseId);
				}
			}
		}

		/// <summary>
		/// Uploads what remains, then drops all cell state, even if the upload failed. The return
		/// value is always true when no exception escapes.
		/// </summary>
		public bool EndUploadCellsArr()
		{
			try
			{
				this.UploadCellsInternal(false); //выгружаем данные, но ничего не очищаем на будущее!
			}
			finally
			{
				if (uploadCellsDict != null)
				{
					foreach (CellCollection cc in uploadCellsDict.Values)
					{
						cc.Clear();
					}
					uploadCellsDict.Clear();
					uploadCellsDict = null;
				}
				uploadCellsWarehousesClosed = null;
				uploadCellsSchema = null;
			}
			return true;
		}
		#endregion
		#endregion

		#region Pallet Upload

		#region Entry points

		public abstract PalletCollection GetPallets();
		public abstract void SetPallets(PalletCollection pallet);

		#endregion

		#endregion

		#region Document Upload

		#region Entry points

		public abstract void UploadDocument(Document document);
		public abstract DocumentTypeCollection GetDocumentTypes();
		public abstract DocumentTableInfoCollection GetTableInfos();

		/// <summary>
		/// Batch size for AddRowToUploadTableArr. Override to change it.
		/// </summary>
		public virtual int TableTransactionRowsCount
		{
			get { return 1000; }
		}

		/// <summary>
		/// UploadingTableBegining can supply the container for a new batch, and
		/// UploadingTableRowAdding can supply the next Row; each applies only when the handler sets
		/// Handled. UploadingTableRowAdded decides by Handled whether the row is kept.
		/// UploadingTableEnding only sees the final batch in EndUploadTableArr.
		/// </summary>
		public event EventHandler<TableExchangeEventArgs> UploadingTableBegining;
		public event EventHandler<TableExchangeEventArgs> UploadingTableEnding;
		public event EventHandler<TableExchangeEventArgs> UploadingTableRowAdding;
		public event EventHandler<TableExchangeEventArgs> UploadingTableRowAdded;

		/// <summary>
		/// Calls the row's InternalSetDocumentTable instance method by reflection, public or not.
		/// Null detaches the row.
		/// </summary>
		private void SetTable(object row, DocumentTable documentTable)
		{
			row.GetType().InvokeMember(
				"InternalSetDocumentTable",
				BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod,
				null,
				row,
				new object[] { documentTable }
				);
		}

		private RowCollection OnUploadingTableBegining()
		{
			EventHandler<TableExchangeEventArgs> handler = UploadingTableBegining;
			if (handler != null)
			{
				TableExchangeEventArgs e = new TableExchangeEventArgs();
				handler(this, e);
				if (e.Handled)
				{
					return e.Rows;
				}
			}
			return null;
		}

		private void OnUploadingTableEnding(RowCollection rows)
		{
			EventHandler<TableExchangeEventArgs> handler = UploadingTableEnding;
			if (handler != null)
			{
				TableExchangeEventArgs e = new TableExchangeEventArgs();
				e.Rows = rows;
				handler(this, e);
			}
		}

		private Row OnUploadingTableRowAdding()
		{
			EventHandler<TableExchangeEventArgs> handler = UploadingTableRowAdding;
			if (handler != null)
			{
				TableExchangeEventArgs e = new TableExchangeEventArgs();
				handler(this, e);
				if (e.Handled)
				{
					return e.Row;
				}
			}
			return null;
		}

		/// <summary>
		/// With no handler, every row is kept. With a handler, a row is kept only if the handler
		/// sets Handled.
		/// </summary>
		private bool OnUploadingTableRowAdded(Row row)
		{
			EventHandler<TableExchangeEventArgs> handler = UploadingTableRowAdded;
			if (handler != null)
			{
				TableExchangeEventArgs e = new TableExchangeEventArgs();
				e.Row = row;
				handler(this, e);
				return e.Handled;
			}
			return true;
		}

		/// <summary>
		/// Uses the handler's collection if one was supplied, otherwise a new empty one.
		/// </summary>
		private RowCollection CreateTableForUpload()
		{
			RowCollection rows = OnUploadingTableBegining();
			if (rows == null)
			{
				rows = new RowCollection();
			}
			return rows;
		}
		#endregion

		#region Обертки для обработки массивов
		/// <summary>
		/// Column names are used exactly as given. Unlike products and cells, no aliases are
		/// applied.
		/// </summary>
		private List<string> uploadTableSchema = null;
		private RowCollection uploadTable = null;
		private UInt32 uploadTableAddedRows = 0;
		/// <summary>
		/// Table object that rows point to while they are pending. Each row is detached when its
		/// batch is sent or dropped.
		/// </summary>
		private DocumentTable uploadTableForRows = null;

		/// <summary>
		/// BeginUploadTable and EndUploadTable bracket an upload. EndUploadTable's reset is true
		/// only after a failure.
		/// </summary>
		protected abstract void BeginUploadTable(string tableName, bool overwrite);
		protected abstract void AddTableRowsToUpload(RowCollection rows);
		protected abstract void EndUploadTable(bool reset);

		/// <summary>
		/// Required before AddRowToUploadTableArr. The subclass's BeginUploadTable runs before the
		/// first container is requested from handlers. On failure the table state is cleared and
		/// the exception rethrown.
		/// </summary>
		public void BeginUploadTableArr(string[] schema, string tableName, bool overwrite)
		{
			try
			{
				List<string> temp = new List<string>(schema.Length);
				temp.AddRange(schema);
				uploadTableSchema = temp;
				uploadTableForRows = new DocumentTable();
				uploadTableForRows.Name = tableName;

				uploadTableAddedRows = 0;

				BeginUploadTable(tableName, overwrite);
				uploadTable = CreateTableForUpload();
			}
			catch (Exception)
			{
				uploadTable = null;
				uploadTableForRows = null;
				uploadTableSchema = null;
				throw;
			}
		}

		/// <summary>
		/// Builds one row, lets handlers supply it and filter it, and sends the batch once it
		/// reaches TableTransactionRowsCount rows. Field errors propagate unwrapped.
		/// </summary>
		public void AddRowToUploadTableArr(object[] values)
		{
			try
			{
				if (uploadTableSchema == null || uploadTable == null)
					throw new Exception(TR.Translate("AZA6pw-96", "Перед непосредственной выгрузкой товаров необходимо проинициализировать выгрузку функцией BeginUploadTableArr."));
				if (values.Length > uploadTableSchema.Count)
					throw new Exception(TR.Translate("AZA6qw-97", "Переданное количество значений больше чем заданное схемой выгрузки."));
				// A handler-supplied row is filled in place like a new one.
				Row row = OnUploadingTableRowAdding();
				if (row == null)
				{
					row = new Row();
				}

				SetTable(row, uploadTableForRows);

				for (int i = 0; i < values.Length; ++i)
				{
					string key = uploadTableSchema[i];
					if (values[i] == null || values[i] is DBNull)
					{
						continue;
					}
					else if (values[i] is string && (values[i] as string) == "")
					{
						continue;
					}

					if (FieldSize.Count > 0 && FieldSize.ContainsKey(key))
					{
						int size = FieldSize[key];
						if (values[i] is string)
						{
							if ((values[i] as string).Length > size)
								values[i] = (values[i] as string).Substring(0, size);
							else
								values[i] = (values[i] as string).PadRight(size);
						}
					}

					row.SetField(key, values[i]);
				}
				// A rejected row is simply not added. The size check still runs afterwards.
				bool wantUpload = OnUploadingTableRowAdded(row);
				if (wantUpload)
				{
					uploadTable.Add(row);
				}
				// Sent rows are detached from the table object, and a fresh container is requested
				// for the next batch.
				if (uploadTable.Count >= TableTransactionRowsCount)
				{
					AddTableRowsToUpload(uploadTable);
					foreach (Row r in uploadTable)
					{
						SetTable(r, null);
					}
					uploadTable = CreateTableForUpload();
				}
			}
			finally
			{
				if (uploadTableAddedRows++ > 1000)
				{
					uploadTableAddedRows = 0;
					GC.Collect();
					GC.WaitForPendingFinalizers();
				}
			}
		}

		/// <summary>
		/// Sends the final batch, raising UploadingTableEnding first, and closes with reset false.
		/// Any failure, including one inside EndUploadTable(false), leads to EndUploadTable(true)
		/// and a rethrow. Pending rows are detached and dropped in every case.
		/// </summary>
		public bool EndUploadTableArr()
		{
			try
			{
				try
				{
					if (uploadTable != null && uploadTable.Count > 0)
					{
						OnUploadingTableEnding(uploadTable);
						AddTableRowsToUpload(uploadTable);
					}
					EndUploadTable(false);
				}
				catch
				{
					EndUploadTable(true);
					throw;
				}
			}
			finally
			{
				if (uploadTable != null)
				{
					foreach (Row row in uploadTable)
					{
						SetTable(row, null);
					}
					uploadTable.Clear();
					uploadTable = null;
				}
				uploadTableForRows = null;
				uploadTableSchema = null;
			}
			return true;
		}

		/// <summary>
		/// Uploads a ready collection in one step, without batching or events. EndUploadTable runs
		/// only if BeginUploadTable succeeded, with reset set when a later step threw.
		/// </summary>
		public void UploadTableData(string tableName, bool overwrite, RowCollection rows)
		{
			bool started = false;
			bool error = false;
			try
			{
				BeginUploadTable(tableName, overwrite);
				started = true;

				AddTableRowsToUpload(rows);
			}
			catch
			{
				error = true;
				throw;
			}
			finally
			{
				if (started)
				{
					EndUploadTable(error);
				}
			}
		}

		/// <summary>
		/// One schema column. Its raw text is split on '|' and ';' into field names, empty parts
		/// dropped, and a null entry gives no fields.
		/// </summary>
		protected class Schema_Node
		{
			private string _raw = "";
			public Schema_Node(string raw)
			{
				if (raw == null) raw = "";
				_raw = raw;
				Fields = new List<string>(raw.Split(new char[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries));
			}
			public List<string> Fields { get; private set; }
			public bool ContainsField(string field)
			{
				return Fields.Contains(field);
			}

			public override string ToString()
			{
				return base.ToString();
			}

			/// <summary>
			/// Returns the position of the first node containing the field, or -1.
			/// </summary>
			public static int IndexOf(IEnumerable<Schema_Node> nodes, string field)
			{
				int i = 0;
				foreach (Schema_Node node in nodes)
				{
					if (node.ContainsField(field)) return i;
					++i;
				}
				return -1;
			}
		}
		#endregion

		#endregion
	}

	/// <summary>
	/// Carries data between the provider and table event handlers. Rows and Row flow in either
	/// direction depending on the event, and Handled tells the provider whether to use what a
	/// handler supplied or, for a row that was just filled, whether to keep it.
	/// </summary>
	[ComVisible(false)]
	public class TableExchangeEventArgs : EventArgs
	{
		public RowCollection Rows { get; set; }

		public Row Row { get; set; }

		public bool Handled { get; set; }
	}
}
