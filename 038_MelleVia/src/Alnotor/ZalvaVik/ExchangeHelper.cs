/*
 * Compiles C# source text into an in-memory assembly that references the assemblies loaded in the
 * current domain, and creates an instance of the first compiled type that fits a requested type.
 * GetClassFromAssembly reads the source file and hands it to BuildAssembly. The other members are
 * string and reflection helpers: case-insensitive name matching, prefix stripping, brace and quote
 * trimming, numeric parsing of delimited strings, and moving a file into a time-stamped archive
 * copy.
 */
#region Using directives


using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Text;
using System.Reflection;
using Microsoft.CSharp;
using System.IO;
using System.Runtime.CompilerServices;

#endregion

namespace Alnotor.ZalvaVik
{
    public static class ExchangeHelper
    {
        /// <summary>
        /// Returns the compiled assembly, or null after logging every compiler error; an excluded
        /// name is matched against the simple assembly name, not the full display name.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public static Assembly BuildAssembly(string code, List<string> listExcludeAssemblies)
        {
            // Prepare build options
            CompilerParameters parameters = new CompilerParameters();
            parameters.GenerateExecutable = false;
            parameters.GenerateInMemory = true;
            parameters.IncludeDebugInformation = true;
            // The true argument keeps the compiler's temporary files in the system temp folder
            // instead of deleting them.
            parameters.TempFiles = new TempFileCollection(Path.GetTempPath(), true);

            // Add all assembly links from our assembly to use for script
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // A null exclusion list means every loaded assembly is referenced.
                if (listExcludeAssemblies != null)
                {
                    string AssemblyName = assembly.GetName().Name;
                    if (listExcludeAssemblies.Contains(AssemblyName))
                        continue;
                }
                try
                {
                    // Dynamic assemblies have no file location, so reading Location throws
                    // NotSupportedException; they are skipped so the other references still get
                    // added.
                    parameters.ReferencedAssemblies.Add(assembly.Location);
                }
                catch (NotSupportedException) //For "System.Reflection.Emit.AssemblyBuilder"
                {
                } 
            }

            // Build module
            CSharpCodeProvider codeProvider = new CSharpCodeProvider();
            CompilerResults compilerResults = codeProvider.CompileAssemblyFromSource(parameters, code);

            // Log the errors if there were compilation problems
            if (compilerResults.Errors.HasErrors)
            {
                // Each error is appended straight after the previous text, so the logged message
                // is one continuous line.
                StringBuilder stringBuilder = new StringBuilder("Error compiling script. Please verify the code for errors:");
                foreach (CompilerError error in compilerResults.Errors)
                {
                    stringBuilder.AppendFormat("Line {0}, Column {1}: {2}", error.Line, error.Column, error.ErrorText);
                }

                Log.Write(stringBuilder.ToString());
                return null;
            }

            return compilerResults.CompiledAssembly;
        }

        /// <summary>
        /// Returns null when the file is missing, its text is empty, compilation fails, or no
        /// compiled type is assignable to T.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetClassFromAssembly<T>(string fileName, List<string> listExcludeAssemblies) where T : class
        {
            if (!File.Exists(fileName))
            {
                return null;
            }

            string code = null;
            using (StreamReader sr = new StreamReader(fileName))
            {
                code = sr.ReadToEnd();
            }
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }

            Assembly myAssembly = BuildAssembly(code, listExcludeAssemblies);
            if (myAssembly == null)
            {
                return null;
            }
            // Types are checked in the order GetTypes returns them and the first match wins; any
            // other matching types are ignored.
            foreach (Type type in myAssembly.GetTypes())
            {
                if (typeof(T).IsAssignableFrom(type))
                {
                    // The type needs a parameterless constructor, otherwise CreateInstance throws.
                    return (T)Activator.CreateInstance(type);
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ToLowerInternal(this TypeCode fieldType)
        {
            return fieldType.ToString().ToLower();
        }

        /// <summary>
        /// The argument must be a string; a null one gives a NullReferenceException and any other
        /// type an InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ToLowerInternal(this object fieldType)
        {
            return ((string)fieldType).ToLower();
        }

        /// <summary>
        /// Assigns value to the named property after converting it to decimal when the property's
        /// type is decimal; a property name that is not found leaves the object unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDecimalOrDoubleInternal(this object documentItem, object propertyName, double value)
        {
            PropertyInfo pi = documentItem.GetType().GetProperty((string)propertyName);
            if (pi != null)
            {
                object newValue = null;

                string propertyTypeName = pi.PropertyType.Name.ToLowerInternal();

                // Any non-decimal property receives the boxed double, so SetValue throws if the
                // property is not of type double.
                switch (propertyTypeName)
                {
                    case "decimal":
                        newValue = Convert.ToDecimal(value);
                        break;
                    default:
                        newValue = value;
                        break;
                }

                if (pi != null)
                {
                    pi.SetValue(documentItem, newValue, null);
                }

            }
        }

        /// <summary>
        /// Example with "12-34-x": index 1 gives 34, index 2 gives 0, index 3 gives -1; a null or
        /// empty value also gives -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int IntFromSplitedString(string value, int index, char separator = '-')
        {
            int intValue = -1;
            if (!string.IsNullOrEmpty(value))
            {
                string[] parts = value.Split(separator);
                if (parts == null)
                    return intValue;
                // Only indexes past the end are guarded, so index must not be negative.
                if (parts.Length <= index)
                    return intValue;
                // On a failed parse TryParse writes 0 into intValue, so the result is 0 rather
                // than -1.
                int.TryParse(parts[index], out intValue);
            }

            return intValue;
        }

        /// <summary>
        /// Case-insensitive exact match against a '|' separated list, e.g. "Order|Invoice" with
        /// "invoice" gives true; names and testName must not be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckName(string names, string testName)
        {
            string[] DocumentNames = names.Split('|');
            testName = testName.ToLower();
            for (int i = 0; i < DocumentNames.Length; i++)
            {
                if (DocumentNames[i].ToLower() == testName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True for any name that is neither a document name nor ends with "_Footer" in any letter
        /// case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDocumentTableName(this string name)
        {
            return !name.IsDocumentName() && !name.IsEnds("_Footer");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDocumentName(this string name)
        {
            return name.IsEqualsOneOf("DH824325", "DMarkOfExpiration");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEqualsOneOf(this string value, params string[] names)
        {
            bool answer;
            answer = false;

            string[] test_names = names;
            for (int i = 0; i < test_names.Length; i++)
            {
                // Only the first value.Length characters are compared, so a value that is a prefix
                // of a listed name also matches and an empty value matches any name.
                if (String.Compare(test_names[i], 0, value, 0, value.Length, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    answer = true;
                    break;
                }
            }
            return answer;
        }

        /// <summary>
        /// True when value starts with any of the names, ignoring case; an empty name always
        /// matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsStarts(this string value, params string[] names)
        {
            bool answer;
            string[] test_names;
            string name;
            int i;

            answer = false;
            test_names = names;
            for (i = 0; i < test_names.Length; i++)
            {
                name = test_names[i];
                if (value.StartsWith(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    answer = true;
                    break;
                }
            }
            return answer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEnds(this string value, params string[] names)
        {
            bool answer;
            string[] test_names;
            string name;
            int i;

            answer = false;
            test_names = names;
            for (i = 0; i < test_names.Length; i++)
            {
                name = test_names[i];
                if (value.EndsWith(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    answer = true;
                    break;
                }
            }
            return answer;
        }

        /// <summary>
        /// Removes a leading "КЭ_" (3 characters) or "Склад_" (6 characters), matched without
        /// regard to case; only the first prefix that matches is removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDocumentTableNameOnly(string fullName)
        {

            if (fullName.IsStarts("КЭ_"))
            {
                return fullName.Substring(3);
            }
            else if (fullName.IsStarts("Склад_"))
            {
                return fullName.Substring(6);
            }
            return fullName;
        }

        /// <summary>
        /// Strips paired outer braces and double quotes repeatedly, e.g. {"abc"} becomes "abc" and
        /// then abc; null or empty input is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string TrimBracesAndQuotes(this string value)
        {
            string text;
            text = value;
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            while (true)
            {
                // The Length > 1 check leaves a lone { or " as it is, while {} reduces to an empty
                // string.
                if (text.Length > 1 && text.StartsWith("{") && text.EndsWith("}"))
                {
                    text = text.Substring(1, text.Length - 2);
                }
                else if (text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\""))
                {
                    text = text.Substring(1, text.Length - 2);
                }
                else
                {
                    break;
                }
            }
            return text;
        }

        /// <summary>
        /// With a null or empty archive folder the file stays where it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BackupFile(string archiveFolder, string file)
        {
            if (archiveFolder == null || archiveFolder == "")
            {
                return;
            }
            else
            {
                // The copy is named with a millisecond timestamp in front of the original file
                // name, so repeated backups of one file get different names; the file is deleted
                // only after the copy succeeds, so a failed copy leaves the original in place.
                File.Copy(file, Path.Combine(archiveFolder, DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss.fff") + " " + Path.GetFileName(file)), true);
                File.Delete(file);
            }
        }
    }
}
