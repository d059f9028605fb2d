/*
 * Returns a batch of stored codes to the Created state in connector storage. The codes are read
 * from the CIS field of each row in the CisList argument.
 */
using System;
using System.Collections.Generic;

using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "УдалитьВременныеСтроки")]
    class InvokeReleaseLines : InvokeCommon
    {
        private const string CisList = "CisList";

        #region Overrides of InvokeBase

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            if (!args.Contains(CisList))
            {
                throw new ArgumentNullException("Отсутстсует параметр: CisList");
            }

            // The "as" cast gives null when the argument is not a RowCollection, and that case is
            // reported just below.
            var rows = args.GetArg(CisList) as RowCollection;
            if (rows == null)
            {
                throw new ArgumentException("Параметр CisList не является типом RowCollection");
            }

            var cis = new List<string>();
            foreach (var row in rows)
            {
                // Rows whose CIS is missing, empty or not a string are skipped.
                var cis1 = row.GetField("CIS") as string;
                if (!String.IsNullOrEmpty(cis1))
                    cis.Add(cis1);
            }

            // Unlike the single-line version, this does not check how many records were updated.
            MarcyroniaConnector.Storage.SetRecordsState(cis, CISStatus.Created.ToString());
        }

        #endregion
    }
}
