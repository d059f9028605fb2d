/*
 * Reads and writes values deep inside an object graph by reflection, following a dotted path whose
 * segments are member names or numeric collection positions. Each public entry point first runs
 * ParsePath, which may check a type-name prefix against the root object, then steps through the
 * segments one object at a time; a null at any step ends the walk with null or false. The property
 * walk indexes lists in place. The field walk enumerates, and for IList collections it appends new
 * items until the position exists, so a field walk can add objects to the graph. Many failures are
 * written to Log and reported only as a null or false result.
 */
using System;
using System.Reflection;
using FieldInfo = System.Reflection.FieldInfo;
using System.Runtime.Remoting;
using System.Collections;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;

namespace Alnotor
{
    public class ObjectManager
    {
        /// <summary>
        /// Separator between path segments; the splits below drop empty segments produced by
        /// doubled or trailing dots.
        /// </summary>
        static char []_splitChars = new char[]{'.'};

        /// <summary>
        /// Runs once before the first use of any member, so Log is ready for the writes below; a
        /// Log that is already initialized is left as it is.
        /// </summary>
        static ObjectManager()
        {
            if(!Log.IsInitialized)
                Log.Initialize("C:\\Log.txt");
        }

        /// <summary>
        /// Splits a path into segments. Without a bar, the whole string is split on dots. With a
        /// bar, the text before it must equal the full type name of the object, or the mismatch is
        /// logged and null is returned. A null object also gives null, which each public caller
        /// treats as failure.
        /// </summary>
        static string[] ParsePath(object objObject, string strPath)
        {
            if(objObject == null)
                return null;

            int nPos = strPath.IndexOf('|');
            if(nPos == -1)
                return strPath.Split(_splitChars, StringSplitOptions.RemoveEmptyEntries);

            string typeName = strPath.Substring(0,nPos);
            if(typeName != objObject.GetType().ToString())
            {
                Log.Write("ParsePath: types not equal " + typeName + " != " + objObject.GetType().ToString());
                return null;
            }

            // Drops the bar and the one character after it, then splits the rest on dots.
            strPath = strPath.Substring(nPos+2);
			
            return strPath.Split(_splitChars, StringSplitOptions.RemoveEmptyEntries);
        }
		
        /// <summary>
        /// Walks properties segment by segment. A numeric segment takes that item of the list read
        /// so far, so "Items.2" ends with Items[2].
        /// </summary>
        public static object GetObjectProperty(object objParent, string strPropertyPath)
        {
            string []pathItems = ParsePath(objParent, strPropertyPath);
            if(pathItems == null)
                return null;

            object objResult = objParent;
            object objNext = null;
            for(int i=0; i<pathItems.Length; i++)
            {
                string strItem = pathItems[i];
                int nItem = 0;
                // A numeric segment indexes the current object as an IList. A non-list, an index
                // outside 0..Count-1 or a null item ends the walk with null, and nothing is added.
                if(int.TryParse(strItem, out nItem)) // it is IList item
                {
                    IList list = objResult as IList;
                    if(list == null || nItem < 0 || nItem >= list.Count)
                        return null;
                    objNext = list[nItem];
                    if (objNext == null)
                        return null;
                }
                else
                {
                    // Other segments read an instance or static property of any visibility, with
                    // no index arguments.
                    objNext = GetPropertyValue(objResult, strItem);
                    if(objNext == null)
                        return null;
                }

                objResult = objNext;
            }

            return objResult;
        }

        /// <summary>
        /// Same walk as GetObjectProperty, but over fields. A numeric segment goes through the
        /// enumerating GetFieldValue, so a position past the end of an IList appends new items, and
        /// a null field yields a fresh instance of its type instead of ending the walk.
        /// </summary>
        public static object GetObjectField(object objParent, string strFieldPath)
        {
            object objResult = objParent;
            object objNext = null;

            string []pathItems = ParsePath(objParent, strFieldPath);
            if(pathItems == null)
                return null;

            foreach(string strItem in pathItems)
            {
                int nItem = 0;
                if(int.TryParse(strItem, out nItem)) // it is IList item
                {
                    objNext = GetFieldValue(objResult, nItem);
                    if (objNext == null)
                        return null;
                }
                else
                {
                    objNext = GetFieldValue(objResult, strItem);
                    if(objNext == null)
                        return null;
                }

                objResult = objNext;
            }

            return objResult;
        }

        /// <summary>
        /// Walks every segment but the last the way GetObjectField does, creating missing list
        /// items on the way, then assigns the value to the last segment on the object it reached.
        /// For the path "Lines.3.Qty", Lines is read, item 3 is found or created, and its Qty field
        /// is set. If a null field was replaced by a fresh instance on the way, the value lands on
        /// that instance only.
        /// </summary>
        public static bool SetObjectField(object objParent, string strFieldPath, object objNewValue)
        {
            object objResult = objParent;
            object objNext = null;

            string []pathItems = ParsePath(objParent, strFieldPath);
            if(pathItems == null)
                return false;

            // Stops one short of the end, so the last segment names the member to assign rather
            // than a value to read.
            for(int i=0; i<pathItems.Length-1; i++)
            {
                string strItem = pathItems[i];
                int nItem = 0;
                if(int.TryParse(strItem, out nItem)) // it is IList item
                {
                    objNext = GetFieldValue(objResult, nItem);
                    if (objNext == null)
                        return false;
                }
                else
                {
                    objNext = GetFieldValue(objResult, strItem);
                    if(objNext == null)
                        return false;
                }

                objResult = objNext;
            }

            if(objResult == null)
            {
                Log.Write("SetObjectField: object is null");
                return false;
            }
            
            // False when the last field is missing, when it is a numeric slot on a non-list, or
            // when the assignment fails.
            return SetFieldValue(ref objResult, pathItems[pathItems.Length-1], objNewValue);
        }

        /// <summary>
        /// Looks up an instance or static field of any visibility by exact name on the runtime
        /// type; private fields declared in base classes are not found by this lookup. A miss is
        /// logged and gives null.
        /// </summary>
        static System.Reflection.FieldInfo GetField(ref object objObject, string strFieldName)
        {
            Type typeObject = objObject.GetType();
            FieldInfo fld = typeObject.GetField(strFieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
            if(fld == null)
                Log.Write("SetFieldValue: field " + strFieldName + " not found in " + typeObject.ToString());
            return fld;
        }

        static object GetPropertyValue(object objObject, string strPropertyName)
        {
            return GetPropertyValue(objObject, strPropertyName, -1);
        }

        /// <summary>
        /// An index of -1 means a plain property read; any other value is passed as the single
        /// argument of an indexed property. A missing property gives null, the same as a property
        /// whose value is null.
        /// </summary>
        static object GetPropertyValue(object objObject, string strPropertyName, int nIndex)
        {
            PropertyInfo prop = GetProperty(ref objObject, strPropertyName);
            if(prop == null)
                return null;

            object objResult = null;
            if(nIndex == -1)
            {
                objResult = prop.GetValue(objObject, null);
            }
            else
            {
                objResult = prop.GetValue(objObject, new object[]{nIndex});
            }
            return objResult;
        }

        /// <summary>
        /// Same lookup rules as GetField, applied to properties; a miss is logged.
        /// </summary>
        static PropertyInfo GetProperty(ref object objObject, string strPropertyName)
        {
            Type typeObject = objObject.GetType();
            PropertyInfo prop = typeObject.GetProperty(strPropertyName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
            if(prop == null)
                Log.Write("GetProperty: property " + strPropertyName + " not found in " + typeObject.ToString());
            return prop;
        }
        static object GetFieldValue(object objObject, string strFieldName)
        {
            FieldInfo fld = GetField(ref objObject, strFieldName);
            if(fld == null)
                return null;

            object objResult = fld.GetValue(objObject);
            // A null field value is replaced by a new instance made with the field type's
            // parameterless constructor, so the walk can go on past it; that instance is not
            // stored back in the field.
            if(objResult == null)
                objResult = Activator.CreateInstance(fld.FieldType);
            return objResult;
        }
		
        /// <summary>
        /// Returns the item at a zero-based position by enumerating, so any IEnumerable works. Past
        /// the end, an IList is grown with new items until the position exists, and the last new
        /// item is returned: for a list of 2 items and index 3, items are created for positions 2
        /// and 3, and the one for 3 is returned. A negative index, a non-list, or an item type that
        /// cannot be made gives null.
        /// </summary>
        static object GetFieldValue(object objObject, int nIndex)
        {
            if(!(objObject is IEnumerable))
                return null;

            IEnumerable enumObject = (IEnumerable)objObject;
            IEnumerator enumerator = enumObject.GetEnumerator();
            // Reset is attempted for enumerators that support it; one that throws is still at its
            // start, so the failure is ignored.
            try
            {
                enumerator.Reset();
            }
            catch
            {
            }

            int nIter = 0;
            while(enumerator.MoveNext())
            {
                if(nIter == nIndex)
                    return enumerator.Current;

                nIter++;
            }

            object objNewItem = null;
            if(objObject is IList)
            {
                while(nIter<=nIndex)
                {
                    objNewItem = GetNewCollectionItemObject(objObject.GetType());
                    if(objNewItem==null)
                        return null;

                    IList ilist = (IList)objObject;
                    // A failed Add is logged and the loop still advances, so the returned item may
                    // not be in the list.
                    try
                    {
                        ilist.Add(objNewItem);
                    }
                    catch(Exception e)
                    {
                        Log.Write(e);
                    }
                    nIter++;
                }
            }

            return objNewItem;
        }

        /// <summary>
        /// The item type name is the collection's full name up to the first "Collection". For
        /// example, "Alnotor.Warehouse.PackingCollection" gives "Alnotor.Warehouse.Packing". The
        /// instance is created from the Alnotor.ZalvaVik.ComConnector assembly by that name.
        /// </summary>
        static object GetNewCollectionItemObject(Type typeCollection)
        {
            object objResult = null;
            int pos = typeCollection.FullName.IndexOf("Collection");
            if(pos == -1)
            {
                Log.Write("GetFieldValue: can't determine IList items type " + typeCollection.FullName);
                return null;
            }

            string strItemTypeName = typeCollection.FullName.Substring(0, pos);

            // Loads the assembly by name and creates the type with its parameterless constructor;
            // the result is a handle that must be unwrapped to get the object.
            ObjectHandle objHandle = Activator.CreateInstance("Alnotor.ZalvaVik.ComConnector", strItemTypeName);
            if(objHandle == null)
            {
                Log.Write("GetFieldValue: can't create instance " + strItemTypeName);
                return null;
            }
            objResult = objHandle.Unwrap();
            if(objResult == null)
            {
                Log.Write("GetFieldValue: unwrapping instance returns null");
                return null;
            }

            // New Packing items get a fresh GUID string as their Id.
            if(objResult is Warehouse.Packing)
                (objResult as Warehouse.Packing).Id = Guid.NewGuid().ToString();

            return objResult;
        }

        /// <summary>
        /// Assigns a property, or an IList slot when the name starts with a digit. A value of
        /// another type is first passed through Convert.ChangeType. If that conversion fails, the
        /// original value is tried as it is, and a failing setter is logged and gives false. A
        /// digit name on a non-list also gives false.
        /// </summary>
        static bool SetPropertyValue(ref object objObject, string strPropertyName, object objValue)
        {
            try
            {
                if(Char.IsDigit(strPropertyName, 0))
                {
                    int nIndex = int.Parse(strPropertyName);
                    // An index outside the list makes the indexer throw; the outer catch logs it
                    // and returns false.
                    if(objObject is IList)
                    {
                        IList ilist = (IList)objObject;
                        ilist[nIndex] = objValue;
                        return true;
                    }
                }
                else
                {
                    PropertyInfo prop = GetProperty(ref objObject, strPropertyName);
                    if(prop == null)
                        return false;

                    if(objValue != null && objValue.GetType() != prop.PropertyType)
                    {
                        try
                        {
                            objValue = Convert.ChangeType(objValue, prop.PropertyType);
                        }
                        catch
                        {
                        }
                    }

                    try
                    {
                        prop.SetValue(objObject, objValue, null);
                        return true;
                    }
                    catch(Exception e)
                    {
                        Log.Write("SetValue", e);
                        return false;
                    }
                }
                return false;
            }
            catch(Exception e)
            {
                Log.Write("SetPropertyValue", e);
                return false;
            }
        }

        /// <summary>
        /// Field counterpart of SetPropertyValue. Enum fields are converted with Enum.ToObject, so
        /// an integer 2 becomes the member whose underlying value is 2. Other mismatched values go
        /// through Convert.ChangeType, so the string "5" becomes 5 for an int field.
        /// </summary>
        static bool SetFieldValue(ref object obj, string strFieldName, object objValue)
        {
            try
            {
                // A digit first character means an IList slot, which must already exist; an index
                // outside the list, or a name that is not a whole number, throws into the outer
                // catch and gives false.
                if(Char.IsDigit(strFieldName, 0))
                {
                    int nIndex = int.Parse(strFieldName);
                    if(obj is IList)
                    {
                        IList ilist = (IList)obj;
                        ilist[nIndex] = objValue;
                        return true;
                    }
                }
                else
                {
                    FieldInfo fld = GetField(ref obj, strFieldName);
                    if(fld == null)
                        return false;

                    if(objValue != null && objValue.GetType() != fld.FieldType)
                    {
                        try
                        {
                            if(fld.FieldType.IsEnum)
                            {
                                objValue = Enum.ToObject(fld.FieldType, objValue);
                            }
                            else
                            {
                                objValue = Convert.ChangeType(objValue, fld.FieldType);
                            }
                        }
                        catch
                        {
                        }
                    }


                    // A failed conversion above leaves the value unchanged, so a mismatched value
                    // fails here, is logged and gives false.
                    try
                    {
                        fld.SetValue(obj, objValue);
                        return true;
                    }
                    catch(Exception e)
                    {
                        Log.Write("SetValue", e);
                        return false;
                    }
                }
                return false;
            }
            catch(Exception e)
            {
                Log.Write("SetFieldValue", e);
                return false;
            }
        }
    }
}
