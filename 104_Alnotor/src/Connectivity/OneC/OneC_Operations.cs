#region Using directives

using Alnotor;
using Alnotor.Connectivity;
using Alnotor.Runtime.InteropServices;
using System;

#endregion

namespace Alnotor.Connectivity.OneC
{
    /// <summary>
    /// COM Dispatch methods for local 1C session
    /// </summary>
    public sealed class OneC_Operations
    {
        public OneC_Operations()
        {

        }

        #region Methods names

        /// <summary>
        /// Method name for getting connection to main 1С base.
        /// </summary>
        internal const string _strGetConnectionToMain1CBase = "ПолучитьПодключениеКРабочейБазе1С";
        /// <summary>
        /// Method name for getting metadata object.
        /// </summary>
        internal const string _strMetadata = "Метаданные";
        /// <summary>
        /// Method name for getting database (or metadata) identifier.
        /// </summary>
        internal const string _strName7 = "Идентификатор";
        /// <summary>
        /// Method name for getting database name.
        /// </summary>
        internal const string _strName8 = "Имя";
        /// <summary>
        /// Method name for getting database version.
        /// </summary>
        internal const string _strVersion = "Версия";
        /// <summary>
        /// Method name for getting XML string of object.
        /// </summary>
        internal const string METHOD_XMLSTRING = "XMLString";

        #endregion

        #region Config keys

        /// <summary>
        /// Config alias for driver's name.
        /// </summary>
        internal const string _strOneCDriverConfigName = "ПрофДрайверSelrolinСофт";
        
        #endregion

        /// <summary>
        /// Static and never reset, so it is shared across all connectors for the life of the
        /// process.
        /// </summary>
        private static bool get1CNameAndVersionExWritten;

        /// <summary>
        /// Helper for convert from string to System.Version structure.
        /// </summary>
        /// <param name="strVersion">A string containing the version.</param>
        /// <param name="version">Converted version.</param>
        /// <returns>Boolean, indicating whether the conversion was successful.</returns>
        internal static bool GetVersionFromString(string strVersion, out Version version)
        {
            try
            {
                string[] arr = strVersion.Split('.');

                switch (arr.Length)
                {
                    case 1:
                        strVersion += ".0.0.0";
                        break;
                    case 2:
                        strVersion += ".0.0";
                        break;
                    case 3:
                        strVersion += ".0";
                        break;
                    case 4:
                        //nothing to do
                        break;
                    // More than four parts cannot fit into System.Version, so this input is
                    // rejected and ends up in the catch block.
                    default:
                        throw new ArgumentException("Неправильная версия: " + strVersion, "strVersion");
                }

                version = new Version(strVersion);
                return true;
            }
            catch (Exception ex)
            {
                Log.Write("GetVersionFromString failed", ex);
                version = new Version();
                return false;
            }
        }


        /// <summary>
        /// Helper for getting minimum and maximum value for required check version.
        /// </summary>
        /// <param name="strVersion">A string containing the version.</param>
        /// <param name="versionMin">Minimum version from specified by strVersion</param>
        /// <param name="versionMax">Maximum version from specified by strVersion</param>
        /// <returns>Boolean, indicating whether the conversion was successful.</returns>
        internal static bool GetMinMaxVersion(string strVersion, out Version versionMin, out Version versionMax)
        {
            // The minimum is the input padded with zeros. A false result here leaves both versions
            // as 0.0.
            if (!GetVersionFromString(strVersion, out versionMin))
            {
                versionMax = new Version();
                return false;
            }

            try
            {
                string[] arr = strVersion.Split('.');

                switch (arr.Length)
                {
                    case 1:
                        versionMax = new Version(versionMin.Major + 1, 0, 0, 0);
                        break;
                    case 2:
                        versionMax = new Version(versionMin.Major, versionMin.Minor + 1, 0, 0);
                        break;
                    case 3:
                        versionMax = new Version(versionMin.Major, versionMin.Minor, versionMin.Build + 1, 0);
                        break;
                    case 4:
                        versionMax = new Version(versionMin.Major, versionMin.Minor, versionMin.Build, versionMin.Revision + 1);
                        break;
                    default:
                        throw new ArgumentException("Неправильная версия: " + strVersion, "strVersion");
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Write("GetMinMaxVersion failed", ex);
                versionMin = new Version();
                versionMax = new Version();
                return false;
            }
        }


        /// <summary>
        /// Gets the database name and version.
        /// </summary>
        /// <param name="connector">Connector to base of 1C.</param>
        /// <param name="strName">The string contains database name that requested.</param>
        /// <param name="strVersion">The string contains database version that requested.</param>
        /// <returns>Boolean, indicating whether the operation was successful.</returns>
        internal static bool Get1CNameAndVersion(IConnector connector, out string strName, out string strVersion)
        {
            object appObj = null;
            object objVer = null;
            try
            {
                // Open session to 1C

                appObj = connector.InvokeMethod(_strGetConnectionToMain1CBase);

                if (appObj == null)
                    throw new Exception("Can't get AppDispatch object");

                objVer = DispatchHelper.DispatchPropertyGet(appObj, _strMetadata);
                if (objVer == null)
                    throw new Exception("Can't get Metadata object");

                // Some databases return an empty name, so the identifier property is used as a
                // fallback. Both casts throw if the property holds a non-string.
                strName = (string)DispatchHelper.DispatchPropertyGet(objVer, _strName8);
                if (string.IsNullOrEmpty(strName))
                    strName = (string)DispatchHelper.DispatchPropertyGet(objVer, _strName7);
                strVersion = (string)DispatchHelper.DispatchPropertyGet(objVer, _strVersion);

                return true;
            }
            catch (Exception)
            {
                // Only the first failure flips this flag. Failures are not logged, because this
                // call can fail repeatedly.
                if (!get1CNameAndVersionExWritten)
                {
                    get1CNameAndVersionExWritten = true;
                    /*Write an exception here causes a lot of junk messages */
                }
                strName = null;
                strVersion = null;
                return false;
            }
            finally
            {
                // objVer is released in its own try block so that a failure there does not skip
                // releasing appObj. Release errors are swallowed so they never replace the
                // method's result.
                try
                {
                    try
                    {
                        if (objVer != null)
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objVer);
                    }
                    catch { }

                    if (appObj != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(appObj);
                }
                catch { }
            }
        }


        /// <summary>
        /// Getting object's ID.
        /// </summary>
        /// <param name="connector">Connector to base of 1C.</param>
        /// <param name="objRef">Object of 1C (Database, Catalog, Document, Constant, etc).</param>
        /// <param name="strGuid">Object ID (GUID).</param>
        /// <returns>Boolean, indicating whether the operation was successful.</returns>
        internal static bool XMLString(IConnector connector, object objRef, out string strGuid)
        {
            strGuid = null;
            object appObj = null;
            try
            {
                // Open session to 1C

                appObj = connector.InvokeMethod(_strGetConnectionToMain1CBase);

                if (appObj == null)
                    throw new Exception("Can't get AppDispatch object");

                // Passes objRef to the session's XMLString method. A null result is treated as
                // failure, and strGuid stays null.
                object res = DispatchHelper.DispatchMethod(appObj, METHOD_XMLSTRING, objRef);
                if (res == null)
                    throw new Exception("Can't invoke DispatchMethod");

                // Throws InvalidCastException if the session returns a non-string, and the catch
                // block turns that into false.
                strGuid = (string)res;
                return true;
            }
            catch (Exception ex)
            {
                Log.Write("XMLString failed", ex);
                return false;
            }
            finally
            {
                try
                {
                    if (appObj != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(appObj);
                }
                catch { }
            }
        }


        /// <summary>
        /// Formats the error message from 1C.
        /// </summary>
        /// <param name="exceptionString">Exception string from 1C to parse.</param>
        /// <returns>Formatted message.</returns>
        public static Exception FormatExceptionString(string exceptionString)
        {
            // Strips leading '#' characters from the error text. The text between the first '{'
            // and the first '}' is the message template, and everything after '}' is the message.
            char[] charToTrim = { '#' };
            exceptionString = exceptionString.TrimStart(charToTrim);
            int start = exceptionString.IndexOf("{");
            int end = exceptionString.IndexOf("}");
            // If there is no template, or the braces are out of order, the whole trimmed string is
            // returned as a KnownException. A null argument throws before this check.
            if ((start == -1) || (end == -1) || (start > end))
            {
                return new KnownException(exceptionString);
            }

            // The template includes both braces, so the case labels must match it exactly, braces
            // included.
            string strMessageTemplate = exceptionString.Substring(start, end - start + 1);
            string strMessage = exceptionString.Substring(end + 1, exceptionString.Length - end - 1);

            switch (strMessageTemplate)
            {
                case "LocalizationResources.GetString(@\"Connectivity\\Alnotor.Connectivity.OneC\\OneC_Operations.cs:27\")":
                    return new AccessException(strMessage);
                case "LocalizationResources.GetString(@\"Connectivity\\Alnotor.Connectivity.OneC\\OneC_Operations.cs:29\")":
                    return new AuthenticationException(strMessage);
                case "LocalizationResources.GetString(@\"Connectivity\\Alnotor.Connectivity.OneC\\OneC_Operations.cs:33\")":
                    return new DatabaseException(strMessage);
                case "LocalizationResources.GetString(@\"Connectivity\\Alnotor.Connectivity.OneC\\OneC_Operations.cs:37\")":
                    return new ArgumentsException(strMessage);
                // An unknown template yields a plain Exception carrying only the text after '}',
                // without the template.
                default:
                    return new Exception(strMessage);
            }
        }


        /// <summary>
        /// Returns true for 7.7 connectors and for 8.x connectors other than the web connector. A
        /// null connector gives false.
        /// </summary>
        public static bool IsOneCConnector(IConnector connector)
        {
            OneC_8_Connector oneC_8_Connector = connector as OneC_8_Connector;
            if (oneC_8_Connector != null)
            {
                if (oneC_8_Connector.OneCTypeName == OneC_8_Connector.ConnectorTypeName.WebConnector)
                {
                    return false;
                }
            }
            return ((connector is OneC_8_Connector) || (connector is Alnotor.Connectivity.OneC.V77.OneC_77_Connector));
        }
    }
}
