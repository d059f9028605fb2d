using System;

namespace Alnotor.Communication
{
    /// <summary>
    /// Factory class to create various ITransform implementations
    /// </summary>
    public static class Transform
    {
        /// <summary>
        /// Possible types to create
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// ByteArray -> String transformation
            /// </summary>
            ByteArrayToString,

            /// <summary>
            /// String -> ByteArray transformation
            /// </summary>
            StringToByteArray,
        }

        /// <summary>
        /// Creates the ITransform implementation of the given type
        /// </summary>
        /// <param name="type">The type of Transform to create</param>
        /// <returns>The ITransform implementation</returns>
        public static ITransform Create(Type type)
        {
            // Every enum value has a case, so the default branch only runs for an integer cast to
            // Type outside the declared values, and then returns null.
            switch (type)
            {
                case Type.ByteArrayToString:
                    // Each call builds a new instance rather than returning the shared Pipeline
                    // fields.
                    return new TransformByteArrayToString();
                case Type.StringToByteArray:
                    return new TransformStringToByteArray();
                default:
                    return null;
            }
        }
    }
}
