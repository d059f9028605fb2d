/*
 * Builds log events enriched with app, device and current-action details and sends each one to a
 * fixed Elasticsearch endpoint as a two-line bulk create request. CreateMessage assembles the
 * EventMessage, and CreatePayload turns it into the action line plus the document line. One of the
 * two Send overloads posts that payload with a 20-second timeout. Failures during enrichment or
 * sending are caught and ignored, so logging does not throw into the caller. The cached local IP
 * list is the only shared state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Elasticsearch.Net;

using Alnotor.CompactForms;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Compact.Statistics.Elastic
{
    public static class ElasticStatisticSender
    {
        private const string ELASTIC_URL = "https://elstc.logs.example/send_client_logs";
        private const string INDEX_NAME = "platform_prod_client";

        /// <summary>
        /// Comma-joined local addresses, computed on the first message and reused for all later
        /// ones.
        /// </summary>
        private static string localIp;
        
        public static void SendMessage(string msg, string levelType)
        {
            SendMessage(msg, levelType, null, null);
        }

        /// <summary>
        /// Starts the send without awaiting it, so this returns at once and send results and errors
        /// are not reported to the caller.
        /// </summary>
        public static void SendMessage(string msg, string levelType, string messageTemplate, Dictionary<string, object> args)
        {
            Send(CreateMessage(msg, levelType, messageTemplate, args)).ConfigureAwait(false);
        }

        /// <summary>
        /// Awaited variant; the token is passed through to the bulk request, and any exception,
        /// including one from cancellation, is absorbed inside Send.
        /// </summary>
        public static async Task SendMessageAsync(string msg, string levelType, string messageTemplate, Dictionary<string, object> args, CancellationToken cancellationToken)
        {
            // Используем ConfigureAwait для предотвращения захватывания контекста
            await Send(CreateMessage(msg, levelType, messageTemplate, args), cancellationToken).ConfigureAwait(false);
        }

        private static EventMessage CreateMessage(string msg, string levelType, string messageTemplate, Dictionary<string, object> args)
        {
            // The caller's args are copied into a new dictionary, so the fields added below do not
            // alter the caller's dictionary; null args give an empty one.
            var message = new EventMessage
            {
                Timestamp = DateTime.Now.ToString("o"),
                fields = args == null ? new Dictionary<string, object>() : new Dictionary<string, object>(args),
                message = msg,
                messageTemplate = messageTemplate
            };

            // A failure here abandons the rest of the enrichment, but the message is still
            // returned. Causes include a failed device id lookup or a duplicate key in fields.
            try
            {
                var app = MainApp.CurrentApp;
                if (app != null)
                {
                    // Keys come from nameof, so they are "AppId", "Id", "IsCloudExchangeMode" and
                    // "IsDemo"; a caller argument with the same key makes Add throw and ends
                    // enrichment here.
                    message.fields.Add(nameof(app.AppId), app.AppId);
                    message.fields.Add(nameof(app.Id), app.Id);
                    message.fields.Add(nameof(app.IsCloudExchangeMode), app.IsCloudExchangeMode.ToString() ?? "");
                    message.fields.Add(nameof(app.IsDemo), app.IsDemo.ToString() ?? "");
                }

                message.deviceId = CommonDevice.GetDeviceId();
                message.version = MainApp.ProgramVersion;
                if (localIp == null)
                {
                    localIp = string.Join(',', MainApp.GetLocalIPAddressList());
                }
                message.ipAdress = localIp;

                var androidApp = ActionsApplication.Current;
                if (androidApp != null)
                {
                    var currentAction = androidApp.CurrentAction;

                    if (currentAction != null)
                    {
                        // Action details are added only when an action is current; otherwise the
                        // event carries no CurrentAppId, ActionId or ActionName.
                        var currentAppId = FormStack.OwnerForm.CurrentAppId;

                        message.fields.Add("CurrentAppId", currentAppId);

                        message.fields.Add("ActionId", currentAction.Id);
                        message.fields.Add("ActionName", currentAction.Name);
                    }
                }
            }
            catch
            {
                // ignored
            }

            // Set outside the try so the level is present even if enrichment failed partway.
            message.level = levelType;

            return message;
        }

        /// <summary>
        /// Overload without a token, used by the fire-and-forget SendMessage.
        /// </summary>
        private static async Task Send(EventMessage args)
        {
            // Любые исключения при отправке сообщения должны быть поглощены. Отправка сообщения не должна влиять на бизнес-процесс.
            try
            {
                // The payload always has two lines: the create action, then the event document.
                var list = CreatePayload(args);
                // Таймаут для запроса
                var esConfig = new ConnectionConfiguration(new Uri(ELASTIC_URL)).RequestTimeout(TimeSpan.FromSeconds(20));
                var esLowLevelClient = new ElasticLowLevelClient(esConfig);
                
                // MultiJson joins the strings as newline-delimited JSON, the body format the bulk
                // API expects; the response is not inspected.
                await esLowLevelClient.BulkAsync<DynamicResponse>(PostData.MultiJson(list));
            }
            catch
            {
                // ignored
            }
        }
        private static async Task Send(EventMessage args, CancellationToken cancellationToken)
        {
            // Любые исключения при отправке сообщения должны быть поглощены. Отправка сообщения не должна влиять на бизнес-процесс.
            try
            {
                var list = CreatePayload(args);
                // Таймаут для запроса
                var esConfig = new ConnectionConfiguration(new Uri(ELASTIC_URL)).RequestTimeout(TimeSpan.FromSeconds(20));
                
                // Экземпляр копируемого низкоуровнего клиента дешевый - его можно создавать каждый раз, этот класс не хранит состояния.
                var esLowLevelClient = new ElasticLowLevelClient(esConfig);
                await esLowLevelClient.BulkAsync<DynamicResponse>(PostData.MultiJson(list), null, cancellationToken);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Example: one event becomes a line like {"create":{"_index":"platform_prod_client",...}}
        /// followed by the serialized EventMessage on its own line.
        /// </summary>
        private static IEnumerable<string> CreatePayload(EventMessage args)
        {
            var payload = new List<string>();

            // Отправляем index комманду для определения куда должен пойти лог
            var indexAction = CreateElasticAction(INDEX_NAME);
            payload.Add(JsonConvert.SerializeObject(indexAction));

            // Добавляем сообщение лога
            payload.Add(JsonConvert.SerializeObject(args));

            return payload;
        }

        /// <summary>
        /// Whitespace-only pipeline names become null; id and mapping type pass through unchanged.
        /// </summary>
        private static object CreateElasticAction(string indexName, string pipelineName = null, string id = null, string mappingType = null)
        {
            return new ElasticCreateAction(new ElasticActionPayload(indexName, string.IsNullOrWhiteSpace(pipelineName) ? null : pipelineName, id, mappingType));
        }
    }
}
