using System;

namespace Alnotor
{
    /// <summary>
    /// Where a member marked with IntellisenseAttribute is offered. Flags: a member is shown in a
    /// context when its value holds every bit of that context.
    /// </summary>
    [Flags]
    public enum ContextInfo
    {
        Client = 0x1,
        Server = 0x2,
        WarehouseScript = 0x4,
        ProcessCollection = 0x8,
        Applications = 0x10,
        Procedure = 0x20,
        Workflow = 0x40,
        InCode = 0x80,
        Global = 0x100,
        Device = 0x200,
        BarcodeDecoding = 0x400,
        CLR = 0x800,
        Internal = 0x1000,
        CreateClrObject = 0x2000,
        opAll = Client | Server | WarehouseScript | ProcessCollection | Applications | Procedure | Workflow,
        All = 0x7FFFFFFF
    }
}
