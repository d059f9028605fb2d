using System;
using System.Globalization;

namespace System.ComponentModel {
    /// <devdoc>
    ///    <para>Specifies what type to use as a converter for the object this attribute is bound to.</para>
    /// </devdoc>
    [AttributeUsageAttribute(AttributeTargets.All)]
    public sealed class TypeConverterAttribute:Attribute {
        string typeName;

        /// <devdoc>
        ///    <para>
        ///       A default TypeConverterAttribute,
        ///       which is a TypeConverterAttribute with no name.
        ///       This is used as the default, to avoid allocating
        ///       many TypeConverterAttributes that have no value.
        ///    </para>
        /// </devdoc>
        public static readonly TypeConverterAttribute Default = new TypeConverterAttribute();

        /// <devdoc>
        ///     Creates a new TypeConverterAttribute.
        /// </devdoc>
        public TypeConverterAttribute() {
            // Empty rather than null, so ConverterTypeName and GetHashCode work on Default.
            this.typeName = String.Empty;
        }

        /// <devdoc>
        ///     Creates a new TypeConverterAttribute, using
        ///     the specified type name as the default converter.
        /// </devdoc>
        public TypeConverterAttribute(string typeName) {
            string toTypeName = typeName.ToUpper(CultureInfo.InvariantCulture);
            // The name is kept exactly as given, case unchanged; a null name throws at the ToUpper
            // call above.
            this.typeName = typeName;
        }

        /// <devdoc>
        ///     Creates a new TypeConverterAttribute, using
        ///     the specified type as the data type for the converter.
        /// </devdoc>
        public TypeConverterAttribute(Type type) {
            // FullName carries no assembly name; a null type throws here.
            this.typeName = type.FullName;
        }

        /// <devdoc>
        ///    <para>Gets the fully qualified type name of the <see cref='System.ComponentModel.TypeConverter'/> to use as a converter for the object this attribute is bound to.</para>
        /// </devdoc>
        public string ConverterTypeName {
            get {
                return typeName;
            }
        }

        public override bool Equals(object obj) {
            TypeConverterAttribute converter = (obj as TypeConverterAttribute);
            if (converter != null) {
                // Names compare ordinally and case-sensitively, so two attributes spelling one
                // type differently are not equal.
                return converter.ConverterTypeName == typeName;
            }
            return false;
        }

        public override int GetHashCode() {
            // Hashes the same name that Equals compares, so equal attributes always share a hash.
            return typeName.GetHashCode();
        }
    }
}
