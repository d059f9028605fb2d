/*
 * Carries one stock record from a warehouse query and turns it into a warehouse Row. Records come
 * either from a parsed dictionary response, through ParseArmQuery and the dictionary constructor,
 * or from the service call in GetResQueryARM. That call fills only barcode, alcohol code, name,
 * form A and form B. GetRowsFromQuery chains the service call with ToRow, which writes only the
 * fields that are set. Callers of ParseArmQuery and GetResQueryARM get an object back and must
 * type-test it.
 */
using Alnotor.ArmEgaisClasses.ArmEgaisService;
using Alnotor.Egais;
using System;
using System.Collections.Generic;

namespace SmartsExchange
{
    public class ResultQuery
    {
        public string barcode;
        public string id;
        public string alcode;
        public string alcname;
        public string boxnumber;
        public string parent_boxnumber;
        public string datamatrix;
        public string ean13;
        public string forma;
        public string formb;
        public DateTime? bottling_date;
        public string serial_number;
        public int? quantity;

        /// <summary>
        /// Text fields become null when the value is absent or not a string. bottling_date and
        /// quantity are parsed from strings and stay null when absent or unparsable, for example
        /// "12a".
        /// </summary>
        public ResultQuery(Dictionary<string, object> res)
        {
            barcode = res.GetValueOrNull("barcode") as string;
            id = res.GetValueOrNull("id") as string;
            alcode = res.GetValueOrNull("alcode") as string;
            alcname = res.GetValueOrNull("alcname") as string;
            boxnumber = res.GetValueOrNull("boxnumber") as string;
            parent_boxnumber = res.GetValueOrNull("parent_boxnumber") as string;
            datamatrix = res.GetValueOrNull("datamatrix") as string;
            ean13 = res.GetValueOrNull("ean13") as string;
            forma = res.GetValueOrNull("forma") as string;
            formb = res.GetValueOrNull("formb") as string;
            var bdate = res.GetValueOrNull("bottling_date") as string;
            if( bdate != null) {
                DateTime date;
                if (DateTime.TryParse(bdate, out date))
                    bottling_date = date;
            }

            
            // Unlike the as casts above, this direct cast throws InvalidCastException if the value
            // is present but is not a string.
            serial_number = (string)res.GetValueOrNull("serial_number");
            var q = res.GetValueOrNull("quantity") as string;
            if (q != null) {
                int i;
                if (int.TryParse(q, out i))
                    quantity = i;
            }

        }

        public ResultQuery() { }


        /// <summary>
        /// Returns a single ResultQuery when "rest" is one dictionary. Returns a
        /// List&lt;ResultQuery&gt; when "rest" is a list, skipping entries that are not
        /// dictionaries. Returns false when "rests" is not a dictionary, and null otherwise. A
        /// missing "rests" or "rest" key throws KeyNotFoundException from the indexer.
        /// </summary>
        public static object ParseArmQuery(Dictionary<string, object> resQury)
        {
            var recs = resQury["rests"] as Dictionary<string, object>;
            if (recs == null)
                return false;
            var rec = recs["rest"];
            if (rec is Dictionary<string, object>) {
                return new ResultQuery(rec as Dictionary<string, object>);
            }
            else if (rec is List<object>) {
                var list = rec as List<object>;
                var retList = new List<ResultQuery>();
                foreach (var item in list) {
                    if( item is Dictionary<string, object> ) {
                        var iteratorObj = item as Dictionary<string, object>;
                        retList.Add(new ResultQuery(iteratorObj));
                    }

                }
                return retList;
            }
            return null;
        }

        /// <summary>
        /// Nulls are skipped. A null DateTime? or int? boxes to null, so an unset date or quantity
        /// is also left out of the row.
        /// </summary>
        private void AddField(string fieldName, object value, Alnotor.Warehouse.Row row)
        {
            if (value != null) {
                row.Fields.Add(fieldName, value);
            }
        }
        public Alnotor.Warehouse.Row ToRow()
        {
            Alnotor.Warehouse.Row row = new Alnotor.Warehouse.Row();

            AddField("АлкоПДФ", barcode, row);
            AddField("АлкоКод", alcode, row);
            AddField("Коробка", boxnumber, row);
            AddField("Палета", parent_boxnumber, row);
            AddField("ЕАН", ean13, row);
            AddField("ФА", forma, row);
            AddField("ФБ", formb, row);
            AddField("ДатаРозлива", bottling_date, row);
            AddField("АлкоНаим", alcname, row);
            AddField("Количество", quantity, row);
            AddField("СкладСерия", serial_number, row);
            return row;
        }



        /// <summary>
        /// The service's records as a List&lt;ResultQuery&gt;, or null when it returns none.
        /// </summary>
        public static object GetResQueryARM(WarehouseClient client, string param, string value)
        {
            // Each service item becomes a record with only five fields set. Box, date, quantity
            // and the rest stay null, so ToRow omits them.
            var queryRQ = new queryRestsRequest() { param = param, value = value };
            var res = client.queryRests(queryRQ);
            if (res == null || res.Length == 0)
                return null;
            var retList = new List<ResultQuery>();
            foreach (var item in res)
                retList.Add(new ResultQuery() { barcode = item.barcode, alcode = item.alcode, alcname = item.alcname, forma = item.formaId, formb = item.formbId });
            return retList;


        }

        /// <summary>
        /// When the service returns no records, the result is an empty collection rather than null.
        /// </summary>
        public static Alnotor.Warehouse.RowCollection GetRowsFromQuery(WarehouseClient client, string param, string value)
        {
            var rows = new Alnotor.Warehouse.RowCollection();
            var resqr = GetResQueryARM(client, param, value);
            if (resqr is ResultQuery) {
                var res = resqr as ResultQuery;
                rows.Add(res.ToRow());
            }
            if (resqr is List<ResultQuery>) {
                var results = resqr as List<ResultQuery>;
                foreach (var item in results)
                    rows.Add(item.ToRow());
            }
            return rows;
        }
    }
}
