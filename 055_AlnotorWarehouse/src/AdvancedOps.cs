using System;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;
using Alnotor.Execution;
using Alnotor.DataCollection.Xml;
using Alnotor.Collections;
using System.Data.SQLite;
using Alnotor.Parsing;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс AdvancedOps содержит множество вспомогательных статических методов, используемых
	/// в коде приложения.
	/// </summary>
	public class AdvancedOps
	{
		/// <summary>
		/// Ищет информацию о ячейке по её штрих-коду
		/// </summary>
		/// <param name="barcode">Штрих-код ячейки</param>
		/// <param name="warehouseId">ID склада среди нескольких возможных</param>
		/// <returns></returns>
		public static Cell FindCell(string barcode, string warehouseId)
		{
			// On the server the device's warehouse wins and warehouseId is ignored.
			ServerSession session = ServerSession.Get();
			Warehouse warehouse = null;
			if (session == null)
				warehouse = Environment.Instance.Warehouses.FindById(warehouseId);
			else
				warehouse = Environment.Instance.Warehouses.FindById(session.DeviceInfo.WarehouseId);

			if (warehouse == null)
			{
				// An unknown warehouse falls back to the first one; null only when none exist.
				if (Environment.Instance.Warehouses.Count > 0)
					warehouse = Environment.Instance.Warehouses[0];
				else
					return null;
			}

			return FindCellInWarehouse(barcode, warehouse);
		}

		public static Cell FindCellInWarehouse(string barcode, Warehouse warehouse)
		{
			foreach (Cell cell in warehouse.Cells)
			{
				// Exact barcode match is tried before treating the stored barcode as a template.
				if (cell.Barcode == barcode)
					return cell;

				TemplateDescription tplcl = TemplateParser.ProcessTemplate(cell.Barcode);
				if (tplcl != null)
				{
					ParsingResult res = TemplateParser.Parse(barcode, tplcl);
					if (res != null)
					{
						// A template match returns a new Cell, not the stored one, so changes to
						// it are not kept in the warehouse.
						Cell ccell = new Cell();
						ccell.Barcode = barcode;
						string name = cell.Name;
						foreach (string name2 in res.Values.Keys)
						{
							// Each parsed value replaces its "{name}" placeholder in the template
							// cell's name and is also copied into Fields.
							name = name.Replace("{" + name2 + "}", res.Values[name2]);
							ccell.Fields[name2] = res.Values[name2];
						}

						ccell.Name = name;
						return ccell;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Ищет паллету по ее штрих-коду
		/// </summary>
		public static Pallet FindPallet(string barcode)
		{
            
			// First match in book order wins, exact or template.
			foreach (Pallet pallet in PalletsBook.Pallets)
			{
				if (barcode == pallet.Barcode)
					return pallet;

				TemplateDescription tpl = TemplateParser.ProcessTemplate(pallet.Barcode);
				if (tpl != null)
				{
					ParsingResult res = TemplateParser.Parse(barcode, tpl);
					if (res != null)
					{
						// Template matches give a new Pallet carrying only the scanned barcode and
						// parsed fields.
						Pallet cpal = new Pallet();
						cpal.Barcode = barcode;
						foreach (string name in res.Values.Keys)
							cpal.Fields[name] = res.Values[name];

						return cpal;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Возвращает вспомогательный класс, описывающий упакованный товар - товар
		/// вместе с его упаковкой. В классе можно определить количество товара.
		/// </summary>
		public static PackedProduct PackProduct(string productId, string packId)
		{
			Product product = ProductsBook.Products.FindById(productId);
			if (product == null)
				return null; // Not found

			Packing packing = product.Packings.FindById(packId);
			if (packing == null)
				return null; // Not found

			PackedProduct result = new PackedProduct(product, packing);

			return result;
		}

		/// <summary>
		/// Работает так же, как возвращает вспомогательный класс, описывающий упакованный товар - товар
		/// вместе с его упаковкой. В классе можно определить количество товара.
		/// </summary>
		public static PackedProduct PackProductWithBasePacking(string productId)
		{
			Product product = ProductsBook.Products.FindById(productId);
			if (product == null)
				return null; // Not found

			PackedProduct result = new PackedProduct(product, product.BasePacking);

			return result;
		}

		/// <summary>
		/// Возвращает строку, которая содержит полное количество 
		/// товара с учетом его упаковки.
		/// </summary>
		public static string GetQuantityString(Product product, Packing packing, decimal quantity)
		{
			// Without a policy the quantity is printed as-is with the packing name.
			if (product.QuantityPolicy == null)
			{
				return GetQuantityString(packing, quantity);
			}
			else
			{
				string rez = "";
				decimal newQuantity = quantity;
				if (packing != null)
				{
					// Converts to base units, e.g. 2 boxes of 12 units become 24.
					newQuantity = quantity * packing.UnitsQuantity;
				}
				for (int i = 0; i < product.QuantityPolicy.PackingIds.Count; i++)
				{
					string packingId = product.QuantityPolicy.PackingIds[i];
					Packing qpacking = product.Packings.FindById(packingId);
					if (qpacking == null)
					{
						// Every packing in the policy must exist on the product.
						throw new Exception("Packing for product.Id = " + product.Id + " not found.");
					}
					if (i == product.QuantityPolicy.PackingIds.Count - 1)
					{
						// The last packing takes the remainder rounded to 3 places; e.g. 25 units
						// with box 12 then unit 1 gives "2 box 1 unit".
						newQuantity = Math.Round(newQuantity / qpacking.UnitsQuantity, 3);
						rez += newQuantity.ToString(CultureInfo.InvariantCulture) + " " + qpacking.Name;
						break;
					}
					else
					{
						// Earlier packings take whole counts only; the remainder carries to the
						// next.
						int toAdd = (int)(newQuantity / qpacking.UnitsQuantity);
						newQuantity -= toAdd * qpacking.UnitsQuantity;
						rez += toAdd.ToString(CultureInfo.InvariantCulture) + " " + qpacking.Name + " ";
					}
				}
				return rez;
			}
		}

		/// <summary>
		/// Работает так же, как функция AdvancedOps.GetQuantityString(Product product, Packing packing, decimal quantity).
		/// Но вместо объекта Product используются его упаковка.
		/// </summary>
		public static string GetQuantityString(Packing packing, decimal quantity)
		{
			string rez = quantity.ToString(CultureInfo.InvariantCulture);
			if (packing != null)
			{
				rez += " " + packing.Name;
			}

			return rez;
		}

		/// <summary>
		/// Форматирует число или строку согласно шаблону формата в исходном синтаксисе .NET
		/// Например: AdvancedOps.Format(3, "0.0"); 
		/// </summary>
		/// <param name="obj">входные значения</param>
		/// <param name="format">формат</param>
		public static string Format(object obj, string format)
		{
			if (obj == null)
				return "";
			if (obj is string && obj.ToString().Trim() == "")
				return "";
			// Parentheses stand in for braces, so "(0:0.0)" becomes "{0:0.0}".
			format = format.Replace("(", "{");
			format = format.Replace(")", "}");
			try
			{
				return string.Format(format, obj);
			}
			catch
			{
				// A bad format returns this text instead of throwing.
				return "ошибка форматирования";
			}
		}

		/// <summary>
		/// Упаковать указанный файл с помощью GZIP
		/// </summary>
		/// <param name="path">Путь к файлу</param>
		public static void Pack(string path)
		{
			// Writing to a temp file first keeps path + ".gzip" untouched until compression
			// completes.
			String tempfileName = System.IO.Path.GetTempFileName();
			
			using (FileStream outStream = new FileStream(tempfileName, FileMode.Create))
			{
				GZipOutputStream gzipOut = new GZipOutputStream(outStream);
				using (FileStream inStream = new FileStream(path, FileMode.Open))
				{
					byte[] buf = new byte[128 * 1024];
					int size = 0;
					do
					{
						size = inStream.Read(buf, 0, buf.Length);
						// The final Read returns 0, so the last Write is empty and harmless.
						gzipOut.Write(buf, 0, size);
					}
					while (size > 0);
					gzipOut.Flush();
				}
				// Finish writes the gzip trailer; without it the archive is incomplete.
				gzipOut.Finish();
			}
			// Retries every 100 ms for as long as IOException persists, so a locked target blocks
			// this call indefinitely.
			while (true)
			{
				try
				{

					File.Copy(tempfileName, path + ".gzip", true);
					File.Delete(tempfileName);
				}
				catch (IOException)
				{
					System.Threading.Thread.Sleep(100);
					continue;
				}
				return;
			}
		}

		public static DocumentItemCollection FilterLines(PackedProduct product, DocumentItemCollection baseItems, DocumentType docType,
			string firstStId, string secondStId, StringCollection comparingFields)
		{
			StringCollection newFields = new StringCollection();
			if (comparingFields != null)
			{
				foreach (string s in comparingFields)
				{
					// Field names may arrive as "{Name}"; braces and spaces are stripped before
					// comparing.
					string nf = s.Replace("{", "");
					nf = nf.Replace("}", "");
					nf = nf.Trim();
					newFields.Add(nf);
				}
			}
			comparingFields = newFields;
			DocumentItemCollection items = baseItems;
			// Without a field list, filtering uses both cells and all product attributes.
			if (comparingFields == null || comparingFields.Count == 0)
			{
				items = items.FindByFirstCellIdWithCommon(firstStId).FindBySecondCellIdWithCommon(secondStId);
				if (docType != null && product != null)
				{
					items = items.FindBySSCC(product.SSCC)
							 .FindByRegisteredDate(product.RegistrationDate).FindByExpiredDate(product.ExpiredDate)
							 .FindByFields(product.Fields, docType);
				}
			}
			else
			{
				if (comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorage") || comparingFields.Contains("FirstStorageBarcode"))
				{
					// Starts from baseItems; items equals baseItems at this point anyway.
					items = baseItems.FindByFirstCellIdWithCommon(firstStId);
				}
				if (comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorage") || comparingFields.Contains("SecondStorageBarcode"))
				{
					items = items.FindBySecondCellIdWithCommon(secondStId);
				}

				if (product != null)
				{
					// Only the listed fields are compared against the product.
					items = items.FindByFields(comparingFields, product, docType);
				}
			}
			return items;
		}

		/// <summary>
		/// Фильтрует список документных строк с использованием шаблона. Если шаблон возвращает
		/// значение true, документная строка включается в возвращаемый список.
		/// </summary>
		public static DocumentItemCollection FilterLinesByTemplate(DocumentItemCollection items, string template, ActionSession session)
		{
			DocumentItemCollection allLines = new DocumentItemCollection();

			// Previous "Items" and "Item" are restored in finally, so nested calls and exceptions
			// leave the session as it was.
			object objItems = session["Items"];
			session["Items"] = items;

			object objItem = session["Item"];
			try
			{
				foreach (DocumentItem item in items)
				{
					session["Item"] = item;
					object passes = session.EvaluateExpression(template);
					// A null result is an error; any non-bool result just excludes the line.
					if (passes == null)
						throw new Exception(string.Format("Выражение {0} возвращает null. Ожидается true или false.", template));
					if (passes is bool && ((bool)passes))
						allLines.Add(item);
				}
			}
			finally
			{
				session["Items"] = objItems;
				session["Item"] = objItem;
			}
			return allLines;
		}

		/// <summary>
		/// Отрезает от полученной строки целые значения, являющиеся степенями десятки,
		/// для получения десятичных значений числа.
		/// </summary>
		public static double ConvertToDouble(string doubleStr, string format)
		{
			if (format == null)
			{
				format = "";
			}
			// Digits after the separator give the number of implied decimals: "10.2" on "1234"
			// yields 12.34.
			string[] format_split = format.Split(new char[] { '.', ',' });
			if (format_split.Length > 1)
			{
				int tochka = 0;
				try
				{
					// A non-numeric part means no scaling.
					tochka = int.Parse(format_split[1]);
				}
				catch { }
				double res = QuickConvert.ToDouble(doubleStr);
				if (tochka > 0)
				{
					res = res / Math.Pow(10, tochka);
				}
				return res;
			}
			return QuickConvert.ToDouble(doubleStr);
		}

		/// <summary>
		/// Отрезает от полученной строки целые значения, являющиеся степенями десятки,
		/// для получения десятичных значений числа.
		/// </summary>
		public static decimal ConvertToDecimal(string doubleStr, string format)
		{
			if (format == null)
			{
				format = "";
			}
			string[] format_split = format.Split(new char[] { '.', ',' });
			if (format_split.Length > 1)
			{
				int tochka = 0;
				try
				{
					tochka = int.Parse(format_split[1]);
				}
				catch { }
				decimal res = Convertion.ToDecimal(doubleStr);
				if (tochka > 0)
				{
					// Computes 10^tochka as an int, e.g. tochka 3 gives 1000; above 9 this
					// overflows int.
					int churka = 10;
					for (int i = 0; i < tochka - 1; i++)
					{
						churka *= 10;
					}
					res = res / churka;
				}
				return res;
			}
			return Convertion.ToDecimal(doubleStr);
		}

		public static bool CompareStrings(string one, string two)
		{
			// Null and empty compare as equal.
			if (one == null)
				one = "";
			if (two == null)
				two = "";

			if (one == two)
				return true;
			return false;
		}

		/// <summary>
		/// Округляет переданный десятичный тип до 7 знака после запятой.
		/// Если полученное число является целым, округляет до нуля знаков после запятой
		/// чтобы избавить число от "хвоста".
		/// </summary>
		public static decimal Round(decimal value)
		{
			decimal decimalROund = Math.Round(value, 7);
			// Only values that are whole at 7 places are normalized, e.g. 5.00000001 returns 5;
			// others come back unchanged.
			if(decimalROund == Math.Round(value, 0))
			{
				return Math.Round(value, 0);
			}
			return value;
		}

	}
}
