/*
 * Holds one request to the pinpad as a mutable set of properties, each named by JsonProperty after
 * a snake_case protocol field, filled per call and passed to the serializer. MessageId selects the
 * operation, and for service requests SRV holds one of the subfunction codes below.
 */
using Newtonsoft.Json;
using System;

namespace Alnotor.Compact.Core.AzurPOS.TTKProtocol
{
    public class ClientPacket
    {
        [JsonProperty("message_id")]
        public string MessageId { get; set; }

        [JsonProperty("ecr")]
        public string ECR { get; set; }

        /// <summary>
        /// The register's last document number plus one, as AzurPinpad builds it.
        /// </summary>
        [JsonProperty("ern")]
        public long ERN { get; set; }

        /// <summary>
        /// Amount in minor units, for example 1234 for 12.34.
        /// </summary>
        [JsonProperty("transaction_amount")]
        public long TransactionAmount { get; set; }

        [JsonProperty("transaction_mode")]
        public TransactionMode TransactionMode { get; set; }

        [JsonProperty("pan")]
        public string PAN { get; set; }

        [JsonProperty("invoice_number")]
        public string InvoiceNumber { get; set; }

        [JsonProperty("authorization_id")]
        public string AuthorizationId { get; set; }

        [JsonProperty("rrn")]
        public string RRN { get; set; }

        [JsonProperty("srv_subfunction")]
        public string SRV { get; set; }

        [JsonProperty("currency")]
        public int Currency { get; set; }

        [JsonProperty("interface_language")]
        public string Language { get; set; }

        [JsonProperty("local_time")]
        public string LocalTime { get; set; }

        [JsonProperty("host_config")]
        public string Host { get; set; }


        /// <summary>
        /// Subfunction codes placed in SRV when MessageId is "SRV".
        /// </summary>
        public const string SVR_CHECK_SUMS = "2";  //сверка итогов
        public const string SVR_TEST_TERMINAL = "3";  //тест терминала
        public const string SVR_TEST_BANK_HOST = "4"; //тест хоста банка
        public const string SVR_CLEAR_HOST_KEYS = "7"; //очистка ключей в хосте
        public const string SVR_SYNC_JOURNAL = "8"; //синхронизация журнала
        public const string SVR_CALL_MENU = "C";  //меню
        public const string SVR_UPDATE_SOFT = "D"; //обновление ПО касс
        public const string SVR_AUTH = "E"; //Установка связи с ККС

        public void InitLocalTime()
        {
            InitLocalTime(DateTime.Now);
        }

        /// <summary>
        /// Writes a 14-digit year-to-second stamp; no format provider is passed, so the current
        /// culture formats it.
        /// </summary>
        public void InitLocalTime(DateTime localTime)
        {
            LocalTime = localTime.ToString("yyyyMMddHHmmss");
        }

    }
}
