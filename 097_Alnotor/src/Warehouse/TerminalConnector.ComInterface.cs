/*
 * Exchanges warehouse data between a host program and a data collection terminal, or a storage
 * server when workWithServer is set, through three groups of methods. The upload methods collect
 * products, packings and barcodes row by row into the shared uploadProducts collection and
 * register units in UnitsBook.Units. In server mode, each batch of 1000 products goes to a
 * background thread that uploads it under asyncUploadLock. EndUpload writes the remainder with
 * WriteProductsAndUnits and nulls the collections, so the next row starts a new session through
 * BeginUpload. The download methods fill downloadDocument or downloadDocuments and demoDocs and
 * return a row count. Failures are stored with SetLastError and reported as false, -1 or null
 * rather than thrown to the caller.
 */
namespace Alnotor.Warehouse
{
    using System;
    using System.Collections;
	using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Runtime.Remoting;
	using System.Threading;
	using System.IO;
    using System.Xml;

	#region Management of the COM class interface
	public partial class TerminalConnector : BusinessObject
	{
		#region Methods for sequential data upload to a terminal

		/// <summary>
		/// Upload data about one product row
		/// </summary>
		/// <param name="ProductId">Product ID. For unloading documents, each document contains an ID of all its products</param>
		/// <param name="BarCode">Barcode. For Excel aand DBF documents, all of a product's barcodes can be uploaded at once</param>
		/// <param name="Name">Product name</param>
		/// <param name="Unit">Unit of measurement</param>
		/// <param name="GoodsDescription">Product description</param>
		/// <param name="GoodsSeries">Product series</param>
		/// <param name="Quality">Quality</param>
		/// <param name="Price">Prise</param>
		/// <param name="Quantity">Quantity</param>
		/// <returns>true if uploaded successfully</returns>
		public bool UploadDataRow(string ProductId, string BarCode, string Name, string Unit, string GoodsDescription, string GoodsSeries, string Quality, object Price, object Quantity)
		{
			ResetLastError();

			// The upload session is opened lazily. EndUpload nulls both collections, so the first
			// row after it calls BeginUpload again.
			if(workWithServer && uploadProducts == null || uploadUnits == null)
				BeginUpload();

			try
			{
				Product product = null;
				if(ProductId != null && ProductId != string.Empty)
				{
					ProductId = ProductId.Trim();
					// The lookup searches only the batch still pending. After a server batch has
					// been handed off, a later row with the same ID creates a second product in
					// the new batch.
					product = uploadProducts.FindById(ProductId);
				}

				// Once a background upload has failed, no further rows are accepted. A stored
				// exception is rethrown into the catch below, so it becomes the last error; a
				// plain break just returns false.
				if(workWithServer && (asyncUploadBreak || asyncUploadException != null))
				{
					if(asyncUploadException != null)
						throw asyncUploadException;

					return false;
				}

				if(product == null)
				{
					// When 1000 products are pending in server mode, the whole collection is given
					// to a background thread and a fresh one is started; the thread owns the old
					// collection from then on. For example, the 1001st distinct product triggers
					// the hand-off and becomes the first item of the new batch.
					if(workWithServer && uploadProducts.Count >= 1000)
					{
						// AsyncUploadProducts returns false only when a break or exception was
						// already recorded by an earlier thread.
						if(AsyncUploadProducts(uploadProducts))
							uploadProducts = new ProductCollection();
						else
						{
							if(asyncUploadException != null)
								throw asyncUploadException;

							return false;
						}
					}

					product = new Product();

					if(ProductId != null && ProductId != string.Empty)
					{
						ProductId = ProductId.Trim();
						product.Id = ProductId;
					}
					else
						product.Id = (uploadProducts.Count+1).ToString();

					uploadProducts.Add(product);
				}

				// Each row overwrites the name, so the last row for a product decides it.
				product.Name = Name;

				string UnitId;
				Unit vUnit;
				// An unknown unit ID is registered in the shared units list with the ID as its
				// name and quantity 1. A missing unit is stored on the product as "0".
				if(Unit != null && Unit != string.Empty)
				{
					UnitId = Unit;
					vUnit = UnitsBook.Units.FindById(UnitId);
					if(vUnit == null)
					{
						vUnit = new Unit();
						vUnit.Id = UnitId;
						vUnit.Name = UnitId;
						vUnit.Quantity = 1;
						UnitsBook.Units.Add(vUnit);
					}
				}
				else
					UnitId = "0";

				product.UnitId = UnitId;

				// The packing fields hold the values that tell packings of one unit apart.
				// Description and series are trimmed and left out when blank; price and qty are
				// added below as data.
				FieldValueCollection packingFields = new FieldValueCollection();
				if(GoodsDescription != null)
				{
					GoodsDescription = GoodsDescription.Trim();
					if(GoodsDescription != string.Empty)
						packingFields.Add("descr", GoodsDescription );
				}

				if(GoodsSeries != null)
				{
					GoodsSeries = GoodsSeries.Trim();
					if(GoodsSeries != string.Empty)
						packingFields.Add("serial", GoodsSeries );
				}

                double price;
				// A null Price adds no price field, an empty string gives 0, and an unconvertible
				// value is logged and gives 0. Convert.ChangeType is called without a culture
				// here, so the current culture decides the decimal separator.
				if( Price != null)
				{
					if(Price is string && (string)Price == string.Empty)
						price = 0;
					else
                    {
						try
						{
                            price = (double)Convert.ChangeType(Price, TypeCode.Double);
						}
						catch(Exception p_ex)
						{
							Log.Write("Цена (Price) имеет неверный формат.", p_ex );
                            price = 0;
						}
                    }
                    packingFields["price"] = price;
                }

				double quantity;
				// Quantity follows the same rules as Price and is stored under "qty".
				if(Quantity != null)
				{
					if(Quantity is string && (string)Quantity == string.Empty)
						quantity = 0;
					else
					{
						try
						{
                            quantity = (double)Convert.ChangeType(Quantity, TypeCode.Double);
						}
						catch(Exception p_ex)
						{
							Log.Write("Количество (Quantity) имеет неверный формат.", p_ex );
                            quantity = 0;
						}
                    }
                    packingFields["qty"] = quantity;
                }

				// Only the packing name and ID use "шт" for a missing unit; product.UnitId already
				// holds "0".
				if(UnitId == null || UnitId == "0")
					UnitId = "шт";

				Packing packing = null;
				// A candidate packing matches when every field of the larger field set, other than
				// price and qty, exists with an equal value in the other set. For example,
				// existing {descr=A, price=10} and a new row {descr=A, qty=5} both count 2, so the
				// existing set is walked: descr is equal and price is skipped, giving a match.
				PackingCollection packings = product.Packings.FindByName(UnitId);
				if(packings.Count > 0)
				{
					foreach(Packing p_packing in packings)
					{
						bool correspondingPacking = true;

						FieldValueCollection fields1;
						FieldValueCollection fields2;
						if(packingFields.Count > p_packing.Fields.Count)
						{
							fields1 = packingFields;
							fields2 = p_packing.Fields;
						}
						else
						{
							fields2 = packingFields;
							fields1 = p_packing.Fields;
						}

						foreach(FieldValue field in fields1)
						{
							if(field.FieldName == "price" || field.FieldName == "qty")
								continue;

							FieldValue field2 = fields2.FindByFieldName(field.FieldName);

							if(field2 != null)
							{
								if(!field2.Equals(field))
								{
									correspondingPacking = false;
									break;
								}
							}
							else
							{
								correspondingPacking = false;
								break;
							}
						}

						if(correspondingPacking)
						{
							packing = p_packing;

							// On a match, price and qty are copied only when the packing lacks
							// them; a value set by an earlier row is never overwritten.
							if(!packing.Fields.ContainsField("price"))
							{
								if(packingFields.ContainsField("price"))
									packing.Fields["price"] = packingFields["price"];
							}

							if(!packing.Fields.ContainsField("qty"))
							{
								if(packingFields.ContainsField("qty"))
									packing.Fields["qty"] = packingFields["qty"];
							}

							break;
						}
					}
				}

				// A new packing takes the unit ID when that is free, otherwise the unit ID plus
				// "_n". Here n is one more than the number of IDs starting with the unit ID and
				// "_": with "шт" and "шт_1" present, the new ID is "шт_2".
				if(packing == null)
				{
					packing = new Packing();
					if(product.Packings.Count == 0)
						packing.Id = UnitId;
					else
					{
						if(product.Packings.FindById(UnitId, true) == null)
							packing.Id = UnitId;
						else
						{
							int i = 0;
							foreach(Packing p_packing in product.Packings)
								if(p_packing.Id.StartsWith(UnitId + "_"))
									i++;

							packing.Id = UnitId + "_" + (i+1).ToString();
						}
					}

					packing.Name = UnitId;
					packing.UnitsQuantity = 1;
					product.Packings.Add(packing);
					// The first packing created for a product becomes its base packing.
					if(product.BasePackingId == null || product.BasePackingId == string.Empty)
						product.BasePackingId = packing.Id;

					foreach(FieldValue field in packingFields)
					{
						packing.Fields.Add(field);
					}
				}

				// All barcodes of a packing are kept in one string separated by '|', and repeats
				// are skipped. For example, "111", then "222", then "111" gives "111|222". A
				// packing with no barcode takes the new value as it is, even null.
				string newBarCode = BarCode;
				if( packing.Barcode == null || packing.Barcode == string.Empty )
					packing.Barcode = newBarCode;
				else
				{
					if(newBarCode != null && newBarCode != string.Empty)
					{
						string[] barcodes = packing.Barcode.Split('|');
					
						bool setBarCode = true;
						foreach(string barcode in barcodes)
						{
							if(barcode == newBarCode)
							{
								setBarCode = false;
								break;
							}
						}
		
						if(setBarCode)
							packing.Barcode = packing.Barcode + "|" + newBarCode;
					}
				}
			}
			catch(Exception ex)
			{
				// The error text depends on whether the destination is the terminal or the server.
				// The row is reported as not uploaded.
				if(!workWithServer)
					SetLastError("Ошибка при выгрузке строки данных о номенклатуре на терминал. ", ex);
				else
					SetLastError("Ошибка при выгрузке строки данных о номенклатуре на сервер. ", ex);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Rows upload internal execution
		/// </summary>
		/// <param name="ProductId">Product ID. For unloading documents, each document contains an ID of all its products</param>
		/// <param name="Marking">Product marking</param>
		/// <param name="ProductBarcode">Product barcode</param>
		/// <param name="BarCode">Barcode. For Excel aand DBF documents, all of a product's barcodes can be uploaded at once</param>
		/// <param name="Name">Product name</param>
		/// <param name="Unit">Unit of measurement</param>
		/// <param name="baseUnit">Pack is base</param>
		/// <param name="Coeff">Pack coefficient</param>
		/// <param name="GoodsDescription">Product description</param>
		/// <param name="GoodsSeries">Product series</param>
		/// <param name="Quality">Quality</param>
		/// <param name="Price">Prise</param>
		/// <param name="Quantity">Quantity</param>
		/// <returns></returns>
		private bool UploadDataRowInternal(string ProductId, string Marking, string ProductBarcode, string BarCode, string Name, string Unit,
			int baseUnit, object Coeff, string GoodsDescription, string GoodsSeries, string Quality, object Price, object Quantity, int withSerial, int withSN, out Product productRes, out Packing packingRes)
		{
			Product product = null;
			if(ProductId != null && ProductId != string.Empty)
			{
				ProductId = ProductId.Trim();
				// lastProduct skips the collection search when consecutive rows carry the same ID,
				// which is the usual case for several packings of one product.
				product = lastProduct != null && lastProduct.Id == ProductId ? lastProduct : uploadProducts.FindById(ProductId);
			}

			// Server failures are handled as in UploadDataRow. Both out values are null whenever
			// false is returned, and a rethrown exception is caught by UploadDataRowExt.
			if(workWithServer && (asyncUploadBreak || asyncUploadException != null))
			{
				if(asyncUploadException != null)
					throw asyncUploadException;

				productRes = null;
				packingRes = null;

				return false;
			}

			if(product == null)
			{
				if(workWithServer && uploadProducts.Count >= 1000)
				{
					if(AsyncUploadProducts(uploadProducts))
						uploadProducts = new ProductCollection();
					else
					{
						if(asyncUploadException != null)
							throw asyncUploadException;

						productRes = null;
						packingRes = null;

						return false;
					}
				}

				product = new Product();
				// The withsn and withserial flags are set only when a product is created; later
				// rows for the same product do not change them.
				product.SetField("withsn", withSN );
				product.SetField("withserial", withSerial );

				if(ProductId != null && ProductId != string.Empty)
				{
					ProductId = ProductId.Trim();
					product.Id = ProductId;
				}
				else
					product.Id = (uploadProducts.Count+1).ToString();

				uploadProducts.Add(product);
			}

			lastProduct = product;

			product.Name = Name;

			if(!string.IsNullOrEmpty(Marking))
				product.Marking = Marking.Trim();

			// The product barcode goes through PrepareBarcode and is trimmed. It is separate from
			// the packing barcodes collected below.
			if(!string.IsNullOrEmpty(ProductBarcode))
				product.Barcode = PrepareBarcode(ProductBarcode).Trim();

			string UnitId;
			Unit vUnit;
			if(Unit != null && Unit != string.Empty)
			{
				UnitId = Unit;
				vUnit = UnitsBook.Units.FindById(UnitId);
				if(vUnit == null)
				{
					vUnit = new Unit();
					vUnit.Id = UnitId;
					vUnit.Name = UnitId;
					vUnit.Quantity = 1;
					UnitsBook.Units.Add(vUnit);
				}
			}
			else
				UnitId = "0";

			product.UnitId = UnitId;

			FieldValueCollection packingFields = new FieldValueCollection();
			if(GoodsDescription != null)
			{
				GoodsDescription = GoodsDescription.Trim();
				if(GoodsDescription != string.Empty)
					packingFields.Add("descr", GoodsDescription );
			}

			if(GoodsSeries != null)
			{
				GoodsSeries = GoodsSeries.Trim();
				if(GoodsSeries != string.Empty)
					packingFields.Add("serial", GoodsSeries );
			}

			double price;
			if( Price != null)
			{
				if(Price is string && (string)Price == string.Empty)
					price = 0;
				else
				{
					try
					{
						price = (double)Convert.ChangeType(Price, TypeCode.Double);
					}
					catch(Exception p_ex)
					{
						Log.Write("Цена (Price) имеет неверный формат.", p_ex );
						price = 0;
					}
				}
				packingFields["price"] = price;
			}

			double quantity;
			if(Quantity != null)
			{
				if(Quantity is string && (string)Quantity == string.Empty)
					quantity = 0;
				else
				{
					try
					{
						quantity = (double)Convert.ChangeType(Quantity, TypeCode.Double);
					}
					catch(Exception p_ex)
					{
						Log.Write("Количество (Quantity) имеет неверный формат.", p_ex );
						quantity = 0;
					}
				}
				packingFields["qty"] = quantity;
			}

			// Unlike UploadDataRow, an empty unit string also maps to "шт" here.
			if(UnitId == null || UnitId == "0" || UnitId == String.Empty)
				UnitId = "шт";

			Packing packing = null;
			PackingCollection packings = product.Packings.FindByName(UnitId);
			if(packings.Count > 0)
			{
				foreach(Packing p_packing in packings)
				{
					bool correspondingPacking = true;

					FieldValueCollection fields1;
					FieldValueCollection fields2;
					if(packingFields.Count > p_packing.Fields.Count)
					{
						fields1 = packingFields;
						fields2 = p_packing.Fields;
					}
					else
					{
						fields2 = packingFields;
						fields1 = p_packing.Fields;
					}

					foreach(FieldValue field in fields1)
					{
						if(field.FieldName == "price" || field.FieldName == "qty")
							continue;

						FieldValue field2 = fields2.FindByFieldName(field.FieldName);

						if(field2 != null)
						{
							if(!field2.Equals(field))
							{
								correspondingPacking = false;
								break;
							}
						}
						else
						{
							correspondingPacking = false;
							break;
						}
					}

					if(correspondingPacking)
					{
						packing = p_packing;

						if(!packing.Fields.ContainsField("price"))
						{
							if(packingFields.ContainsField("price"))
								packing.Fields["price"] = packingFields["price"];
						}

						if(!packing.Fields.ContainsField("qty"))
						{
							if(packingFields.ContainsField("qty"))
								packing.Fields["qty"] = packingFields["qty"];
						}

						break;
					}
				}
			}

			if(packing == null)
			{
				packing = new Packing();
				if(product.Packings.Count == 0)
					packing.Id = UnitId;
				else
				{
					if(product.Packings.FindById(UnitId, true) == null)
						packing.Id = UnitId;
					else
					{
						int i = 0;
						foreach(Packing p_packing in product.Packings)
							if(p_packing.Id.StartsWith(UnitId + "_"))
								i++;
						// The while loop also skips suffixes already taken. With "шт" and "шт_2"
						// present, the count gives 1, "шт_2" exists, so the ID becomes "шт_3".
						while(product.Packings.FindById(UnitId + "_" + (i+1).ToString(), true) != null)
							i++;

						packing.Id = UnitId + "_" + (i+1).ToString();
					}
				}

				packing.Name = UnitId;
				// Coeff is converted with the invariant culture, so "2.5" gives 2.5. A null or
				// unconvertible value leaves 1, and a result of 0 is also stored as 1.
				double qty = 1;
				if (Coeff != null)
				{
					try
					{
						qty = (double) Convert.ChangeType(Coeff, TypeCode.Double, System.Globalization.CultureInfo.InvariantCulture);
					}
					catch 
					{ }
				}
				packing.UnitsQuantity = qty == 0 ? 1 : (decimal)qty;
				product.Packings.Add(packing);

				// The base packing is set only when the row flags it through baseUnit > 0 and none
				// is set yet. Products left without one get their first packing in EndUpload or in
				// the upload thread.
				if(baseUnit > 0 && string.IsNullOrEmpty(product.BasePackingId))
					product.BasePackingId = packing.Id;

				foreach(FieldValue field in packingFields)
				{
					packing.Fields.Add(field);
				}
			}

			string newBarCode = BarCode;
			if(string.IsNullOrEmpty(packing.Barcode))
				packing.Barcode = newBarCode;
			else
			{
				string[] barcodes = packing.Barcode.Split('|');
			
				bool setBarCode = true;
				foreach(string barcode in barcodes)
				{
					if(barcode == newBarCode)
					{
						setBarCode = false;
						break;
					}
				}

				// The barcode string is split even when the new barcode is empty, but an empty or
				// null barcode is never appended.
				if(setBarCode && !string.IsNullOrEmpty(newBarCode))
					packing.Barcode = packing.Barcode + "|" + newBarCode;
			}

			productRes = product;
			packingRes = packing;
			return true;
		}

		/// <summary>
		/// External rows upload method
		/// </summary>
		/// <param name="ProductId">Product ID. For unloading documents, each document contains an ID of all its products</param>
		/// <param name="Marking">Product marking</param>
		/// <param name="ProductBarcode">Product barcode</param>
		/// <param name="BarCode">Barcode. For Excel aand DBF documents, all of a product's barcodes can be uploaded at once</param>
		/// <param name="Name">Product name</param>
		/// <param name="Unit">Unit of measurement</param>
		/// <param name="baseUnit">Pack is base</param>
		/// <param name="Coeff">Pack coefficient</param>
		/// <param name="GoodsDescription">Product description</param>
		/// <param name="GoodsSeries">Product series</param>
		/// <param name="Quality">Quality</param>
		/// <param name="Price">Prise</param>
		/// <param name="Quantity">Quantity</param>
		/// <returns></returns>
		public bool UploadDataRowExt(string ProductId, string Marking, string ProductBarcode, string BarCode, string Name, string Unit,
			int baseUnit, object Coeff, string GoodsDescription, string GoodsSeries, string Quality, object Price, object Quantity, int withSerial, int withSN)
		{
			ResetLastError();

			// Unlike UploadDataRow, this opens a session whenever either collection is missing, in
			// both modes.
			if(uploadProducts == null || uploadUnits == null)
				BeginUpload();

			try
			{
				Product product = null;
				Packing packing = null;
				// The product and packing returned through the out parameters are not used here;
				// only the success flag reaches the caller.
				return UploadDataRowInternal(ProductId, Marking, ProductBarcode, BarCode, Name, Unit, 
					baseUnit, Coeff, GoodsDescription, GoodsSeries, Quality, Price, Quantity, withSerial, withSN, out product, out packing);
			}
			catch(Exception ex)
			{
				if(!workWithServer)
					SetLastError("Ошибка при выгрузке строки данных о номенклатуре на терминал. ", ex);
				else
					SetLastError("Ошибка при выгрузке строки данных о номенклатуре на сервер. ", ex);

				return false;
			}
		}

		/// <summary>
		/// The uploading completion
		/// </summary>
		/// <returns>true if completed</returns>
		public bool EndUpload()
		{
			ResetLastError();
			try
			{
                // EndUpload connects on its own, so rows can be collected before any connection
                // exists.
                if (!Connected)
				{
					Connect();
				}

				if(!workWithServer)
				{
					CheckLicense();

					// In terminal mode, a product still without a base packing gets its first
					// packing as base before writing. Products with no packings keep an empty base
					// packing.
					foreach (Product product in uploadProducts)
					{
						if(product.BasePackingId == null || product.BasePackingId == string.Empty)
						{
							if(product.Packings.Count > 0)
								product.BasePackingId = product.Packings[0].Id;
						}
					}
				}

				// Writes the final batch. In server mode this is only the part not already handed
				// to background threads.
				WriteProductsAndUnits(uploadProducts, uploadUnits);
			}
			catch(Exception ex)
			{
				if(!workWithServer)
				{
					// In terminal mode an error closes the connection before recording it, so the
					// terminal is released before the caller reads the error.
					CloseTerminalConnection();
					SetLastError("Ошибка при завершении выгрузки данных о номенклатуре на терминал. ", ex, true);
				}
				else
					SetLastError("Ошибка при завершении выгрузки данных о номенклатуре на сервер. ", ex, true);
				return false;
			}
			finally
			{
				// The cleanup runs on success and on failure. The collections are nulled so the
				// next row opens a new session, and the memory pressure recorded in
				// _lMemoryPressure is removed.
				if(!workWithServer)
					CloseTerminalConnection();

				uploadProducts = null;
				uploadUnits = null;
				GC.RemoveMemoryPressure(_lMemoryPressure);
			}

			return true;
		}

		/// <summary>
		/// Asynchoronous filling of products with multiple threads
		/// </summary>
		/// <param name="bookPart">Reseiving data.</param>
		/// <returns>TRUE if success.</returns>
		private bool AsyncUploadProducts(ProductCollection bookPart)
		{
			// No new thread is started after a break or failure; the caller then rethrows the
			// stored exception or returns false.
			if(asyncUploadBreak || asyncUploadException != null)
				return false;

			// The counter rises by two per call, so the forced garbage collection below runs on
			// every tenth hand-off, and its errors are ignored.
			asyncCallsCount++;

			Thread vThread = new Thread(new ParameterizedThreadStart(intAsyncUploadProducts));
			// The thread is added to uploadThreads before it starts, so its removal in
			// intAsyncUploadProducts always finds it.
			uploadThreads.Add(vThread);
			
			vThread.Start(bookPart);

			asyncCallsCount++;

			if( asyncCallsCount >= 20)
			{
				asyncCallsCount = 0;

				try
				{
					GC.Collect();
					GC.WaitForPendingFinalizers();
				}
				catch
				{
				}
			}

			return true;
		}

		/// <summary>
		/// Thread method uploading a part of the products to the server
		/// </summary>
		/// <param name="bookPart">Reseiving data.</param>
		private void intAsyncUploadProducts(object bookPart)
		{
			ProductCollection innerData = bookPart as ProductCollection;

			// Base packings are filled in outside the lock because each thread owns its batch; the
			// rule is the same as in EndUpload.
			foreach(Product product in innerData)
			{
				if(product.BasePackingId == null || product.BasePackingId == string.Empty)
				{
					if(product.Packings.Count > 0)
						product.BasePackingId = product.Packings[0].Id;
				}
			}

			// The lock lets only one batch upload to the server at a time. The batches go in the
			// order threads get the lock, which need not be the order they were handed off.
			lock(asyncUploadLock)
			{
				try
				{
					// After a failure, later threads skip their upload but still leave
					// uploadThreads through the finally block.
					if(asyncUploadBreak)
						return;

					try
					{
						storageConnector.UploadProducts(innerData);
					}
					catch(Exception p_ex)
					{
						// The first upload failure is kept in the shared fields. The row methods
						// and AsyncUploadProducts check them and stop accepting data.
						asyncUploadBreak = true;
						asyncUploadException = p_ex;
					}
				}
				finally
				{
					uploadThreads.Remove(Thread.CurrentThread);
				}
			}
		}

        /// <summary>
        /// Start asynchroneous uploading
        /// </summary>
        private void BeginAsyncUploadProducts()
		{
			// Resets the failure state and the thread list under the same lock the upload threads
			// use. Only then does it open the server upload, passing the rewrite and full-text
			// search options.
			lock(asyncUploadLock)
			{
				asyncUploadBreak = false;
				asyncUploadException = null;
				uploadThreads.Clear();

				storageConnector.BeginUploadProducts(true, rewriteProductsBook, useFullTextSearch);
			}
		}

		#endregion

		#region Methods for verification of a demo copy state

		/// <summary>
		/// Is the connected terminal a demo
		/// </summary>
		/// <returns>-1 - error, 0 - full, 1 - demo</returns>
		public int IsDemo()
		{
			try
			{
				// In server mode the copy always counts as full, so 0 is returned without checking
				// any license.
				if(workWithServer)
					return 0;

				// With an exchange folder, every XML document found there has its device license
				// checked. The result is 1 as soon as any device is a demo, and 0 when none is or
				// the folder is empty.
				if( UseExchangeFolder )
				{
					string configFolder = GetConfigFolder();
					string folderPath = exchangeFolder;

					string[] folderFiles = Directory.GetFiles(folderPath, "*.xml");
					IList testDocuments1 = GetFolderDocuments(folderFiles, configFolder, folderPath);
				
					foreach(Document document in testDocuments1)
					{
						CheckLicense(document.DeviceId);
						if(demo)
							return 1;
					}

					return 0;
				}
				else
				{
					// A directly connected terminal is checked once. The finally block closes the
					// connection on every outcome, including success.
					try
					{
						if (!Connected)
							Connect();
							
						CheckLicense();
						if(demo)
							return 1;

						return 0;
					}
					finally
					{
						CloseTerminalConnection();
					}
				}
			}
			catch(Exception p_ex)
			{
				// Any failure, such as an unreadable folder or a failed connection, gives -1 after
				// closing the connection and recording the error.
				CloseTerminalConnection();

				SetLastError("Ошибка при проверке лицензии. ", p_ex);
				return -1;
			}
		}
		#endregion

		#region Methods of working with terminal identifier and the terminal settings

		/// <summary>
		/// Take a terminal ID
		/// </summary>
		/// <returns>Terminal's identifier</returns>
		public string GetTerminalId()
		{
			// Connects only when there is no connected terminal.
			if( terminal == null || !terminal.Connected)
				ConnectWithTerminal();

			string deviceId = null;
			try
			{
				try
				{
					deviceId = terminal.GetDeviceId();
				}
				catch(Exception p_ex)
				{
					// On failure the method returns this message text instead of an ID. A caller
					// can tell it apart from a real ID only by comparing the text.
					Log.Write("Ошибка получения идентификатора", p_ex);
					CloseTerminalConnection();
					return "Ошибка получения идентификатора";
				}
			}
			finally
			{
				// In terminal mode the connection is closed after reading the ID, whether or not
				// reading succeeded.
				if(!workWithServer)
					CloseTerminalConnection();
			}

			// An empty or null ID is logged but still returned to the caller.
			if(deviceId == null || deviceId == string.Empty)
				Log.Write("Пустой идентификатор терминала.");

			return deviceId;
		}

		/// <summary>
		/// Take setting from configuration file on terminal
		/// </summary>
		/// <param name="settingName">The name of setting to take</param>
		/// <returns>Value of the setting</returns>
		public string GetTerminalSetting(string settingName)
		{
			ResetLastError();

			if( terminal == null || !terminal.Connected)
				ConnectWithTerminal();

			try
			{
				// The configuration file is copied from the device into the temp folder under a
				// fixed name and read there. The resolver is set to null so the XML loader fetches
				// no external resources.
				string remotePath = GetRemoteAppPath(terminal);
				string filePath = Path.Combine(Path.GetTempPath(), "ZalvaVik.exe.config");
				string remoteFilePath = Path.Combine(remotePath, "ZalvaVik.exe.config");
				terminal.CopyFileFromDevice(filePath, remoteFilePath, true);

				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(filePath);

                XmlAttribute key;
				// Settings are expected as children of the root element's first child, each with
				// key and value attributes. The first matching key that has a value attribute
				// gives the result; null means no such setting.
				foreach(XmlElement setting in xmlDocument.DocumentElement.FirstChild.ChildNodes)
				{
                    key = setting.Attributes["key"];
                    if (key != null && key.Value == settingName)
					{
                        key = setting.Attributes["value"];
                        if (key != null)
                            return key.Value;
					}
				}

				return null;
			}
			catch(Exception p_ex)
			{
				// An error also returns null, so callers must check the last error to tell a
				// failure from a missing setting.
				SetLastError(p_ex);
				CloseTerminalConnection();
				return null;
			}
			finally
			{
				if(!workWithServer)
					CloseTerminalConnection();
			}
		}

		/// <summary>
		/// Set configuration file parameter on terminal
		/// </summary>
		/// <param name="settingName">The name of a setting to set the value of</param>
		/// <param name="settingValue">Value of the setting</param>
		/// <returns>true if successfuil</returns>
		public bool SetTerminalSetting(string settingName, object settingValue)
		{
			ResetLastError();

			if( terminal == null || !terminal.Connected)
				ConnectWithTerminal();

			try
			{
				string remotePath = GetRemoteAppPath(terminal);
				string filePath = Path.Combine(Path.GetTempPath(), "ZalvaVik.exe.config");
				string remoteFilePath = Path.Combine(remotePath, "ZalvaVik.exe.config");
				terminal.CopyFileFromDevice(filePath, remoteFilePath, true);

				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(filePath);

				XmlAttribute key;
				// Only the first matching setting is changed. When none matches, the file is saved
				// and copied back unchanged and the method still returns true.
				foreach(XmlElement setting in xmlDocument.DocumentElement.FirstChild.ChildNodes)
				{
					key = setting.Attributes["key"];
					if(key != null && key.Value == settingName)
					{
						key = setting.Attributes["value"];
						if(key != null)
						{
							// A null settingValue throws here only when a matching key exists; the
							// catch below then returns false.
							key.Value = settingValue.ToString();
							break;
						}
					}
				}

				xmlDocument.Save(filePath);
				terminal.CopyFileToDevice(filePath, remoteFilePath, true);

				try
				{
					// Errors from RunClient are ignored, so success is reported once the file is
					// back on the device.
					RunClient(remotePath, true);
				}
				catch
				{
				}

				return true;
			}
			catch(Exception p_ex)
			{
				CloseTerminalConnection();
				SetLastError(p_ex);
				return false;
			}
			finally
			{
				if(!workWithServer)
					CloseTerminalConnection();
			}
		}

		#endregion

		#region Methods for data download and execution of downloaded data

		/// <summary>
		/// Initiate unloading documents form a terminal
		/// </summary>
		/// <param name="DownloadSource">Data download source. 0 - one document, 1 - all documents</param>
		/// <param name="SourceNumber">Document number. With DownloadSource = 0, only valid if > 1.</param>
		/// <returns>The number of lines in the downloaded document (the maximum of selected). -1 in case of error</returns>
		private int BeginDownloadFromTerminal(int DownloadSource, int SourceNumber)
        {
			// DownloadSource 0 selects a single document; any other value selects all documents.
			selectDocument = (DownloadSource == 0);

			string configFolder = GetConfigFolder();

			string remotePath;
			string folderPath;
			IList folderDocuments;
			// Documents are listed either from the terminal's documents folder or from the local
			// exchange folder, depending on UseExchangeFolder.
			if(!UseExchangeFolder)
			{
				remotePath = GetRemoteAppPath(terminal);
				folderPath = GetTerminalDocumentsFolder(remotePath);

				string[] folderFiles = terminal.EnumFiles(folderPath, "*.xml");
				folderDocuments = GetTerminalDocuments(folderFiles, configFolder, folderPath);
			}
			else
			{
				folderPath = exchangeFolder;

				string[] folderFiles = Directory.GetFiles(folderPath, "*.xml");
				folderDocuments = GetFolderDocuments(folderFiles, configFolder, folderPath);
			}

			if(fieldNameToIndex == null)
				LoadFieldsTable();

			demoDocs = new DocumentCollection();

			Document doc;
			if(selectDocument)
			{
				// SourceNumber is 1-based. An out-of-range number throws a KnownException, which
				// BeginDownload turns into -1.
				if(SourceNumber < 1 || SourceNumber > folderDocuments.Count)
					throw new KnownException(string.Format("Не удалось загрузить документ. Документ с номером '{0}' не найден.", SourceNumber));

				doc = folderDocuments[SourceNumber-1] as Document;
				downloadDocument = doc;

				// When the document's device is a demo, the reported row count is capped at 3; a
				// document with 10 items reports 3.
				CheckLicense(doc.DeviceId);
				if(demo)
				{
					demoDocs.Add(doc);
					return doc.CurrentItems.Count < 3 ? doc.CurrentItems.Count : 3;
				}
				else
					return doc.CurrentItems.Count;
			}
			else
			{
				downloadDocuments = folderDocuments;
				int i;
				// Empty documents are removed in place, and i-- keeps the index on the next
				// document. downloadDocuments is the same list as folderDocuments, so the totals
				// below see the removals.
				for(i = 0; i < downloadDocuments.Count; i++)
				{
					doc = downloadDocuments[i] as Document;
					if(doc.CurrentItems.Count == 0)
					{
						downloadDocuments.RemoveAt(i);
						i--;
						continue;
					}
						
					CheckLicense(doc.DeviceId);
					if(demo)
						demoDocs.Add(doc);
				}

				int total = 0;
				// demo holds the result of the last license check in the loop. In that case only
				// the first remaining document counts, capped at 3 rows.
				if(demo)
				{
					if(folderDocuments.Count > 0)
					{
						doc = folderDocuments[0] as Document;
						total = doc.CurrentItems.Count < 3 ? doc.CurrentItems.Count : 3;
					}
					else
						total = 0;
				}
				else
				{
					foreach(Document p_document in folderDocuments)
					{
						doc = p_document;

						total += doc.CurrentItems.Count;
					}
				}

				return total;
			}
		}

		/// <summary>
		/// Initiate unloading documents form a terminal (extended version)
		/// </summary>
		/// <param name="docIdList">Array of document IDs</param>
		/// <returns>The number of lines in the downloaded document (the maximum of selected). -1 in case of error</returns>
		private int BeginDownloadFromTerminalExt(object docIdList)
		{
			selectDocument = false;

			string configFolder = GetConfigFolder();

			string remotePath;
			string folderPath;
			IList folderDocuments;
			if(!UseExchangeFolder)
			{
				remotePath = GetRemoteAppPath(terminal);
				folderPath = GetTerminalDocumentsFolder(remotePath);

				string[] folderFiles = terminal.EnumFiles(folderPath, "*.xml");
				folderDocuments = GetTerminalDocuments(folderFiles, configFolder, folderPath);
			}
			else
			{
				folderPath = exchangeFolder;

				string[] folderFiles = Directory.GetFiles(folderPath, "*.xml");
				folderDocuments = GetFolderDocuments(folderFiles, configFolder, folderPath);
			}

			if(fieldNameToIndex == null)
				LoadFieldsTable();

			demoDocs = new DocumentCollection();
			downloadDocuments = new DocumentCollection(); ;

			int i;
			Document doc;

			foreach(Document p_document in folderDocuments)
			{
				doc = p_document;

				// docIdList is an external object queried per document ID. For "v8" a non-null
				// result includes the document; otherwise the call must return an int, and 1
				// includes it.
				if(oneCVersion == "v8")
				{
					object v = InvokeExternalMethod(docIdList, "НайтиПоЗначению", new object[]{doc.Id});

					if(v != null)
						downloadDocuments.Add(doc);
				}
				else
				{
					int result = (int)InvokeExternalMethod(docIdList, "Принадлежит", new object[]{doc.Id});

					if(result == 1)
						downloadDocuments.Add(doc);
				}
			}

			// Empty documents are dropped and the rest are license-checked, as in
			// BeginDownloadFromTerminal.
			for(i = 0; i < downloadDocuments.Count; i++)
			{
				doc = downloadDocuments[i] as Document;
				if(doc.CurrentItems.Count == 0)
				{
					downloadDocuments.RemoveAt(i);
					i--;
					continue;
				}
						
				CheckLicense(doc.DeviceId);
				if(demo)
					demoDocs.Add(doc);
			}

			int total = 0;
			
			if(demo)
			{
				if(downloadDocuments.Count > 0)
				{
					doc = downloadDocuments[0] as Document;
					total = doc.CurrentItems.Count < 3 ? doc.CurrentItems.Count : 3;
				}
				else
					total = 0;
			}
			else
			{
				foreach(Document p_document in downloadDocuments)
				{
					doc = p_document;

					total += doc.CurrentItems.Count;
				}
			}

			return total;
		}

		/// <summary>
		/// Initiate unloading documents from the server
		/// </summary>
		/// <param name="DownloadSource">Data download source. 0 - one document, 1 - all documents</param>
		/// <param name="SourceNumber">Document number. With DownloadSource = 0, only valid if > 1.</param>
		/// <returns>The number of lines in the downloaded document (the maximum of selected). -1 in case of error</returns>
		private int BeginDownloadFromServer(int DownloadSource, int SourceNumber)
		{
			selectDocument = (DownloadSource == 0);

			// The server reports each document's license state itself, so no local license check
			// is made here.
			DocumentCollection serverDocuments = storageConnector.GetDocuments("", true);
			int total = 0;
			demoDocs = new DocumentCollection();

			Document doc;
			if(selectDocument)
			{
				if(SourceNumber < 1 || SourceNumber > serverDocuments.Count)
					throw new KnownException(string.Format("Не удалось загрузить документ. Документ с номером {0} не найден.", SourceNumber));

				doc = serverDocuments[SourceNumber-1];

				downloadDocument = doc;
				// A document with LicenseStatus 1 is added to demoDocs and counts at most 3 rows.
				if(downloadDocument.LicenseStatus == 1)
				{
					demoDocs.Add(downloadDocument);
					total = downloadDocument.CurrentItems.Count < 3 ? downloadDocument.CurrentItems.Count : 3;
				}
				else
					total = downloadDocument.CurrentItems.Count;
			}
			else
			{
				downloadDocuments = serverDocuments;

				int i = 0;
				// i-- followed by i++ keeps the index in place after a removal. Each document is
				// capped on its own: documents of 5 items (status 1) and 2 items give 3 + 2 = 5.
				while(i < downloadDocuments.Count)
				{
					doc = downloadDocuments[i] as Document;
					if(doc.CurrentItems.Count == 0)
					{
						downloadDocuments.RemoveAt(i);
						i--;
					}
					else if(doc.LicenseStatus == 1)
					{
						demoDocs.Add(doc);
						total += doc.CurrentItems.Count < 3 ? doc.CurrentItems.Count : 3;
					}
					else
						total += doc.CurrentItems.Count;

					i++;
				}
			}

			return total;
		}

		/// <summary>
		/// Download Documents from the server extended
		/// </summary>
		/// <param name="docIdList">Documents id list</param>
		/// <returns>The number of lines in the downloaded documents (the maximum of selected). -1 in case of error</returns>
		private int BeginDownloadFromServerExt(object docIdList)
		{
			selectDocument = false;

			DocumentCollection serverDocuments = storageConnector.GetDocuments("", true);
			int total = 0;
			demoDocs = new DocumentCollection();
			
			downloadDocuments = new DocumentCollection();

			Document doc;
			foreach(Document p_document in serverDocuments)
			{
				doc = p_document;

				// Documents are chosen through docIdList exactly as in
				// BeginDownloadFromTerminalExt.
				if(oneCVersion == "v8")
				{
					object v = InvokeExternalMethod(docIdList, "НайтиПоЗначению", new object[]{doc.Id});

					if(v != null)
						downloadDocuments.Add(doc);
				}
				else
				{
					int result = (int)InvokeExternalMethod(docIdList, "Принадлежит", new object[]{doc.Id});

					if(result == 1)
						downloadDocuments.Add(doc);
				}
			}

			// The filtering and per-document 3-row cap are the same as in BeginDownloadFromServer.
			for(int i = 0; i < downloadDocuments.Count; i++)
			{
				doc = downloadDocuments[i] as Document;
				if(doc.CurrentItems.Count == 0)
				{
					downloadDocuments.RemoveAt(i);
					i--;
					continue;
				}

				if(doc.LicenseStatus == 1)
				{
					demoDocs.Add(doc);
					total += doc.CurrentItems.Count < 3 ? doc.CurrentItems.Count : 3;
				}
				else
					total += doc.CurrentItems.Count;
			}

			return total;
		}

		/// <summary>
		/// Initiate unloading documents form a terminal
		/// </summary>
		/// <param name="DownloadSource">Data download source. 0 - one document, 1 - all documents</param>
		/// <param name="SourceNumber">Document number. With DownloadSource = 0, only valid if > 1.</param>
		/// <returns>The number of lines in the downloaded document (the maximum of selected). -1 in case of error</returns>
		public int BeginDownload(int DownloadSource, int SourceNumber)
		{
			ResetLastError();

			try
			{
				// BeginDownload connects on its own; in terminal mode the license check runs
				// before any document is read.
				if (!Connected)
				{
					Connect();
				}

				if(!workWithServer)
				{
					CheckLicense();
				}

				// The read position, the column mapping and the demo list are reset, so reading
				// starts at the first item of the first selected document.
				demoDocs = null;
				columnNameToIndex.Clear();
				currentItemIndex = 0;
				currentDocumentIndex = 0;
				currentDocumentItem = null;

				// The server and terminal paths both set selectDocument and fill downloadDocument
				// or downloadDocuments with demoDocs.
				if(workWithServer)
					return BeginDownloadFromServer(DownloadSource, SourceNumber);
				else
					return BeginDownloadFromTerminal(DownloadSource, SourceNumber);
			}
			catch(Exception ex)
			{
				// Any failure, including an unknown document number, closes the connection,
				// records the error and returns -1.
				CloseTerminalConnection();

				SetLastError("Ошибка при начале закрузки данных с терминала. ", ex);
				return -1;
			}
			finally
			{
				// In terminal mode the connection is closed even on success. The Begin methods
				// must therefore have read every document into memory by this point.
				if(!workWithServer)
					CloseTerminalConnection();
			}
		}

		#endregion

		#region Product and unit lists view and loading

		#region Products list
		/// <summary>
		/// Is the product list available
		/// </summary>
		[ComVisible(false)]
		public bool ProductsLoaded
		{
			// Reads the shared search-availability flag of ProductsBook rather than per-instance
			// state.
			get{ return ProductsBook.ProductsSearchAvaible; }
		}

		/// <summary>
		/// The loaded product list
		/// </summary>
		[ComVisible(false)]
		public ProductsBook LoadedProducts
		{
			get{ return products; }
		}
		#endregion

		#region Unit list

		/// <summary>
		/// Is the list of units loaded
		/// </summary>
		[ComVisible(false)]
		public bool UnitsLoaded
		{
			get{ return unitsLoaded; }
		}

		/// <summary>
		/// The loaded units list
		/// </summary>
		[ComVisible(false)]
		public UnitsBook LoadedUnits
		{
			get{ return units; }
		}

		/// <summary>
		/// Load the unit list
		/// </summary>
		[ComVisible(false)]
		public void LoadUnits()
		{
			// A new book is created, but the default unit with ID "0" goes into UnitsBook.Units.
			// The upload methods also look up and register units in that collection.
			units = new UnitsBook();

			Unit vUnit = new Unit();
			vUnit.Id = "0";
			vUnit.Name = "ед.";
			vUnit.IsWeight = false;
			vUnit.Quantity = 1;

			UnitsBook.Units.Add(vUnit);

			unitsLoaded = true;
		}
		#endregion

		#endregion
	}
	#endregion
}
