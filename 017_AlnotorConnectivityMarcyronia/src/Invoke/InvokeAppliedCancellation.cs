/*
 * Handles the external call named СписаниеПеремаркировка by building an applied-cancellation
 * document from the arguments and sending it through the connector's service. Unlike some sibling
 * calls, this class is public.
 */
using Alnotor.Connectivity.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel.Models;
using Alnotor.Warehouse;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Marcyronia.TrueApiService;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "СписаниеПеремаркировка")]
public class InvokeAppliedCancellation : InvokeCommon
{
    [InvokeProperty(Name = "DocID", Required = true, PropertyType = InvokePropertyType.Result, 
        Discription = "Идентификатор созданного документа")]
    public string DocumentId { get; set; }

    protected override void InvokeInternal(InvokeArgs invokeArgs)
    {
        var doc = MarcyroniaConnector.DocumentConverter.CreateAppliedCancellation(invokeArgs);
        // DocID receives the identifier returned by SendDocument. An exception from the converter
        // or the send reaches the caller unchanged.
        DocumentId = MarcyroniaConnector.Service.SendDocument(doc);
    }
}
