/*
 * Works in the reverse direction of the byte-array-to-string transform: In encodes a string to
 * byte[] and Out decodes byte[] back to a string, both with the Encoding given at construction
 * (UTF-8 by default). Unlike that transform, each result is passed on through base.In or base.Out
 * instead of being returned directly.
 */
using System.Text;
using System;


namespace Alnotor.Communication
{
    /// <summary>
    /// Represents a class to convert strings to byte arrays.
    /// this class intended to use for debug/hardware-interaction purposes 
    /// </summary>
    public sealed class TransformStringToByteArray : Node, ITransform
    {
        #region Members

        /// <summary>
        /// The input data type.
        /// </summary>
        private static readonly Type TYPE_IN = typeof(string);

        /// <summary>
        /// The output data type.
        /// </summary>
        private static readonly Type TYPE_OUT = typeof(byte[]);

        /// <summary>
        /// The GUID of the node.
        /// </summary>
        private static readonly Guid ID = new Guid("{C1F19AAA-5504-4F7C-8B29-A83A1AAE99D6}");

        /// <summary>
        /// Fixed at construction, and both ends must use the same encoding: for example "é" is the
        /// two bytes C3 A9 in UTF-8.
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

        public TransformStringToByteArray()
            : this(System.Text.Encoding.UTF8)
        {
        }

        public TransformStringToByteArray(Encoding encoding)
            : base(TYPE_IN, TYPE_OUT)
        {
            _encoding = encoding;
        }

        #endregion

        #region Transformer

        /// <summary>
        /// Converts data from string to bytes[], encoding is UTF8 by default
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override object In(object obj)
        {
            // A non-string throws InvalidCastException, and null makes GetBytes throw
            // ArgumentNullException.
            string str = (string)obj;
            byte[] arr = _encoding.GetBytes(str);
            return base.In(arr);
        }

        /// <summary>
        /// Converts data from bytes[] to string, encoding is UTF8 by default
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override object Out(object obj)
        {
            // The whole array is decoded; a byte sequence cut in the middle of a character ends in
            // a replacement character.
            byte[] arr = (byte[])obj;
            String str = _encoding.GetString(arr, 0, arr.Length);
            return base.Out(str);
        }
        #endregion
    }
}
