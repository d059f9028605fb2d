/*
 * Lets a caller run a connector method by posting a RederectMessage. Post decodes RequestData with
 * Base64Helper.Disconvert and deserializes it into InvokeArgs with the connector's XML serializer.
 * It then runs the named Method through InvokeManager and writes the XML-serialized result,
 * Base64-encoded, into ResponseData of the same message. InvokeManager must be assigned before
 * Post is called. Get, GetList and Put return null, and Delete does nothing.
 */
using Alnotor.Connectivity.Marcyronia.Managers;
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Plugins.APIExtender;
using System;
using System.Collections.Generic;

namespace Alnotor.Connectivity.Marcyronia.API
{
    /// <summary>
    /// API для работы с идентификацией (например, для работы с кросс-платформенным плагином ГИС МТ)
    /// </summary>
    internal class RederectionConsumerAPI : IApiGroup
    {
        public string Id => nameof(RederectionConsumerAPI);

        public string ApiDescription { get; }

        public InvokeManager InvokeManager { get; set; }

        public object CreateNewEntity()
        {
            // Hands out an empty RederectMessage, the only input type Post accepts.
            return new RederectMessage();
        }

        public string GetEntityIdFieldName()
        {
            return Guid.NewGuid().ToString();
        }

        public IEnumerable<object> GetList()
        {
            return null;
        }

        public object Get(string id)
        {
            return null;
        }

        /// <summary>
        /// The checks run in order, so a null input, a non-RederectMessage input, an empty Method
        /// and an empty RequestData each raise their own exception before any decoding happens.
        /// </summary>
        public object Post(object input)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));

            if (!(input is RederectMessage))
                throw new ArgumentException(nameof(input));

            RederectMessage message = input as RederectMessage;

            if (message == null)
                throw new ArgumentException("data");

            if (string.IsNullOrEmpty(message.Method))
                throw new ArgumentException("Method");

            if (string.IsNullOrEmpty(message.RequestData))
                throw new ArgumentException("RequestData");

            object args = MarcyroniaConnector.Static.XmlSerializer.Deserialize<InvokeArgs>(Base64Helper.Disconvert(message.RequestData));
            InvokeResult result = InvokeManager.Invoke(message.Method, args);

            // A null result from InvokeManager is raised as an error instead of being written to
            // ResponseData.
            if (result == null)
                throw new ArgumentNullException(nameof(result));

            message.ResponseData = Base64Helper.Convert(MarcyroniaConnector.Static.XmlSerializer.Serialize(result));

            return message;
        }

        public object Put(string id, object input)
        {
            return null;
        }

        public void Delete(string id)
        {
        }
    }
}
