/*
 * Handles the external call named СписаниеКМ by building a cancellation document from the call's
 * arguments and sending it through the connector's service.
 */
using Alnotor.Connectivity.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel.Models;
using Alnotor.Warehouse;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Marcyronia.TrueApiService;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "СписаниеКМ")]
public class InvokeCancellation : InvokeCommon
{
    [InvokeProperty(Name = "DocID", Required = true, PropertyType = InvokePropertyType.Result,
        Discription = "Идентификатор созданного документа")]
    public string DocumentId { get; set; }

    protected override void InvokeInternal(InvokeArgs invokeArgs)
    {
        var doc = MarcyroniaConnector.DocumentConverter.CreateCancellation(invokeArgs);
        // The identifier returned by SendDocument becomes the DocID result. Conversion or send
        // errors propagate before it is set.
        DocumentId = MarcyroniaConnector.Service.SendDocument(doc);
    }
}
