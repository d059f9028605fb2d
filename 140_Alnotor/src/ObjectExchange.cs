/*
 * Turns an object into a flat binary form and back. A null, CLR primitive, string, enum, decimal
 * or DateTime is written as its type name followed by one tagged value. Any other object is walked
 * by reflection into dotted field paths that map to such leaf values, and each path and tagged
 * value is written after the root's type name. Deserialize reads the type name, applies any alias
 * and resolves it in the known-types table that the static constructor fills. It then creates an
 * instance and hands each path and value to ObjectManager.SetObjectField.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Alnotor.Warehouse.Compact;

namespace Alnotor
{
	//------------------ Serializers ------------------

	public static class ObjectExchange
	{
		/// <summary>
		/// Static and cleared at the start of each Serialize; a Serialize holds its lock for the
		/// whole walk, so concurrent calls do not share the visit set.
		/// </summary>
		private static Dictionary<int, int> _dictWalkedObjects = new Dictionary<int, int>();

		/// <summary>
		/// Maps a type's FullName to the Type; Deserialize resolves only names found here, after
		/// any alias is applied.
		/// </summary>
		private static Dictionary<string, Type> _dictKnownTypes = new Dictionary<string, Type>();
		/// <summary>
		/// Maps a type name as written in the stream to the name that is looked up in
		/// _dictKnownTypes.
		/// </summary>
		private static Dictionary<string, string> _dictTypeAliases = new Dictionary<string, string>();

		/// <summary>
		/// Returns the live dictionary, so entries that callers add become resolvable by
		/// Deserialize.
		/// </summary>
		public static Dictionary<string, Type> KnownTypes { get { return _dictKnownTypes; } }

		/// <summary>
		/// Runs once before first use and registers every type in the executing assembly's modules;
		/// the TryGetValue check skips a FullName already present, so Add never throws on a repeat.
		/// </summary>
		static ObjectExchange()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			Module[] aModules = assembly.GetModules();
			foreach (Module module in aModules)
			{
				Type[] aTypes = module.GetTypes();
				foreach (Type type in aTypes)
				{
					Type typeOut;
					if (_dictKnownTypes.TryGetValue(type.FullName, out typeOut))
						continue;
					_dictKnownTypes.Add(type.FullName, type);
				}
			}
		}

		/// <summary>
		/// The first alias registered for a type name wins; a later call with the same name is
		/// ignored until RemoveAlias clears it.
		/// </summary>
		public static void AddAlias(string strType, string strAlias)
		{
			string str;
			if (_dictTypeAliases.TryGetValue(strType, out str)) return;
			_dictTypeAliases.Add(strType, strAlias);
		}

		public static void RemoveAlias(string strType)
		{
			_dictTypeAliases.Remove(strType);
		}

		/// <summary>
		/// Returns null after logging when anything throws, for example the NotImplementedException
		/// raised for a value whose TypeCode has no case.
		/// </summary>
		public static byte[] Serialize(object objObject)
		{
			byte[] outBytes = null;
			try
			{
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
				using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream))
				{
					if (IsPrimitive(objObject))
					{
						if (objObject == null)
						{
							// Deserialize tests for this marker before alias and type lookup, so a
							// null root round-trips without being a known type.
							bw.Write("Null");
						}
						else
						{
							string strType = objObject.GetType().ToString();
							bw.Write(strType);
							SerializePrimitive(objObject, bw);
						}
					}
					else
					{
						Dictionary<string, object> dictFields = new Dictionary<string, object>();
						lock (_dictWalkedObjects)
						{
							_dictWalkedObjects.Clear();
							// The root path is empty, so every key starts with a dot: a root whose
							// int field Count holds 3 yields the key ".Count" mapped to 3.
							GetPrimitiveFields("", objObject, ref dictFields);
						}
						string strType = objObject.GetType().ToString();
						bw.Write(strType);
						// No pair count is written; Deserialize reads path and value pairs until
						// the stream ends.
						foreach (KeyValuePair<string, object> pair in dictFields)
						{
							bw.Write(pair.Key);
							SerializePrimitive(pair.Value, bw);
						}
					}
					outBytes = stream.ToArray();
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
			return outBytes;
		}

		/// <summary>
		/// Expects Serialize's layout: a type-name string, then either one tagged value or a run of
		/// path and tagged-value pairs.
		/// </summary>
		public static object Deserialize(byte[] bObject)
		{
			System.IO.MemoryStream stream = new System.IO.MemoryStream(bObject);
			System.IO.BinaryReader br = new System.IO.BinaryReader(stream);

			string strType = br.ReadString();

			if (strType == "Null")
				return null;

			string strReplacementType;
			if (_dictTypeAliases.TryGetValue(strType, out strReplacementType))
				strType = strReplacementType;

			Type t = null;
			// A name missing from KnownTypes throws here rather than returning null.
			if (!_dictKnownTypes.TryGetValue(strType, out t))
				throw new Exception("Can't find type " + strType);

			object objRet = null;
			// For a leaf type the rest of the stream is a single tagged value, which is returned
			// without creating an instance.
			if (IsPrimitive(t))
			{
				objRet = DeserializePrimitive(ref br);
				return objRet;
			}

			// Activator.CreateInstance(Type) needs a public parameterless constructor and throws
			// for types without one.
			objRet = Activator.CreateInstance(t);

			Dictionary<string, object> objFields = new Dictionary<string, object>();
			while (br.BaseStream.Position < br.BaseStream.Length)
			{
				string strPath = br.ReadString();
				object objValue = DeserializePrimitive(ref br);
				// A repeated path makes Add throw ArgumentException.
				objFields.Add(strPath, objValue);
			}

			foreach (KeyValuePair<string, object> pair in objFields)
			{
				// Every pair is read before any is applied, so a truncated stream throws before
				// the new instance is touched.
				ObjectManager.SetObjectField(objRet, pair.Key, pair.Value);
			}
			return objRet;
		}

		/// <summary>
		/// Recursively collects the public instance property values that pass IsSkipProperty, keyed
		/// by the string hash of the property name alone, and descends into non-leaf values.
		/// </summary>
		private static void GetProperties(object objObject, ref Dictionary<int, object> dictProperties)
		{
			if (objObject == null) throw new NullReferenceException("objObject");

			Type t = objObject.GetType();
			PropertyInfo[] aProps = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);
			foreach (PropertyInfo pi in aProps)
			{
				if (IsSkipProperty(pi)) continue;

				int nKey = (pi.Name).GetHashCode();
				object value = pi.GetValue(objObject, null);

				if (IsPrimitive(value))
				{
					dictProperties.Add(nKey, value);
					continue;
				}

				GetProperties(value, ref dictProperties);
			}
		}

		private static void GetPrimitiveFields(string strPath, object objObject, ref Dictionary<string, object> dictFields)
		{
			if (objObject == null) throw new NullReferenceException("objObject");

			// RuntimeHelpers.GetHashCode is identity-based and ignores overridden GetHashCode; a
			// second reference to an already visited object returns below, so its fields appear
			// only under the path where it was first reached.
			int nHash = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(objObject);

			//
			// Check if this object has already been walked
			//
			{
				int nHashCode = 0;
				lock (_dictWalkedObjects)
				{
					if (_dictWalkedObjects.TryGetValue(nHash, out nHashCode))
						return; // Already visited this node once - we don't want to create infinite loop, or go too deep

					_dictWalkedObjects.Add(nHash, nHash);
				}
			}

			//
			// Get all the public and private fields of the type
			//
			FieldInfo[] fi = objObject.GetType().GetFields(
				BindingFlags.NonPublic |
				BindingFlags.Public |
				BindingFlags.Instance);

			//
			// Examine fields
			//
			foreach (FieldInfo fieldInfo in fi)
			{
				if (fieldInfo.FieldType == typeof(Type)) continue;

				if (IsSkipField(fieldInfo)) continue;

				string strChildPath = strPath + "." + fieldInfo.Name;

				//
				// Get the value of the field
				//
				object value = fieldInfo.GetValue(objObject);

				// A null field value counts as a leaf, so it is stored rather than recursed into.
				if (IsPrimitive(value))
				{
					dictFields.Add(strChildPath, value);
					continue;
				}

				//
				// Recursively go into it
				//
				GetPrimitiveFields(strChildPath, value, ref dictFields);
			} // foreach

			//
			// If this is a collection or array -- examine items
			//
			if (objObject is System.Collections.IEnumerable)
			{
				System.Collections.IEnumerable enumerable = (System.Collections.IEnumerable)objObject;
				System.Collections.IEnumerator enumerator = enumerable.GetEnumerator();
				// Starting at -1 and incrementing before use numbers items from 0: an int[] {4,5}
				// reached at ".a" adds ".a.0" = 4 and ".a.1" = 5, after any fields of the
				// collection object itself.
				int nItemIndex = -1;
				while (enumerator.MoveNext())
				{
					nItemIndex++;
					string strChildPath = strPath + "." + nItemIndex;
					object value = enumerator.Current;
					if (IsPrimitive(value))
					{
						dictFields.Add(strChildPath, value);
						continue;
					}
					GetPrimitiveFields(strChildPath, value, ref dictFields);
				}
			}
		}

		/// <summary>
		/// Writes a one-byte TypeCode tag and then the payload. Type.GetTypeCode gives an enum its
		/// underlying type's code, so an int-backed enum is written as Int32 and read back as an
		/// int.
		/// </summary>
		private static void SerializePrimitive(object objValue, System.IO.BinaryWriter bw)
		{
			TypeCode code = TypeCode.Empty;

			if (objValue != null)
				code = Type.GetTypeCode(objValue.GetType());

			bw.Write((byte)code);

			switch (code)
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
					// Written as the ulong from decimal.ToUInt64; DeserializePrimitive converts
					// that ulong back to decimal.
					ulong dec = decimal.ToUInt64((decimal)objValue);
					bw.Write(dec);
					break;

				case TypeCode.String:
					bw.Write((string)objValue);
					break;

				case TypeCode.DateTime:
					// Only Ticks is written, and the DateTime(long) constructor on read yields
					// Kind Unspecified.
					bw.Write(((DateTime)objValue).Ticks);
					break;

				case TypeCode.DBNull:
				case TypeCode.Object:
				default:
					// Serialize catches this and returns null.
					throw new NotImplementedException(code.ToString());
			}
		}

		/// <summary>
		/// True for properties carrying NonSerializedAttribute, of type Type, or whose type derives
		/// from Delegate.
		/// </summary>
		private static bool IsSkipProperty(PropertyInfo pi)
		{
			//
			// Skip any 'NonSerialized' properties
			//
			object[] attrs = pi.GetCustomAttributes(typeof(System.NonSerializedAttribute), false);
			if (attrs.Length > 0) return true;

			//
			// Skip 'Type' members
			//
			if (pi.PropertyType == typeof(Type)) return true;

			//
			// Skip a Delegate type, or a subclass of Delegate
			//
			Type typeBase = pi.PropertyType;
			// Walking BaseType up to null also catches delegate types such as Action, which derive
			// from Delegate through MulticastDelegate.
			while (typeBase != null)
			{
				if (typeBase == typeof(Delegate))
					return true;
				typeBase = typeBase.BaseType;
			}

			return false;
		}

		/// <summary>
		/// Applies the same three rules to fields for GetPrimitiveFields.
		/// </summary>
		private static bool IsSkipField(FieldInfo fi)
		{
			//
			// Skip any 'NonSerialized' fields
			//
			object[] attrs = fi.GetCustomAttributes(typeof(System.NonSerializedAttribute), false);
			if (attrs.Length > 0) return true;

			//
			// Skip 'Type' fields
			//
			if (fi.FieldType == typeof(Type)) return true;

			//
			// Skip a Delegate type, or a subclass of Delegate
			//
			Type typeBase = fi.FieldType;
			while (typeBase != null)
			{
				if (typeBase == typeof(Delegate))
					return true;
				typeBase = typeBase.BaseType;
			}

			return false;
		}

		/// <summary>
		/// Reads the tag and then the payload in the same per-code order SerializePrimitive writes;
		/// Empty yields null and has no payload.
		/// </summary>
		private static object DeserializePrimitive(ref System.IO.BinaryReader br)
		{
			TypeCode code = (TypeCode)br.ReadByte();

			switch (code)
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
					ulong dec = br.ReadUInt64();
					return (decimal)dec;

				case TypeCode.String:
					return br.ReadString();

				case TypeCode.DateTime:
					return new DateTime(br.ReadInt64());

				case TypeCode.DBNull:
				case TypeCode.Object:
				default:
					throw new NotImplementedException(code.ToString());
			}
		}

		/// <summary>
		/// Decides which values are stored as leaves; null counts, so callers store it directly
		/// instead of recursing.
		/// </summary>
		public static bool IsPrimitive(object obj)
		{
			if (obj == null) return true;
			if (obj.GetType().IsPrimitive) return true;
			if (obj is string) return true;
			if (obj is Enum) return true;
			if (obj is decimal) return true;
			if (obj is DateTime) return true;
			return false;
		}

		/// <summary>
		/// A null type counts as a leaf, and a concrete enum type is recognized by its BaseType
		/// being Enum.
		/// </summary>
		public static bool IsPrimitive(Type type)
		{
			if (type == null) return true;

			if (type.IsPrimitive) return true;
			if (type == typeof(string)) return true;
			if (type == typeof(Enum)) return true;
			if (type == typeof(decimal)) return true;
			if (type == typeof(DateTime)) return true;
			if (type == typeof(Enum)) return true;

			if (type.BaseType == typeof(Enum)) return true;

			return false;
		}
	} // class ObjectExchange
} // namespace Alnotor
