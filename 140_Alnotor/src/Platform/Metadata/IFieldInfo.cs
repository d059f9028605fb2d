namespace Alnotor.Platform.Metadata
{
    using System;

    /// <summary>
    ///     Abstracts DB columns.
    /// </summary>
    public interface IFieldInfo
    {
        /// <summary>
        ///     Name for the field and native name at the same time.
        /// </summary>
        string FieldName { get; set; }

        /// <summary>
        ///     Serializable type.
        /// </summary>
        FieldTypeCode FieldType { get; set; }

        /// <summary>
        ///     C#-supported type.
        /// </summary>
        Type FieldNativeType { get; }

        /// <summary>
        ///     The value of this field can not be set.
        /// </summary>
        bool ReadOnly { get; }

        /// <summary>
        /// Returns whether name matches any identifier of this field; the contract fixes neither
        /// the identifier set nor case rules.
        /// </summary>
        bool IsMatchAnyIdentifier(string name);
    }
}
