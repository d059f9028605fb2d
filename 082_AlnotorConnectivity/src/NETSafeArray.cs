/*
 * Wraps one typed .NET array so that COM clients can build, fill and read it through plain methods
 * taking strings and ints. The element type is chosen by a name such as VT_INT or VT_BSTR, and
 * Create and Create2 replace the held array, dropping its contents. Elements that are themselves
 * NETSafeArray instances can be nested through InsertArray, and ToArray converts the whole tree
 * into ordinary .NET arrays. Two-dimensional access swaps the index order internally: callers pass
 * (index1, index2), while storage uses [index2, index1].
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// This client/server class is used to interchange data with VBScript Application or http REST calls via JS-client.
    /// This class needs explicit wrapping with VBScript JS code to support clients in different language
    /// All parameters have standard types, to make it possible to pass arrays from VBS to C# and back
    /// To pass arrays through interfaces they need to be VARIANT_ COMPATIBLE,  arrays are not VARIANT_ COMPATIBLE, and thus this class is required. 
    /// Also this class gives the ability to pass NULLs
    /// </summary>
    [ProgId("NETSafeArray")]
    [ComVisible(true)]
    [System.Runtime.InteropServices.Guid("523381C3-B49B-4C34-970D-7BCDCC5CE39A")]
    public class NETSafeArray : MarshalByRefObject
    {
        private Array array;

        /// <summary>
        /// The parameterless constructor gives an empty object array, so GetLength returns 0 until
        /// Create or Create2 is called.
        /// </summary>
        public NETSafeArray()
        {
            array = CreateInternal("VT_VARIANT", 0);
        }

        public NETSafeArray(string varType, int length)
        {
            array = CreateInternal(varType, length);
        }

        public void Create(string varType, int length)
        {
            array = CreateInternal(varType, length);
        }

        private static Array CreateInternal(string varType, int length)
        {
            if (varType == null)
                throw new ArgumentNullException("varType");

            // Zero is accepted here and yields an empty array, unlike Create2, where each
            // dimension must be at least 1.
            if (length < 0)
                throw new ArgumentOutOfRangeException("length", length, "Value should be >= 0.");

            switch (varType)
            {
                case "VT_VARIANT":
                    return new object[length];
                case "VT_BOOLEAN":
                    return new bool[length];
                case "VT_INT":
                    return new int[length];
                case "VT_BSTR":
                    return new string[length];
                default:
                    throw new ArgumentException(string.Format("Undefined variant type '{0}'.", varType), "varType");
            }
        }

        public void Create2(string varType, int length1, int length2)
        {
            if (varType == null)
                throw new ArgumentNullException("varType");

            if (length1 <= 0)
                throw new ArgumentOutOfRangeException("length1", length1, "Value should be > 0.");

            if (length2 <= 0)
                throw new ArgumentOutOfRangeException("length2", length2, "Value should be > 0.");

            switch (varType)
            {
                case "VT_VARIANT":
                    // Dimensions are stored in reverse. Create2("VT_INT", 3, 2) allocates int[2,
                    // 3], after which GetLength returns 6 and SetValue2(2, 1, 5) writes element
                    // [1, 2].
                    array = new object[length2, length1];
                    break;
                case "VT_BOOLEAN":
                    array = new bool[length2, length1];
                    break;
                case "VT_INT":
                    array = new int[length2, length1];
                    break;
                case "VT_BSTR":
                    array = new string[length2, length1];
                    break;
                default:
                    throw new ArgumentException(string.Format("Undefined variant type '{0}'.", varType), "varType");
            }
        }

        public string K { get { return "a"; } set { } }

        public int GetLength()
        {
            return array.Length;
        }
        
        public object GetValue(int index)
        {
            return array.GetValue(index);
        }

        public object GetValue2(int index1, int index2)
        {
            return array.GetValue(index2, index1);
        }

        /// <summary>
        /// The new array is stored as an element of this one and also returned, so the caller fills
        /// it afterwards through the returned reference. Storing it works only when the held array
        /// is object-typed (VT_VARIANT); any other element type makes Array.SetValue throw
        /// InvalidCastException.
        /// </summary>
        public NETSafeArray InsertArray(int index, string varName, int length)
        {
            NETSafeArray temp = new NETSafeArray(varName, length);
            this.SetValue(index, temp);

            return temp;
        }


        public NETSafeArray InsertArray2(int index1, int index2, string varName, int length)
        {
            NETSafeArray temp = new NETSafeArray(varName, length);
            this.SetValue2(index1, index2, temp);

            return temp;
        }

        
        public void SetValue(int index, object value)
        {
            array.SetValue(value, index);
        }


        public void SetValue2(int index1, int index2, object value)
        {
            array.SetValue(value, index2, index1);
        }

        public Array ToArray()
        {
            if (array == null)
                return null;

            // The result keeps the source element type. Each nested NETSafeArray is replaced by
            // its own ToArray result, recursively, so a VT_VARIANT array holding nested arrays
            // becomes an object[] of plain arrays.
            if (array.Rank == 1)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (long i = 0; i < array.Length; ++i)
                {
                    object value = array.GetValue(i);
                    if (value is NETSafeArray)
                        result.SetValue((value as NETSafeArray).ToArray(), i);
                    else
                        result.SetValue(value, i);
                }
                return result;
            }

            // An array that is not one-dimensional came from Create2. It is rebuilt here with the
            // same stored shape, [length2, length1], not the argument order Create2 was called
            // with.
            Array temp = Array.CreateInstance(array.GetType().GetElementType(), 
                array.GetLength(0), array.GetLength(1));

            for (long i = 0; i < array.GetLength(0); ++i)
            {
                for (long j = 0; j < array.GetLength(1); ++j)
                {
                    object value = array.GetValue(i, j);
                    if (value is NETSafeArray)
                        temp.SetValue((value as NETSafeArray).ToArray(), i, j);
                    else
                        temp.SetValue(value, i, j);
                }
            }

            return temp;
        }
    }

}
