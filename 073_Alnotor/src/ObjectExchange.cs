/*
 * Turns an object into bytes and back using a flat reflective format. The format is a type name
 * string followed either by one tagged primitive value or by a run of dotted field path and tagged
 * value pairs, collected by walking instance fields recursively. Deserialize resolves the name
 * through the alias table, the known type table or FindType. It then builds an instance and passes
 * each path and value to ObjectManager.SetObjectField. The static tables are built on first use
 * and shared by all callers.
 */
using System;
using System.IO;
using System.Reflection;

namespace Alnotor
{
	/// <summary>
	/// Description résumée de Serializer.
	/// </summary>
	public static class ObjectExchange
	{
		/// <summary>
		/// Visited set for one walk, keyed by identity hash; Serialize clears it under its lock
		/// before each walk.
		/// </summary>
		private static System.Collections.Generic.Dictionary<int, int> _dictWalkedObjects;		// Объекты, которые обошли в поисках полей
		/// <summary>
		/// Maps full type names to types, filled from the assemblies loaded when the class is first
		/// used; the first assembly that supplies a name wins.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, Type> _dictKnownTypes;		// Объекты, которые кем-то используются
		private static System.Collections.Generic.Dictionary<string, string> _dictTypeAliases;		// Synonyms for types, to work old existing saved documents after reconstructing namespaces and typenames
		public static System.Collections.Generic.Dictionary<string, Type> KnownTypes {	get { return _dictKnownTypes; } }

		static ObjectExchange()
		{
			_dictWalkedObjects = new System.Collections.Generic.Dictionary<int, int>();
			_dictKnownTypes = new System.Collections.Generic.Dictionary<string, Type>();
			_dictTypeAliases = new System.Collections.Generic.Dictionary<string, string>();

			Type tstub;
			// Организуем список всех известных типов
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				// A partly loadable assembly still adds the types it could load; the null entries
				// in ex.Types are skipped below.
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException ex) { types = ex.Types; }
				foreach (Type t in types)
					if (t != null && !_dictKnownTypes.TryGetValue(t.FullName, out tstub))
						_dictKnownTypes.Add(t.FullName, t);
			}
		}

		/// <summary>Defines a type alias for an old type name</summary>
		public static void AddAlias(string strType, string strAlias)
		{
			string sstub;
			// The first alias for a name stays; to replace it, call RemoveAlias first.
			if (_dictTypeAliases.TryGetValue(strType, out sstub))
				return;
			_dictTypeAliases.Add(strType, strAlias);
		}

		/// <summary>Remove an alias</summary>
		public static void RemoveAlias(string strType)
		{
			_dictTypeAliases.Remove(strType);
		}

		/// <summary>Сериализация объектов</summary>
		/// <param name="objObject"></param>
		/// <returns>Последовательность байт для переправки</returns>
		public static byte[] Serialize(object objObject)
		{
			byte[] arrBytes = null;
			try
			{
				using (MemoryStream ms = new MemoryStream())
				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					// Null and lone primitives form the whole message. For example, Serialize(42)
					// gives "System.Int32" with its one-byte length prefix, then tag byte 9
					// (TypeCode.Int32), then 2A 00 00 00, which is 18 bytes.
					if (IsPrimitive(objObject))
					{
						if (objObject == null)
						{
							// Only the marker string is written; Deserialize returns null when it
							// reads it back.
							bw.Write("Null");
						}
						else
						{
							string strType = objObject.GetType().ToString();
							bw.Write(strType);
							SerializePrimitive(objObject, bw); // primitives write directly
						}
					}
					else
					{
						System.Collections.Generic.Dictionary<string, object> dictObjectFields = new System.Collections.Generic.Dictionary<string, object>();

						// Held across Clear and the whole walk, so concurrent calls take turns on
						// the shared visited set; the nested lock in GetPrimitiveFields re-enters
						// on the same thread.
						lock (_dictWalkedObjects)
						{
							_dictWalkedObjects.Clear();
							GetPrimitiveFields("", objObject, ref dictObjectFields);
						}

						string strType = objObject.GetType().ToString();
						// Only the root type name is written; nested objects travel only as path
						// prefixes of their leaf values.
						bw.Write(strType);

						foreach (System.Collections.Generic.KeyValuePair<string, object> kvp in dictObjectFields)
						{
							bw.Write(kvp.Key);			// Запись имени поля
							SerializePrimitive(kvp.Value, bw);	// Запись значения поля
						}
					}
					arrBytes = ms.ToArray();
				}
			}
			catch (Exception ex)
			{
				// Any failure, such as a value SerializePrimitive has no case for, is logged, and
				// the caller gets null instead of an exception.
				Log.Write(ex);
			}
			return arrBytes;
		}

		/// <summary>Десериализация объектов</summary>
		/// <param name="bObject"></param>
		/// <returns>Объект</returns>
		public static object Deserialize(byte[] bObject)
		{
			// Unlike Serialize, this method lets failures propagate: a null array throws
			// ArgumentNullException, an empty one throws EndOfStreamException, and an unknown type
			// name throws the Exception below.
			MemoryStream ms = new MemoryStream(bObject);
			BinaryReader br = new BinaryReader(ms);

			// Read type name
			string strType = br.ReadString();
			if (strType == "Null")
				return null;

			// Detect unknown, but known-as type name
			string strNewType;
			if (_dictTypeAliases.TryGetValue(strType, out strNewType))
			{
				strType = strNewType;
			}

			Type tstub = null;
			if (!_dictKnownTypes.TryGetValue(strType, out tstub))
			{
				// Fallback for names not in the table, such as types from assemblies loaded after
				// the static constructor ran.
				tstub = FindType(strType);
				if (tstub == null)
					throw new Exception("Can't find type " + strType);
			}

			object objObject = null;

			// The tag byte, not the type name, decides how the single value is read; for an enum
			// type the result is its boxed underlying integer, not an enum value.
			if (IsPrimitive(tstub))
			{
				objObject = DeserializePrimitive(ref br);	// Десериализация примитивов
				return objObject;
			}

			// Needs a value type or a public parameterless constructor; otherwise Activator
			// throws.
			objObject = Activator.CreateInstance(tstub);

			System.Collections.Generic.Dictionary<string, object> dictObjectFields = new System.Collections.Generic.Dictionary<string, object>();
			// Pairs are read until the stream ends, so the array must hold exactly one serialized
			// object; a repeated field name makes Add throw.
			while (br.BaseStream.Position < br.BaseStream.Length)
			{
				string strFieldName = br.ReadString();
				object objFieldValue = DeserializePrimitive(ref br);
				dictObjectFields.Add(strFieldName, objFieldValue);
			}

			// Заполняем объект данными
			foreach (System.Collections.Generic.KeyValuePair<string, object> kvp in dictObjectFields)
			{
				ObjectManager.SetObjectField(objObject, kvp.Key, kvp.Value);
			}

			return objObject;
		}

		private static Type FindType(string strType)
		{
			// Type.GetType with a bare name searches only the calling assembly and the core
			// library, so each loaded assembly is tried next; null means there was no match.
			Type type = Type.GetType(strType);
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (type != null)
					break;
				type = a.GetType(strType);
			}
			return type;
		}

		/// <summary>Метод рекурсивно наполняет dictProperties свойствами объекта, пропуская примитивные свойства</summary>
		private static void GetProperties(object objObject, ref System.Collections.Generic.Dictionary<int, object> dictProperties)
		{
			// Collects leaf property values of the object and of its nested property objects into
			// dictProperties, keyed by the hash of the property name alone, with no path.
			if (objObject == null)
				throw new NullReferenceException("objObject");

			// Not suitable for serialization here, because can't recreate binding without type name document got
			if (objObject is Pointer)
				return;

			Type type = objObject.GetType();
			PropertyInfo[] arrObjectProperties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach (PropertyInfo pi in arrObjectProperties)
			{
				if (IsSkipProperty(pi))
					continue;

				int nPropertyName = pi.Name.GetHashCode();
				object objPropertyValue = pi.GetValue(objObject, null);
				if (IsPrimitive(objPropertyValue))
				{
					// Ставим примитивные свойства в таблицу, сериализуемый объект будет их вычитать
					//
					// Body objects are serialized by this way:
					//		We walking through object with reflection
					//			If we found base type or float/decimal/string type or enums then add it in "dictProperties" hashmap
					//			If no base type, then recursively call GetProperties() with property object
					//		This hashmap with properties will be transported to another end (WCE or host) via TCP-channel
					//		In another end there is object has be created by type string name
					//		By iterating through hashmap we can generate (for each property) type end instance pair, so we can decode transported objects
					dictProperties.Add(nPropertyName, objPropertyValue);
					continue;
				}

				// Иначе объект сериализуемый, ищем его свойства рекурсивно
				// objPropertyValue != null гарантировано
				GetProperties(objPropertyValue , ref dictProperties);
			}
		}

		/// <summary>Метод рекурсивно наполняет dictFields незакешированными объекта и их примитивными полями</summary>
		private static void GetPrimitiveFields(string strPath, object objObject, ref System.Collections.Generic.Dictionary<string, object> dictFields)
		{
			// Each leaf is stored under a dotted path built from strPath, so a root walk started
			// with an empty path yields keys such as ".Name", ".Inner.Value" and ".Items.0".
			if (objObject == null)
				throw new NullReferenceException("objObject");

			// Not suitable for serialization here, because can't recreate binding without type name document got
			if (objObject is Pointer)
				return;

			// Запоминаем прошедшие объекты, чтобы не было бесконечных циклов
			int nHash = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(objObject);
			int n = 0;

			// The identity hash ignores overridden GetHashCode, so an object reached twice or
			// through a cycle is walked once, under the first path that reached it.
			lock (_dictWalkedObjects)
			{
				if (_dictWalkedObjects.TryGetValue(nHash, out n))
					return;
				_dictWalkedObjects.Add(nHash, nHash);
			}

			// NonPublic takes in private fields, so auto-property backing fields and collection
			// internals are written too; private fields declared in base classes are not returned
			// for the derived type.
			FieldInfo[] arrFields = objObject.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			foreach (FieldInfo fi in arrFields)
			{
				if (fi.FieldType == typeof(Type))		// Не сериализуем типы, иначе сереализируются все сборки
					continue;

				if (IsSkipField(fi))
					continue;

				string strName = strPath + "." + fi.Name;
				// A null value counts as primitive and is stored; it is written later as tag 0
				// with no payload.
				object objValue = fi.GetValue(objObject);

				if (IsPrimitive(objValue))
				{
					dictFields.Add(strName, objValue);
				}
				else
				{
					GetPrimitiveFields(strName, objValue, ref dictFields);
				}
			}

			// Если объект Enumerable, то сериализуем и его содержимое тоже
			if (objObject is System.Collections.IEnumerable)
			{
				// A collection adds both its own fields and its elements, numbered from 0 in
				// enumeration order; strings never get here because they count as primitive.
				System.Collections.IEnumerable collection = (System.Collections.IEnumerable)objObject;
				System.Collections.IEnumerator iter = collection.GetEnumerator();
				int index = -1;
				while (iter.MoveNext())
				{
					index++;
					string strName = strPath + "." + index.ToString();
					object objValue = iter.Current;

					if (IsPrimitive(objValue))
					{
						dictFields.Add(strName, objValue);
					}
					else
					{
						GetPrimitiveFields(strName, objValue, ref dictFields);
					}
				}
			}
		}

		// Сериализация примитивных типов данных в поток
		private static void SerializePrimitive(object objValue, BinaryWriter bw)
		{
			TypeCode tcCode = TypeCode.Empty;
			if (objValue != null)
				tcCode = Type.GetTypeCode(objValue.GetType());
			// The tag is TypeCode's number, for example 9 for Int32 and 18 for String; an enum
			// reports its underlying type's code, so it is written as a plain integer.
			bw.Write((byte)tcCode);
			switch (tcCode)
			{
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
					bw.Write((Int16)objValue);
					break;
				case TypeCode.UInt16:
					bw.Write((UInt16)objValue);
					break;
				case TypeCode.Int32:
					bw.Write((Int32)objValue);
					break;
				case TypeCode.UInt32:
					bw.Write((UInt32)objValue);
					break;
				case TypeCode.Int64:
					bw.Write((Int64)objValue);
					break;
				case TypeCode.UInt64:
					bw.Write((UInt64)objValue);
					break;
				case TypeCode.Single:
					bw.Write((Single)objValue);
					break;
				case TypeCode.Double:
					bw.Write((Double)objValue);
					break;
				case TypeCode.Decimal:
					// Only the integral part travels: 12.75m is written as 12 and read back as
					// 12m. A negative or too-large value makes ToUInt64 throw OverflowException,
					// which Serialize logs.
					UInt64 uValue = decimal.ToUInt64 ((decimal)objValue);
					bw.Write (uValue);
					break;
				case TypeCode.String:
					bw.Write((String)objValue);
					break;
				case TypeCode.DateTime:
					// Only Ticks are kept, so the value reads back with DateTimeKind.Unspecified.
					bw.Write(((DateTime)objValue).Ticks);
					break;
				default:
					throw new System.NotImplementedException (tcCode.ToString ());
				case TypeCode.Empty:
					break;
			}
		}

		// Свойства, которые нельзя сериализовать, пропускаем
		private static bool IsSkipProperty(PropertyInfo pi)
		{
			if (pi.GetCustomAttributes (typeof (NonSerializedAttribute), false).Length > 0)
				return true;
			if (pi.PropertyType == typeof (Type))
				return true;
			for (Type t = pi.PropertyType; t != null; t = t.BaseType)
				if (t == typeof (Delegate))
					return true;
			return false;
		}

		// Поля, которые нельзя сериализовать, пропускаем
		private static bool IsSkipField(FieldInfo fi)
		{
			if (fi.GetCustomAttributes (typeof (NonSerializedAttribute), false).Length > 0)
				return true;
			if (fi.FieldType == typeof (Type))
				return true;
			// Walking up the base types reaches Delegate for every delegate type, so event backing
			// fields and callbacks are never written.
			for (Type t = fi.FieldType; t != null; t = t.BaseType)
				if (t == typeof (Delegate))
					return true;
			return false;
		}

		private static object DeserializePrimitive(ref BinaryReader br)
		{
			// Must match SerializePrimitive case for case, since the tag alone decides how many
			// bytes follow; a tag with no case here, such as Object, throws
			// NotImplementedException.
			TypeCode tcCode = (TypeCode)(br.ReadByte());
      object ret = null;

			switch (tcCode)
			{
				case TypeCode.Empty:
          ret = null;
          break;
				case TypeCode.Boolean:
					ret = br.ReadBoolean();
          break;
				case TypeCode.Char:
					ret = br.ReadChar();
          break;
				case TypeCode.SByte:
					ret = br.ReadSByte();
          break;
				case TypeCode.Byte:
					ret = br.ReadByte();
          break;
				case TypeCode.Int16:
					ret = br.ReadInt16();
          break;
				case TypeCode.UInt16:
					ret = br.ReadUInt16();
          break;
				case TypeCode.Int32:
					ret = br.ReadInt32();
          break;
				case TypeCode.UInt32:
					ret = br.ReadUInt32();
          break;
				case TypeCode.Int64:
					ret = br.ReadInt64();
          break;
				case TypeCode.UInt64:
					ret = br.ReadUInt64();
          break;
				case TypeCode.Single:
					ret = br.ReadSingle();
          break;
				case TypeCode.Double:
					ret = br.ReadDouble();
          break;
				case TypeCode.Decimal:
					ulong uValue = br.ReadUInt64 ();
					ret = new decimal (uValue);
          break;
				case TypeCode.String:
					ret = br.ReadString();
          break;
				case TypeCode.DateTime:
					ret = new DateTime (br.ReadInt64());
          break;
				default:
					throw new System.NotImplementedException (tcCode.ToString ());
			}

      return ret;
		}

    /// <summary>
    /// Decides for each value whether Serialize writes it directly: null, CLR primitives, strings,
    /// enums, decimals and DateTime; everything else is walked field by field.
    /// </summary>
    public static bool IsPrimitive(object obj)
		{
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

		/// <summary>Statically defining is type suitable for serialization</summary>
		/// <param name="type"></param>
		/// <returns>Эта сериализуемый класс?</returns>
		public static bool IsPrimitive(Type type)
		{
			if (type == null)
				return true;
			if (type.IsPrimitive)
				return true;
			if (type == typeof (string))
				return true;
			if (type == typeof (Enum))
				return true;
			if (type == typeof (decimal))
				return true;
			if (type == typeof (DateTime))
				return true;
			if (type == typeof (Enum))
				return true;
			// Concrete enum types derive directly from System.Enum, so this test is what admits
			// them.
			if (type.BaseType == typeof (Enum))
				return true;
			return false;
		}
	}
}
