namespace Alnotor.Platform.Metadata
{
    using System.ComponentModel;

    /// <summary>
    ///     Сериализуемый в JSON тип объекта
    /// </summary>
    [TypeConverter(typeof(FieldTypeCodeConverter))]
    public enum FieldTypeCode
    {
        /// <summary>
        /// Values are sparse, from 0x01 to 0x12; no member is 0, so default(FieldTypeCode) has no
        /// name.
        /// </summary>
        Object = 0x01,

        Boolean = 0x03,

        Picture = 0x05, // Image

        Int = 0x09,

        Long = 0x0b,

        Double = 0x0e, // for WDB it will be serialized to double

        Decimal = 0x0f, // for WDB it will be serialized to decimal

        DateTime = 0x10,

        String = 0x12
    }
}
