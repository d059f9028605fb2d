/*
 * Lists six data source kinds with explicit values 0 to 5; Unknown is the default.
 */
namespace Alnotor.Platform.Data
{
    public enum SourceType
    {
        Unknown = 0x00,

        Device = 0x01,

        Server = 0x02,

        Erp = 0x03,

        Document = 0x04,

        User = 0x05
    }
}
