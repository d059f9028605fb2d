/*
 * Lists four content kinds; values 0 to 3 come from declaration order, so reordering changes them.
 */
namespace Alnotor.Connectivity.CloudLite
{
    public enum ContentTypeEnum
    {
        ToDevice,

        FromDevice,

        PublicKey,

        Root
    }
}
