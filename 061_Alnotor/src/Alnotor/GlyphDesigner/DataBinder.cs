/*
 * Writes converted values into a target object's dotted property path, and expands templates whose
 * brace tokens are resolved by reflection against a source object. BindData finds the final
 * property type with GetPropertyType, converts the data through that type's TypeConverter, and
 * writes it with AccessingServices.SetObject. It then clears NotFoundObject on targets that
 * implement INotFoundObjectProvider. ProcessTemplate finds each brace token and asks
 * FindTemplateValue for its value. FindTemplateValue walks dot-separated members and may hand the
 * result to Format, and failures come back as swallowed exceptions, translated error text or
 * NotFoundObject values.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Globalization;

using Special.DataServices.Accessing;

namespace Alnotor.GlyphDesigner
{

    public class DataBinder
    {
        /// <summary>
        /// Private, so the class is reached only through its static members.
        /// </summary>
        private DataBinder() { }

        /// <summary>
        /// Any exception is swallowed, including a missing member on the path or a failed
        /// conversion, so the caller gets no signal that nothing was written.
        /// </summary>
        public static void BindData(object target, string propertyPath, object data)
        {
            try
            {
                // The conversion type comes from walking the path over the target's runtime type,
                // not from the type of the data.
                Type type = GetPropertyType(target, new DottedPathWalker( propertyPath));
                TypeConverter converter = TypeDescriptor.GetConverter(type);
                object sourceValue;
                // Data already of the target type is used as is. Otherwise the target type's
                // converter converts from the data's type if it can, and the ConvertTo branch is
                // the one left for null data. Example: an int property given the string "42" goes
                // through ConvertFrom and receives 42.
                if (data != null && type.IsInstanceOfType(data))
                    sourceValue = data;
                else if (data != null && converter.CanConvertFrom(data.GetType()))
                    sourceValue = converter.ConvertFrom(data);
                else
                    sourceValue = converter.ConvertTo(data, type);

                AccessingServices.SetObject(target, propertyPath, sourceValue);

                // Reached only after a successful write, because any earlier failure jumps to the
                // catch.
                INotFoundObjectProvider nullClearer = target as INotFoundObjectProvider;
                if (nullClearer != null)
                {
                    nullClearer.NotFoundObject = null;
                }

            }
            catch 
            {  }
        }

        /// <summary>
        /// Each segment is matched case-insensitively among public instance and static properties,
        /// and the next segment is looked up on that property's declared type, not its runtime
        /// value. Example: for "A.B", B is found on the declared type of A, and B's type is
        /// returned.
        /// </summary>
        private static Type GetPropertyType(object source, IPathWalker pathWalker)
        {
            Type procType = source.GetType();
            foreach (string item in pathWalker)
            {
                System.Reflection.PropertyInfo propInfo = procType.GetProperty(item, 
                    System.Reflection.BindingFlags.IgnoreCase
                    | System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.Static
                    | System.Reflection.BindingFlags.Public);

                // Throwing here makes BindData's catch abandon the whole binding.
                if (propInfo == null)
                    throw new  System.MissingMemberException("path cannot be completely evaluated on given source object");

                procType = propInfo.PropertyType;
            }
            return procType;
        }

        /// <summary>
        /// For each "{...}" token, every occurrence of that exact token text in the result is
        /// replaced with its resolved string, and null or NotFoundObject values become empty text.
        /// Any exception returns translated error text instead of a partial result.
        /// </summary>
        public static string ProcessTemplate(object value, string template)
        {
            try
            {
                // A null template passes this check and throws on Length, so the catch returns the
                // error text.
                if (template == "")
                    return "";
                int curpos = 0;
                string res = template;
                NameValueCollection nvOriginalWords = new NameValueCollection();
                while (curpos < template.Length)
                {
                    // Tokens are searched in the original template, not in res, so replacement
                    // text that contains braces is never expanded again.
                    int start = template.IndexOf('{', curpos);
                    if (start == -1) break;
                    // A token runs from '{' to the first following '}', so "{a{b}" is taken as one
                    // token.
                    int finish = template.IndexOf('}', start);
                    if (finish == -1) break;
                    int length = (finish - start) + 1;
                    if (length <= 0)
                    {
                        curpos = start;
                        continue;
                    }
                    string other = template.Substring(start, length);
                    object val = FindTemplateValue(value, other);

                    string strval = "";
                    // Unformatted DateTime values always use the fixed "dd/MM/yyyy" pattern with
                    // the invariant culture. A format given inside the token has already produced
                    // a string in FindTemplateValue, so it bypasses this pattern.
                    if ( (val != null) && !(val is NotFoundObject))
                    {
                        if (val is System.DateTime)
                            strval = ((DateTime)val).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                        else if (val == null)
                            strval = "(null)";
                        else
                            strval = val.ToString();
                    }

                    // Replace substitutes all occurrences at once, so a repeated token is resolved
                    // once and its later matches find nothing left to replace.
                    res = res.Replace(other, strval);

                    curpos = finish + 1;
                }
                return res;
            }
            catch
            {
                return MultiLang.TR.Translate("BLLsaQ-17", "template processing error");
            }
        }

        /// <summary>
        /// Returns text that does not start with '{' unchanged as a literal. It gives a
        /// NotFoundObject for a null item or a failing member step, and null for "{null}" or any
        /// other exception. Otherwise it returns the walked value, turned into a string when a
        /// format follows a colon.
        /// </summary>
        public static object FindTemplateValue(object item, string name)
        {
            try
            {
                if (item == null)
                    return new NotFoundObject(name);

                object val = null;
                if (! name.StartsWith("{"))
                    return name;
                // The literal check above uses the untrimmed name, while these keywords are
                // compared after trimming and lowercasing, so " {NULL} " still counts as null.
                string testNull = name.Trim().ToLowerInvariant();
                if (testNull == "{null}")
                {
                    return null;
                }
                if (testNull == "{empty}")
                {
                    return string.Empty;
                }

                // Braces are stripped only when both ends are present.
                if (name[0] == '{' && name[name.Length - 1] == '}')
                    name = name.Substring(1, name.Length - 2);

                string format = String.Empty;

                // Only a colon after the first character starts a format, and everything after it
                // is kept, colons included. Example: "{Row.Price:(0:N2)}" gives the name
                // "Row.Price" and the format "(0:N2)", which Format turns into "{0:N2}".
                int formatStart = name.IndexOf(":");
                string nameNoFormat = name;
                if (formatStart > 0)
                {
                    format = name.Substring(formatStart + 1);
                    nameNoFormat = name.Substring(0, formatStart);
                }
                name = nameNoFormat;

                string[] arr = name.Split('.');
                if (arr.Length == 0)
                    return null;

                // The first segment is never looked up, because it names the root item itself:
                // "{Row}" returns item, and "{Row.Price}" reads Price from item.
                val = item;

                if (arr.Length == 1)
                {
                    if (format != String.Empty && format != null)
                        return Format(val, format);
                    else
                        return val;
                }
                // Each later segment is resolved in turn. A name ending in "()" calls a public
                // parameterless method of that name, case-insensitively, and leaves val unchanged
                // if no such method exists. Otherwise a matching property is read, and failing
                // that GetArg(string) and then GetField(string) are called with the segment text.
                // If nothing applies, the next segment is looked up on the same object.
                for (int i = 1; i < arr.Length; ++i)
                {
                    try
                    {
                        if (arr[i].EndsWith("()"))
                        {
                            System.Reflection.MethodInfo metInfo = val.GetType().GetMethod(arr[i].Substring(0, arr[i].Length - 2),
                                System.Reflection.BindingFlags.IgnoreCase
                                | System.Reflection.BindingFlags.Instance
                                | System.Reflection.BindingFlags.Static
                                | System.Reflection.BindingFlags.Public,
                                null, new Type[0], null);

                            if (metInfo != null)
                            {
                                val = metInfo.Invoke(val, null);
                            }

                            continue;
                        }
                        else
                        {
                            System.Reflection.PropertyInfo propinfo = val.GetType().GetProperty(arr[i],
                            System.Reflection.BindingFlags.IgnoreCase
                            | System.Reflection.BindingFlags.Instance
                            | System.Reflection.BindingFlags.Static
                            | System.Reflection.BindingFlags.Public);
                            if (propinfo != null)
                            {
                                val = propinfo.GetValue(val, null);
                                continue;
                            }
                        }

                        // Method segments never get here, because the "()" branch always
                        // continues.
                        System.Reflection.MethodInfo meth = val.GetType().GetMethod("GetArg", new Type[] { typeof(string) });
                        if (meth != null)
                        {
                            val = meth.Invoke(val, new object[] { arr[i] });
                            continue;
                        }
                        meth = val.GetType().GetMethod("GetField", new Type[] { typeof(string) });
                        if (meth != null)
                        {
                            val = meth.Invoke(val, new object[] { arr[i] });
                        }
                    }
                    catch
                    {
                        // The message names the path up to but excluding the failing segment: a
                        // failure at "Price" in "Row.Price" reports "Row" plus the translated
                        // suffix. A null intermediate value also lands here, because the next
                        // GetType call throws.
                        return new NotFoundObject(
                            string.Join(".", arr, 0, i) + MultiLang.TR.Translate("BLLsXA-16", " - error getting the value."));

                    }
                }
                if (format != String.Empty && format != null)
                    return Format(val, format);
                else
                    return val;
            }
            catch (Exception)
            {
                // ProcessTemplate renders this null as empty text.
                return null;
            }
        }

        /// <summary>
        /// Every parenthesis in the format stands for a brace, so "(0:N2)" becomes "{0:N2}" and is
        /// applied with obj as argument 0. Because all parentheses are converted, a format cannot
        /// contain literal parentheses. Null obj gives empty text, and a malformed format gives
        /// translated error text.
        /// </summary>
        public static string Format(object obj, string format)
        {
            if (obj == null)
                return "";

            //[ { ] replaced with [ ( ]
            format = format.Replace("(", "{");
            //[ } ] replaced with [ ) ]
            format = format.Replace(")", "}");

            try
            {
                return string.Format(format, obj);
            }
            catch
            {
                return MultiLang.TR.Translate("BLLsdA-18", "formatting error");
            }
        }


    }
}
