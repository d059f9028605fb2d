/*
 * Converts outgoing objects to byte arrays and incoming byte arrays back to objects, as a two-way
 * node in a channel chain. Both directions are handed to ObjectExchange. The class also holds a
 * reflection-based writer that walks an object's readable public properties. It writes each
 * primitive leaf as a type-code byte followed by its value, and recurses into other values while
 * m_writing tracks the current path so that cycles stop.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace Alnotor.Communication
{
	/// <summary>
	/// Сериализатор сообщений
	/// </summary>
	public sealed class BinarySerializer : Node, ISerializer
	{
		#region fields

		/// <summary>
		/// Input type of this node
		/// </summary>
		private static readonly Type TYPE_IN = typeof (object);

		/// <summary>
		/// Output type of this node
		/// </summary>
		private static readonly Type TYPE_OUT = typeof (byte[]);

		/// <summary>
		/// ID of this node type
		/// </summary>
		private static readonly Guid ID = new Guid("{B7E50D56-EB6F-4B35-A0F6-EDC2D37803E5}");

		/// <summary>
		/// Objects currently being written (current path in the object graph)
		/// </summary>
		private readonly ArrayList m_writing = new ArrayList();
		#endregion fields

		#region CTOR

		/// <summary>
		/// Declares object in and byte[] out. Channel.Create compares these types with the
		/// neighbouring nodes' types when it wires the chain.
		/// </summary>
		public BinarySerializer()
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

        /// <summary>
        /// Outgoing direction: the object is replaced by ObjectExchange.Serialize's result and
        /// passed to Next through Node.In. Whatever Next returns, such as the TCP transport's send
        /// result, comes back to the caller.
        /// </summary>
        public override object In(object obj)
        {
            obj = ObjectExchange.Serialize(obj);
            return base.In(obj);
        }

        public override object Out(object obj)
        {
            // Incoming direction: the cast requires a byte[], so any other type throws
            // InvalidCastException before deserializing.
            obj = ObjectExchange.Deserialize((byte[])obj);
            return base.Out(obj);
        }

		#endregion Node's members

		#region Sniffing

		/// <summary>
		/// A value implementing IConvertible reports its own code, so an int gives TypeCode.Int32
		/// and a string gives TypeCode.String. A value that matches none of the checks ends at
		/// TypeCode.Object.
		/// </summary>
		private static TypeCode GetTypeCode(object objValue)
		{
			IConvertible c = objValue as IConvertible;
			if (c != null)
			{
				return c.GetTypeCode();
			}
			else if (objValue is bool)
				return TypeCode.Boolean;
			else if (objValue is byte)
				return TypeCode.Byte;
			else if (objValue is char)
				return TypeCode.Char;
			else if (objValue is decimal)
				return TypeCode.Decimal;
			else if (objValue is double)
				return TypeCode.Double;
			else if (objValue is float)
				return TypeCode.Single;
			else if (objValue is short)
				return TypeCode.Int16;
			else if (objValue is int)
				return TypeCode.Int32;
			else if (objValue is long)
				return TypeCode.Int64;
			else if (objValue is ushort)
				return TypeCode.UInt16;
			else if (objValue is uint)
				return TypeCode.UInt32;
			else if (objValue is ulong)
				return TypeCode.UInt64;
			else
				return TypeCode.Object;
		}

		/// <summary>
		/// Writes obj by walking its public instance and static properties in reflection order.
		/// Primitive values go through WritePrimitive and other values recurse. Nothing is written
		/// for obj itself, for null values or for properties that fail to read, so the output is
		/// only the flat sequence of primitive leaves.
		/// </summary>
		private void WriteObject(BinaryWriter bw, object obj)
		{
			Type type = obj.GetType();
			// m_writing is the chain of objects currently being written, compared by reference,
			// and the call returns if obj is already on it. Example: A.Next is B and B.Prev is A.
			// Writing A writes B, then B's Prev finds A on the path and is skipped.
			foreach (object written in m_writing)
				if (ReferenceEquals(written, obj))
					return;
			m_writing.Add(obj);
			try
			{
			var arrProps = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			foreach (var prop in arrProps)
			{
				if (prop.CanRead == false)
					continue;
				
				// Не сериализуем свойства типа Type
				if (prop.PropertyType == typeof(System.Type))
					continue;

				var arrIndexParams = prop.GetIndexParameters();
				// For an ArrayList, or for any indexed property, the object's Count gives the
				// range 0..Count-1, and each index is passed as the single argument. A type with
				// an indexer but no Count property writes nothing for that indexer.
				if (type == typeof(ArrayList) || arrIndexParams.Length > 0)
				{
					// Запись массива
					var count = obj.GetType().GetProperty("Count");
					if (count != null)
					{
						int cnt = (int)count.GetValue(obj, null);
						for (int i = 0; i < cnt; i++)
						{
							object value = null;
							try
							{
								// An indexer that does not take an int, or an index that does not
								// exist, throws here, and only that element is skipped.
								value = prop.GetValue(obj, new object[] { i });
							}
							catch (Exception)
							{
								// Читаемость свойства заранее проверить не получается, поэтому обрабатываем ошибку чтения индексного свойства (например, если этот индекс не существует)
								continue;
							}

							if (value != null)
							{
								if (IsPrimitive(value))
								{
									WritePrimitive(bw, value);
								}
								else
								{
									WriteObject(bw, value);
								}
							}
						}
					}
				}
				else
				{
					// Запись одиночного значения
					object value = null;
					try
					{
						value = prop.GetValue(obj, null);
					}
					catch (Exception)
					{
						// Читаемость свойства заранее проверить не получается, поэтому обрабатываем ошибку чтения свойства
						continue;
					}

					if (value != null)
					{
						if (IsPrimitive(value))
						{
							WritePrimitive(bw, value);
						}
						else
						{
							WriteObject(bw, value);
						}
					}
				}
			}
			}
			finally
			{
				// Pops obj in finally so the path stays correct even when a nested write throws,
				// for example on an unsupported type.
				m_writing.RemoveAt(m_writing.Count - 1);
			}
		}

		/// <summary>
		/// Each value is a one-byte TypeCode followed by BinaryWriter's encoding of the value. For
		/// example, int 5 gives the Int32 code byte, then 05 00 00 00. Strings carry BinaryWriter's
		/// length prefix, while byte[] and char[] are written without a count. DateTime is stored
		/// as its ToBinary long.
		/// </summary>
		private void WritePrimitive(BinaryWriter bw, object objValue)
		{
			// Write type code
			TypeCode tc = GetTypeCode(objValue);
			bw.Write((byte)tc);
			if (objValue is bool)
				bw.Write((bool)objValue);
			else if (objValue is byte)
				bw.Write((byte)objValue);
			else if (objValue is byte[])
				bw.Write((byte[])objValue);
			else if (objValue is char)
				bw.Write((char)objValue);
			else if (objValue is char[])
				bw.Write((char[])objValue);
			else if (objValue is double)
				bw.Write((double)objValue);
			else if (objValue is float)
				bw.Write((float)objValue);
			else if (objValue is int)
				bw.Write((int)objValue);
			else if (objValue is long)
				bw.Write((long)objValue);
			else if (objValue is sbyte)
				bw.Write((sbyte)objValue);
			else if (objValue is short)
				bw.Write((short)objValue);
			else if (objValue is string)
				bw.Write((string)objValue);
			else if (objValue is uint)
				bw.Write((uint)objValue);
			else if (objValue is ulong)
				bw.Write((ulong)objValue);
			else if (objValue is ushort)
				bw.Write((ushort)objValue);
			else if (objValue is decimal)
				bw.Write((decimal)objValue);
			else if (objValue is DateTime)
				bw.Write(((DateTime)objValue).ToBinary());
			else if (objValue is Enum)
				bw.Write((int)objValue);
			else
				throw new Exception(string.Format("Type {0} not supported", objValue.GetType()));
		}


		/// <summary>
		/// Decides whether a value is written as a leaf: CLR primitive types, string, any enum,
		/// decimal and DateTime. Null also counts as primitive, but callers check for null first.
		/// </summary>
		private static bool IsPrimitive(object obj)
		{
			if (obj == null)
				return true;
			else if (obj.GetType().IsPrimitive)
				return true;
			else if (obj is string)
				return true;
			else if (obj is Enum)
				return true;
			else if (obj is decimal)
				return true;
			else if (obj is DateTime)
				return true;

			return false;
		}

		/// <summary>
		/// Type-based counterpart of the value check above; a null type counts as primitive.
		/// </summary>
		private static bool IsPrimitive(Type type)
		{
			if (type == null)
				return true;
			else if (type.IsPrimitive)
				return true;
			else if (type == typeof(string))
				return true;
			else if (type == typeof(Enum))
				return true;
			else if (type == typeof(decimal))
				return true;
			else if (type == typeof(DateTime))
				return true;

			return false;
		}

		#endregion Sniffing
	}
}
