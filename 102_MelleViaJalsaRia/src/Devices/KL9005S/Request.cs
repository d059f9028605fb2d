/*
 * Builds command frames for the KL9005S protocol. Create lays out two fixed header bytes, a length
 * byte, the command code and its parameters, then appends the checksum from Protocol.CalcCheckSum.
 * The named factory methods only supply the command code and the parameter bytes.
 */
using System.Collections.Generic;

namespace MelleVia.JalsaRia.Devices.KL9005S
{
    public class Request
    {
        private Request(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }

        public static Request Create(byte command, params byte[] parameters)
        {
            // Counts the command byte, the parameters and the trailing checksum, which is every
            // byte after the length byte; the cast wraps beyond 253 parameter bytes.
            var len = (byte)(parameters.Length + 2);

            var res = new List<byte>
            {
                10,
                255,
                len,
                command
            };
            res.AddRange(parameters);

            var crc = Protocol.CalcCheckSum(res);
            res.Add(crc);

            return new Request(res.ToArray());
        }

        public static Request GetFirmwareVersion()
        {
            // Produces the frame 10, 255, 2, 34, 211.
            return Request.Create(34);
        }

        public static Request ResetReader()
        {
            return Request.Create(33);
        }

        public static Request Gen2MultiTagIdentify()
        {
            return Request.Create(128);
        }

        public static Request GetIDAndDelete()
        {
            return Request.Create(64);
        }

        public static Request ClearIDBuffer()
        {
            return Request.Create(68);
        }

        public static Request Gen2Read(byte readBank, byte readWord, byte readWordNum)
        {
            return Request.Create(133, readBank, readWord, readWordNum);
        }

        public static Request Gen2Write(byte memBank, byte wordPtr, byte byte1, byte byte2)
        {
            return Request.Create(134, memBank, wordPtr, byte1, byte2);
        }

        public static Request Gen2BlockWrite(byte memBank, byte wordPtr, byte wordCnt, byte[] value)
        {
            var parameters = new List<byte>() { memBank, wordPtr, wordCnt };
            // wordCnt is sent as given, followed by the value bytes unchanged.
            parameters.AddRange(value);
            return Request.Create(135, parameters.ToArray());
        }

        public static Request Gen2LockTag(byte memBank, byte lockControl = 0x03) 
        {
            return Request.Create(130, memBank, lockControl);
        }
    }
}
