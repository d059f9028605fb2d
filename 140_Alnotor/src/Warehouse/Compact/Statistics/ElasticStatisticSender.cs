/*
 * Sends single log events to an Elasticsearch bulk endpoint without waiting for them.
 * CreateMessage builds an event with timestamp, level, message, optional template and a copy of
 * the caller's fields. It then adds app, device, version, IP and current-action details where it
 * can. CreatePayload pairs a bulk create line naming the index with the event's JSON, and Send
 * posts both with a 20-second timeout, discarding every error.
 */
using Alnotor.Compact.Common;
using Alnotor.CompactForms;
using Elasticsearch.Net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.Compact.Statistics
{
    public class ElasticStatisticSender
    {
        private const string ELASTIC_URL = "https://telemetry.example/send_client_logs";

        private const string INDEX_NAME = "platform_prod_client";

        /// <summary>
        /// Local IP list, looked up once and then reused for the process lifetime.
        /// </summary>
        private static string localIp = null;

        #region MessageSender

        public static void SendMessage(string msg, string levelType)
        {
            // The task is not awaited, so the method returns before the event is sent; Send
            // catches its own errors.
            Send(CreateMessage(msg, levelType, null, null)).ConfigureAwait(false);
        }

        public static void SendMessage(string msg, string levelType, string messageTemplate, Dictionary<string, object> args)
        {
            var eventMessage = CreateMessage(msg, levelType, messageTemplate, args);
            Send(eventMessage).ConfigureAwait(false);
        }

        private sealed class EventMessage
        {
            /// <summary>
            /// Without a JsonProperty attribute this field is written under its own name. A null
            /// template, fields, version or address is left out of the JSON.
            /// </summary>
            public string deviceId;
            [JsonProperty("@timestamp")]
            public string Timestamp { get; set; }
            [JsonProperty("level")]
            public string level { get; set; }
            [JsonProperty("message")]
            public string message { get; set; }
            [JsonProperty("messageTemplate", NullValueHandling = NullValueHandling.Ignore)]
            public string messageTemplate;
            [JsonProperty("fields", NullValueHandling = NullValueHandling.Ignore)]
            public Dictionary<string, object> fields { get; set; }
            [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
            public string version;
            [JsonProperty("ipAdress", NullValueHandling = NullValueHandling.Ignore)]
            public string ipAdress;
        }

        private static EventMessage CreateMessage(string msg, string levelType, string messageTemplate, Dictionary<string, object> args)
        {
            var eventMessage = new EventMessage
            {
                Timestamp = DateTime.Now.ToString("o"),
                fields = args == null ? new Dictionary<string, object>() : new Dictionary<string, object>(args),
                message = msg,
                messageTemplate = messageTemplate,
            };
            try
            {
                var app = MainApp.CurrentApp;
                if (app != null)
                {
                    // Add throws if the caller's fields already hold one of these keys, which
                    // skips the rest of the enrichment; keys added before the failure remain.
                    eventMessage.fields.Add("AppId", app.AppId);
                    eventMessage.fields.Add("Id", app.Id);
                    eventMessage.fields.Add("IsCloudExchangeMode", app.IsCloudExchangeMode.ToString() ?? "");
                    eventMessage.fields.Add("IsDemo", app.IsDemo.ToString() ?? "");

                }
                eventMessage.deviceId = CommonDevice.GetDeviceId();
                eventMessage.version = MainApp.ProgramVersion;
                // Cached only after a lookup that did not throw.
                if (localIp == null)
                {
                    localIp = string.Join(',', MainApp.GetLocalIPAddressList());
                }
                eventMessage.ipAdress = localIp;

                var appActions = ActionsApplication.Current;
                if (appActions != null)
                {
                    var currentAction = appActions.CurrentAction;
                    if (currentAction != null)
                    {
                        var currentFormAppId = FormStack.OwnerForm.CurrentAppId;
                        eventMessage.fields.Add("CurrentAppId", currentFormAppId);
                        eventMessage.fields.Add("ActionId", currentAction.Id);
                        eventMessage.fields.Add("ActionName", currentAction.Name);
                    }
                }
            }
            catch
            {
            }
            // Set after the try block, so the level is present even when enrichment fails.
            eventMessage.level = levelType;
            return eventMessage;
        }


        /// <summary>
        /// Properties not given to the constructor stay null and are written as null, since no null
        /// handling is set.
        /// </summary>
        private sealed class ElasticActionPayload
        {
            public ElasticActionPayload(string indexName, string pipeline = null, string id = null, string mappingType = null)
            {
                IndexName = indexName;
                Pipeline = pipeline;
                Id = id;
                MappingType = mappingType;
            }

            [JsonProperty("_type")]
            public string MappingType { get; }

            [JsonProperty("_index")]
            public string IndexName { get; }

            [JsonProperty("pipeline")]
            public string Pipeline { get; }

            [JsonProperty("_id")]
            public string Id { get; }
        }

        private static object CreateElasticAction(string indexName, string pipelineName = null, string id = null, string mappingType = null)
        {
            // Blank pipeline names become null; this sender passes only the index name.
            return new ElasticCreateAction(new ElasticActionPayload(indexName, string.IsNullOrWhiteSpace(pipelineName) ? null : pipelineName, id, mappingType));
        }

        /// <summary>
        /// Serializes as {"create": {...}}, the action line that precedes each document in a bulk
        /// request.
        /// </summary>
        private sealed class ElasticCreateAction
        {
            public ElasticCreateAction(ElasticStatisticSender.ElasticActionPayload payload)
            {
                this.Payload = payload;
            }

            [JsonProperty("create")]
            public ElasticStatisticSender.ElasticActionPayload Payload { get; }
        }


        private static async Task Send(EventMessage args)
        {
            try
            {
                var payload = CreatePayload(args);
                // A new client is built for every event, and the bulk response is not checked.
                var connectionConfig = new ConnectionConfiguration(new Uri(ELASTIC_URL)).RequestTimeout(TimeSpan.FromSeconds(20));
                var client = new ElasticLowLevelClient(connectionConfig);
                await client.BulkAsync<DynamicResponse>(PostData.MultiJson(payload));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns two JSON lines, the create action for INDEX_NAME and then the event, which
        /// MultiJson joins as newline-delimited bulk data.
        /// </summary>
        private static IEnumerable<string> CreatePayload(EventMessage args)
        {
            List<string> payload = new List<string>();
            //Action
            Object action = ElasticStatisticSender.CreateElasticAction(INDEX_NAME);
            payload.Add(JsonConvert.SerializeObject(action));
            //Message
            payload.Add(JsonConvert.SerializeObject(args));
            return payload;
        }

        #endregion

    }
}
