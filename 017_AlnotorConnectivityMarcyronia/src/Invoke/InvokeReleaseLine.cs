/*
 * Returns one stored code, named by the Cis argument, to the Created state in connector storage.
 */
using System;

using Alnotor.Marcyronia.General.GeneralModel;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "УдалитьВременнуюСтроку")]
    class InvokeReleaseLine : InvokeCommon
    {
        const string Cis = "Cis";
        #region Overrides of InvokeBase

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            if (!args.Contains(Cis)) throw new ArgumentNullException("Отсутстсует параметр: Cis");
            // SetRecordState returns a count, and a result of zero or less raises an exception.
            if (MarcyroniaConnector.Storage.SetRecordState(args.GetArg(Cis), CISStatus.Created.ToString()) <= 0)
                throw new Exception("Строка не удалена");
        }
        #endregion
    }
}
