/*
 * Command codes are sent as the first four bytes of every frame, so their numbers are part of the
 * wire format. The receive thread drops KeepAlive frames before they reach handlers.
 */
namespace Alnotor.Warehouse.Compact.Network
{
    public enum MessageCommand : int
    {
        Unknown = 0,
        Connect = 1,
        ConnectAccept = 2,
        ConnectReject = 3,

        ObjectFieldGet = 4,
        ObjectFieldSet = 5,

        ObjectPropertyGet = 6,
        ObjectPropertySet = 7,

        SetActionSessionValue = 8,
        Flow = 9,
        ActionBegin = 10,

        DocumentTypeAdd = 11,
        DocumentTypeMove = 12,
        DocumentTypeRemove = 13,

        ActionAdd = 14,
        ActionMove = 15,
        ActionRemove = 16,

        DocumentGet = 17,
        DocumentSet = 18,

        Step = 19,

        EnvironmentGet = 20,
        EnvironmentSet = 21,

        ActionSet = 22,

        DocumentTypeSet = 23,

        WorkflowFinished = 24,

        Log = 254,

        KeepAlive = 255
    }
}
