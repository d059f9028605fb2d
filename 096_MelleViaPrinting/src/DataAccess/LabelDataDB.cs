/*
 * Stores printed labels in a SQLite file under the common application data folder and reads them
 * back with optional filters. Each public method opens its own connection from GetConnectionString
 * and disposes it before returning. AddLabel writes one job row, one label row tied to it and the
 * label's two barcode lists. GetLabelRows builds a filtered query ordered by date, then runs two
 * more queries on the same connection for each label row to load its barcodes into a
 * DataAccessRow. Dates are stored as OLE Automation doubles, which is why every date goes through
 * ToOADate.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.IO;


namespace MelleVia.Printing.DataAccess
{
	internal class LabelDataDB
	{
		private static string DBName = "RFIDPrinterDB.db";

		public void SetLabelLoadedToERP(string labelUid)
		{
			using (var conn = new SQLiteConnection(GetConnectionString()))
			{
				conn.Open();

				using (var cmd = conn.CreateCommand())
				{
					// Marks every row with this uid; an unknown uid updates no row and raises no
					// error.
					cmd.CommandText = @"UPDATE Labels SET LoadedToERP = :pLoadedToERP
                                        WHERE (LabelUid = :pLabelUid)";
					cmd.Parameters.AddWithValue("pLoadedToERP", true);
					cmd.Parameters.AddWithValue("pLabelUid", labelUid);
					cmd.ExecuteNonQuery();
				}
			} 
		}

		/// <summary>
		/// Records a printed label, as the print side does: its print job (printer and document name), the label
		/// row under a new uid, the barcodes encoded in its tag and all the barcodes on it. A new base gets its tables
		/// from RFIDPrinterDB.sql beside this assembly. Returns the label's uid.
		/// </summary>
		public string AddLabel(RFIDLabel label, string[] encodedBarcodes, string[] allBarcodes)
		{
			// GetCommonAppPath creates only the parent folder, so the db subfolder is made here
			// before SQLite creates the file on open.
			Directory.CreateDirectory(Path.GetDirectoryName(GetDBPath()));
			// Format "N" gives 32 hex digits with no hyphens.
			string labelUid = Guid.NewGuid().ToString("N");
			using (var conn = new SQLiteConnection(GetConnectionString()))
			{
				conn.Open();

				using (var cmd = conn.CreateCommand())
				{
					// The schema script runs on every call, before the inserts that need its
					// tables.
					cmd.CommandText = File.ReadAllText(Path.Combine(
						Path.GetDirectoryName(new Uri(typeof(LabelDataDB).Assembly.CodeBase).LocalPath), "RFIDPrinterDB.sql"));
					cmd.ExecuteNonQuery();

					// last_insert_rowid() in the second statement is the JobID just inserted by
					// the first, which ties the label to its job.
					cmd.CommandText = @"INSERT INTO Job (PrinterName, JobName) VALUES (:pPrinterName, :pJobName);
                                        INSERT INTO Labels (JobID, LabelUid, PrintingDate, TID, EPC)
                                        VALUES (last_insert_rowid(), :pLabelUid, :pPrintingDate, :pTID, :pEPC)";
					cmd.Parameters.AddWithValue("pPrinterName", label.PrinterName);
					cmd.Parameters.AddWithValue("pJobName", label.DocumentName);
					cmd.Parameters.AddWithValue("pLabelUid", labelUid);
					// Stored as an OLE Automation double, matching the comparisons in
					// GetLabelRows.
					cmd.Parameters.AddWithValue("pPrintingDate", label.PrintedAt.ToOADate());
					cmd.Parameters.AddWithValue("pTID", label.TID);
					cmd.Parameters.AddWithValue("pEPC", label.EPC);
					cmd.ExecuteNonQuery();
					// After both statements the last inserted row is the label, so this is its
					// LabelID, the key for its barcode rows.
					long labelID = conn.LastInsertRowId;

					AddBarcodes("LabelEncBarcodes", labelID, encodedBarcodes, conn);
					AddBarcodes("LabelAllBarcodes", labelID, allBarcodes, conn);
				}
			}
			return labelUid;
		}

		void AddBarcodes(string table, long labelID, string[] barcodes, SQLiteConnection conn)
		{
			// A null array writes nothing, and each barcode becomes its own row. The table name is
			// joined into the SQL text; AddLabel passes only its two fixed names.
			foreach (var barcode in barcodes ?? new string[0])
			{
				using (var cmd = conn.CreateCommand())
				{
					cmd.CommandText = "INSERT INTO " + table + " (LabelID, Barcode) VALUES (:pLabelID, :pBarcode)";
					cmd.Parameters.AddWithValue("pLabelID", labelID);
					cmd.Parameters.AddWithValue("pBarcode", barcode);
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Appends to rows without clearing them; LabelData clears the list before calling.
		/// </summary>
		public void GetLabelRows(string printerName, string jobName,
			DateTime startDate, DateTime endDate, bool onlyNotLoadedToERP, List<DataAccessRow> rows)
		{
			using (var conn = new SQLiteConnection(GetConnectionString()))
			{
				conn.Open();
				
				using (var cmd = conn.CreateCommand())
				{
					var sql = @"SELECT Labels.LabelUid AS LabelUid
                                        ,Labels.PrintingDate AS PrintingDate
                                        ,IFNULL(Labels.TID, '') AS TID
                                        ,IFNULL(Labels.EPC, '') AS EPC
                                        ,Labels.LoadedToERP AS LoadedToERP
                                        ,LabelID AS LabelID
                                        ,IFNULL(Labels.EPCDescription, '') AS EPCDescription
                                        FROM
                                        Labels
                                        INNER JOIN Job
                                        ON Labels.JobID = Job.JobID";

					var condition = "";
					if (onlyNotLoadedToERP)
					{
						condition = AddCondition(condition, "LoadedToERP = :pLoadedToERP");
					}

					if (!string.IsNullOrEmpty(printerName))
					{
						condition = AddCondition(condition, @"Job.PrinterName = :pPrinterName");
					}

					if (!string.IsNullOrEmpty(jobName))
					{
						condition = AddCondition(condition, @"JobName = :pJobName");
					}

					// A zero OLE date means no bound. Both bounds are inclusive, so a label
					// printed exactly at startDate is returned.
					if (startDate.ToOADate() != 0)
					{
						condition = AddCondition(condition, "PrintingDate >= :pPrintingDateLow");
					}

					if (endDate.ToOADate() != 0)
					{
						condition = AddCondition(condition, "PrintingDate <= :pPrintingDateHigh");
					}

					if (!string.IsNullOrEmpty(condition))
					{
						sql += " WHERE " + condition;
					}

					sql += " ORDER BY PrintingDate";

					cmd.CommandText = sql;

					// Parameters are added under the same tests as the conditions above, so every
					// placeholder in the SQL gets a value.
					if (onlyNotLoadedToERP)
					{
						// false selects labels not yet marked, the opposite of the value
						// SetLabelLoadedToERP writes.
						cmd.Parameters.AddWithValue("pLoadedToERP", false);
					}

					if (!string.IsNullOrEmpty(printerName))
					{
						cmd.Parameters.AddWithValue("pPrinterName", printerName);
					}

					if (!string.IsNullOrEmpty(jobName))
					{
						cmd.Parameters.AddWithValue("pJobName", jobName);
					}

					if (startDate.ToOADate() != 0)
					{
						cmd.Parameters.AddWithValue("pPrintingDateLow", startDate.ToOADate());
					}

					if (endDate.ToOADate() != 0)
					{
						cmd.Parameters.AddWithValue("pPrintingDateHigh", endDate.ToOADate());
					}

					using (SQLiteDataReader rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							// Column 5 is LabelID, the key into the barcode tables.
							int labelID = rdr.GetInt32(5);
							var labelData = ReadDataRowCommon(rdr);
							// Both barcode queries run on the same connection while the outer
							// reader is still open.
							ReadDataRowBarcodes(labelID, labelData, conn);
							ReadAllBarcodes(labelID, labelData, conn);
							rows.Add(labelData);
						}
					}
				}
			}
		}

		/// <summary>
		/// The first condition is returned bare, and each later one is appended after AND in
		/// parentheses. Example: the ERP and printer filters give "LoadedToERP = :pLoadedToERP AND
		/// (Job.PrinterName = :pPrinterName) ".
		/// </summary>
		string AddCondition(string condition, string addCondition)
		{
			if (string.IsNullOrEmpty(condition))
				return addCondition;

			return condition + " AND (" + addCondition + ") ";
		}

		/// <summary>
		/// Column order follows the SELECT in GetLabelRows. TID, EPC and EPCDescription pass
		/// through IFNULL, so the GetString calls for them never meet a null.
		/// </summary>
		DataAccessRow ReadDataRowCommon(SQLiteDataReader rdr)
		{
			var row = new DataAccessRow();
			row.LabelUID = rdr.GetString(0);
			row.LabelPrintDate = DateTime.FromOADate(rdr.GetDouble(1));
			row.LabelTID = rdr.GetString(2);
			row.LabelEPC = rdr.GetString(3);
			row.LabelLoadedToERP = rdr.GetBoolean(4);
			row.LabelWasSendedToServer = rdr.GetBoolean(5);
			row.EPCDescription = rdr.GetString(6);

			return row;
		}

		void ReadDataRowBarcodes(int labelID, DataAccessRow row, SQLiteConnection conn)
		{
			using (SQLiteCommand labelBarcodeCmd = conn.CreateCommand())
			{
				labelBarcodeCmd.CommandText =
					@"SELECT Barcode FROM LabelEncBarcodes WHERE LabelID = :pLabelID";
				labelBarcodeCmd.Parameters.AddWithValue("pLabelID", labelID);

				using (SQLiteDataReader barcodeRdr = labelBarcodeCmd.ExecuteReader())
				{
					while (barcodeRdr.Read())
					{
						var enBarcode = barcodeRdr.GetString(0);
						row.AddLabelEncodedBarcode(enBarcode);
					}
				}
			}
		}

		void ReadAllBarcodes(int labelID, DataAccessRow row, SQLiteConnection conn)
		{
			using (var cmd = conn.CreateCommand())
			{
				cmd.CommandText = @"SELECT Barcode 
                    FROM LabelAllBarcodes
                    WHERE LabelID = @pLabelID";
				cmd.Parameters.AddWithValue("pLabelID", labelID);

				using (var rdr = cmd.ExecuteReader())
				{
					while (rdr.Read())
					{
						row.AddLabel_AllBarcode(rdr.GetString(0));
					}
				}
			}
		}

		static string GetConnectionString()
		{
			// UseUTF16Encoding makes a newly created database store its text as UTF-16.
			return string.Format("Data Source={0};Version=3;UseUTF16Encoding=True;",
				GetDBPath());
		}

		static string GetCommonAppPath()
		{
			string commonAppPath = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				@"Alnotor\RFIDPrinter");
			// A failure to create the folder is ignored, and the path is returned either way.
			if (!Directory.Exists(commonAppPath))
			{
				try
				{
					Directory.CreateDirectory(commonAppPath);
				}
				catch
				{
					
				}
			}
			
			return commonAppPath;
		}

		internal static string GetDBPath()
		{
			// Gives <common app data>\Alnotor\RFIDPrinter\db\RFIDPrinterDB.db. The db subfolder is
			// not created here.
			return Path.Combine(GetCommonAppPath(), @"db\" + DBName);
		}
	}
}
