/*
 * Reads and writes values deep inside an object graph by reflection, following a dotted path
 * string such as "Order.Lines.2.Amount". ParsePath turns the path into segments, optionally after
 * checking a leading "TypeName|" prefix against the root object's runtime type. The property pair
 * walks properties and treats numeric segments as IList indexes. The field pair walks fields, and
 * there a numeric segment is followed by a type-name segment that is used to create list items
 * when the index lies past the end. Setters walk all but the last segment and then assign the last
 * one, converting the value to the member's type when it differs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;

namespace Alnotor
{
	public class ObjectManager
	{
        private static char[] _splitChars = new char[] { '.' };

		/// <summary>
		/// Makes sure Log is ready before any method below writes to it.
		/// </summary>
		static ObjectManager()
		{
			if (!Log.IsInitialized)
				Log.Initialize("C:\\Log.txt");
		}

		/// <summary>
		/// Splits on '.' and drops empty segments, so "A..B." yields ["A","B"].
		/// </summary>
		private static string[] Split(string strToSplit, char[] splitChars)
		{
			List<string> list = new List<string>(strToSplit.Split(splitChars));

			if (list.Count == 0)
				return null;

			for(int i = 0; i < list.Count; )
			{
				if (string.IsNullOrEmpty(list[i]))
					list.RemoveAt(i);
				else
					i++;
			}

			return list.ToArray();
		}

		/// <summary>
		/// A '|' means the path starts with a type name that must equal the full name of
		/// objObject's runtime type; on a mismatch the path is rejected with null.
		/// </summary>
		private static string[] ParsePath(object objObject, string strPath)
		{
			if (objObject == null)
				return null;

			int nIndex = strPath.IndexOf('|');
			if (nIndex == -1)
				return Split(strPath, _splitChars);

			string strType = strPath.Substring(0, nIndex);
			if (strType != objObject.GetType().ToString())
			{
				Log.Write("ParsePath: types not equal " + strType + " != " + objObject.GetType().ToString());
				return null;
			}

			// Skips the '|' and the one character after it, so only the text from two characters
			// past the '|' is split.
			strPath = strPath.Substring(nIndex + 2);

			return Split(strPath, _splitChars);
		}

		/// <summary>
		/// Returns false when the path does not parse or any intermediate segment resolves to null;
		/// only the final segment is assigned, through SetPropertyValue.
		/// </summary>
		public static bool SetObjectProperty(object objParent, string strPropertyPath, object objNewValue)
		{
			string[] arProperties = ParsePath(objParent, strPropertyPath);
			if (arProperties == null)
				return false;

			object objAttribute = objParent;
			object property = null;
			// Stops one segment short so objAttribute ends as the owner of the member being set.
			for (int i = 0; i < arProperties.Length - 1; i++)
			{
				string strPropertyName = arProperties[i];

				// A segment starting with a digit is read as an index into the collection read by
				// the previous segment.
				if (Char.IsDigit(strPropertyName, 0))
				{
					int nIndex = int.Parse(strPropertyName);
					IList list = objAttribute as IList;
					// An index outside the list, or a non-list value, gives null and ends the
					// walk.
					property = list != null && nIndex < list.Count ? list[nIndex] : null;
				}
				else
					property = GetPropertyValue(objAttribute, strPropertyName);
				if (property == null)
					return false;
				objAttribute = property;
			}

			if (objAttribute == null)
			{
				Log.Write("SetObjectProperty: object is null");
				return false;
			}

			return SetPropertyValue(ref objAttribute, arProperties[arProperties.Length - 1], objNewValue);
		}

		/// <summary>
		/// Returns the value at the end of the path, or null if any step is missing, out of range
		/// or itself null.
		/// </summary>
		public static object GetObjectProperty(object objParent, string strPropertyPath)
		{
			string[] arProperties = ParsePath(objParent, strPropertyPath);
			if (arProperties == null)
				return null;

			object objAttribute = objParent;
			object property = null;
			for (int i = 0; i < arProperties.Length; i++)
			{
				string strPropertyName = arProperties[i];
				if (Char.IsDigit(strPropertyName, 0)) //index
				{
					int nIndex = int.Parse(strPropertyName);
					IList list = objAttribute as IList;
					property = list != null && nIndex < list.Count ? list[nIndex] : null;
				}
				else
					property = GetPropertyValue(objAttribute, strPropertyName);
				if (property == null)
					return null;
				objAttribute = property;
			}

			return objAttribute;
		}

		/// <summary>
		/// In field paths a numeric segment consumes the following segment as an item type name,
		/// e.g. "Items.2.Foo" reads item 2 of Items and passes "Foo" for creating items if the list
		/// is too short.
		/// </summary>
		public static object GetObjectField(object objParent, string strFieldPath)
		{
			object current = objParent;
			object objAttribute = null;
			string[] arFields = ParsePath(objParent, strFieldPath);

			if (arFields == null)
				return null;

			for (int i = 0; i < arFields.Length; i++)
			{
				string strFieldName = arFields[i];
				if (Char.IsDigit(strFieldName, 0)) //index
				{
					int nIndex = int.Parse(strFieldName);
					// Advances past the type-name segment so the loop does not treat it as a field
					// name.
					i++;
					string strType = arFields[i];
					objAttribute = GetFieldValue(current, nIndex, strType);
				}
				else
					objAttribute = GetFieldValue(current, strFieldName);
				if (objAttribute == null)
					return null;
	
				current = objAttribute;
			}

			return current;
		}

		/// <summary>
		/// Intermediate fields that hold null are filled with a new instance of the field's type
		/// and stored back, so a path can be set even where the object graph is only partly built.
		/// </summary>
		public static bool SetObjectField(object objParent, string strFieldPath, object objNewValue)
		{
			object current = objParent;
			object objAttribute = null;
			string[] arFields = ParsePath(objParent, strFieldPath);
			
			if (arFields == null)
				return false;

			for (int i = 0; i < arFields.Length - 1; i++)
			{
				string strFieldName = arFields[i];
				if (Char.IsDigit(strFieldName, 0)) //index
				{
					int nIndex = int.Parse(strFieldName);
					i++;
					string strType = arFields[i];
					objAttribute = GetFieldValue(current, nIndex, strType);
					// When the indexed item counts as primitive for ObjectExchange, the new value
					// replaces it directly in the list and the rest of the path is ignored.
					if (ObjectExchange.IsPrimitive(objAttribute))
					{
						return SetFieldValue(ref current, strFieldName, objNewValue);
					}
				}
				else
					objAttribute = GetFieldValue(current, strFieldName);
				if (objAttribute == null)
				{
					FieldInfo info = GetField(ref current, strFieldName);

					if (info == null)
						return false;

					// Needs a parameterless constructor on the field type; Activator throws
					// otherwise.
					objAttribute = Activator.CreateInstance(info.FieldType);

					SetFieldValue(ref current, strFieldName, objAttribute);
				}
				current = objAttribute;
			}

			if (current == null)
			{
				Log.Write("SetObjectField: object is null");
				return false;
			}

			return SetFieldValue(ref current, arFields[arFields.Length - 1], objNewValue);
		}

		/// <summary>
		/// Matches public and non-public instance fields, ignoring case; logs and returns null when
		/// none matches.
		/// </summary>
		private static FieldInfo GetField(ref object objObject, string strFieldName)
        {
			Type type = objObject.GetType();

			FieldInfo info = type.GetField(strFieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (info == null)
               Log.Write("SetFieldValue: field " + strFieldName + " not found in " + type.ToString());

			return info;
        }

		private static object GetPropertyValue(object objObject, string strPropertyName)
		{
			return GetPropertyValue(objObject, strPropertyName, -1);
		}

		/// <summary>
		/// nIndex of -1 reads a plain property; any other value is passed as the single indexer
		/// argument.
		/// </summary>
		private static object GetPropertyValue(object objObject, string strPropertyName, int nIndex)
		{
			PropertyInfo info = GetProperty(ref objObject, strPropertyName);
			if(info == null)
				return null;

			object propety = null;
			if (nIndex == -1)
				propety = info.GetValue(objObject, null);
			else
				propety = info.GetValue(objObject, new object[] { nIndex });
			return propety;
		}

		private static PropertyInfo GetProperty(ref object objObject, string strPropertyName)
		{
			Type type = objObject.GetType();

			PropertyInfo info = type.GetProperty(strPropertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (info == null)
				Log.Write("GetProperty: property " + strPropertyName + " not found in " + type.ToString());

			return info;
		}

		private static object GetFieldValue(object objObject, string strFieldName)
		{
			FieldInfo info = GetField(ref objObject, strFieldName);
			if (info == null)
				return null;

			return info.GetValue(objObject);
		}

		/// <summary>
		/// Walks the enumerator up to position nIndex; if reading Current then throws and the
		/// object is an IList, the list is padded with new items up to nIndex and the last one
		/// created is returned.
		/// </summary>
		private static object GetFieldValue(object objObject, int nIndex, string strType)
		{
			if (!(objObject is IEnumerable))
				return null;

			IEnumerable objEnumerabeObject = (IEnumerable)objObject;
			IEnumerator enumerator = objEnumerabeObject.GetEnumerator();
			// Reset is optional for enumerators and may throw, so failure is ignored.
			try { enumerator.Reset(); } catch { }
			int i = 0;
			while (enumerator.MoveNext())
			{
				if (i == nIndex)
					break;
				i++;
			}

			object item = null;
			try 
			{ 
				item = enumerator.Current;
			}
			catch
			{
				if (objObject is IList)
				{
					// After the walk i equals the list's count, so padding adds items for every
					// position from count to nIndex. Example: 2 items and nIndex 4 leave i at 2,
					// three items are added and the third is returned.
					for (; i <= nIndex; i++)
					{ 
						item = CreateObject(strType);

						if (item == null)
							return null;
						IList list = (IList)objObject;
						try { list.Add(item); }
						catch (Exception ex) { Log.Write(ex); }
					}
				}
			}

			return item;
		}

		/// <summary>
		/// A bracketed name such as "List[Foo]" is reduced to "Foo" first; an opening bracket
		/// without a closing one returns null.
		/// </summary>
		private static object CreateObject(string strType)
		{
			int indexStart = strType.IndexOf('[');
			int indexEnd;

			if (indexStart != -1)
			{
				indexStart++;
				indexEnd = strType.IndexOf(']', indexStart);
				if (indexEnd == -1)
					return null;

				strType = strType.Substring(indexStart, indexEnd - indexStart);
			}

			string strFullName = "Alnotor.Warehouse.Compact." + strType;
			Type type;
			// Looks the name up in KnownTypes first with the application namespace prefix, then
			// with "System.", then as given, and finally by scanning the keys with Contains.
			if (!ObjectExchange.KnownTypes.TryGetValue(strFullName, out type))
			{

				strFullName = "System." + strType;
				if (!ObjectExchange.KnownTypes.TryGetValue(strFullName, out type))
				{
					strFullName = strType;
					if (!ObjectExchange.KnownTypes.TryGetValue(strFullName, out type))
					{
						foreach (KeyValuePair<string, Type> item in ObjectExchange.KnownTypes)
						{
							if (Contains(item.Key, strType))
							{
								type = item.Value;
								break;
							}
						}
					}
				}
			}

			return CreateObject(type);
		}

		/// <summary>
		/// Counts consecutive matching characters and resets the count to zero on any mismatch,
		/// returning true once the count reaches the length of strSubString.
		/// </summary>
		private static bool Contains(string strString, string strSubString)
		{
			int index = 0;
			for (int i = 0; i < strString.Length; i++)
			{
				if (strString[i] == strSubString[index])
					index++;
				else
					index = 0;

				if (index == strSubString.Length)
					return true;
			}
			return false;
		}

		private static object CreateObject(Type type)
		{
			if (type == null)
				return null;

			// String has no parameterless constructor, so an empty string is used instead.
			if (type == typeof(string))
				return "";

			return Activator.CreateInstance(type);
		}

		/// <summary>
		/// Numeric names assign into an IList by index; other names set a property, logging and
		/// returning false on any exception.
		/// </summary>
		private static bool SetPropertyValue(ref object objObject, string strPropertyName, object objValue)
		{
			try
			{
				if (Char.IsDigit(strPropertyName, 0)) //index
				{
					int nIndex = int.Parse(strPropertyName);
					if (objObject is IList)
					{
						IList list = (IList)objObject;
						list[nIndex] = objValue;
						return true;
					}
				}
				else
				{
					PropertyInfo info = GetProperty(ref objObject, strPropertyName);
					if (info == null)
						return false;
					// Tries Convert.ChangeType, then a case-insensitive Enum.Parse for strings; if
					// both fail the unconverted value is passed on and a failing SetValue is
					// logged.
					if (objValue != null && objValue.GetType() != info.PropertyType)
					{
						try { objValue = Convert.ChangeType(objValue, info.PropertyType, null); }
						catch 
						{
							if (info.PropertyType.IsEnum && objValue is string)
							{
								try { objValue = Enum.Parse(info.PropertyType, (string) objValue, true); }
								catch { }
							}
						}
					}
					try
					{
						info.SetValue(objObject, objValue, null);
						return true;
					}
					catch (Exception ex)
					{
						Log.Write("SetValue", ex);
						return false;
					}
				}
				// Reached only for a numeric name on an object that is not an IList.
				return false;
			}
			catch (Exception ex)
			{
				Log.Write("SetPropertyValue", ex);
				return false;
			}
		}

		/// <summary>
		/// For lists, an index at or beyond Count appends instead of assigning, so "5" on a 2-item
		/// list adds at position 2.
		/// </summary>
		private static bool SetFieldValue(ref object obj, string strFieldName, object objValue)
		{
			try
			{
				if (Char.IsDigit(strFieldName, 0)) //index
				{
					int nIndex = int.Parse(strFieldName);
					if (obj is IList)
					{
						IList lst = (IList)obj;
						try
						{
							if (nIndex >= lst.Count)
								lst.Add(objValue);
							else
								lst[nIndex] = objValue;
						}
						catch 
						{
							// Falls back to remove-and-insert when assigning through the indexer
							// throws.
							lst.RemoveAt(nIndex);
							lst.Insert(nIndex, objValue);
						}
						return true;
					}
				}
				else
				{
					FieldInfo info = GetField(ref obj, strFieldName);

					if (info == null)
						return false;
					if (objValue != null && (objValue.GetType() != info.FieldType))
					{
						// A failed conversion is ignored; the original value is then handed to
						// SetValue, which may throw and return false.
						try { objValue = Convert.ChangeType(objValue, info.FieldType, null); }
						catch { }
					}
					try
					{
						info.SetValue(obj, objValue);
						return true;
					}
					catch (Exception ex)
					{
						Log.Write("SetValue", ex);
						return false;
					}
				}

				return false;
			}
			catch (Exception ex)
			{
				Log.Write("SetFieldValue", ex);
				return false;
			}
		}
	}
}
