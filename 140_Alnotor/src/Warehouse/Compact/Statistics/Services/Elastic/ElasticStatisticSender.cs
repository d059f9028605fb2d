/*
 * Sends single log events to a remote bulk-ingest endpoint as newline-delimited JSON.
 * CreateMessage builds an EventMessage from the text, level and argument fields, then adds app,
 * device, version, IP and current-action data. CreatePayload pairs the message with an index
 * action line, and SendAsync posts it through a new client with a 20-second timeout. The
 * SendMessage overloads return at once and lose all errors, while SendMessageAsync reports whether
 * the server answered with a success status.
 */
using Alnotor.CompactForms;
using Alnotor.Infrastructure;
using Alnotor.Net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.Compact.Statistics.Services.Elastic
{
    public static class ElasticStatisticSender
    {
        private const string ELASTIC_URL = "https://stats.example/send_client_logs";
        private const string INDEX_NAME = "platform_prod_client";
        /// <summary>
        /// Comma-joined list of local IPs, computed on the first message and reused for the life of
        /// the process.
        /// </summary>
        private static string localIp;

        public static void SendMessage(string message, string levelType)
        {
            SendMessage(message, levelType, null, null);
        }

        public static void SendMessage(string message, string levelType, string messageTemplate,
            Dictionary<string, object> args)
        {
            var createMessage = CreateMessage(message, levelType, messageTemplate, args);
            // The task is discarded, and SendAsync catches every exception, so a failed send goes
            // unnoticed.
            _ = SendAsync(createMessage).ConfigureAwait(false);
        }

        public static async Task<bool> SendMessageAsync(StatisticsPackage package, CancellationToken cancellationToken)
        {
            var createMessage = CreateMessage(package.Message, package.LevelType, package.MessageTemplate, package.Arguments);

            return await SendAsync(createMessage, cancellationToken).ConfigureAwait(false);
        }

        private static EventMessage CreateMessage(
            string message,
            string levelType,
            string messageTemplate,
            Dictionary<string, object> args)
        {
            // Arguments are copied into a new dictionary, so the added fields never change the
            // caller's dictionary. The timestamp is local time in round-trip "o" format.
            var eventMessage = new EventMessage
            {
                Timestamp = DateTime.Now.ToString("o"),
                fields =
                    args == null
                        ? new Dictionary<string, object>()
                        : new Dictionary<string, object>(args),
                message = message,
                messageTemplate = messageTemplate
            };

            // All enrichment shares one catch. If any step throws, such as Add on a key the caller
            // already supplied like "AppId", the remaining fields are skipped but the message is
            // still sent.
            try
            {
                var appInstanceInfo = MainApp.CurrentApp;
                if (appInstanceInfo != null)
                {
                    eventMessage.fields.Add("AppId", appInstanceInfo.AppId);
                    eventMessage.fields.Add("Id", appInstanceInfo.Id);
                    eventMessage.fields.Add("IsCloudExchangeMode", appInstanceInfo.IsCloudExchangeMode.ToString() ?? "");
                    eventMessage.fields.Add("IsDemo", appInstanceInfo.IsDemo.ToString() ?? "");
                }

                eventMessage.deviceId = CommonDevice.GetDeviceId();
                eventMessage.version = MainApp.ProgramVersion;
                if (localIp == null)
                {
                    localIp = string.Join(',', MainApp.GetLocalIPAddressList());
                }
                eventMessage.ipAdress = localIp;

                var actionsApplication = ActionsApplication.Current;
                if (actionsApplication != null)
                {
                    var currentAction = actionsApplication.CurrentAction;
                    if (currentAction != null)
                    {
                        // CurrentAppId and the action fields are added only when an actions
                        // application has a current action.
                        var formsVersion = FormStack.OwnerForm.CurrentAppId;
                        eventMessage.fields.Add("CurrentAppId", formsVersion);                        

                        eventMessage.fields.Add("ActionId", currentAction.Id);
                        eventMessage.fields.Add("ActionName", currentAction.Name);
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Set after the try block, so the level is present even when enrichment fails.
            eventMessage.level = levelType;

            return eventMessage;
        }

        private static async Task SendAsync(EventMessage args)
        {
            try
            {
                var payload = CreatePayload(args);
                using var client = CreateHttpClient();
                using var content = CreateBulkContent(payload);
                using var response = await client.PostAsync(CreateBulkUri(), content).ConfigureAwait(false);
            }
            catch
            {
                // ignored
            }
        }

        private static async Task<bool> SendAsync(EventMessage args, CancellationToken cancellationToken)
        {
            try
            {
                var payload = CreatePayload(args);
                using var client = CreateHttpClient();
                using var content = CreateBulkContent(payload);
                using var response = await client.PostAsync(CreateBulkUri(), content, cancellationToken).ConfigureAwait(false);

                // Returns false for a non-success status. Any exception, including cancellation or
                // timeout, also yields false.
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static AlnotorHttpClient CreateHttpClient()
        {
            // A new client is made for every send and disposed by the caller's using.
            var client = new AlnotorHttpClient(TimeSpan.FromSeconds(20));
            var baseUri = new Uri(ELASTIC_URL);

            // Credentials embedded in the URL as user:password become a Basic header holding their
            // base64-encoded UTF-8 bytes. No header is set when the URL has no user info.
            if (!string.IsNullOrEmpty(baseUri.UserInfo))
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
                    "Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(baseUri.UserInfo)));
            }

            return client;
        }

        private static StringContent CreateBulkContent(IEnumerable<string> payload)
        {
            // A bulk body holds one JSON document per line and must end with a newline, hence the
            // final separator.
            var content = string.Join("\n", payload) + "\n";
            return new StringContent(content, Encoding.UTF8, "application/x-ndjson");
        }

        private static Uri CreateBulkUri()
        {
            // Credentials are removed from the request URI because they travel in the header
            // instead.
            var builder = new UriBuilder(ELASTIC_URL)
            {
                UserName = string.Empty,
                Password = string.Empty
            };
            var path = builder.Path;

            // For example, path "/logs/" becomes "/logs/_bulk", and an empty or root path becomes
            // "_bulk".
            builder.Path = string.IsNullOrEmpty(path) || path == "/"
                ? "_bulk"
                : path.TrimEnd('/') + "/_bulk";

            return builder.Uri;
        }

        private static List<string> CreatePayload(EventMessage args)
        {
            var payload = new List<string>();
            var action = CreateElasticAction(INDEX_NAME);

            // The action line must come before the document line it applies to.
            payload.Add(JsonConvert.SerializeObject(action));
            payload.Add(JsonConvert.SerializeObject(args));
            return payload;
        }

        private static ElasticCreateAction CreateElasticAction(
            string indexName,
            string pipelineName = null,
            string id = null,
            string mappingType = null)
        {
            // A blank pipeline name becomes null. Id and mapping type pass through unchanged, and
            // CreatePayload leaves all three null.
            return new ElasticCreateAction(
                new ElasticActionPayload(
                    indexName,
                    string.IsNullOrWhiteSpace(pipelineName) ? null : pipelineName,
                    id,
                    mappingType));
        }
    }
}
