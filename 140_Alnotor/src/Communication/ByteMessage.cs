/*
 * Holds a command, a Guid, flags and a parameter array, and converts the message to and from
 * bytes. SaveToBytesArray writes a 28-byte header: a 4-byte command, a 16-byte Guid, 4-byte flags
 * and a 4-byte total parameter byte count. Each parameter follows as a 4-byte length plus the
 * UTF-16 bytes of its DataExchanging string form, and Create(Byte[]) reads that layout back. Other
 * factories build a message from values or from a NUL-separated UTF-16 parameter string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alnotor.Network;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Communication
{
    /// <summary>
    /// Represents a message class that works with bytes arrays.
    /// </summary>
    public class ByteMessage : IByteMessage
    {
        #region Properties

        /// <summary>
        /// Gets or sets the command to identify the nature of the message.
        /// </summary>
        public MessageCommand Command
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the unique identifier to identify the message.
        /// </summary>
        public Guid Id
        {
            get; set;
        }

        /// <summary>
        /// Get or set additional flags.
        /// </summary>
        public uint Flags
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the array of parameters.
        /// </summary>
        public object[] Params
        {
            get; set;
        }
        #endregion

        #region Create

        /// <summary>
        /// Creates a message based on arguments.
        /// </summary>
        /// <param name="msgCmd">A commad that mean this particular message.</param>
        /// <param name="msgId">The message unique identifier.</param>
        /// <param name="objParams">The message body.</param>
        /// <returns></returns>
        public static IByteMessage Create(MessageCommand msgCmd, Guid msgId, Object[] objParams)
        {
            // The two value-based factories differ only in where the Id comes from; Flags stays 0
            // in both.
            IByteMessage msg = new ByteMessage();

            msg.Command = msgCmd;
            msg.Id = msgId;
            msg.Params = objParams;

            return msg;
        }

        /// <summary>
        /// Creates a message based on arguments.
        /// </summary>
        /// <param name="msgCmd">The message command.</param>
        /// <param name="objParams">The body of message.</param>
        /// <returns></returns>
        public static IByteMessage Create(MessageCommand msgCmd, Object[] objParams)
        {
            IByteMessage msg = new ByteMessage();

            msg.Command = msgCmd;
            // A fresh Guid is made on every call, so two messages built from the same arguments
            // still have different Ids.
            msg.Id = Guid.NewGuid();
            msg.Params = objParams;

            return msg;
        }

        /// <summary>
        /// Creates a new IByteMessage instance from its binary representation.
        /// </summary>
        /// <param name="msgCmd">The message command.</param>
        /// <param name="bParams">Message bytes.</param>
        /// <param name="nIndex">The number of byte from which to start the allocation.</param>
        /// <param name="nLength">Message length.</param>
        /// <returns></returns>
        public static IByteMessage Create(MessageCommand msgCmd, Byte[] bParams, Int32 nIndex, Int32 nLength)
        {
            IByteMessage msg = new ByteMessage();

            msg.Command = msgCmd;
            // The Id is not read from the bytes: each call gets a new Guid, and Flags stays 0.
            msg.Id = Guid.NewGuid();

            // nIndex and nLength count bytes, and Unicode decoding uses two bytes per character.
            string paramsText = System.Text.Encoding.Unicode.GetString(bParams, nIndex, nLength);

            int start = 0;
            List<Object> listParams = new List<object>();

            // Only NUL-terminated pieces become parameters. 'a\0b\0' gives two, while 'a\0b' gives
            // one and the trailing 'b' is dropped; an empty piece between two NULs is passed on as
            // an empty string.
            int split = paramsText.IndexOf('\0');
            while (split != -1)
            {
                string one = paramsText.Substring(start, split - start);
                object parameter = DataExchanging.LoadObjectFromString(one);
                listParams.Add(parameter);
                start = split + 1;
                split = paramsText.IndexOf('\0', start);
            }

            msg.Params = listParams.ToArray();

            return msg;
        }

        /// <summary>
        /// Creates a new IByteMessage instance from its binary representation.
        /// </summary>
        /// <param name="bBuffer">An array of bytes for creating new message.</param>
        /// <returns></returns>
        public static IByteMessage Create(Byte[] bBuffer)
        {
            try
            {
                int pos = 0;

                // cmd
                IByteMessage msg = new ByteMessage();
                // BitConverter uses the machine's byte order, the same order SaveToBytesArray
                // uses. A buffer shorter than 28 bytes throws here or in the next reads and ends
                // in the catch that returns null.
                msg.Command = (MessageCommand)BitConverter.ToInt32(bBuffer, pos);
                pos += 4;

                // id
                Byte[] bId = new byte[16];
                Array.Copy(bBuffer, pos, bId, 0, bId.Length);
                pos += bId.Length;
                // Guid(byte[]) reverses ToByteArray, so the Id round-trips exactly.
                msg.Id = new Guid(bId);

                // flags
                msg.Flags = BitConverter.ToUInt32(bBuffer, pos);
                pos += 4;

                // bytes of params count
                int nParamBytesCount = BitConverter.ToInt32(bBuffer, pos);
                pos += 4;

                // params
                List<object> listParams = new List<object>();
                // end limits the parameter area to the declared byte count, and each entry is a
                // 4-byte length followed by that many bytes. For example, one parameter whose
                // string form has 3 characters gives an area of 4 + 6 = 10 bytes.
                int end = pos + nParamBytesCount;
                while (pos < end)
                {
                    // length of a particular param
                    int nParamLength = BitConverter.ToInt32(bBuffer, pos);
                    pos += 4;

                    // Negative lengths and lengths past the end of the buffer are rejected before
                    // any allocation. The exception reaches the outer catch, so the whole message
                    // becomes null.
                    if (nParamLength < 0 || nParamLength > bBuffer.Length - pos)
                        throw new ArgumentOutOfRangeException("bBuffer");

                    Byte[] arrIn = new byte[nParamLength];
                    Array.Copy(bBuffer, pos, arrIn, 0, arrIn.Length);
                    pos += nParamLength;

                    String strIn = System.Text.Encoding.Unicode.GetString(arrIn, 0, arrIn.Length);

                    object parameter;
                    try
                    {
                        // A parameter that fails to deserialize is replaced by the exception's
                        // message string, which keeps the parameter count unchanged. Other
                        // exception types still abort the whole message.
                        parameter = DataExchanging.LoadObjectFromString(strIn);
                    }
                    catch (SerializationException ex)
                    {
                        parameter = ex.Message;
                    }

                    listParams.Add(parameter);
                }

                msg.Params = listParams.ToArray();

                return msg;
            }
            catch (Exception ex)
            {
                // Every failure is logged and turned into null, so callers must check the result.
                Log.Write(ex);
                return null;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Converts the message to an array of bytes.
        /// </summary>
        /// <returns></returns>
        public Byte[] SaveToBytesArray()
        {
            List<Byte> bIn = new List<byte>();

            // The command is written as 4 bytes through a UInt32 cast, and the reader's ToInt32
            // sees the same bits.
            bIn.AddRange(BitConverter.GetBytes((UInt32)Command));
            bIn.AddRange(Id.ToByteArray());
            bIn.AddRange(BitConverter.GetBytes(Flags));

            List<Byte> bOut = new List<byte>();

            // Params must be non-null. Each entry is converted to text, and its length is counted
            // in encoded bytes, not characters.
            foreach (Object parameter in Params)
            {
                String serializedParameter = DataExchanging.SaveObjectToString(parameter);
                Byte[] arr = System.Text.Encoding.Unicode.GetBytes(serializedParameter);

                bOut.AddRange(BitConverter.GetBytes(arr.Length));
                bOut.AddRange(arr);
            }

            // The total is known only after every parameter is encoded, which is why the
            // parameters are collected in bOut first.
            bIn.AddRange(BitConverter.GetBytes(bOut.Count));
            bIn.AddRange(bOut);

            return bIn.ToArray();
        }

        /// <summary>
        /// Returns the commad as a string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Command.ToString();
        }
        #endregion

        /// <summary>
        /// Returns the same bytes as SaveToBytesArray.
        /// </summary>
        public byte[] GetData()
        {
            return SaveToBytesArray();
        }
    }
}
