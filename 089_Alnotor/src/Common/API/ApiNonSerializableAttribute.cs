using System;

namespace Alnotor.Common.API
{
    /// <summary>
    /// Can mark a class, property or event; the constructor always requires a kind, so there is no
    /// parameterless form of this marker.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Event)]
    public class ApiNonSerializableAttribute : Attribute
    {
        public enum ApiNonSerializableType
        {
            None,
            OnlySet,
            OnlyGet,
            // Kinds the Alnotor.Warehouse model marks its members with
            All,
            Any,
            Binary,
            FieldInfoCollectionForDocument,
            Json,
            NoApi,
            ObjectData,
            Xml,
        }

        private ApiNonSerializableType type;

        /// <summary>
        /// The kind is fixed at construction and only readable afterwards.
        /// </summary>
        public ApiNonSerializableAttribute(ApiNonSerializableType type)
        {
            this.type = type;
        }

        public ApiNonSerializableType NonSerializableType
        {
            get
            {
                return type;
            }
        }
    }
}
