using System;

namespace Alnotor.Common.API
{
    /// <summary>
    /// Can mark a class, property or event; without a kind the marker means None.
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
            Persistent,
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

        public ApiNonSerializableAttribute()
            : this(ApiNonSerializableType.None)
        {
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
