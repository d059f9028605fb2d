/*
 * Parses and validates one reply frame from the KL9005S protocol and exposes it through IResult.
 * The constructor runs Check on the raw buffer and sets Data to null when any test fails. IsOK
 * therefore needs both a kept buffer and a zero status byte.
 */
using System;
using MelleVia.JalsaRia.Common;

namespace MelleVia.JalsaRia.Devices.KL9005S
{
    public class Respond: IResult
    {
        public Respond(byte[] readBuffer)
        {
            this.Status = null;

            Data = readBuffer;
            if (!Check())
                Data = null;

        }
        public byte[] Data { get; private set; }

        private bool Check()
        {
            // Anything under four bytes, including a null buffer from a timed-out query, fails
            // before Status is read and leaves Status null.
            var res = (this.Data != null && this.Data.Length >= 4);
            if (!res)
                return false;

            res &= (this.Data[0] == 11);

            var packageLen = this.Data[2];
            // The length byte counts every byte after itself, so the whole frame is three bytes
            // longer than its value.
            res &= (packageLen) == (this.Data.Length - 3);

            res &= Protocol.CheckCRC(this.Data);

            this.Status = (KL9005S.Status)this.Data[3];

            var paramsLen = packageLen - 2; //  ADDR, LEN + CMD are not parameters :)
            // The status byte at index 3 and the final checksum are not parameters, so the frame
            // 11, x, 3, 0, 5, crc yields one parameter, 5. The bound check keeps a wrong length
            // byte from copying past the end.
            if (paramsLen > 0 && 4 + paramsLen <= this.Data.Length)
            {
                this.Parameters = new byte[paramsLen];
                Array.Copy(Data, 4 , Parameters, 0, paramsLen);
            }

            return res;
        }

        public byte[] Parameters { get; private set; }
        public Status? Status { get; private set; }

        public bool IsError { get { return !IsOK; } }
        public bool IsOK
        {
            get
            {
                if (Data != null && this.Status == KL9005S.Status.ERR_NONE)
                {
                    return true;
                }

                return false;
            }
        }

        #region IResult

        bool IResult.Error { get { return this.IsError; } }

        string IResult.ErrorDescription { get { return this.IsError ? $"Unknow error: {this.Status}" : null; } }

        bool IResult.IsMemoryLocked { get { return this.IsError && this.Status == KL9005S.Status.ERR_GENERAL; } }

        bool IResult.NotNoTagError {
            get
            {
                if (this.IsError)
                {
                    // Any error counts here unless its status is ERR_READ_FAILED or
                    // ERR_PAR_SET_FAILED; a null status from a bad frame also counts.
                    return !(this.Status == KL9005S.Status.ERR_READ_FAILED || this.Status == KL9005S.Status.ERR_PAR_SET_FAILED);
                }

                return false;
            }
        }


        bool IResult.Ok { get { return this.IsOK; } }

        public string ErrorSummary { get { return ((IResult)this).ErrorDescription; } }

        #endregion

    }
}
