/*
 * Runs card payments on a pinpad reached over a local TCP socket, exchanging TTKProtocol packets.
 * Purchase and PaymentReversal each build a ClientPacket stamped with an ERN taken from the
 * current cash register, send it through ExecuteClientPacket, and resend once if the reply asks
 * for reconciliation or journal sync and that service call succeeds. Before a sale, Purchase runs
 * a reconciliation if the last one recorded in a timestamp file is over a day old. In these two
 * methods, errors are reported through the pinpad action callbacks instead of being thrown.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Globalization;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Pinpad;
using Alnotor.Compact.Core.AzurPOS.TTKProtocol;

namespace Alnotor.Compact.Core.AzurPOS.Pinpad
{
    public class AzurPinpad : PinpadServiceBase
    {
        public AzurPinpad(IPinpadAction pinpadAction) : base(pinpadAction)
        {

        }



        public override void PaymentReversal(PinpadPaymentReversalArgs args)
        {
            try
            {
                // An ERN of -1 means there is no register or no usable document number, so the
                // operation stops before any socket is opened.
                long ern = GetERN();
                if (ern <= 0)
                {
                    throw new InvalidOperationException(LR.Get("Корректное проведение операции безналичной оплаты требует наличия подключенной кассы."));
                }

                // Amounts go over the wire in minor units, so 12.34 becomes 1234. The reversal
                // refers to the original payment through the RRN passed in as TransId.
                var cpacket = new ClientPacket()
                {
                    MessageId = MessageIDConst.REFUND,
                    ECR = GetECR(),
                    ERN = ern,
                    RRN= args.TransId,
                    TransactionAmount = Convert.ToInt64(args.Amount * 100)
                };


                var ap = ExecuteClientPacket(cpacket);


                // The identical packet, with the same ERN, is resent after the service call. A
                // second refusal is not retried and ends in the exception below.
                if (ServiceFunctionVerification(ap))
                {
                    ap = ExecuteClientPacket(cpacket);
                }
                if (!ap.IsApproved())
                {
                    throw new InvalidOperationException(ap.GetErrorDescription());
                }

                _pinpadAction.FinishPaymentReversal(true, "");
            }
            catch (Exception ex)
            {
                CatchException("AzurPinpad.PaymentReversal", ex, (text => { _pinpadAction.FinishPaymentReversal(false, text); }));
            }
        }

        public override void Purchase()
        {
            try
            {
                ValidateReconsilliation();

                decimal amount = GetAmount();
                long ern = GetERN();

                if (ern <= 0)
                {
                    throw new InvalidOperationException(LR.Get("Корректное проведение операции безналичной оплаты требует наличия подключенной кассы."));
                }
                var cpacket = new ClientPacket()
                {
                    MessageId = MessageIDConst.SALE,
                    ECR = GetECR(),
                    ERN = ern,
                    TransactionAmount = Convert.ToInt64(amount * 100)
                };


                var ap = ExecuteClientPacket(cpacket);


                if (ServiceFunctionVerification(ap))
                {
                    // Re-reads the ERN from the register before resending, whereas PaymentReversal
                    // resends its packet unchanged.
                    cpacket.ERN = GetERN();
                    ap = ExecuteClientPacket(cpacket);
                }
                if (!ap.IsApproved())
                {
                    throw new InvalidOperationException(ap.GetErrorDescription());
                }

                var result = CreatePurchaseResult(ap);

                FinishByOk(result);
            }
            catch (Exception ex)
            {
                CatchException("AzurPinpad.Purchase", ex, (text => { FinishByError(text); }));
            }
        }
        /// <summary>
        /// Reconciles on demand and returns 0. Failures are thrown to the caller, and the timestamp
        /// file checked by Purchase is not updated here.
        /// </summary>
        public override int Reconciliation()
        {
            CheckSums();
            return 0;
        }

        private void ValidateReconsilliation()
        {
            // When the log does not exist, this call creates it stamped with the current time, so
            // the first purchase never triggers a reconciliation.
            var dt = GetLastReconsilliationTime();

            // TotalDays above 1 means more than 24 hours. The file is stamped only if CheckSums
            // did not throw, so a failed reconciliation is attempted again on the next purchase.
            if ((DateTime.Now - dt).TotalDays > 1)
            {
                Log.Write(LR.Get("AzurPinpad. Со времени последней сверки итогов прошло более 24 часов. Необходима сверка итогов. Выполняю."));
                CheckSums();
                UpdateReconsilliationFile();
                Log.Write(LR.Get("AzurPinpad. Сверка итогов выполнена."));
            }
        }

        /// <summary>
        /// 128 KiB cap on a reply; ReadAnswer reads into this buffer.
        /// </summary>
        const int MAX_ANSWER_PACKET_SIZE = 0x00020000;

        /// <summary>
        /// Limits each single socket read or write, in milliseconds. The wait for a whole reply is
        /// WAIT_ANSWER_TIMEOUT, two minutes, enforced by ReadAnswer's polling.
        /// </summary>
        const int TCP_TIMEOUT = 15000;
        const int WAIT_ANSWER_TIMEOUT = 120000;

        const string TCP_HOST = "127.0.0.1";
        const int TCP_PORT = 43888;

        /// <summary>
        /// Every line is written and parsed in this exact format with the invariant culture, and
        /// ParseExact throws if the last line does not match it.
        /// </summary>
        const string REC_LOG_DATE_FORMAT = "yyyy.MM.dd HH:mm:ss";

        string ReconsilliationLogFileName
        {
            get
            {
                return System.IO.Path.Combine(PathConfiguration.ConfigurationPath, "AzurReconsilliation.dat");
            }
        }

        const int MAX_REC_LOG_LINE_COUNT = 1000;

        void UpdateReconsilliationFile()
        {
            var dt = DateTime.Now;
            var costr = dt.ToString(REC_LOG_DATE_FORMAT, CultureInfo.InvariantCulture);
            if (File.Exists(ReconsilliationLogFileName))
            {
                var lines = File.ReadAllLines(ReconsilliationLogFileName);
                if (lines.Length >= MAX_REC_LOG_LINE_COUNT)
                {
                    var n = new string[MAX_REC_LOG_LINE_COUNT];
                    int start = lines.Length - MAX_REC_LOG_LINE_COUNT + 1;
                    for (int i = 0; i < MAX_REC_LOG_LINE_COUNT - 1; i++)
                    {
                        n[i] = lines[i + start];
                    }
                    n[n.Length - 1] = costr;
                    File.WriteAllLines(ReconsilliationLogFileName, n);
                    return;
                }
            }

            // Below the cap, or when the file does not exist yet, the stamp is appended and the
            // file is created if needed.
            File.AppendAllLines(ReconsilliationLogFileName, new string[] { costr });
        }

        DateTime GetLastReconsilliationTime()
        {
            if (!File.Exists(ReconsilliationLogFileName))
            {
                UpdateReconsilliationFile();
            }

            var lines = File.ReadAllLines(ReconsilliationLogFileName);
            if (lines.Length == 0)
                return DateTime.Now;
            return DateTime.ParseExact(lines[lines.Length - 1], REC_LOG_DATE_FORMAT, CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Logs the exception under the given preamble, then passes one message to finishByError.
        /// Socket errors get a fixed connection message, InvalidOperationException gets a fixed
        /// prefix plus its own text, and any other exception passes its message through unchanged.
        /// </summary>
        void CatchException(string logPreamble, Exception ex, Action<string> finishByError)
        {
            if (ex is SocketException)
            {
                var sex = ex as SocketException;
                Log.Write(logPreamble, sex);
                finishByError(LR.Get("Ошибка подключения к пинпаду"));
            }
            else if (ex is InvalidOperationException)
            {
                var ioex = ex as InvalidOperationException;
                Log.Write(logPreamble, ioex);
                finishByError(LR.Get("Ошибка проведения операции.") + " " + ioex.Message);
            }
            else
            {
                Log.Write(logPreamble, ex);
                finishByError(ex.Message);
            }
        }

        PinpadPurchaseResult CreatePurchaseResult(AnswerPacket ap)
        {
            // The amount comes back in minor units, so 1234 gives 12.34. RequiredSign is set only
            // when CVC equals CVC_PIN_AND_SIGNATURE, and the RRN fills both Rrn and TransId.
            return new PinpadPurchaseResult()
            {
                IsSuccess = true,
                Rrn = ap.RRN,
                Amount = Convert.ToDecimal(ap.TransactionAmount) / 100,
                RequiredSign = ap.CVC == AnswerPacket.CVC_PIN_AND_SIGNATURE,
                WasScreenSign = false,
                ActionName = "ОПЛАТА",
                Date = ap.Date + " " + ap.Time,
                Terminal = ap.TerminalID,
                TransId = ap.RRN,
                Id = ap.InvoiceNumber.ToString(),
                Card = ap.PAN
            };
        }



        /// <summary>
        /// Returns false for an approved answer and true after running the service call the answer
        /// asked for. Any other refusal throws with the answer's error text. Callers resend only on
        /// true.
        /// </summary>
        bool ServiceFunctionVerification(AnswerPacket ap)
        {
            if (ap.IsApproved())
                return false;
            if (ap.ResponseCode == AnswerPacket.RESPONSE_CODE_NEED_CHECK_SUMS)
            {
                CheckSums();
                return true;
            }
            else if (ap.ResponseCode == AnswerPacket.RESPONSE_CODE_NEED_JOURNAL_SYNC)
            {
                SyncJournal();
                return true;
            }
            throw new InvalidOperationException(ap.GetErrorDescription());
        }

        void CheckSums()
        {
            long ern = GetERN();
            if (ern <= 0)
            {
                throw new InvalidOperationException(LR.Get("Корректное проведение операции безналичной оплаты требует наличия подключенной кассы."));
            }
            var cpacket = new ClientPacket()
            {
                MessageId = MessageIDConst.SRV,
                SRV = ClientPacket.SVR_CHECK_SUMS,
                ERN = ern,
                ECR = GetECR()
            };

            var ap = ExecuteClientPacket(cpacket);

            if (!ap.IsApproved())
            {
                throw new InvalidOperationException(LR.Get("Ошибка выполняния сверки итогов.") + " " + ap.GetErrorDescription());
            }
        }

        void SyncJournal()
        {
            // Unlike CheckSums, this packet carries no ERN or ECR, so under the serializer's rules
            // only message_id and srv_subfunction are sent.
            var cpacket = new ClientPacket()
            {
                MessageId = MessageIDConst.SRV,
                SRV = ClientPacket.SVR_SYNC_JOURNAL
            };

            var ap = ExecuteClientPacket(cpacket);

            if (!ap.IsApproved())
            {
                throw new InvalidOperationException(LR.Get("Ошибка выполняния синхронизации журнала.") + " " + ap.GetErrorDescription());
            }
        }

        AnswerPacket ExecuteClientPacket(ClientPacket cpacket)
        {
            using (var tcpClient = new TcpClient())
            {
                tcpClient.SendTimeout = TCP_TIMEOUT;
                tcpClient.ReceiveTimeout = TCP_TIMEOUT;
                tcpClient.Connect(TCP_HOST, TCP_PORT);
                var sendData = PacketSerializer.Instance.Serialize(cpacket);
                var stream = tcpClient.GetStream();
                stream.Write(sendData, 0, sendData.Length);
                var rdata = ReadAnswer(tcpClient, stream, WAIT_ANSWER_TIMEOUT);
                // Empty data means ReadAnswer got no bytes within the wait. A frame that fails the
                // header or length checks makes DeserializeAnswer return null.
                if (rdata.Length == 0)
                {
                    throw new InvalidOperationException(LR.Get("Ошибка получения ответа от пинпада"));

                }
                var ap = PacketSerializer.Instance.DeserializeAnswer(rdata, rdata.Length);
                if (ap == null)
                {
                    throw new InvalidOperationException(LR.Get("Ошибка распознавания ответа от пинпада"));
                }
                return ap;
            }
        }

        /// <summary>
        /// Polls every 100 ms until data is available, then keeps reading until none is left after
        /// a 100 ms pause. Returns an empty array on timeout, and the caller treats that as an error.
        /// </summary>
        byte[] ReadAnswer(TcpClient tcpClient, Stream stream, int timeout)
        {
            // The whole reply must fit in this buffer. Once it is full, reading stops and only the
            // bytes gathered so far are returned.
            byte[] data = new byte[MAX_ANSWER_PACKET_SIZE];
            int dataLength = 0;
            var dt = DateTime.Now;
            while (true)
            {
                if (tcpClient.Available > 0)
                {
                    int read = stream.Read(data, dataLength, data.Length - dataLength);
                    dataLength += read;
                    // After each non-empty read, the loop sleeps 100 ms and checks again. When
                    // nothing more is available, or the buffer is full, the bytes collected so far
                    // are taken as the reply.
                    if (read > 0 && dataLength < data.Length)
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                }
                if (dataLength > 0)
                    break;
                // The timeout counts from the start of the call and is checked only while nothing
                // has arrived yet.
                if ((DateTime.Now - dt).TotalMilliseconds > timeout)
                {
                    return new byte[0];
                }
                Thread.Sleep(100);
            }
            Array.Resize(ref data, dataLength);
            return data;
        }


        /// <summary>
        /// Any value of 0 or below is turned into -1, the marker that the payment and
        /// reconciliation paths check for.
        /// </summary>
        long GetERN()
        {
            long ern = GetERNByCashRegister();

            if (ern > 0)
                return ern;

            return -1;
        }

        /// <summary>
        /// The ERN is the register's last document number plus one, so a last document of 57 gives
        /// 58. It is -1 when there is no register. When GetLastDocumentNumber returns false, the
        /// value left in ln is returned without the increment.
        /// </summary>
        long GetERNByCashRegister()
        {
            var cr = CommonDevice.Current.GetCashRegister();
            if (cr == null)
                return -1;
            var ln = (long)-1;
            if (cr.GetLastDocumentNumber(out ln))
            {
                ln++;
            }
            return ln;
        }

        string GetECR()
        {
            return "1";
        }
    }
}
