/*
 * Groups six small enums that describe an ordered product: how it is created, identified, marked,
 * received, released and serial-numbered. In each enum the first member is the zero default.
 */
namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    public enum OrderProductV1CreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    public enum OrderProductV1IdentificationType
    {
        PRINTED,
        GLUED,
        HINGED,
    }

    public enum OrderProductV1MarkingType
    {
        PRODUCT_PACKAGE,
        PRODUCT,
        PRODUCT_LABEL,
    }

    public enum OrderProductV1ReceiveMethodType
    {
        PHYSICAL,
        ELECTRONIC,
    }

    public enum OrderProductV1ReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    public enum OrderProductV1SerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }
}
