using System;
using System.IO;

namespace ServerRPC
{
    /// <summary>
    /// The values of the debugger's RPC calls on the wire (method names, arguments, results, out values): a type tag
    /// byte, then the value as BinaryWriter writes it. Arrays keep whether they hold strings (string[] arguments such
    /// as Run's breakpoints); any other array comes back as object[], and byte[] as itself. Written from the callers
    /// of 055, 073 and 140 (AsyncMessager's GroupSend batches, the panel's SendMessage).
    /// </summary>
    public static class WorkWhithVariant
    {
        private enum Tag : byte { Null, Boolean, Byte, Int16, Int32, Int64, Single, Double, Decimal, Char, String, DateTime, Bytes, Array }

        public static void WriteObject(object value, BinaryWriter writer)
        {
            switch (value)
            {
                case null: writer.Write((byte)Tag.Null); break;
                case bool v: writer.Write((byte)Tag.Boolean); writer.Write(v); break;
                case byte v: writer.Write((byte)Tag.Byte); writer.Write(v); break;
                case short v: writer.Write((byte)Tag.Int16); writer.Write(v); break;
                case int v: writer.Write((byte)Tag.Int32); writer.Write(v); break;
                case long v: writer.Write((byte)Tag.Int64); writer.Write(v); break;
                case float v: writer.Write((byte)Tag.Single); writer.Write(v); break;
                case double v: writer.Write((byte)Tag.Double); writer.Write(v); break;
                case decimal v: writer.Write((byte)Tag.Decimal); writer.Write(v); break;
                case char v: writer.Write((byte)Tag.Char); writer.Write(v); break;
                case string v: writer.Write((byte)Tag.String); writer.Write(v); break;
                case DateTime v: writer.Write((byte)Tag.DateTime); writer.Write(v.ToBinary()); break;
                case byte[] v: writer.Write((byte)Tag.Bytes); writer.Write(v.Length); writer.Write(v); break;
                case Array v: WriteArray(v, writer); break;
                default: throw new NotSupportedException("The RPC cannot send a value of type " + value.GetType());
            }
        }

        public static void WriteArray(Array values, BinaryWriter writer)
        {
            writer.Write((byte)Tag.Array);
            writer.Write(values.GetType().GetElementType() == typeof(string));
            writer.Write(values.Length);
            foreach (object value in values)
                WriteObject(value, writer);
        }

        public static object GetObject(BinaryReader reader)
        {
            switch ((Tag)reader.ReadByte())
            {
                case Tag.Null: return null;
                case Tag.Boolean: return reader.ReadBoolean();
                case Tag.Byte: return reader.ReadByte();
                case Tag.Int16: return reader.ReadInt16();
                case Tag.Int32: return reader.ReadInt32();
                case Tag.Int64: return reader.ReadInt64();
                case Tag.Single: return reader.ReadSingle();
                case Tag.Double: return reader.ReadDouble();
                case Tag.Decimal: return reader.ReadDecimal();
                case Tag.Char: return reader.ReadChar();
                case Tag.String: return reader.ReadString();
                case Tag.DateTime: return DateTime.FromBinary(reader.ReadInt64());
                case Tag.Bytes: return reader.ReadBytes(reader.ReadInt32());
                case Tag.Array:
                    Array values = reader.ReadBoolean() ? (Array)new string[reader.ReadInt32()] : new object[reader.ReadInt32()];
                    for (int i = 0; i < values.Length; i++)
                        values.SetValue(GetObject(reader), i);
                    return values;
                default: throw new InvalidDataException("Unknown RPC value tag");
            }
        }

        public static object ReadArray(BinaryReader reader)
        {
            return GetObject(reader);
        }
    }
}
