/*
 * Maps list and table operations onto late-bound member calls on external objects, picking member
 * names and index bases by platform version. GetFuncName supplies the member name, GetIndex shifts
 * the index, and InvokeExternalMethod performs the reflection call; the count and row helpers
 * combine these three. Objects that already implement IList bypass the late-bound calls and are
 * read directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.Collections;
using Alnotor.Connectivity;
using Alnotor.Connectivity.OneC;
using System.Reflection;

namespace Alnotor.Connectivity.OneC
{
    [ComVisible(false)]
    public class OneCOps
    {
        /// <summary>
        /// Returns the member name for an action under a version. Unlisted actions and versions
        /// other than v7 and v8, such as Unknown, get an empty string. objType only reaches the v8
        /// GetValue case.
        /// </summary>
        public static string GetFuncName(OneCVersion ver, OneCActions action, OneCObjectType objType = OneCObjectType.ValueList)
        {
            switch(ver)
            {
                case OneCVersion.v7:
                    switch (action)
                    {
                        case OneCActions.ListSize:
                            return "РазмерСписка";
                        case OneCActions.GetValue:
                            return "ПолучитьЗначение";
                        case OneCActions.TableRowsCount:
                            return "КоличествоСтрок";
                        default:
                            return "";
                    }
                case OneCVersion.v8:
                    switch(action)
                    {
                        case OneCActions.ListSize:
                            return "Количество";
                        case OneCActions.GetValue:
                            return (objType == OneCObjectType.ValueList) ? "Получить" : "Получить";
                        case OneCActions.TableRowsCount:
                            return "Количество";
                        default:
                            return "";
                    }
            }
            return "";
        }

        /// <summary>
        /// Only v7 shifts the index, so index 0 becomes 1 there; every other version passes it
        /// through unchanged.
        /// </summary>
        public static int GetIndex(OneCVersion ver, int index)
        {
            if(ver == OneCVersion.v7)
            {
                return index + 1;
            }
            else
            {
                return index;
            }
        }

        public static object InvokeExternalMethod(object obj, string methodName, params object[] parameters)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            var objType = obj.GetType();

            // If method is property, then value would be returned, otherwise - null
            var res = objType.InvokeMember(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.GetProperty, null, obj, parameters);

            return res;
        }


        public static int GetRowValuesCount(OneCVersion ver, object oneCList)
        {
            if(oneCList is IList)
            {
                return ((IList)oneCList).Count;
            }
            
            // Whatever the size member returns, Convert.ToInt32 turns it into the count, so a
            // numeric result of any type is accepted.
            object res1 = InvokeExternalMethod(oneCList, GetFuncName(ver, OneCActions.ListSize));

            return Convert.ToInt32(res1);
        }

        public static object GetRowValue(OneCVersion ver, object oneCList, int index, OneCObjectType objType = OneCObjectType.ValueList)
        {
            if (oneCList is IList) 
            {
                return ((IList)oneCList)[index];
            }
            
            // Unknown is handled like v8. Value lists return the fetched item itself, while other
            // object types fetch the item and then read its value member, giving null when the
            // item is null.
            if (ver == OneCVersion.v8 || ver == OneCVersion.Unknown)
            {
                if (objType == OneCObjectType.ValueList)
                {
                    return InvokeExternalMethod(oneCList, GetFuncName(ver, OneCActions.GetValue, objType), GetIndex(ver, index));
                }
                object valueListItem = InvokeExternalMethod(oneCList, GetFuncName(ver, OneCActions.GetValue, objType), GetIndex(ver, index));
                if (valueListItem != null)
                {
                    return InvokeExternalMethod(valueListItem, "Значение");
                }
                else
                {
                    return null;
                }
            }

            var valueTypeName = "";
            // Only v7 reaches this line, and it passes the shifted index plus an extra empty
            // type-name argument to the get-value member.
            return InvokeExternalMethod(oneCList, GetFuncName(ver, OneCActions.GetValue, objType), GetIndex(ver, index), valueTypeName);
        }

        public static int GetTableRowsCount(OneCVersion ver, object table)
        {
            object res;
            // Uses the ValueList form of the name, which for TableRowsCount gives the same name
            // for every object type.
            res = InvokeExternalMethod(table, GetFuncName(ver, OneCActions.TableRowsCount, OneCObjectType.ValueList), null);
            return Convert.ToInt32(res);
        }
    }
}
