/*
 * Looks up application identifiers in the ai table of the SQLite file that TableLite manages.
 * GetAiInfo maps the row for one key into an AiTagInfo and falls back to the base class (null)
 * when no row matches. GetAiListDescriptions lists the rows with no Filter value, ordered by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Barcoding
{
    public class SqliteProvider : AiInfoProvider
    {
        public override AiTagInfo GetAiInfo(string aipreffix)
        {
            string command = "select * from ai where key = @key";

            var dict = TableLite.Select(command, new Dictionary<string, object> { { "@key", aipreffix } });
            if (dict != null && dict.Count > 0)
            {

                var ai = new AiTagInfo();
                // Integer columns come back as boxed Int64, which must be unboxed as Int64 before
                // narrowing to int. FncRequired is unboxed as decimal, so that column must come
                // back as decimal or the cast throws.
                ai.AddLength = (int)(Int64)dict["AddLength"];
                ai.ContentMaxLength = (int)(Int64)dict["ContentMaxLength"];
                ai.ContentMinLength = (int)(Int64)dict["ContentMinLength"];
                ai.FncReqired = (decimal)dict["FncRequired"] != 0;
                ai.Regex = dict["Regex"].ToString();
                ai.Description = dict["Description"].ToString();
                ai.Key = aipreffix;

                return ai;
            }
            else
                return base.GetAiInfo(aipreffix);
        }

        

        public override Dictionary<string, string> GetAiListDescriptions()
        {
            // isnull is SQLite's postfix form of IS NULL; SelectAll pairs each row's first column
            // with its second-to-last one.
            var dict = TableLite.SelectAll("select * from ai where Filter isnull order by key asc");
            return dict;
        }
    }
}
