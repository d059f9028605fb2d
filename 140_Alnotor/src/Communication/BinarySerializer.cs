/*
 * Turns an object into a flat binary stream of tagged scalar values using reflection. WriteObject
 * walks arrays element by element and other objects property by property. It sends each scalar to
 * WritePrimitive and recurses into anything else, with IsPrimitive choosing the path.
 * WritePrimitive writes a one-byte TypeCode from GetTypeCode and then the value, so the output has
 * no property names, counts or nesting markers. The node declares object input and byte[] output
 * and passes data both ways.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Alnotor.Network;

namespace Alnotor.Communication
{
    /// <summary>
    /// Represents the obj to IByteMessage binary serializer.
    /// </summary>
    public sealed class BinarySerializer : Node, ISerializer
    {
        #region Members

        /// <summary>
        /// The input data type.
        /// </summary>
        private static readonly Type TYPE_IN = typeof(Object);
        /// <summary>
        /// The output data type.
        /// </summary>
        private static readonly Type TYPE_OUT = typeof(Byte[]);

        /// <summary>
        /// The GUID of the node.
        /// </summary>
        private static readonly Guid ID = new Guid("{B7E50D56-EB6F-4B35-A0F6-EDC2D37803E5}");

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
        /// "Initializes a newly created BinarySerializer."
        /// </summary>
        public BinarySerializer()
            : base(TYPE_IN, TYPE_OUT)
        {

        }

        #endregion

        #region Node

        /// <summary>
        /// Returns a TypeCode code for the specified object.
        /// </summary>
        /// <param name="objValue"></param>
        /// <returns></returns>
        private static TypeCode GetTypeCode(Object objValue)
        {
            // IConvertible covers the built-in numeric types, Boolean, Char, String, DateTime and
            // enums, so most values return here. For an enum the code of its underlying type comes
            // back, for example Int32 for an int-based enum.
            if (objValue is IConvertible)
                return (objValue as IConvertible).GetTypeCode();
            if (objValue is Boolean)
                return TypeCode.Boolean;
            if (objValue is Byte)
                return TypeCode.Byte;
            if (objValue is Char)
                return TypeCode.Char;
            if (objValue is Decimal)
                return TypeCode.Decimal;
            if (objValue is Double)
                return TypeCode.Double;
            if (objValue is Single)
                return TypeCode.Single;
            if (objValue is Int16)
                return TypeCode.Int16;
            if (objValue is Int32)
                return TypeCode.Int32;
            if (objValue is Int64)
                return TypeCode.Int64;
            if (objValue is UInt16)
                return TypeCode.UInt16;
            if (objValue is UInt32)
                return TypeCode.UInt32;
            if (objValue is UInt64)
                return TypeCode.UInt64;
            // Anything that is neither IConvertible nor one of the listed types is tagged
            // TypeCode.Object.
            return TypeCode.Object;
        }

        /// <summary>
        /// Writes objects recursively to the stream.
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="obj"></param>
        private void WriteObject(BinaryWriter bw, Object obj)
        {
            // obj must be non-null, because GetType on null throws NullReferenceException; both
            // recursive callers skip nulls first. type is used only for the ArrayList test below.
            Type type = obj.GetType();

            // An array of any rank is written as its elements only, since foreach over Array
            // visits every element. No length prefix is written, and null elements produce no
            // bytes at all.
            if (obj is Array)
            {
                foreach (Object item in (Array)obj)
                {
                    if (item == null)
                        continue;
                    if (IsPrimitive(item))
                        WritePrimitive(bw, item);
                    else
                        WriteObject(bw, item);
                }
                return;
            }

            // Static public properties are included too, so a static value is written again for
            // every instance visited. The byte layout follows the order GetProperties returns, and
            // that order is not guaranteed.
            PropertyInfo[] arrPropertyInfo = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);

            foreach (PropertyInfo propertyInfo in arrPropertyInfo)
            {
                if (!propertyInfo.CanRead)
                    continue;

                // Properties of type Type are skipped; otherwise the walk would recurse into the
                // properties of reflection objects.
                if (propertyInfo.PropertyType == typeof(Type))
                    continue;

                ParameterInfo[] arrParameters = propertyInfo.GetIndexParameters();

                // Indexed properties, and every property of an ArrayList, are read as a sequence:
                // the getter is called with indices 0 to Count-1. For an ArrayList, non-indexed
                // properties such as Capacity also receive an index argument, which throws and is
                // skipped per index, so only its indexer yields values.
                if (type == typeof(ArrayList) || arrParameters.Length > 0)
                {
                    PropertyInfo propertyInfoCount = obj.GetType().GetProperty("Count");
                    // Without a public Count property the indexed property is skipped entirely.
                    if (propertyInfoCount != null)
                    {
                        // The unboxing cast requires Count to be an Int32. With Count 3 the getter
                        // is called with indices 0, 1 and 2.
                        Int32 count = (Int32)propertyInfoCount.GetValue(obj, null);
                        for (Int32 i = 0; i < count; i++)
                        {
                            Object objProperty = null;
                            try
                            {
                                // A getter that throws for one index skips only that index; the
                                // loop goes on with the next one.
                                objProperty = propertyInfo.GetValue(obj, new Object[] { i });
                            }
                            catch (Exception ex)
                            {
                                continue;
                            }
                            if (objProperty != null)
                            {
                                if (IsPrimitive(objProperty))
                                    WritePrimitive(bw, objProperty);
                                else
                                    WriteObject(bw, objProperty);
                            }
                        }
                    }
                }
                else
                {
                    Object objProperty = null;
                    try
                    {
                        // A throwing getter drops just this property, and the rest of the object
                        // is still written.
                        objProperty = propertyInfo.GetValue(obj, null);
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                    if (objProperty != null)
                    {
                        if (IsPrimitive(objProperty))
                            WritePrimitive(bw, objProperty);
                        else
                            WriteObject(bw, objProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Writes primitive to the stream.
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="objValue"></param>
        private void WritePrimitive(BinaryWriter bw, Object objValue)
        {
            // Every value begins with its TypeCode as one byte. For example, an int 5 becomes 0x09
            // followed by the little-endian bytes 05 00 00 00.
            TypeCode tc = GetTypeCode(objValue);
            bw.Write((Byte)tc);

            // BinaryWriter writes strings with a length prefix in the writer's encoding, decimal
            // as 16 bytes and DateTime as its ToBinary Int64. Enums go out as four-byte Int32
            // values, and that unboxing cast succeeds only for enums whose underlying type is
            // Int32.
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
                bw.Write((Int32)objValue);
            else
                throw new Exception(String.Format("Type {0} not supported", objValue.GetType()));
        }

        /// <summary>
        /// Returns whether the specified object is primitive type or not
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        static private bool IsPrimitive(Object obj)
        {
            // Primitive here means written by a single WritePrimitive call: CLR primitive types,
            // string, any enum, decimal and DateTime. Null also answers true.
            if (obj == null)
                return true;

            if (obj.GetType().IsPrimitive)
                return true;

            if (obj is string)
                return true;

            if (obj is Enum)
                return true;

            if (obj is decimal)
                return true;

            if (obj is DateTime)
                return true;

            return false;
        }

        /// <summary>
        /// Returns whether the specified object is primitive type or not
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static private bool IsPrimitive(Type type)
        {
            // This is the Type-based form of the check above. A specific enum type is neither
            // primitive nor equal to typeof(Enum), so it answers false here, unlike an enum value
            // passed to the object overload.
            if (type == null)
                return true;

            if (type.IsPrimitive)
                return true;

            if (type == typeof(string))
                return true;

            if (type == typeof(Enum))
                return true;

            if (type == typeof(decimal))
                return true;

            if (type == typeof(DateTime))
                return true;

            return false;
        }
        #endregion
    }
}
