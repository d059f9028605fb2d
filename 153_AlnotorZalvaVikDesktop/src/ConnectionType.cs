/*
 * Numbered connection kinds, with Unknown as zero, the enum's default value.
 */
namespace Alnotor.ZalvaVik.Desktop
{
    public enum ConnectionType
    {
        Unknown = 0,
        OneC = 1,
        OLE_COM = 2,
        TXT_CSV = 3,
        REST = 4,
        BITRIX = 5,
    }
}
