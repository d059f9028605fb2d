/*
 * Serializer node that turns any object into its DataExchanging string form on the way in and
 * parses such a string back into an object on the way out. Each result is passed on through the
 * base node. Failures become return values instead of exceptions: false going in, null coming out.
 */
using System;
using System.Xml.Serialization;

namespace Alnotor.Communication
{
    /// <summary>
    /// Represents the obj to XML serializer.
    /// </summary>
    public sealed class XmlSerializer : Node, ISerializer
    {
        #region Members

        /// <summary>
        /// The input data type.
        /// </summary>
        private static readonly Type TYPE_IN = typeof(Object);
        /// <summary>
        /// The output data type.
        /// </summary>
        private static readonly Type TYPE_OUT = typeof(String);

        /// <summary>
        /// The GUID of the node.
        /// </summary>
        private static readonly Guid ID = new Guid("{080A973F-EFFE-4836-B016-88452AA065E5}");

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

        /// <summary>
        /// "Initializes a newly created XmlSerializer."
        /// </summary>
        public XmlSerializer()
            : base(TYPE_IN, TYPE_OUT)
        {
        }
        #endregion

        #region ISerializer
        /// <summary>
        /// Converts data from view [input type] to view [output type]
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override object In(object obj)
        {
            try
            {
                // The try also covers base.In, so an exception thrown by later nodes in the chain
                // also ends up as false.
                String strObj = Warehouse.Compact.DataExchanging.SaveObjectToString(obj);
                return base.In(strObj);
            }
            catch
            {
                return false;
            }
        }

        //десериализация
        /// <summary>
        /// Converts data from view [output type] to view [input type]
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override object Out(object obj)
        {
            // The cast sits outside the try, so a non-string argument throws InvalidCastException
            // to the caller.
            String strObj = (String)obj;
            try
            {
                // A parse failure, or an exception thrown by base.Out, makes this method return
                // null.
                obj = Warehouse.Compact.DataExchanging.LoadObjectFromString(strObj);
                return base.Out(obj);
            }
            catch
            {
                return null;
            }
        }
        #endregion

    }
}
