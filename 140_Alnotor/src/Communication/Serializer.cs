using System;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Communication
{
    /// <summary>
    ///  Factory of various serializer classes (XML, JSON, etc.)
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Possible types of serializers
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// XML serializer
            /// </summary>
            Xml,

            /// <summary>
            /// JSON serializer
            /// </summary>
            Json,

            /// <summary>
            /// Fast binary serializer
            /// </summary>
            Binary,
        }

        /// <summary>
        /// Create the serializer of the given type
        /// </summary>
        /// <param name="type">Type of serializer (<see cref="Type"/>)</param>
        /// <returns>Serializer object (<see cref="ISerializer"/>)</returns>
        public static ISerializer Create(Type type)
        {
            // Only Xml and Binary have a case; Json and any other value fall through to the null
            // return.
            switch (type)
            {
                case Type.Xml:
                    return new XmlSerializer();

                case Type.Binary:
                    return new BinarySerializer();
            }

            // Callers must check for null before passing the result to Pipeline.CreateChannel.
            return null;
        }
    }
}
