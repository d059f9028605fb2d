/*
 * Builds a circulation-in-import document from the call arguments and sends it through the
 * connector's service. The identifier the service returns is published as the DocID result, and
 * any failure propagates to InvokeCommon.Invoke, which reports it.
 */
namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ВвестиВОборотИмпортФТС")]
    class InvokeCirculationInImportFTS : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Идентификатор созданного документа")]
        public string DocID { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            var document = MarcyroniaConnector.DocumentConverter.CreateCirculationInImportFTS(args);
            DocID = MarcyroniaConnector.Service.SendDocument(document);
            return;
        }
    }
}
