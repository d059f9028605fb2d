/*
 * Sends one log event per call to an Elasticsearch endpoint through the bulk API. Every public
 * method builds an EventMessage from the text, level, optional template and field dictionary. A
 * private Send turns it into a two-line bulk payload, a create action for the fixed index followed
 * by the event, and posts it with a fresh low-level client and a ten-second request timeout.
 * SendMessage starts the send without waiting, while SendMessageAsync lets the caller await and
 * cancel it. Exceptions during a send are caught and dropped, so neither variant reports delivery
 * failures.
 */
using System.Collections.Generic;
using System.Threading;
using MelleVia.Printing.Quality.Statistics.Elastic.Model;
using Elasticsearch.Net;
using Newtonsoft.Json;

namespace MelleVia.Printing.Quality.Statistics.Elastic
{
    /// <summary>
    /// Сервис для отправки статистик
    /// </summary>
    public static class ElasticStatisticSender
    {
        /// <summary>
        /// Стандартный URL сервера
        /// </summary>
         private const string ELASTIC_URL = "https://elstcrfid.example/send_jallazalabel_logs";

        /// <summary>
        /// Стандартный индекс сервера
        /// </summary>
        private const string INDEX_NAME = "jallazalabel-prod-jobtest";

        /// <summary>
        /// Время таймаута в миллисекундах
        /// </summary>
        private const int TIMEOUT_IN_MS = 10000;

        /// <summary>
        /// Отправка сообщения (fire-n-forget)
        /// </summary>
        /// <param name="msg">Текст сообщения</param>
        /// <param name="levelType">Тип сообщения</param>
        public static void SendMessage(string msg, string levelType)
        {
            // Passes no template and no fields, so the event carries an empty fields object and
            // omits messageTemplate.
            SendMessage(msg, levelType, null, null);
        }

        /// <summary>
        /// Отправка сообщения (fire-n-forget)
        /// </summary>
        /// <param name="msg">Текст сообщения</param>
        /// <param name="levelType">Тип сообщения</param>
        /// <param name="messageTemplate">Шаблон сообщения</param>
        /// <param name="args">Дополнительная информация</param>
        public static void SendMessage(string msg, string levelType, string messageTemplate, Dictionary<string, object> args)
        {
            var eventMessage = CreateMessage(msg, levelType, messageTemplate, args);
            
            // The task is not awaited, so this returns once Send reaches its first await and the
            // rest completes in the background.
            Send(eventMessage).ConfigureAwait(false);
        }

        /// <summary>
        /// Отправка сообщения с возможностью ожидания результата
        /// </summary>
        /// <param name="msg">Текст сообщения</param>
        /// <param name="levelType">Тип сообщения</param>
        /// <param name="messageTemplate">Шаблон сообщения</param>
        /// <param name="args">Дополнительная информация</param>
        /// <param name="cancellationToken"></param>
        public static async System.Threading.Tasks.Task SendMessageAsync(string msg, string levelType,
            string messageTemplate, Dictionary<string, object> args, CancellationToken cancellationToken)
        {
            var eventMessage = CreateMessage(msg, levelType, messageTemplate, args);

            await Send(eventMessage, cancellationToken)
                .ConfigureAwait(false);
        }

        private static EventMessage CreateMessage(string msg, string levelType, string messageTemplate,
            Dictionary<string, object> args)
        {
            // The timestamp is local time in round-trip format with offset. Args is copied into a
            // new dictionary, so the caller may change its own dictionary afterwards without
            // altering the event.
            return new EventMessage
            {
                Timestamp = System.DateTime.Now.ToString("o"),
                fields = args == null
                    ? new System.Collections.Generic.Dictionary<string, object>()
                    : new System.Collections.Generic.Dictionary<string, object>(args),
                message = msg,
                messageTemplate = messageTemplate,
                level = levelType,
            };
        }

        private static async System.Threading.Tasks.Task Send(EventMessage args)
        {
            try
            {
                IEnumerable<string> payload = CreatePayload(args);
                
                // A new configuration and client are created for every event; nothing is reused
                // between sends.
                var connSettings = new ConnectionConfiguration(new System.Uri(ELASTIC_URL)).RequestTimeout(System.TimeSpan.FromMilliseconds(TIMEOUT_IN_MS));
                var lowLevelClient = new ElasticLowLevelClient(connSettings);
                var data = PostData.MultiJson(payload);
                // The bulk response is not inspected, so item-level errors reported by the server
                // also go unnoticed.
                await lowLevelClient.BulkAsync<DynamicResponse>(data);
            }
            catch (System.Exception)
            {
            }
        }

        private static async System.Threading.Tasks.Task Send(EventMessage args, CancellationToken cancellationToken)
        {
            try
            {
                IEnumerable<string> payload = CreatePayload(args);

                var connSettings = new ConnectionConfiguration(new System.Uri(ELASTIC_URL)).RequestTimeout(System.TimeSpan.FromMilliseconds(TIMEOUT_IN_MS));
                var lowLevelClient = new ElasticLowLevelClient(connSettings);
                var data = PostData.MultiJson(payload);
                // The token can cancel the request; the resulting cancellation exception is caught
                // below like any other.
                await lowLevelClient.BulkAsync<DynamicResponse>(data, null, cancellationToken);
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Exactly two lines, e.g.
        /// {"create":{"_type":null,"_index":"jallazalabel-prod-jobtest","pipeline":null,"_id":null}}
        /// followed by the event document.
        /// </summary>
        private static IEnumerable<string> CreatePayload(EventMessage args)
        {
            var result = new List<string>();
            var elasticAction = CreateElasticAction(INDEX_NAME);
            result.Add(JsonConvert.SerializeObject(elasticAction));
            result.Add(JsonConvert.SerializeObject(args));
            return result;
        }

        /// <summary>
        /// A blank pipeline name becomes null, while id and mappingType pass through unchanged;
        /// with the defaults all three are null, as in the payload example above.
        /// </summary>
        private static object CreateElasticAction(string indexName, string pipelineName = null, string id = null, string mappingType = null)
        {
            return new ElasticCreateAction(
                new ElasticActionPayload(
                    indexName,
                    string.IsNullOrWhiteSpace(pipelineName) ? null : pipelineName,
                    id,
                    mappingType));
        }

    }

}
