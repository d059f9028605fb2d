using System;
using System.Globalization;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The rest of the client's AdvancedOps (115 holds its conversions), written from the client model's callers:
	/// DocumentItem finds its storage places (a cell of the current warehouse, a pallet of the book) and shows its
	/// quantities, Document compares lines' places, quantities are rounded.
	/// </summary>
	internal partial class AdvancedOps
	{
		/// <summary>
		/// The cell of the current warehouse with this id or barcode (the cells' barcode templates included).
		/// </summary>
		public static Cell FindCell(string idOrBarcode)
		{
			Warehouse warehouse = MainApp.CurrentWarehouse;
			if (warehouse == null || string.IsNullOrEmpty(idOrBarcode))
				return null;
			return warehouse.Cells.FindById(idOrBarcode) ?? warehouse.Cells.FindByBarcode(idOrBarcode);
		}

		/// <summary>
		/// The pallet of the book with this barcode; a pallet barcode template gives a new pallet carrying the
		/// scanned barcode and the parsed fields.
		/// </summary>
		public static Pallet FindPallet(string barcode)
		{
			if (string.IsNullOrEmpty(barcode))
				return null;
			foreach (Pallet pallet in PalletsBook.Pallets)
			{
				if (barcode == pallet.Barcode)
					return pallet;
				TemplateDescription tpl = TemplateParser.ProcessTemplate(pallet.Barcode);
				ParsingResult res = tpl == null ? null : TemplateParser.Parse(barcode, tpl);
				if (res != null)
				{
					Pallet cpal = new Pallet();
					cpal.Barcode = barcode;
					foreach (string name in res.Values.Keys)
						cpal.Fields[name] = res.Values[name];
					return cpal;
				}
			}
			return null;
		}

		/// <summary>
		/// The quantity by the product's quantity policy: whole counts of each policy packing, the last one taking
		/// the rest (e.g. 25 units with box 12, unit 1: "2 box 1 unit"); without a policy, the quantity and packing.
		/// </summary>
		public static string GetQuantityString(Product product, Packing packing, decimal quantity)
		{
			if (product.QuantityPolicy == null)
				return GetQuantityString(packing, quantity);
			string rez = "";
			decimal newQuantity = packing != null ? quantity * packing.UnitsQuantity : quantity;
			for (int i = 0; i < product.QuantityPolicy.PackingIds.Count; i++)
			{
				string packingId = product.QuantityPolicy.PackingIds[i];
				Packing qpacking = product.Packings.FindById(packingId);
				if (qpacking == null)
					throw new Exception("Packing for product.Id = " + product.Id + " not found.");
				if (i == product.QuantityPolicy.PackingIds.Count - 1)
				{
					newQuantity = Math.Round(newQuantity / qpacking.UnitsQuantity, 3);
					rez += newQuantity.ToString(CultureInfo.InvariantCulture) + " " + qpacking.Name;
					break;
				}
				int toAdd = (int)(newQuantity / qpacking.UnitsQuantity);
				newQuantity -= toAdd * qpacking.UnitsQuantity;
				rez += toAdd.ToString(CultureInfo.InvariantCulture) + " " + qpacking.Name + " ";
			}
			return rez;
		}

		public static string GetQuantityString(Packing packing, decimal quantity)
		{
			string rez = quantity.ToString(CultureInfo.InvariantCulture);
			if (packing != null)
				rez += " " + packing.Name;
			return rez;
		}

		/// <summary> Null and empty compare as equal. </summary>
		public static bool CompareStrings(string one, string two)
		{
			return (one ?? "") == (two ?? "");
		}

		/// <summary>
		/// A value that is whole at 7 places loses its tail (5.00000001 gives 5); others come back unchanged.
		/// </summary>
		public static decimal Round(decimal value)
		{
			decimal rounded = Math.Round(value, 7);
			return rounded == Math.Round(value, 0) ? Math.Round(value, 0) : value;
		}

		/// <summary>
		/// Writes the file gzipped beside it (path + ".gzip"), as the desktop's AdvancedOps.Pack does.
		/// </summary>
		public static void Pack(string path)
		{
			using (FileStream inStream = new FileStream(path, FileMode.Open))
			using (FileStream outStream = new FileStream(path + ".gzip", FileMode.Create))
			using (GZipOutputStream gzipOut = new GZipOutputStream(outStream))
				inStream.CopyTo(gzipOut);
		}

		/// <summary>
		/// This terminal's state as the server keeps it (device, program version, user, warehouse, battery); with
		/// withDocument the document of the active session too.
		/// </summary>
		public static DeviceInfo FillDeviceInfo(bool withDocument = false)
		{
			DeviceInfo info = new DeviceInfo();
			info.DeviceId = CommonDevice.GetDeviceId();
			info.DeviceName = CommonDevice.Current.GetDeviceName();
			info.BatteryStatus = CommonDevice.Current.GetBatteryLifePercent().ToString(CultureInfo.InvariantCulture);
			info.ClientVersion = MainApp.ProgramVersion;
			info.AppInstanceId = MainApp.CurrentApp != null ? MainApp.CurrentApp.Id : null;
			info.UserId = MainApp.CurrentUser != null ? MainApp.CurrentUser.Id : null;
			info.WarehouseId = MainApp.CurrentWarehouseWithNull != null ? MainApp.CurrentWarehouseWithNull.Id : null;
			info.LastInfoTime = DateTime.Now;
			ActionSession session = ActionSession.ActiveSession;
			if (withDocument && session != null && session.Document != null)
			{
				info.DocumentId = session.Document.Id;
				info.DocumentTypeName = session.Document.DocumentTypeName;
			}
			return info;
		}

		/// <summary>
		/// The declared lines a product is accepted into (AcceptInDocumentAction): with no comparing fields, the lines of
		/// both storages and of the product's SSCC, dates and fields; else only the storages and fields listed ("{Name}"
		/// or "Name"). As the desktop model's AdvancedOps.FilterLines does.
		/// </summary>
		public static DocumentItemCollection FilterLines(PackedProduct product, DocumentItemCollection baseItems, DocumentType docType,
			string firstStId, string secondStId, StringCollection comparingFields)
		{
			StringCollection fields = new StringCollection();
			if (comparingFields != null)
				foreach (string s in comparingFields)
					fields.Add(s.Replace("{", "").Replace("}", "").Trim());
			DocumentItemCollection items = baseItems;
			if (fields.Count == 0)
			{
				items = items.FindByFirstCellIdWithCommon(firstStId).FindBySecondCellIdWithCommon(secondStId);
				if (docType != null && product != null)
					items = items.FindBySSCC(product.SSCC).FindByRegisteredDate(product.RegistrationDate)
						.FindByExpiredDate(product.ExpiredDate).FindByFields(product.Fields, docType);
				return items;
			}
			if (fields.Contains("FirstCellId") || fields.Contains("FirstStorage") || fields.Contains("FirstStorageBarcode"))
				items = items.FindByFirstCellIdWithCommon(firstStId);
			if (fields.Contains("SecondCellId") || fields.Contains("SecondStorage") || fields.Contains("SecondStorageBarcode"))
				items = items.FindBySecondCellIdWithCommon(secondStId);
			return product == null ? items : items.FindByFields(fields, product, docType);
		}
	}
}
