/*
 * Handles ПроверитьСвязьСУЗ by calling the service's SUZ connection check with 3000 as given. The
 * outcome is signalled by that call alone.
 */
using Alnotor.Connectivity.Invoke.Exceptions;
using Alnotor.Marcyronia.Domain;
using Alnotor.Marcyronia;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "ПроверитьСвязьСУЗ")]
internal class InvokeCheckConnectionSUZ : InvokeCommon
{
    protected override void InvokeInternal(Warehouse.InvokeArgs args)
    {
        this.MarcyroniaConnector.Service.CheckSUZConnection(3000);
    }
}
