/*
 * Converts byte[] to string on the way in and string back to byte[] on the way out, using one
 * Encoding fixed at construction (UTF-8 by default). Both directions return the converted value
 * directly instead of passing it to the base node.
 */
using System;
using System.Text;

namespace Alnotor.Communication
{
    /// <summary>
    /// Represents a class to convert byte arrays to strings.
    /// this class intended to use for debug/hardware-interaction purposes 
    /// </summary>
    public sealed class TransformByteArrayToString : Node, ITransform
    {
        #region Members

        /// <summary>
        /// The input data type.
        /// </summary>
        private static readonly Type TYPE_IN = typeof(byte[]);

        /// <summary>
        /// The output data type.
        /// </summary>
        private static readonly Type TYPE_OUT = typeof(string);

        /// <summary>
        /// The GUID of the node.
        /// </summary>
        private static readonly Guid ID = new Guid("{170C6E03-A15D-41D5-8976-8620E8FE18F7}");
        /// <summary>
        /// Both directions share this encoding, so text encoded by Out decodes the same way in In.
        /// </summary>
        private Encoding _encoding;

        /// <summary>
        /// Gets the GUID of the node.
        /// </summary>
        public override Guid Id
        {
            get { return ID; }
        }

        /// <summary>
        /// Gets the boolean value indicating two-way data passing or not.
        /// </summary>
        public override bool IsTwoWay
        {
            get { return true; }
        }
        #endregion

        #region Initialization

        public TransformByteArrayToString()
            : this(System.Text.Encoding.UTF8)
        {
        }

        public TransformByteArrayToString(Encoding encoding)
            : base(TYPE_IN, TYPE_OUT)
        {
            _encoding = encoding;
        }

        #endregion

        #region Transformer
        /// <summary>
        /// Converts data from bytes[] to string, encoding is UTF8 by default
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override object In(object obj)
        {
            // obj must be a byte[]: another type throws InvalidCastException, and null throws at
            // arr.Length. Under the default UTF-8 encoding, invalid byte sequences decode to
            // replacement characters.
            byte[] arr = (byte[])obj;
            String str = _encoding.GetString(arr, 0, arr.Length);
            return str;
        }

        /// <summary>
        /// Converts data from string to bytes[], encoding is UTF8 by default
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override object Out(object obj)
        {

            // A non-string throws InvalidCastException, and a null string makes GetBytes throw
            // ArgumentNullException.
            string str = (string)obj;
            byte[] arr = _encoding.GetBytes(str);
            return arr;
        }
        #endregion

    }
}
