/*
 * Declares five separate dropout reason enums, each with the same three members, DEFECT, EXPIRY
 * and OTHER, in the same order, so their numeric values match one to one. Because they are
 * distinct types, a value of one needs a cast to become another.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum DropoutReportDtoLightDropoutReason
    {
        DEFECT,
        EXPIRY,
        OTHER,
    }

    public enum DropoutReportDtoPerfumDropoutReason
    {
        DEFECT,
        EXPIRY,
        OTHER,
    }

    public enum DropoutReportDtoPharmaDropoutReason
    {
        DEFECT,
        EXPIRY,
        OTHER,
    }

    public enum DropoutReportDtoPhotoDropoutReason
    {
        DEFECT,
        EXPIRY,
        OTHER,
    }

    public enum DropoutReportDtoTiresDropoutReason
    {
        DEFECT,
        EXPIRY,
        OTHER,
    }
}
