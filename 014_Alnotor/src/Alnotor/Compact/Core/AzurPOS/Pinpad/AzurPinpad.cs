/*
 * Runs card purchases, refunds and reconciliation of totals on a pinpad by serializing a
 * ClientPacket, sending it over a new local TCP connection per request and parsing the reply into
 * an AnswerPacket. Purchase first reads a local file of reconciliation timestamps and reconciles
 * when the newest entry is more than a day old. Payment and reconciliation packets carry an ERN
 * taken from the cash register's last document number plus one, and they fail before any network
 * traffic if no positive number is found. A declined answer with code JF or BB triggers
 * reconciliation or journal sync and then one retry. Errors in purchases and refunds are logged
 * and reported back through the caller's finish callback.
 */
using Alnotor.Compact.Core.AzurPOS.TTKProtocol;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Pinpad;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace Alnotor.Compact.Core.AzurPOS.Pinpad
{
    /// <summary>
    /// Драйвер для платежных пинпадов (POS-терминалов)
    /// на базе TTK-протокола банка Азур
    /// </summary>
    public class AzurPinpad : PinpadServiceBase
    {
        /// <summary>
        /// Upper bound in bytes (128 KiB) for a single answer; ReadAnswer allocates a buffer of
        /// this size and stops reading once it is full.
        /// </summary>
        private const int MAX_ANSWER_PACKET_SIZE = 131072;
        /// <summary>
        /// Send and receive timeout in milliseconds, applied to each TcpClient.
        /// </summary>
        private const int TCP_TIMEOUT = 15000;
        /// <summary>
        /// How long ReadAnswer waits, in milliseconds, for the first bytes of an answer: two
        /// minutes.
        /// </summary>
        private const int WAIT_ANSWER_TIMEOUT = 120000;
        /// <summary>
        /// The pinpad endpoint is on the local machine; every request opens a new connection to
        /// this host and port.
        /// </summary>
        private const string TCP_HOST = "127.0.0.1";
        private const int TCP_PORT = 43888;
        /// <summary>
        /// Writing and parsing both use this format with the invariant culture, so the file reads
        /// back the same under any locale.
        /// </summary>
        private const string REC_LOG_DATE_FORMAT = "yyyy.MM.dd HH:mm:ss";
        /// <summary>
        /// The reconciliation file is kept at this many lines; UpdateReconsilliationFile drops the
        /// oldest lines to stay within it.
        /// </summary>
        private const int MAX_REC_LOG_LINE_COUNT = 1000;



        /// <summary>
        /// Конструктор драйвера для платежных пинпадов
        /// </summary>
        /// <param name="pinpadAction">Вызывающий объект - внешняя программа</param>
        public AzurPinpad(IPinpadAction pinpadAction) : base(pinpadAction)
        {
        }

        /// <summary>
        /// Возврат средств по операции оплаты (возврат)
        /// </summary>
        /// <param name="args">Аргументы с данными для возврата</param>
        public override void PaymentReversal(PinpadPaymentReversalArgs args)
        {
            try
            {
                // A value of zero or less means no register or no document number, so the refund
                // is refused before the pinpad is contacted.
                long ern = GetERN();
                if (ern <= 0)
                    throw new InvalidOperationException(LR.Get("Correct execution of a non-cash payment operation requires the presence of a connected sales register."));
                // The amount goes in minor units, so 12.34 becomes 1234; Convert.ToInt64 on a
                // decimal rounds half to even, so 12.345 becomes 1234. The original transaction id
                // is sent as RRN.
                var cpacket = new ClientPacket
                {
                    MessageId = "REF",
                    ECR = GetECR(),
                    ERN = ern,
                    RRN = args.TransId,
                    TransactionAmount = Convert.ToInt64(args.Amount * 100)
                };
                AnswerPacket ap = ExecuteClientPacket(cpacket);

                // The result is true only after a reconciliation or journal sync ran for a JF or
                // BB answer, and any other decline throws here. The retry resends the same packet
                // with the same ERN.
                if (ServiceFunctionVerification(ap))
                    ap = ExecuteClientPacket(cpacket);

                //Окончательная проверка результата
                if (!ap.IsApproved())
                    throw new InvalidOperationException(ap.GetErrorDescription()); //Возможна ошибка «бизнес-логики»

                // Success is reported through the caller's callback instead of a return value.
                _pinpadAction.FinishPaymentReversal(true, "");
            }
            catch (Exception ex)
            {
                // Every failure, including those from the service steps, ends in a single false
                // callback with a message chosen by exception type.
                CatchException("AzurPinpad.PaymentReversal", ex, text => _pinpadAction.FinishPaymentReversal(false, text));
            }
        }

        /// <summary>
        /// Проведение операции оплаты
        /// </summary>
        public override void Purchase()
        {
            // Reconciliation may run before the payment, so a failure there aborts the purchase
            // with the reconciliation error.
            try
            {
                //Проверка срока сверки итогов:
                ValidateReconsilliation();

                decimal amount = base.GetAmount();
                long ern = GetERN();
                if (ern <= 0)
                    throw new InvalidOperationException(LR.Get("Correct execution of a non-cash payment operation requires the presence of a connected sales register."));
                var cpacket = new ClientPacket
                {
                    MessageId = "PUR",
                    ECR = GetECR(),
                    ERN = ern,
                    TransactionAmount = Convert.ToInt64(amount * 100)
                };

                AnswerPacket ap = ExecuteClientPacket(cpacket);

                // The payment is retried at most once, and a second decline falls through to the
                // final IsApproved check.
                if (ServiceFunctionVerification(ap))
                {
                    cpacket.ERN = GetERN(); //Повторная попытка оплаты выполняется с новым увеличенным ERN
                    ap = ExecuteClientPacket(cpacket);
                }
                //Окончательная проверка результата
                if (!ap.IsApproved())
                    throw new InvalidOperationException(ap.GetErrorDescription()); //Возможна ошибка «бизнес-логики»

                // The result amount is converted back from the answer's minor units: 1234 becomes
                // 12.34.
                var result = CreatePurchaseResult(ap);
                FinishByOk(result);

            }
            catch (Exception ex)
            {
                CatchException("AzurPinpad.Purchase", ex, text => FinishByError(text, false, 0));
            }
        }

        /// <summary>
        /// Сверка итогов с банком
        /// </summary>
        /// <returns>Всегда 0</returns>
        public override int Reconciliation()
        {
            // Exceptions from CheckSums are not caught here and reach the caller, so 0 is returned
            // only on success.
            CheckSums();
            return 0;
        }

        /// <summary>
        /// В связи с техническим регламентом банка необходимо минимум один раз в сутки проверять актуальность итогов с банком.
        /// В случае просрочки выполняется сверка итогов, и запоминается время, когда сверка была произведена.
        /// </summary>
        private void ValidateReconsilliation()
        {
            // If the file is missing, GetLastReconsilliationTime creates it with the current time,
            // so the first purchase on a machine does not trigger reconciliation.
            DateTime lastReconTime = GetLastReconsilliationTime();
            // The comparison uses local time and is strict: 24 h 1 min triggers reconciliation,
            // exactly 24 h does not.
            if ((DateTime.Now - lastReconTime).TotalDays > 1)
            {
                Log.Write(LR.Get("AzurPinpad. More than 24 hours have passed since the last reconciliation of totals. Reconciliation of totals is required. I'm doing it."), Log.LogType.Information);
                // The timestamp is written only after CheckSums succeeds; if CheckSums throws, the
                // file is unchanged and the next purchase tries again.
                CheckSums();
                UpdateReconsilliationFile();
                Log.Write(LR.Get("AzurPinpad. Reconciliation of totals completed."), Log.LogType.Information);
            }
        }

        /// <summary>
        /// Each line holds one reconciliation time, with the newest last.
        /// </summary>
        private string ReconsilliationLogFileName => Path.Combine(PathConfiguration.ConfigurationPath, "AzurReconsilliation.dat");

        /// <summary>
        /// Adds the current time as the new last line and keeps the file at no more than
        /// MAX_REC_LOG_LINE_COUNT lines.
        /// </summary>
        private void UpdateReconsilliationFile()
        {
            DateTime now = DateTime.Now;
            string dateStr = now.ToString(REC_LOG_DATE_FORMAT, CultureInfo.InvariantCulture);
            if (File.Exists(ReconsilliationLogFileName))
            {
                string[] lines = File.ReadAllLines(ReconsilliationLogFileName);
                if (lines.Length >= MAX_REC_LOG_LINE_COUNT)
                {
                    string[] newFile = new string[MAX_REC_LOG_LINE_COUNT];
                    int startIndex = lines.Length - MAX_REC_LOG_LINE_COUNT + 1;
                    for (int i = 0; i < MAX_REC_LOG_LINE_COUNT - 1; i++)
                    {
                        newFile[i] = lines[i + startIndex];
                    }
                    newFile[newFile.Length - 1] = dateStr;
                    File.WriteAllLines(ReconsilliationLogFileName, newFile);
                    return;
                }
            }
            // AppendAllLines creates the file when it does not exist yet.
            File.AppendAllLines(ReconsilliationLogFileName, new string[] { dateStr });
        }

        private DateTime GetLastReconsilliationTime()
        {
            if (!File.Exists(ReconsilliationLogFileName))
                UpdateReconsilliationFile();
            string[] lines = File.ReadAllLines(ReconsilliationLogFileName);
            // An empty file yields the current time, so no reconciliation is triggered.
            if (lines.Length == 0)
                return DateTime.Now;

            // Only the last line matters. A line not in REC_LOG_DATE_FORMAT makes ParseExact throw
            // FormatException, which reaches Purchase's catch and fails the payment.
            return DateTime.ParseExact(lines[lines.Length - 1], REC_LOG_DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Logs the exception, then passes a user message to finishByError: socket errors get a
        /// fixed connection message, InvalidOperationException gets its message prefixed with a
        /// generic error text, and anything else gets its raw message.
        /// </summary>
        private void CatchException(string logPreamble, Exception ex, Action<string> finishByError)
        {
            if (ex is SocketException)
            {
                SocketException se = ex as SocketException;
                Log.Write(logPreamble, se, Log.LogType.Error);
                finishByError(LR.Get("Pinpad connection failed"));
            }
            else if (ex is InvalidOperationException)
            {
                InvalidOperationException ioEx = ex as InvalidOperationException;
                Log.Write(logPreamble, ioEx, Log.LogType.Error);
                finishByError($"{LR.Get("Error performing the operation.")} {ioEx.Message}");
            }
            else
            {
                Log.Write(logPreamble, ex, Log.LogType.Error);
                finishByError(ex.Message);
            }
        }

        /// <summary>
        /// RRN fills both Rrn and TransId, and a CVC of "C" marks that a signature is required.
        /// </summary>
        private PinpadPurchaseResult CreatePurchaseResult(AnswerPacket ap)
        {
            var result = new PinpadPurchaseResult
            {
                IsSuccess = true,
                Rrn = ap.RRN,
                Amount = Convert.ToDecimal(ap.TransactionAmount) / 100,
                RequiredSign = ap.CVC == "C",
                WasScreenSign = false,
                ActionName = "ОПЛАТА",
                Date = $"{ap.Date} {ap.Time}",
                Terminal = ap.TerminalID,
                TransId = ap.RRN,
                Id = ap.InvoiceNumber.ToString(),
                Card = ap.PAN
            };
            return result;
        }

        /// <summary>
        /// Returns false when the answer is approved and true after running the matching service
        /// operation; otherwise it throws with the answer's error description, so callers retry at
        /// most once.
        /// </summary>
        private bool ServiceFunctionVerification(AnswerPacket ap)
        {
            if (ap.IsApproved())
                return false; //Ошибки нет, операция выполнена успешно

            switch (ap.ResponseCode)
            {
                case "JF": //Расхождение итогов
                    CheckSums();
                    return true;
                case "BB": //Необходимо выполнить синхронизацию
                    SyncJournal(); //Выполнение операции «Синхронизация»
                    return true;
                default:
                    throw new InvalidOperationException(ap.GetErrorDescription());

            }
        }

        /// <summary>
        /// Reconciliation needs an ERN just like a payment, so a missing register throws before any
        /// packet is sent.
        /// </summary>
        private void CheckSums()
        {
            long ern = GetERN();
            if (ern <= 0)
                throw new InvalidOperationException(LR.Get("Correct execution of a non-cash payment operation requires the presence of a connected sales register."));
            var cpacket = new ClientPacket
            {
                MessageId = "SRV",
                SRV = ClientPacket.SVR_CHECK_SUMS,
                ERN = ern, //Электронный регистрационный номер транзакции(последний выданный номер документа на кассе + 1)
                ECR = GetECR() //Условное обозначение ККС
            };
            AnswerPacket ap = ExecuteClientPacket(cpacket);
            if (!ap.IsApproved())
                throw new InvalidOperationException(LR.Get("Error performing reconciliation of totals.") + " " + ap.GetErrorDescription());
        }

        private void SyncJournal()
        {
            // Unlike CheckSums, the sync request carries no ERN or ECR.
            var cpacket = new ClientPacket
            {
                MessageId = "SRV",
                SRV = ClientPacket.SVR_SYNC_JOURNAL
            };
            AnswerPacket ap = ExecuteClientPacket(cpacket);
            if (!ap.IsApproved())
                throw new InvalidOperationException(LR.Get("Log synchronization failed.") + " " + ap.GetErrorDescription());

        }

        private AnswerPacket ExecuteClientPacket(ClientPacket cpacket)
        {
            // The connection is disposed on return or on exception; a failed Connect surfaces as
            // SocketException.
            using (TcpClient tcpClient = new TcpClient())
            {
                tcpClient.SendTimeout = TCP_TIMEOUT;
                tcpClient.ReceiveTimeout = TCP_TIMEOUT;
                tcpClient.Connect(TCP_HOST, TCP_PORT);
                byte[] data = PacketSerializer.Instance.Serialize(cpacket);
                NetworkStream stream = tcpClient.GetStream();
                stream.Write(data, 0, data.Length);
                // The answer is awaited for up to WAIT_ANSWER_TIMEOUT, well beyond the socket
                // timeouts.
                byte[] answerData = ReadAnswer(tcpClient, stream, WAIT_ANSWER_TIMEOUT);
                // An empty array means nothing arrived within the wait.
                if (answerData.Length == 0)
                    throw new InvalidOperationException(LR.Get("Error receiving a response from the pinpad"));

                var ap = PacketSerializer.Instance.DeserializeAnswer(answerData, answerData.Length);
                if (ap == null)
                    throw new InvalidOperationException(LR.Get("Pinpad response recognition error"));
                return ap;
            }
        }

        /// <summary>
        /// Polls Available every 100 ms for up to timeout ms and returns an empty array on timeout.
        /// Once data arrives it keeps reading until no more is available after a 100 ms pause,
        /// at most MAX_ANSWER_PACKET_SIZE bytes.
        /// </summary>
        private byte[] ReadAnswer(TcpClient tcpClient, Stream stream, int timeout)
        {
            byte[] buffer = new byte[MAX_ANSWER_PACKET_SIZE];
            int cnt = 0;
            DateTime startTime = DateTime.Now;
            while (true)
            {
                if (tcpClient.Available > 0)
                {
                    int read = stream.Read(buffer, cnt, buffer.Length - cnt);
                    cnt += read;
                    // After each chunk the loop sleeps 100 ms and looks again. When Available is
                    // then zero, the loop falls through to the break because cnt is above zero. A
                    // full buffer also ends reading.
                    if (read > 0 && cnt < buffer.Length)
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                }
                if (cnt > 0)
                    break;
                // The timeout is checked only while nothing has been received yet.
                if ((DateTime.Now - startTime).TotalMilliseconds > timeout)
                    return new byte[0];
                Thread.Sleep(100);
            }
            // Trims the buffer to the bytes actually received.
            Array.Resize(ref buffer, cnt);
            return buffer;
        }

        private long GetERN()
        {
            long erByCash = GetERNByCashRegister();
            // Any value of zero or less collapses to -1, which every caller rejects.
            if (erByCash > 0)
                return erByCash;
            return -1;

        }

        private long GetERNByCashRegister()
        {
            CashRegister cr = Warehouse.Compact.CommonDevice.Current.GetCashRegister();
            if (cr == null)
                return -1;
            long ern = -1;
            // A last document number of 57 gives ERN 58. When GetLastDocumentNumber returns false,
            // its out value is returned without the increment.
            if (cr.GetLastDocumentNumber(out ern))
                ern++;
            return ern;
        }

        private string GetECR()
        {
            // The ECR value sent in every packet is the fixed string "1".
            return "1";
        }

    }
}
