using System;

namespace Alnotor.Communication
{
    /// <summary>
    /// Communication chain factory class
    /// </summary>
    public static class Pipeline
    {
        /// <summary>
        /// Shared instances are created once at type load; channels that reuse them must not rely
        /// on per-channel state inside a transform.
        /// </summary>
        internal static readonly ITransform TRANSFORM_STRING_TO_BYTEARRAY = new TransformStringToByteArray();
        internal static readonly ITransform TRANSFORM_BYTEARRAY_TO_STRING = new TransformByteArrayToString();

        /// <summary>
        /// Create a CF.Communication channel
        /// </summary>
        /// <param name="serializer">Serializer object</param>
        /// <param name="transport">Transport object</param>
        /// <param name="arrTransforms">Array of transformations</param>
        /// <returns>Channel object</returns>
        public static IChannel CreateChannel(
            ISerializer serializer, ITransport transport, params ITransform[] arrTransforms)
        {
            // The transforms are passed through as given; an empty params list yields an empty
            // array, not null.
            return Channel.Create(serializer, transport, arrTransforms);
        }
    }
}
