/*
 * Reads the product group from the call arguments through the DocumentConverter and asks the
 * connector's Service for the places of activity for that group. They are returned, converted as a
 * collection, under ManufactureInfo.
 */
using Alnotor.Warehouse;
using Alnotor.Marcyronia.SUZ.SUZV3;
using Alnotor.Marcyronia.SUZ.SUZV3.Model;
using Alnotor.Marcyronia.CDN;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для получения множества значений обхекта «Место осуществления деятельности»
    /// </summary>
    [InvokeMethod(Name = "ПолучитьМестаДеятельности")]
    public class InvokeGetManufactureInfo : InvokeCommon
    {
        [InvokeProperty(Name = "ManufactureInfo", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Информация о местах осуществления деятельности")]
        public object Data { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {

            string productGroup = this.MarcyroniaConnector.DocumentConverter.GetProductGroup(args);

            var resp2 = this.MarcyroniaConnector.Service.GetManufactureInfo(productGroup);
            Data = Convertor.Instance.ConvertCollection(resp2);
        }
    }
}
