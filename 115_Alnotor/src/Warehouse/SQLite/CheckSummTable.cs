using System;
using System.Collections.Generic;
using System.Text;

using System.Data.SQLite;
using System.Data.Common;

namespace Alnotor.Warehouse.SQLite
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CheckSumTable
    {
        /// <summary>
        /// The connection comes from the caller. Commands run on it, but it is never closed here,
        /// and Close only drops this reference.
        /// </summary>
        SQLiteCustomConnection cnn;

        public CheckSumTable(SQLiteCustomConnection cnn) { this.cnn = cnn; }

        /// <summary>
        /// Закрытие таблици контроля сумм - без закрытия подключения к Базе данных
        /// </summary>
        public void Close()
        {
            cnn = null;
        }

        private void checkSummRow2(SQLiteDataReader reader, List<string> columns, ref int hc)
        {
            
            foreach (String c in columns)
            {
                var o = reader[c];
                if (o != null)
                {
                    var ho = o.GetHashCode();
                    // простая функция для ХЭШ
                    hc = hc * 314159 + ho;
                }
            }
           
        }


        private void checkSummRow(SQLiteDataReader reader, ref int hc)
        {
            
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var o = reader[i];
                if (o != null)
                {
                    var ho = o.GetHashCode();
                    // простая функция для ХЭШ
                    hc = hc * 314159 + ho;
                }
            }
        }

        /// <summary>
        /// Any exception while creating, executing or reading is logged and not rethrown. In that
        /// case successfully stays false and the calculator comes back holding the rows hashed so
        /// far, so callers must check the flag before using the result.
        /// </summary>
        public HashCodeDataReaderCalculator CheckSumm( string Query, out bool successfully)
        {
            HashCodeDataReaderCalculator retVal = new HashCodeDataReaderCalculator();
            successfully = false;

            try
            {
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = Query;
                    cmd.CommandType = System.Data.CommandType.Text;
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        retVal.Add(reader);
                    }
                }
            }
            catch(Exception e)
            {
                Log.Write(e);
                return retVal;
            }

            successfully = true;
            return retVal;
        }

        private string getFieldsString(string TableName)
        {
            string strqr = string.Format("PRAGMA table_info('{0}')", TableName.Replace("'", "''"));
            StringBuilder sb = new StringBuilder();

            using (var cmd = cnn.CreateCommand())
            {
                cmd.CommandText = strqr;
                cmd.CommandType = System.Data.CommandType.Text;
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        sb.AppendFormat("{0},", reader["name"]);
                    }
                }
            }

            if (sb.Length == 0) return null;

            return sb.ToString(0, sb.Length - 1);
        }

        private string getIdexesField(string IndexName)
        {
            string strqr = string.Format("PRAGMA index_info('{0}')", IndexName.Replace("'", "''"));
            StringBuilder sb = new StringBuilder();

            using (var cmd = cnn.CreateCommand())
            {
                cmd.CommandText = strqr;
                cmd.CommandType = System.Data.CommandType.Text;
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        sb.AppendFormat("{0},", reader["name"]);
                    }
                }
            }

            if (sb.Length == 0) return null;

            return sb.ToString(0, sb.Length - 1);
        }


        /// <summary>
        /// Метод по имени таблицы, от выбирает все строки данной таблицы в порядке уникального индекса (последнего найденного)
        /// Если нет индекса - просто выбор всей таблицы (стыдно, должен быть индекс)
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        private string getQuery(string TableName)
        {           
            string s = getFieldsString(TableName);
            if (s == null) return null;

            string strQuery = string.Format("Select {0} from [{1}]", s, TableName.Replace("]", "]]"));

            string strqr = string.Format("PRAGMA index_list('{0}')", TableName.Replace("'", "''"));
            // Ищем уникальный индекс - берем последний найденный для проверки
            string IndexName = null;

            using (var cmd = cnn.CreateCommand())
            {
                cmd.CommandText = strqr;
                cmd.CommandType = System.Data.CommandType.Text;
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (Convert.ToInt32(reader["unique"]) == 1)
                        {
                            IndexName = (string)reader["name"];
                        }
                    }
                }

                // Example: table Goods with columns id and title and a unique index on id gives
                // "Select id,title from [Goods] order by id". If no unique index is found, the
                // SELECT has no ORDER BY.
                if (IndexName != null)
                {
                    string f = getIdexesField(IndexName);
                    if (!String.IsNullOrEmpty(f)) strQuery += string.Format(" order by {0}", f);
                }
            }
            return strQuery;
        }


        
        public static ResultCheckSummTable GetCheckSummTable(SQLiteCustomConnection cnn, string TableName, string strQuery)
        {
            // создаем инстанс для возврата
            ResultCheckSummTable ret = new ResultCheckSummTable();

            try
            {
                
                var c = new CheckSumTable(cnn);

                if (strQuery == null) strQuery = c.getQuery(TableName);

                if (String.IsNullOrEmpty(strQuery)) return ret;

                ret.StrQuery = strQuery;

                ret.CheckSum = c.CheckSumm(strQuery, out ret.Successfully);

                c.Close();

                return ret;
            }
            catch(Exception e)
            { 
                ret.Successfully = false;
                throw e;
            }
        }

       
    }


    [System.Runtime.InteropServices.ComVisible(false)]
    // После выборки данных по таблице - ХЭШИРОВАНИЕ каждой строки 
    // Результат - 2 int - в сумме почти гарантируют неизменность данных по таблице!
    public class HashCodeDataReaderCalculator : HashCodeObjectsCalculator
    {
        public HashCodeDataReaderCalculator() : base() {}

        /// <summary>
        /// Hashes a byte array by content, because an array's own GetHashCode is per instance.
        /// Starting at 5381, each byte does h = 33h + b, since (h&lt;&lt;5)+h is 33h. For {1, 2}:
        /// 5381*33+1 = 177574, then 177574*33+2 = 5859944.
        /// </summary>
        private static int bytesHash(byte[] b)
        {
            int h = 5381;
            foreach (byte x in b) h = (h << 5) + h + x;
            return h;
        }

        /// <summary>
        /// Reads the reader to its end. Each value goes into hash1 when count is even and into
        /// hash2 when odd, and count advances per value, not per row. With three columns, row one
        /// feeds hash1, hash2, hash1 and row two feeds hash2, hash1, hash2. Because + binds tighter
        /// than ^, each step is ((h&lt;&lt;5)+h+(h&gt;&gt;27)) ^ hash.
        /// </summary>
        public void Add(SQLiteDataReader reader)
        {
            while (reader.Read())
            {
                int hash = 0;
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    var o = reader[i];
                    if (o == null)
                    {
                        // A null value hashes as the constant 5381, so it still changes the
                        // running hash and advances the even/odd slot.
                        hash = 5381;
                        Add(0, false); // чтобы знать - где был нулл
                    }
                    else if (o is byte[]) hash = bytesHash((byte[])o);
                    else hash = o.GetHashCode();
                    if ((count & 1) == 0)
                        hash1 = (hash1 << 5) + hash1 + (hash1 >> 27) ^ hash;
                    else
                        hash2 = (hash2 << 5) + hash2 + (hash2 >> 27) ^ hash;
                    count++;
                }
            }
        }
    }

    
}
