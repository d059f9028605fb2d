/*
 * Three marking types, carried in JSON as numbers because there is no converter attribute.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Alnotor.Marcyronia.SUZModel
{
    public enum MarkingTypeEnum
    {
        PRODUCT_PACKAGE,

        PRODUCT,

        PRODUCT_LABEL
    }
}
