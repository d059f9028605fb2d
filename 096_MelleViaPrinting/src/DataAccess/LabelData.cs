/*
 * Holds the rows from the last label query and serves them by index. GetAllLabels, GetLabels and
 * GetLabelsEx clear the shared row list and refill it through LabelDataDB. LabelCount and the
 * per-label accessors read that same list, so a fetch must come first, and each new fetch replaces
 * the rows that earlier reads saw. Each row is a DataAccessRow with the label's fields and two
 * barcode lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using MelleVia;

namespace MelleVia.Printing.DataAccess
{
    [Guid("027E55E1-2A78-40d2-99AC-A4430018DA24")]
	public class LabelData : IDataAccess
	{
		List<DataAccessRow> _datarows;
		LabelDataDB _dataDB;

		/// <summary>
		/// System.Data.SQLite reads PreLoadSQLite_BaseDirectory to find its native interop library,
		/// so this points it at the folder of this assembly.
		/// </summary>
		void SetSQLiteInteropPath()
		{
			var dllpath = Path.GetDirectoryName(typeof(LabelData).Assembly.Location);
			Environment.SetEnvironmentVariable("PreLoadSQLite_BaseDirectory", dllpath);
		}

		public LabelData()
		{
			// Set before any connection is opened, so the variable is already there when SQLite
			// first loads.
			SetSQLiteInteropPath();
			
			_datarows = new List<DataAccessRow>();
			_dataDB = new LabelDataDB();
		}

		public void GetAllLabels()
		{
			// A zero OLE date means no bound in LabelDataDB.GetLabelRows, so this fetches every
			// label not yet marked as loaded to the ERP, with no date filter.
			GetLabelsEx(null, null, DateTime.FromOADate(0), DateTime.FromOADate(0), true);
		}

		public void GetLabels(int lastMinutes)
		{
			DateTime dtNow = DateTime.Now;
			// Example: lastMinutes 30 at 12:00 gives labels printed from 11:30 on, with no upper
			// bound, still only unmarked ones.
			GetLabelsEx(null, null, dtNow.AddMinutes(-lastMinutes), DateTime.FromOADate(0), true);
		}

		public void GetLabelsEx(string printerName, string jobName, DateTime startDate, DateTime endDate, bool onlyNotLoadedToERP)
		{
			try
			{
				_datarows.Clear();
				
				var objDBInfo = new FileInfo(LabelDataDB.GetDBPath());
				// A missing or zero-length database file leaves the list empty rather than opening
				// the base. File.Exists is tested first, so Length is never read for a missing
				// file.
				if (!File.Exists(LabelDataDB.GetDBPath()) || objDBInfo.Length == 0)
					return;

				_dataDB.GetLabelRows(printerName, jobName, startDate, endDate, onlyNotLoadedToERP, _datarows);
			}
			catch (Exception exp)
			{
				// Any failure is rethrown as a plain Exception whose message is a fixed prefix
				// followed by the original message.
				var ex = new Exception("Ошибка получения данных. " + exp.Message);
				throw ex;
			}
		}

		public Int32 LabelCount
		{
			get { return _datarows.Count; }
		}

		public void SetLabelLoadedToERP(string labelUid)
		{
			try
			{
				_dataDB.SetLabelLoadedToERP(labelUid);
			}
			catch (Exception exp)
			{
				var ex = new Exception("Ошибка регистрации изменений. " + exp.Message);
				throw ex;
			}
		}

		public string LabelUid(int labelIdx)
		{
			// labelIdx must be below LabelCount, since the List indexer throws on any other value;
			// the barcode accessors of DataAccessRow instead return an empty string.
			return _datarows[labelIdx].LabelUID;
		}

		public DateTime LabelPrintDate(int labelIdx)
		{
			return _datarows[labelIdx].LabelPrintDate;
		}

		public string LabelTID(int labelIdx)
		{
			return _datarows[labelIdx].LabelTID;
		}

		public string LabelEPC(int labelIdx)
		{
			return _datarows[labelIdx].LabelEPC;
		}

		public string LabelUSER(int labelIdx)
		{
			return _datarows[labelIdx].LabelUSER;
		}

		public int LabelEncodedBarcodeCount(int labelIdx)
		{
			return _datarows[labelIdx].LabelEncodedBarcodeCount();
		}

		public string LabelEncodedBarcode(int labelIdx, int encodedBarcodeIndex)
		{
			return _datarows[labelIdx].LabelEncodedBarcode(encodedBarcodeIndex);
		}

		public string GetAllBarcodesOnLabel(int labelIdx, string delimiter)
		{
			var labelData = _datarows[labelIdx];
			string allBarcodes = string.Empty;
			// Every barcode is followed by the delimiter, including the last. Barcodes A and B
			// with ";" give "A;B;", and a label with no barcodes gives an empty string.
			for (int idx=0; idx< labelData.Label_AllBarcodeCount(); idx++)
			{
				var barcode = _datarows[labelIdx].Label_AllBarcode(idx);
				allBarcodes = allBarcodes + barcode + delimiter;
			}

			return allBarcodes;
		}

		public string LabelEPCDescription(int labelIdx)
		{
			return _datarows[labelIdx].EPCDescription;
		}
	}

	[ComVisible(false)]
	internal class DataAccessRow
	{
		List<string> _encodedBarcodes = new List<string>();
		List<string> _allBarcodes = new List<string>();

		public string LabelUID { get; set; }
		public DateTime LabelPrintDate { get; set; }
		public string LabelTID { get; set; }
		public string LabelEPC { get; set; }
		public string LabelUSER { get; set; }
		public Boolean LabelLoadedToERP { get; set; }
		public Boolean LabelWasSendedToServer { get; set; }
		public string EPCDescription { get; set; }

		public void AddLabelEncodedBarcode(string encBarcode)
		{
			_encodedBarcodes.Add(encBarcode);
		}

		public int LabelEncodedBarcodeCount()
		{
			return _encodedBarcodes.Count;
		}

		public string LabelEncodedBarcode(int index)
		{
			// An out-of-range index gives an empty string instead of an exception.
			if ((index < 0) || (index >= _encodedBarcodes.Count))
				return "";

			return _encodedBarcodes[index];
		}

		public void LabelClearEncodedBarcodes()
		{
			_encodedBarcodes.Clear();
		}

		/* Getting all barcodes on label */
		public void AddLabel_AllBarcode(string barcode)
		{
			_allBarcodes.Add(barcode);
		}

		public int Label_AllBarcodeCount()
		{
			return _allBarcodes.Count;
		}

		public string Label_AllBarcode(int index)
		{
			if ((index < 0) || (index >= _allBarcodes.Count))
				return "";

			return _allBarcodes[index];
		}

		public void Label_ClearAllBarcodes()
		{
			_allBarcodes.Clear();
		}
	}
}
