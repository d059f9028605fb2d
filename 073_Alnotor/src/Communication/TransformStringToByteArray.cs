/*
 * Two-way node that encodes strings to bytes on the way out and decodes bytes to strings on the
 * way in, using UTF-8 by default. It then forwards the result along the chain through Node.In to
 * Next and Node.Out to Prev. Channel.Create can insert it between a node that produces string and
 * one that takes byte[], such as XmlSerializer and the TCP transport.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using Alnotor.Network;

namespace Alnotor.Communication
{
	/// <summary>
	/// Трансфомер для строки в байтовый массив
	/// </summary>
	public sealed class TransformStringToByteArray : Node, ITransform
	{
		#region fields

		/// <summary>
		/// Input type of this node
		/// </summary>
		private static readonly Type TYPE_IN  = typeof (string);

		/// <summary>
		/// Output type of this node
		/// </summary>
		private static readonly Type TYPE_OUT = typeof (byte[]);

		/// <summary>
		/// ID of this node type
		/// </summary>
		private static readonly Guid ID = new Guid("{C1F19AAA-5504-4F7C-8B29-A83A1AAE99D6}");
		private Encoding _encoding = null;
		#endregion fields

		#region CTOR

		public TransformStringToByteArray()
			: this(Encoding.UTF8)
		{
		}

		public TransformStringToByteArray(Encoding encoding)
			: base(TYPE_IN, TYPE_OUT)
		{
			_encoding = encoding;
		}
		#endregion CTOR

        #region Node's members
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

		/// <summary>
		/// Трансформирует строку в байт-массив с помощью указанного кодировщика
		/// </summary>
		public override object In(object obj)
		{
			string str = (string)(obj);
			// Example with UTF-8: "é" becomes the two bytes C3 A9, which the transport then frames
			// with its own length prefix.
			byte[] arr = _encoding.GetBytes(str);

			return base.In(arr);
		}

		/// <summary>
		/// Трансформирует байт-массив в инстанс строки с помощью указанного кодировщика
		/// </summary>
		public override object Out(object obj)
		{
			byte[] arr = (byte[])(obj);
			// The full array is decoded. With the default UTF8 encoding, invalid byte sequences
			// are replaced by the fallback character rather than throwing.
			string str = _encoding.GetString(arr, 0, (int)(arr.Length));

			return base.Out(str);
		}

		#endregion Node's members
		#endregion Node's members
	}
}
