/*
 * Gets one CIS from the call arguments through the DocumentConverter and asks the connector's
 * Service for its movement history. The list of CIS_HISTORY records is returned, converted as a
 * collection, under CisHistory.
 */
using System.Collections.Generic;
using Alnotor.Warehouse;
using Alnotor.Marcyronia.TrueApiService;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для получения истории движения марки у честного знака
    /// </summary>
    [InvokeMethod(Name = "ПолучитьИсторию")]
    public class InvokeGetCisHistory : InvokeCommon
    {
        [InvokeProperty(Name = "CisHistory", Required = false, PropertyType = InvokePropertyType.Result, Discription = "История движения КИ/КИЗ/КИТУ")]
        public object Data { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            string cis = this.MarcyroniaConnector.DocumentConverter.GetCis(args);
            List<CIS_HISTORY> history = this.MarcyroniaConnector.Service.GetCisHistory(cis);

            Data = Convertor.Instance.ConvertCollection(history);
        }
    }
}
