/*
 * One drop reason, DEFECT, which is also the default value 0.
 */
namespace Alnotor.Marcyronia.SUZModel
{
    public enum DroppedReasonEnum
    {
        DEFECT,
    }
}
