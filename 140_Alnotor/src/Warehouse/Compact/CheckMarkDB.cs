/*
 * Reads mark-check records from a SQL Server Compact database file. Every public method opens its
 * own connection and turns rows of the [check] table into CheckMarkResult objects through
 * _getResultRow. GetLastCheckMarkScan also looks for a job result in the [jobs] table, keyed by a
 * job code derived from the scan's PDF417 text. It merges that job result with the scan's fields,
 * and the scan's values win. The constructor throws if the file does not exist. Lookups of the
 * extra job data log their failures and fall back to the plain scan.
 */
using System;
using System.Text;
using System.IO;

using System.Data.SqlServerCe;

namespace Alnotor.Warehouse.Compact
{
	public class CheckMarkDB
	{
		private string _dbFileName;

		#region Сообщения пользователю

		/// <summary>
		/// Thrown when no row with Status 2 can be found.
		/// </summary>
		private string EMPTY_DB_ERROR = LR.Get("The database of verified brands is empty.");

		#endregion

		public CheckMarkDB(string dbFileName)
		{
			_init(dbFileName);
		}

		private string GetConnectionString()
		{
			// Exclusive mode keeps other connections off the file while one is open. Each method
			// here closes its connection before returning.
			return String.Format("Data Source = '{0}';mode=Exclusive;", _dbFileName);
		}

		private void _init(string dbFileName)
		{
			_dbFileName = dbFileName;
			// Fails at construction, so every later method can assume the file existed when the
			// object was created.
			if (!File.Exists(_dbFileName)) throw new Exception(LR.Get("CheckMark data is not available."));
		}



		public CheckMarkResult GetLastCheckMarkScan()
		{

			CheckMarkResult res = null;



			using (SqlCeConnection conn = new SqlCeConnection(GetConnectionString()))
			{

				conn.Open();
				using (SqlCeCommand cmd = conn.CreateCommand())
				{
					// Takes the row with the highest id among those with Status 2.
					cmd.CommandText =
						"SELECT TOP(1) id, scandate, pdf, dm, status, resdate, rescount, nid, result " +
						"FROM [check] " +
						"WHERE Status = 2 " +
						"ORDER BY id DESC";

					using (SqlCeDataReader rdr = cmd.ExecuteReader())
					{
						if (!rdr.Read())
						{
							throw new Exception(EMPTY_DB_ERROR);
						}

						//обрабатываем считанную строку
						res = _getResultRow(rdr);

					}
				}


			}

			if (res == null)
			{
				throw new Exception(EMPTY_DB_ERROR);
			}

			//пробуем дополнить данными из десктопной базы
			if (!String.IsNullOrEmpty(res.Pdf))
			{

				// The job result serves as the base, and the scan's own fields are copied over it.
				// Fields found only in the job result are therefore added, while the scan's values
				// take precedence for shared keys.
				var newres = GetBasicMarkInfoResult(res.Pdf);
				if (newres != null)
				{
					newres.UpdateNewFields(res.Result);

					res.Result = newres;
				}

			}

			return res;
		}

		/// <summary>
		/// Returns null when the [jobs] table is absent, when no job result is found, or when
		/// anything throws. Failures are logged instead of propagated.
		/// </summary>
		private GetMarkInfoResult GetBasicMarkInfoResult(string pdf417)
		{

			try
			{
				if (!IsTableExists("jobs")) return null;

				var jr = GetBasicJobResultString(pdf417);
				if (String.IsNullOrEmpty(jr)) return null;

				var cmr = GetMarkInfoResult.LoadFromString(jr);
				return cmr;
			}
			catch (Exception ex)
			{
				Log.Write("GetBasicCheckMarkResult", ex);
				return null;
			}

		}


		private bool IsTableExists(string tableName)
		{

			try
			{
				using (SqlCeConnection conn = new SqlCeConnection(GetConnectionString()))
				{
					conn.Open();
					using (SqlCeCommand cmd = conn.CreateCommand())
					{
						cmd.CommandText =
							"SELECT 1 FROM Information_Schema.Tables WHERE TABLE_NAME = @tableName";

						cmd.Parameters.AddWithValue("tableName", tableName);


						var res = cmd.ExecuteScalar();

						// ExecuteScalar returns null when the query finds no row, which means the
						// table does not exist.
						return (res != null);

					}


				}

			}
			catch (Exception ex)
			{
				Log.Write("IsTableExists", ex);
				return false;
			}
		}



		private string GetBasicJobResultString(string pdf417)
		{
			try
			{
				// An empty job code means there is nothing to look up, so "" is returned.
				var jobcode = CheckMarkBarcode.GetCheckMarkJobCode(pdf417);
				if (String.IsNullOrEmpty(jobcode)) return "";

				return GetBasicJobResultStringByJobCode(jobcode);

			}
			catch (Exception ex)
			{
				Log.Write("GetBasicJobResult", ex);
				return "";
			}

		}

		private string GetBasicJobResultStringByJobCode(string jobcode)
		{


			using (SqlCeConnection conn = new SqlCeConnection(GetConnectionString()))
			{

				conn.Open();
				using (SqlCeCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText =
						"SELECT jobresult FROM [jobs] where jobcode = @jobcode";

					// A null job code is sent as "", so the query simply matches nothing.
					cmd.Parameters.AddWithValue("jobcode", jobcode ?? "");

					using (SqlCeDataReader rdr = cmd.ExecuteReader())
					{
						if (!rdr.Read())
						{
							return "";
						}

						//обрабатываем считанную строку
						var jr = rdr.GetString(0);


						return jr;

					}
				}


			}



		}


		/// <summary>
		/// Returns the newest Status 2 row for this PDF417 text, ordered by scan date, and throws
		/// when there is none. Unlike GetLastCheckMarkScan, it does not merge in [jobs] data.
		/// </summary>
		public CheckMarkResult GetCheckMarkByPdf(string pdf)
		{
			using (SqlCeConnection conn = new SqlCeConnection(GetConnectionString()))
			{

				conn.Open();
				using (SqlCeCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText =
						"SELECT TOP(1) id, scandate, pdf, dm, status, resdate, rescount, nid, result " +
						"FROM [check] " +
						"WHERE (Status = 2) AND (pdf = @pdf) " +
						"ORDER BY scandate DESC";

					cmd.Parameters.AddWithValue("pdf", pdf ?? "");

					using (SqlCeDataReader rdr = cmd.ExecuteReader())
					{
						if (!rdr.Read())
						{
							throw new Exception(LR.Get("No brand data available"));
						}

						//обрабатываем считанные строки
						return _getResultRow(rdr);

					}
				}


			}

		}


		/// <summary>
		/// Writes every row of [check], whatever its status, newest scan first, as one collection
		/// serialized to the given file.
		/// </summary>
		public void ExportAllToXml(string xmlFileName)
		{
			using (SqlCeConnection conn = new SqlCeConnection(GetConnectionString()))
			{

				conn.Open();
				using (SqlCeCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText =
					"SELECT id, scandate, pdf, dm, status, resdate, rescount, nid, result FROM [check] ORDER BY scandate DESC";


					var res = new CheckMarkResultCollection();

					using (SqlCeDataReader rdr = cmd.ExecuteReader())
					{

						while (rdr.Read())
						{

							//обрабатываем считанные строки
							var row = _getResultRow(rdr);
							res.Add(row);
						}

					}

					Alnotor.DataCollection.DataExchanging.Serializer.Serialize(res, xmlFileName);
				}


			}
		}

		/// <summary>
		/// Only dm may be NULL; it maps to "". A NULL in any other column makes its direct cast
		/// throw. The result JSON is parsed right away, so malformed JSON fails here.
		/// </summary>
		private CheckMarkResult _getResultRow(SqlCeDataReader rdr)
		{
			CheckMarkResult csr = new CheckMarkResult();
			csr.Id = (int)rdr["id"];
			csr.ScanDate = (DateTime)rdr["scandate"];
			csr.Pdf = (string)rdr["pdf"];
			csr.Dm = (rdr["dm"] is DBNull) ? "" : (string)rdr["dm"];
			csr.Status = (int)rdr["status"];
			csr.ResultDate = (DateTime)rdr["resdate"];
			csr.ResultCount = (int)rdr["rescount"];
			csr.Nid = (int)rdr["nid"];
			csr.RawResult = (string)rdr["result"];

			csr.Result = GetMarkInfoResult.LoadFromString(csr.RawResult);

			return csr;
		}


	}
}
