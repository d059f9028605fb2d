/*
 * Handles ПроверитьПодпись by passing the CertThumb argument to the service's signature check. The
 * result shows only in whether that call throws.
 */
using Alnotor.Connectivity.Invoke.Exceptions;
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Warehouse;
using Alnotor.Marcyronia.Domain;
using Alnotor.Marcyronia.ISMP.ISMPModel;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "ПроверитьПодпись")]
internal class InvokeCheckSing : InvokeCommon
{
    protected override void InvokeInternal(InvokeArgs invokeArgs)
    {
        this.MarcyroniaConnector.Service.CheckSign(invokeArgs.GetString("CertThumb"));
    }
}
