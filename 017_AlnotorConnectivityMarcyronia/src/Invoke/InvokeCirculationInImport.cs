/*
 * Handles ВвестиВОборотИмпорт by building an import circulation-in document from the arguments and
 * sending it. Unlike the strategy-based commissioning calls, it sends directly and reports the
 * service's identifier.
 */
using Alnotor.Connectivity.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel.Models;
using Alnotor.Warehouse;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Connectivity.Marcyronia.Commands;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.General;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "ВвестиВОборотИмпорт")]
internal class InvokeCirculationInImport : InvokeCommon
{
    [InvokeProperty(Name = "DocID", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Идентификатор созданного документа")]
    public string DocID { get; set; }

    protected override void InvokeInternal(InvokeArgs args)
    {
        var document = MarcyroniaConnector.DocumentConverter.CreateCirculationInImport(args);

        // The identifier returned by SendDocument becomes DocID. Exceptions from conversion or
        // sending reach the caller unchanged.
        DocID = MarcyroniaConnector.Service.SendDocument(document);
    }
}
