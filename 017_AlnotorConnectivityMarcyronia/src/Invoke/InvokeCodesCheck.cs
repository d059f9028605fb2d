/*
 * Checks codes: a request document built from the call arguments goes to the service, and the
 * codes in its response are converted into a collection published under the CodeInfo result name.
 */
namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПроверитьКоды")]
    class InvokeCodesCheck : InvokeCommon
    {
        [InvokeProperty(Name = "CodeInfo", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Информация о продукте/марке")]
        public object Data { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            var document = MarcyroniaConnector.DocumentConverter.GetCodesRequestDocument(args);
            var response = MarcyroniaConnector.Service.CodesCheck(document);
            Data = Convertor.Instance.ConvertCollection(response.Codes);
            return;
        }
    }
}
