/*
 * Two-way node that decodes byte arrays to strings on the outgoing path and encodes strings back
 * to bytes on the incoming path. It uses UTF-8 unless another Encoding is passed. Both directions
 * return the converted value directly to the caller rather than passing it on through Next or
 * Prev.
 */
using System;
using System.Text;

namespace Alnotor.Communication
{
	/// <summary>
	/// Трансфомер для байтового массива в строку
	/// </summary>
	public sealed class TransformByteArrayToString : Node, ITransform
	{
		#region fields

		/// <summary>
		/// Input type of this node
		/// </summary>
		private static readonly Type TYPE_IN = typeof (byte[]);

		/// <summary>
		/// Output type of this node
		/// </summary>
		private static readonly Type TYPE_OUT = typeof (string);

		/// <summary>
		/// ID of this node type
		/// </summary>
		private static readonly Guid ID = new Guid("{170C6E03-A15D-41D5-8976-8620E8FE18F7}");

		private Encoding _encoding = null;
		#endregion fields

		#region CTOR

		public TransformByteArrayToString()
			: this(Encoding.UTF8)
		{
		}

		public TransformByteArrayToString(Encoding encoding)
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
		/// Трансформирует байт-массив в инстанс строки с помощью указанного кодировщика
		/// </summary>
		public override object In(object obj)
		{
			byte[] arr = (byte[])(obj);
			// The whole array is decoded; for example, with UTF-8 the bytes 48 69 give "Hi". A
			// non-byte[] argument throws InvalidCastException.
			string str = _encoding.GetString(arr, 0, (int)(arr.Length));

			return str;
		}

		/// <summary>
		/// Трансформирует строку в байт-массив с помощью указанного кодировщика
		/// </summary>
		public override object Out(object obj)
		{
			string str = (string)(obj);
			// A non-string argument throws InvalidCastException, and nothing is caught here.
			byte[] arr = _encoding.GetBytes(str);

			return arr;
		}

		#endregion Node's members
		#endregion Node's members
	}
}
