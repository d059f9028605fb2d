/*
 * Two-way node that turns outgoing objects into XML text and incoming XML back into objects
 * through DataUtil's SaveObjectToString and LoadObjectFromString, forwarding each result along the
 * chain. Its string output needs a string-to-bytes transform before a byte[] transport, which
 * Channel.Create searches for when it links the nodes.
 */
using System;

namespace Alnotor.Communication
{
    /// <summary>
    /// Сериализатор сообщений
    /// </summary>
    public sealed class XmlSerializer : Node, ISerializer
    {
        #region fields

        /// <summary>
        /// Input type of this node
        /// </summary>
        private static readonly Type TYPE_IN = typeof(object);

        /// <summary>
        /// Output type of this node
        /// </summary>
        private static readonly Type TYPE_OUT = typeof(string);

        /// <summary>
        /// ID of this node type
        /// </summary>
        private static readonly Guid ID = new Guid("{080A973F-EFFE-4836-B016-88452AA065E5}");
        #endregion fields

        #region CTOR

        public XmlSerializer()
            : base(TYPE_IN, TYPE_OUT)
        {
        }
        #endregion CTOR

        #region Node's members
        public override Guid Id
        {
            get
            {
                return ID;
            }
        }

        public override bool IsTwoWay
        {
            get
            {
                return true;
            }
        }

        public override object In(object obj)
        {
            // Any exception, whether from serializing or from later nodes in the chain, becomes a
            // plain false, which Channel.Send reports as not sent.
            try
            {
                string xml = Alnotor.Warehouse.Design.DataUtil.SaveObjectToString(obj);
                return base.In(xml);
            }
            catch
            {
                return false;
            }
        }

        public override object Out(object obj)
        {
            // A non-string argument throws InvalidCastException here, outside the try.
            string xml = (string)obj;

            // Failures while loading the XML, or in the nodes above this one, return null instead
            // of false.
            try
            {
                obj = Alnotor.Warehouse.Design.DataUtil.LoadObjectFromString(xml);
                return base.Out(obj);
            }
            catch
            {
                return null;
            }
        }

        #endregion Node's members
    }
}
