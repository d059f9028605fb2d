/*
 * Two rejection kinds whose names match two members of CodeStatusEnum.
 */
namespace Alnotor.Marcyronia.SUZModel
{
    public enum RejectionTypeEnum
    {
        REJECTED,

        DROPPED_OUT
    }
}
