/*
 * Handles ПроверитьСвязьИСМП by asking the service whether the connection works. A false answer
 * becomes an exception, so success is signalled only by returning normally.
 */
using System;
using Alnotor.Connectivity;
using Alnotor.Connectivity.Invoke.Exceptions;
using Alnotor.Marcyronia.Domain;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "ПроверитьСвязьИСМП")]
internal class InvokeCheckConnectionISMP : InvokeCommon
{
    protected override void InvokeInternal(Warehouse.InvokeArgs args)
    {
        if (this.MarcyroniaConnector.Service.CheckConnection() == false)
        {
            throw new Exception("Нет подключения к ГИС МТ");
        }
    }
}
