/*
 * Converts objects to and from a compact binary form using reflection. A null or primitive-like
 * root is written as its type name followed by a type-code byte and the value. Any other object is
 * flattened, by walking its instance fields and enumerated items, into dotted paths, each written
 * with its primitive value. Deserialize reads the type name and maps it through any registered
 * alias. It then resolves the name from a type cache built when the class is first used, or from
 * the assemblies loaded at call time, creates an instance and hands each path and value to
 * ObjectManager.SetObjectField. The visited-object table, type cache and alias table are static
 * and shared by every caller.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Alnotor.Warehouse
{
    public static class ObjectExchange
    {
        #region Prop
        /// <summary>
        /// Written in place of a type name for a null root; Deserialize returns null when it reads
        /// this string.
        /// </summary>
        private const string NullName = "Null";

        /// <summary>
        /// Identity hashes of objects already visited in the current walk; key and value are the
        /// same hash, and only membership is used.
        /// </summary>
        static private Dictionary<int, int> _dictWalkedObjects = new Dictionary<int, int>();

        static private Dictionary<string, Type> _dictKnownTypes =
            new Dictionary<string, Type>();
        /// <summary>
        /// Known types cache
        /// </summary>
        public static Dictionary<string, Type> KnownTypes
        {
            get { return _dictKnownTypes; }
        }

        /// <summary>
        /// Maps a type name found in serialized data to the name to resolve instead; only
        /// Deserialize consults it.
        /// </summary>
        static private Dictionary<string, string> _dictTypeAliases = new Dictionary<string, string>();

        #endregion
        /// <summary>
        /// ctor
        /// </summary>
        static ObjectExchange()
        {
            // При инициализации кэшируем все типы сборок,
            // загруженных в AppDomain
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                // GetTypes throws ReflectionTypeLoadException when any type in an assembly cannot
                // load; the types that did load are then taken from the exception.
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type t in types)
                {
                    // Entries for types that failed to load are null in
                    // ReflectionTypeLoadException.Types.
                    if (t == null) continue;
                    Type tCached = null;

                    // A name already cached is kept, so when two loaded assemblies define the same
                    // full name, the assembly enumerated first wins; assemblies loaded later are
                    // not cached and are searched by FindType.
                    if (_dictKnownTypes.TryGetValue(t.FullName, out tCached))
                    {
                        continue;
                    }

                    _dictKnownTypes.Add(t.FullName, t);
                }
            }
        }

        /// <summary>
        /// The first alias registered for a type name stays; later calls for that name are ignored
        /// until RemoveAlias drops it.
        /// </summary>
        public static void AddAlias(string strType, string strAlias)
        {
            string strAliasCached=null;
            if ( _dictTypeAliases.TryGetValue(strType, out strAliasCached))
                return;

            _dictTypeAliases.Add(strType, strAlias);
        }

        public static void RemoveAlias(string strType)
        {
            _dictTypeAliases.Remove(strType);
        }

        /// <summary>
        /// Serializes object's primitive fields and properties recursively
        /// </summary>
        /// <param name="objObject">The object to serialize</param>
        /// <returns></returns>
        public static byte[] Serialize(object objObject)
        {
            byte[] retVal = null;
            // Any exception while writing is logged and null is returned instead of a partial
            // array.
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        // Обрабатываем примитивные объекты и текст
                        if (IsPrimitive(objObject))
                        {
                            // A null root is written only as the Null marker, with no type-code
                            // byte after it.
                            if (objObject == null)
                            {
                                bw.Write(NullName);
                            }
                            else
                            {
                                // The name comes from Type.ToString, which for non-generic types
                                // matches the FullName keys of the type cache.
                                string strTypeName = objObject.GetType().ToString();
                                bw.Write(strTypeName);

                                SerializePrimitive(objObject, bw);
                            }
                        }
                        else
                        {

                            // Dictionary primitive objects
                            Dictionary<string, object> dictPrimitives =
                                new Dictionary<string, object>();

                            // The lock spans both the clear and the whole walk, so concurrent
                            // calls cannot mix their visited sets; GetPrimitiveFields re-enters
                            // the same monitor, which is allowed on the same thread.
                            lock (_dictWalkedObjects)
                            {
                                _dictWalkedObjects.Clear();
                                GetPrimitiveFields("", objObject, ref dictPrimitives);
                            }

                            // Serializing objects in dictionary
                            string strTypeName = objObject.GetType().ToString();
                            bw.Write(strTypeName);


                            // For a root with int field X = 3 and string field S = "a", the output
                            // is the type name, then ".X", byte 9 (Int32) and 3, then ".S", byte
                            // 18 (String) and "a".
                            foreach (KeyValuePair<string, object> pair in dictPrimitives)
                            {
                                bw.Write(pair.Key);
                                SerializePrimitive(pair.Value, bw);
                            }
                        }

                        retVal = ms.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Deserializes the object
        /// </summary>
        /// <param name="bObject">byte array previosly outputed by Serialize method</param>
        /// <returns></returns>
        public static object Deserialize(byte[] bObject)
        {
            // Reads the layout Serialize writes: a type name, then either one type-coded value or
            // path and value pairs up to the end of the array.
            Stream stream = new MemoryStream(bObject);

            BinaryReader br = new BinaryReader(stream);

            //Reading type
            string strTypeName = br.ReadString();
            if (strTypeName == NullName)
                return null;

            string strTypeAlias;
            // An alias replaces the written name before lookup, so data saved under one type name
            // can load into another type.
            if (_dictTypeAliases.TryGetValue(strTypeName, out strTypeAlias))
                strTypeName = strTypeAlias;

            Type type = null;
            // Types present when the static constructor ran are taken from the cache; other names
            // are resolved through the loaded assemblies, and an unresolved name causes an exception.
            if (!_dictKnownTypes.TryGetValue(strTypeName, out type))
            {
                type = FindType(strTypeName);
                if (type == null)
                    throw new Exception("Can't find type " + strTypeName);
            }

            object objObject = null;

            // Deserializing primitive object
            if (IsPrimitive(type))
            {
                // The resolved type is not used to convert the value, so an enum root, stored with
                // its underlying integer code, comes back as that integer.
                objObject = DeserializePrimitive(ref br);
                return objObject;
            }

            // Dictionary of all primitnes
            objObject = Activator.CreateInstance(type);
            Dictionary<string, object> dictFields = new Dictionary<string, object>();
            // Pairs are read until the stream is exhausted, so the object's data must fill the
            // rest of the array; a repeated path makes Add throw.
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                // Reading full primitive object's path
                string strFieldName = br.ReadString();

                // Reading primitive
                object objValue = DeserializePrimitive(ref br);

                dictFields.Add(strFieldName, objValue);
            }

            // Filling all object's primitives
            foreach (KeyValuePair<string, object> x in dictFields)
            {
                // Each dotted path, such as ".Items.0", is handed unchanged to SetObjectField.
                ObjectManager.SetObjectField(objObject, x.Key, x.Value);
            }

            return objObject;
        }

        private static Type FindType(string strTypeName)
        {
            // Type.GetType looks in the calling assembly and the core library first; otherwise
            // each loaded assembly is asked in turn. The first match is kept, and the result is
            // null when nothing matches.
            Type type = Type.GetType(strTypeName);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (type != null)
                    break;
                type = a.GetType(strTypeName);
            }
            return type;
        }

        /// <summary>
        /// Gets all primitive fields and their paths in tree
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="objObject"></param>
        /// <param name="dictFields"></param>
        private static void GetPrimitiveFields(string strPath, object objObject, ref Dictionary<string, object> dictFields)
        {
            // Serialize never passes null here, since null counts as primitive and is stored
            // directly.
            if (objObject == null) throw new NullReferenceException("objObject");

            // Cannot serialize pointer
            if (objObject is Pointer)
                return;

            // The identity hash ignores any overridden GetHashCode. A reference cycle therefore
            // stops on its second visit, and an object reachable by two paths is recorded only
            // under the first path walked.
            int nHash = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(objObject);
            int nWalkedObjectsHash = 0;
            lock (_dictWalkedObjects)
            {
                if (_dictWalkedObjects.TryGetValue(nHash, out nWalkedObjectsHash))
                    return;

                _dictWalkedObjects.Add(nHash, nHash);
            }

            // Get all fields and serialize objects
            FieldInfo[] fiInfo = objObject.GetType().GetFields(BindingFlags.Instance |
                BindingFlags.Public | BindingFlags.NonPublic);

            // Both public and non-public instance fields are read, so private state is captured; a
            // null field value counts as primitive and is stored as null.
            foreach (FieldInfo fi in fiInfo)
            {
                if (IsSkipField(fi))
                    continue;

                // Paths start with a dot: root field X gives ".X", and its nested field Y gives
                // ".X.Y".
                string strFieldName = strPath + "." + fi.Name;
                object objValue = fi.GetValue(objObject);
                if (IsPrimitive(objValue))
                {
                    dictFields.Add(strFieldName, objValue);
                }
                else
                {
                    GetPrimitiveFields(strFieldName, objValue, ref dictFields);
                }
            }

            // Process objects implementing IEnumerable
            if (objObject is IEnumerable)
            {
                // Enumerable objects also contribute their items, numbered from zero under the
                // object's own path (".List.0", ".List.1"), in addition to the fields walked
                // above.
                IEnumerable ieObject = (IEnumerable)objObject;
                IEnumerator iEnumerator = ieObject.GetEnumerator();

                int nCounter = -1;
                while (iEnumerator.MoveNext())
                {
                    nCounter++;

                    string strFieldName = strPath + "." + nCounter.ToString();
                    object objValue = iEnumerator.Current;
                    if (IsPrimitive(objValue))
                    {
                        dictFields.Add(strFieldName, objValue);
                    }
                    else
                    {
                        GetPrimitiveFields(strFieldName, objValue, ref dictFields);
                    }
                }
            }

        }


        /// <summary>
        /// Serializes primitive object
        /// </summary>
        /// <param name="objValue"></param>
        /// <param name="bw"></param>
        private static void SerializePrimitive(object objValue, BinaryWriter bw)
        {
            // The TypeCode goes out as one byte before the value, and DeserializePrimitive relies
            // on each case writing exactly what it reads. Null becomes Empty with no value bytes.
            // An enum reports its underlying integer TypeCode, so it is stored as that integer.
            TypeCode nTypeCode = TypeCode.Empty;
            if (objValue != null)
                nTypeCode = Type.GetTypeCode(objValue.GetType());

            bw.Write((byte)nTypeCode);
            switch (nTypeCode)
            {
                case TypeCode.Empty:
                    break;

                case TypeCode.Boolean:
                    bw.Write((bool)objValue);
                    break;
                case TypeCode.Char:
                    bw.Write((char)objValue);
                    break;

                case TypeCode.SByte:
                    bw.Write((sbyte)objValue);
                    break;
                case TypeCode.Byte:
                    bw.Write((byte)objValue);
                    break;
                case TypeCode.Int16:
                    bw.Write((short)objValue);
                    break;
                case TypeCode.UInt16:
                    bw.Write((ushort)objValue);
                    break;
                case TypeCode.Int32:
                    bw.Write((int)objValue);
                    break;
                case TypeCode.UInt32:
                    bw.Write((uint)objValue);
                    break;
                case TypeCode.Int64:
                    bw.Write((long)objValue);
                    break;
                case TypeCode.UInt64:
                    bw.Write((ulong)objValue);
                    break;

                case TypeCode.Single:
                    bw.Write((float)objValue);
                    break;
                case TypeCode.Double:
                    bw.Write((double)objValue);
                    break;
                case TypeCode.Decimal:
                    decimal dcmVal = (decimal)objValue;
                    // Stored as the 8-byte result of decimal.ToUInt64 and read back with the
                    // decimal(ulong) constructor. ToUInt64 truncates toward zero and throws
                    // OverflowException outside the ulong range; Serialize logs that exception and
                    // returns null.
                    ulong ulongDecimal = decimal.ToUInt64(dcmVal);
                    bw.Write(ulongDecimal);
                    break;


                case TypeCode.String:
                    bw.Write((string)objValue);
                    break;
                case TypeCode.DateTime:
                    // Only Ticks are kept, so the rebuilt DateTime has Kind Unspecified.
                    bw.Write(((DateTime)objValue).Ticks);
                    break;
                // Any other code, such as TypeCode.Object, throws here; inside Serialize this is
                // logged and yields null.
                default:
                    throw new NotImplementedException(nTypeCode.ToString());
            }
        }

        /// <summary>
        /// Returns true for fields marked NonSerialized, fields declared exactly as Type, and
        /// fields of any delegate type.
        /// </summary>
        private static bool IsSkipField(FieldInfo fi)
        {
            // Do not process fields marked NonSerialized
            object[] attributes = fi.GetCustomAttributes(typeof(NonSerializedAttribute), false);
            if (attributes.Length > 0)
                return true;

            // Do not process fields of type Type or Delegate
            if (fi.FieldType == typeof(Type))
                return true;

            // Walking the base chain catches every delegate type, since each one derives from
            // Delegate through MulticastDelegate.
            for (Type t = fi.FieldType; t != null; t = t.BaseType)
            {
                if (t == typeof(Delegate))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Deserializes primitive object
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        private static object DeserializePrimitive(ref BinaryReader br)
        {
            // Reads the one-byte TypeCode written by SerializePrimitive, then exactly the bytes
            // that case wrote.
            TypeCode tcObject = (TypeCode)br.ReadByte();
            switch (tcObject)
            {
                case TypeCode.Empty:
                    return null;
                case TypeCode.Boolean:
                    return br.ReadBoolean();
                case TypeCode.Char:
                    return br.ReadChar();

                case TypeCode.SByte:
                    return br.ReadSByte();
                case TypeCode.Byte:
                    return br.ReadByte();
                case TypeCode.Int16:
                    return br.ReadInt16();
                case TypeCode.UInt16:
                    return br.ReadUInt16();
                case TypeCode.Int32:
                    return br.ReadInt32();
                case TypeCode.UInt32:
                    return br.ReadUInt32();
                case TypeCode.Int64:
                    return br.ReadInt64();
                case TypeCode.UInt64:
                    return br.ReadUInt64();

                case TypeCode.Single:
                    return br.ReadSingle();
                case TypeCode.Double:
                    return br.ReadDouble();
                case TypeCode.Decimal:
                    ulong ulongDecimal = br.ReadUInt64();
                    return new decimal(ulongDecimal);
                
                case TypeCode.String:
                    return br.ReadString();
                case TypeCode.DateTime:
                    return new DateTime(br.ReadInt64());

                default:
                    throw new NotImplementedException(tcObject.ToString());
            }
        }

        /// <summary>
        /// Determines if the object is primitive.
        /// Primitive are those objects that end up being directaly serialized
        /// as opposed to those which require a layer of reflection so they can get bypass
        /// accesibility protection and serialize their primitive properties and fields.
        /// </summary>
        public static bool IsPrimitive(object obj)
        {
            // Null counts as primitive, so null fields and roots are stored directly instead of
            // being walked.
            if (obj == null)
                return true;
            if (obj.GetType().IsPrimitive) // bool, char, int double, better not be an enum!
                return true;
            if (obj is string)
                return true;
            if (obj is Enum)
                return true;
            if (obj is decimal)
                return true;
            if (obj is DateTime)
                return true;
            // These three types are also stored directly, through SerializePrimitive's TypeCode
            // switch, rather than walked.
            if (obj is Alnotor.Warehouse.Design.Debugger.ObjectType)
                return true;
            if (obj is DocumentLines)
                return true;
            if (obj is CombineType)
                return true;

            return false;
        }

        /// <summary>
        /// Determines if the object is primitive.
        /// Primitive are those objects that end up being directaly serialized
        /// as opposed to those which require a layer of reflection so they can get bypass
        /// accesibility protection and serialize their primitive properties and fields.
        /// </summary>
        public static bool IsPrimitive(Type type)
        {
            // Deserialize uses this overload on the resolved root type. It accepts any type whose
            // direct base is Enum, and it does not list the three extra named types the object
            // overload checks.
            if (type == null)
                return true;

            if (type.IsPrimitive) // bool, char, int double, better not be an enum!
                return true;
            if (type == typeof(string))
                return true;
            if (type == typeof(Enum))
                return true;
            if (type == typeof(decimal))
                return true;
            if (type == typeof(DateTime))
                return true;
            if (type == typeof(Enum))
                return true;
            if (type.BaseType == typeof(Enum))
                return true;

            return false;
        }
    }
}
