using System;
using MultiLang;

namespace Alnotor.Exceptions;

/// <summary>
/// Represents errors generated in the Alnotor.Platform.Server (Data Service), extending <see cref="System.Exception"/>.
/// </summary>
public class PlatformException : Exception
{
    #region Class constructors

    /// <summary>
    /// Constructor of the PlatformException class.
    /// </summary>
    /// <param name="module">The three letters code of the module where the exception is originated.</param>
    /// <param name="code">Error code</param>
    /// <param name="message">Error message</param>
    internal PlatformException(string module, int code, string message)
        : base(message)
    {
        // The module code is stored exactly as given, with no check on its length or case.
        this.moduleCode = module;
        this.errorCode = code;
    }

    /// <summary>
    /// Constructor of the PlatformException class.
    /// </summary>
    /// <param name="module">The three letters code of the module where the exception is originated.</param>
    /// <param name="code">Error code</param>
    /// <param name="message">Error message</param>
    /// <param name="ODataHttpCode">OData server Http response code</param>
    internal PlatformException(string module, int code, string message, int ODataHttpCode)
        : this(module, code, message)
    {
        // When a constructor without an HTTP code is used, this field keeps its default of 0, so a
        // value of 0 means no status was given.
        this.oDataHttpCode = ODataHttpCode;
    }

    /// <summary>
    /// Constructor of the PlatformException class.
    /// </summary>
    /// <param name="module">The three letters code of the module where the exception is originated.</param>
    /// <param name="code">Error code</param>
    /// <param name="message">Error message</param>
    /// <param name="exception">Exception</param>
    internal PlatformException(string module, int code, string message, Exception exception)
        : base(message, exception)
    {
        // This overload passes the inner exception to the base class; its ODataHttpCode stays 0
        // because it cannot take an HTTP code.
        this.moduleCode = module;
        this.errorCode = code;
    }

    #endregion

    #region Public fields

    /// <summary>
    /// Gets the OData server Http response code of this exception.
    /// </summary>
    public int ODataHttpCode
    {
        get
        {
            return this.oDataHttpCode;
        }
    }

    /// <summary>
    /// Gets the error code of this exception.
    /// </summary>
    public int ErrorCode
    {
        get
        {
            return this.errorCode;
        }
    }

    /// <summary>
    /// Gets the module code of this exception.
    /// </summary>
    public string ModuleCode
    {
        get
        {
            return this.moduleCode;
        }
    }

    /// <summary>
    /// Gets the full error code of this exception.
    /// </summary>
    public string FullErrorCode
    {
        get
        {
            // The value is built again on every read from the module and error codes, so it always
            // matches them.
            return FormatCode(this.ModuleCode, this.ErrorCode);
        }
    }

    /// <inheritdoc />
    public override string Message
    {
        get
        {
            // Every message is prefixed with the full code, so "CMN" code 203 with text "x" reads
            // "#CMN0203: x"; callers that show Message should not add the code again.
            return $"{this.FullErrorCode}: {base.Message}";
        }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Generates error code in the NNNCCCC format.
    /// </summary>
    /// <param name="module">NNN code</param>
    /// <param name="errorCode">CCCC code</param>
    /// <returns>Formatted error code</returns>
    private static string FormatCode(string module, int errorCode)
    {
        // "D4" pads the number to at least four digits, so module "CMN" with code 5 gives
        // "#CMN0005"; codes above 9999 print all their digits and the width grows.
        return string.Format("#{0}{1}", module, errorCode.ToString("D4"));
    }

    #endregion

    #region private fields

    // Three letters code of the module (service)
    private readonly string moduleCode;

    // Error code
    private readonly int errorCode;

    // OData Http response code
    private readonly int oDataHttpCode;

    #endregion

    /// <summary>
    /// Authorization and User management module
    /// </summary>
    public class AUH
    {
        //Module code
        private const string MODULE = "AUH";
        /// <summary>
        /// Failed to connect to the site, check the status of your internet connection and try again later
        /// </summary>
        public const int FAILED_TO_CONNECT_TO_ALNOTOR_RU = 900;
        /// <summary>
        /// Error retrieving user information after successful authorization, try logging back in.
        /// </summary>
        public const int GET_USER_INFO_ERROR = 400;

        /// <summary>
        /// Create exception of <see cref="FAILED_TO_CONNECT_TO_ALNOTOR_RU"/>.
        /// </summary>
        /// <param name="host">Hostname</param>
        /// <returns>Platform exception of <see cref="FAILED_TO_CONNECT_TO_ALNOTOR_RU"/>.</returns>
        public static PlatformException FailedToConnectToAlnotorServer(string host)
            => new (
                MODULE,
                FAILED_TO_CONNECT_TO_ALNOTOR_RU,
                string.Format(TR.Translate("ClAuth-1", "Failed to connect to {0}. Please check the status of your internet connection and try again later."), host)
            );

        /// <summary>
        /// Create exception of <see cref="GET_USER_INFO_ERROR"/>.
        /// </summary>
        /// <returns>Platform exception of <see cref="GET_USER_INFO_ERROR"/>.</returns>
        public static PlatformException ErrorRetrievingUserObjectFromSite()
            => new (
                MODULE,
                GET_USER_INFO_ERROR,
                TR.Translate("ClAuth-2", "There was an unexpected error retrieving a user object from the site. Try authorizing again.")
            );
    }

    /// <summary>
    /// Server to Server discovery packet for app
    /// </summary>
    public static class CCT
    {
        /// <summary>
        /// Fatal error.
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException FatalError()
        {
            // Code 9999 is used for the fatal error here, and INT uses the same number for its
            // unknown error, so the module code must be read to tell them apart.
            return new PlatformException("CCT", 9999, TR.Translate("CJU8Cw-33", "Fatal Error"));
        }

        /// <summary>
        /// No network available on the device.
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException NoNetworkAvailable()
        {
            return new PlatformException("CCT", 1,
                                         TR.Translate("CJU8DQ-34", "No network available on the device, turn on Wi-Fi or mobile network."));
        }

        /// <summary>
        /// No network IP address is assigned.
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException NoNetworkIPAddress()
        {
            return new PlatformException("CCT", 2,
                                         TR.Translate("CJU8DQ-35",
                                                      "No network IP address was assigned to this device. Check DHCP or manually assign the IP address in device’s network settings."));
        }

        /// <summary>
        /// App Server and App are incompatible
        /// </summary>
        /// <param name="appServerVersion"></param>
        /// <param name="appVersion"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AppServerAndAppIncompatible(string appServerVersion, string appVersion)
        {
            return new PlatformException(
                "CCT",
                100,
                string.Format(
                    TR.Translate("CJU8EQ-36",
                                 "The App Server ({0}) and the App ({1}) are incompatible. Please, update the App or update the App Server depending on the licenses you have."),
                    appServerVersion,
                    appVersion
                    )
                );
        }

        /// <summary>
        /// Configuration created for later program version
        /// </summary>
        /// <param name="actualProgramVersion"></param>
        /// <param name="currentProgramVersion"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException ConfigurationCreatedForLaterProgramVersion(string actualProgramVersion, string currentProgramVersion)
        {
            return new PlatformException(
                "CCT",
                101,
                string.Format(
                    TR.Translate("CJU8EQ-37",
                                 "The configuration was created for a later version of the program {0}. Current version: {1}. Please, make sure they are compatible."),
                    actualProgramVersion, 
                    currentProgramVersion
                    )
                );
        }

        /// <summary>
        /// Configuration schema version differs from the supported one
        /// </summary>
        /// <param name="actualSchemaVersion"></param>
        /// <param name="currentSchemaVersion"></param>
        /// <param name="updateVersion"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException ConfigurationSchemaVersionDiffersFromSupportedOne(string actualSchemaVersion, string currentSchemaVersion, string updateVersion)
        {
            // The trailing null selects the inner exception constructor, so this exception gets no
            // HTTP code.
            return new PlatformException(
                "CCT",
                102,
                string.Format(
                    TR.Translate("CJU8TA-1",
                                 "The configuration schema version ({0}) differs from the supported one ({1}).\r\n\r\nYou need to download and install the update (v.{2})."),
                    actualSchemaVersion,
                    currentSchemaVersion,
                    updateVersion
                    ),
                null
                );
        }

        /// <summary>
        /// Device and App Server are in different sub-networks
        /// </summary>
        /// <param name="deviceIp"></param>
        /// <param name="appServerIp"></param>
        /// <param name="netowrkport"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException ConfigurationCreatedForLaterProgramVersion(string deviceIp, string appServerIp, string netowrkport)
        {
            // This overload shares its name with the code 101 factory but takes three strings and
            // gives code 200 with a sub-network message.
            return new PlatformException(
                "CCT",
                200,
                string.Format(
                    TR.Translate("CJU8Eg-38",
                                 "This device ({0}) and App Server ({1}) are in different sub-networks, and the server IP is not reachable, we have checked that. Make sure you’ve configured the routing of TCP on network port ({2}) between the networks"),
                    deviceIp,
                    appServerIp,
                    netowrkport
                    )
                );
        }

        /// <summary>
        /// App Server is not available in the network
        /// </summary>
        /// <param name="appServerIp"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AppServerNotAvailableInNetwork(string appServerIp)
        {
            return new PlatformException(
                "CCT",
                201,
                string.Format(
                    TR.Translate("CJU8GA-39", "The App Server {0} is not available in the network. Please, check the server is available in the network."),
                    appServerIp
                    )
                );
        }

        /// <summary>
        /// App is not reachable
        /// </summary>
        /// <param name="appId"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AppIsNotReachable(string appId)
        {
            return new PlatformException(
                "CCT",
                202,
                string.Format(
                    TR.Translate("CJU8GA-40", "The App Server is OK, but the App ({0}) is not reachable. Please, make sure it is up and running."),
                    appId
                    )
                );
        }

        /// <summary>
        /// App is not reachable
        /// </summary>
        /// <param name="appServerId"></param>
        /// <param name="networkPort"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AppIsNotReachable(string appServerId, string networkPort)
        {
            return new PlatformException(
                "CCT",
                203,
                string.Format(
                    TR.Translate("CJU8GA-41", "Please, make App Server ({0}) network port ({1}) available for connection within your network. Check App Server work, firewall settings in your OS, check Wi-Fi routing within the network, etc."),
                    appServerId,
                    networkPort
                    )
                );
        }

        /// <summary>
        /// Authorization failed
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AppIsNotReachable()
        {
            // The method name repeats the earlier one, but this parameterless overload gives code
            // 204 with an authorization message.
            return new PlatformException(
                "CCT",
                204,
                TR.Translate("CJU8GA-42",
                             "Authorization failed. Log in to the application again.")
                );
        }

        /// <summary>
        /// Print service is not reachable or app server is not reachable
        /// </summary>
        /// <param name="serverIp"></param>
        /// <param name="appId"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException PrintServiceOrServerIsNotReachable(string serverIp, string appId)
        {
            return new PlatformException(
                "CCT",
                205,
                string.Format(
                    TR.Translate("CNOncg-57", "The App Server ({0}) or the print service ({1}) is not reachable. Please, make sure it is up and running."),
                    serverIp,
                    appId
                    )
                );
        }

        /// <summary>
        /// App is not reachable or app server is not reachable
        /// </summary>
        /// <param name="serverIp"></param>
        /// <param name="appId"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AppOrServerIsNotReachable(string serverIp, string appId)
        {
            return new PlatformException(
                "CCT",
                206,
                string.Format(
                    TR.Translate("CNOndA-58", "The App Server ({0}) or the App ({1}) is not reachable. Please, make sure it is up and running."),
                    serverIp,
                    appId
                    )
                );
        }

        /// <summary>
        /// No Internet access
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AuthorizationFailed()
        {
            // The name says authorization failed, but this produces code 300 with the Internet
            // access message.
            return new PlatformException(
                "CCT",
                300,
                TR.Translate("CJU8GA-43", "Your App Server connection requires the Internet, please make sure your device have an Internet access.")
                );
        }

        /// <summary>
        /// Internet exchange server is not available
        /// </summary>
        /// <param name="address"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException InternetExchangeServerNotAvailableInNetwork(string address)
        {
            return new PlatformException(
                "CCT",
                301,
                string.Format(
                    TR.Translate("CJU8GA-44", "The Internet exchange server {0} is not available in the network. Check the server is available in the network."),
                    address
                    )
                );
        }
    
        /// <summary>
        /// The administrator has not yet allowed this device to access the Internet  exchange service. Please, contact the administrator.
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AdministratorNotAllowed()
        {
            return new PlatformException("CCT", 302,
                TR.Translate("CJU8GA-45", "The administrator has not yet allowed this device to access the Internet exchange service. Please, contact the administrator.")
                );
        }

        /// <summary>
        /// Administrator access denied
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AdministratorAccessDenied()
        {
            return new PlatformException("CCT", 303,
                TR.Translate("CJU8GA-46", "The administrator has denied this device to access the Internet exchange service. Re-registration is required.")
                );
        }

        ///<summary>
        /// The database configuration files are not available on the Internet exchange service, please contact the administrator.
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException DatabaseConfigurationNotAvailableOnInternetExchangeService()
        {
            return new PlatformException("CCT", 304,
                TR.Translate("CJU8GA-47", "The database configuration files are not available on the Internet exchange service, please contact the administrator.")
                );
        }

        /// <summary>
        /// Local configuration files from the Internet exchange service have been corrupted, re-registration is required
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException LocalConfigurationFilesFromInternetExchangeServiceCorrupted()
        {
            return new PlatformException("CCT", 305,
                TR.Translate("CJU8GA-48", "The local configuration files for connecting to the Internet exchange service have been corrupted. Re-registration is required.")
                );
        }

        /// <summary>
        /// Failed to upload the app description file
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException FailedUploadAppDescriptionFile()
        {
            return new PlatformException("CCT", 401,
                TR.Translate("CJU8GA-49", "Failed to upload the app description file. Please, delete the app and reconnect to it again.")
                );
        }

        /// <summary>
        /// Not load configuration file
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException NotLoadConfigurationFile()
        {
            return new PlatformException("CCT", 402,
                TR.Translate("CJU8GA-50", "Couldn't load the configuration file.")
                );
        }

        /// <summary>
        /// No user in configuration
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException NoUserInConfiguration()
        {
            return new PlatformException("CCT", 403,
                TR.Translate("CJU8GA-51", "There are no users in the configuration. Please, set up a user.")
                );
        }

        /// <summary>
        /// No warehouses in configuration
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException NoWarehousesInConfiguration()
        {
            return new PlatformException("CCT", 404,
                TR.Translate("CJU8GA-52", "There are no warehouses in the configuration. Please, set up warehouses.")
                );
        }

        /// <summary>
        /// Unknown exception while download configuration file
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static PlatformException UnknownErrorWhileExchange(Exception e)
        {
            return new PlatformException("CCT", 406,
                TR.Translate("CJU8GA-53", "Unknown error when downloading the configuration from the server, details in the internal error"), e
                );
        }
    }

    /// <summary>
    /// Common module
    /// </summary>
    public class CMN
    {
        //Module code
        private const string MODULE = "CMN";
        /// <summary>
        /// Less than the minimum recommended version	
        /// </summary>
        private const int LESS_THAN_THE_MINIMUM_RECOMMENDED_VERSION = 1;
        /// <summary>
        /// Config schema version is higher than supported
        /// </summary>
        private const int CONFIG_SCHEMA_VERSION_IS_HIGHER_THAN_SUPPORTED = 2;
        /// <summary>
        /// Configurationbook file corrupted
        /// </summary>
        private const int CONFIGURATIONBOOK_FILE_CORRUPTED = 3;
        /// <summary>
        /// Custom setting group not found
        /// </summary>
        private const int CUSTOM_SETTINGS_GROUP_NOT_FOUND = 100;
        /// <summary>
        /// Custom setting no read access
        /// </summary>
        private const int CUSTOM_SETTINGS_NO_READ_ACCESS = 101;
        /// <summary>
        /// No access to write setting
        /// </summary>
        private const int CUSTOM_SETTINGS_NO_WRITE_ACCESS = 102;
        /// <summary>
        /// Custom setting setting value already exists
        /// </summary>
        private const int CUSTOM_SETTINGS_SETTING_VALUE_ALREADY_EXISTS = 103;
        /// <summary>
        /// Custom setting setting value can't change attributes
        /// </summary>
        private const int CUSTOM_SETTINGS_SETTING_VALUE_CANT_CHANGE_ATTRIBUTES = 104;
        /// <summary>
        /// Custom setting setting value not found by UID and no name
        /// </summary>
        private const int CUSTOM_SETTINGS_SETTING_VALUE_NOT_FOUND_BY_UID_AND_NO_NAME = 105;
        /// <summary>
        /// Custom setting setting value no value or name
        /// </summary>
        private const int CUSTOM_SETTINGS_SETTING_VALUE_NO_VALUE_OR_NAME = 106;
        /// <summary>
        /// Custom setting setting not found
        /// </summary>
        private const int CUSTOM_SETTINGS_SETTING_NOT_FOUND = 107;
        /// <summary>
        /// Custom setting group attribute not found
        /// </summary>
        private const int CUSTOM_SETTINGS_ATTRIBUTE_NOT_FOUND = 108;
        /// <summary>
        /// Database folder is missing
        /// </summary>
        public const int DATABASE_FOLDER_IS_MISSING = 205;
        /// <summary>
        /// File appSettings.json corrupted
        /// </summary>
        private const int APPSETTINGS_CORRUPTED = 300;
        /// <summary>
        /// Table does not contain any fields
        /// </summary>
        private const int TABLE_DOES_NOT_CONTAIN_ANY_FIELD = 400;
        /// <summary>
        /// Integrity check failed
        /// </summary>
        private const int INTEGRITY_CHECK_FAILED = 500;
        /// <summary>
        /// Product-wide locking
        /// </summary>
        private const int APP_CONFIGURATION_LOCKED = 501;
        /// <summary>
        /// Less than the minimum recommended version
        /// </summary>
        /// <param name="currentVer"></param>
        /// <param name="recommendedVer"></param>
        /// <returns></returns>
        public static PlatformException LessThanTheMinimumRecommendedVersion(System.Version currentVer, System.Version recommendedVer)
        {
            return new PlatformException(
                MODULE,
                LESS_THAN_THE_MINIMUM_RECOMMENDED_VERSION,
                string.Format(
                    TR.Translate("LESS_THAN_THE_MINIMUM_RECOMMENDED_VERSION", "The current server version '{0}' is SIGNIFICANTLY less than the minimum recommended version '{1}'. The server will be terminated."),
                    currentVer,
                    recommendedVer
                    )
                );
        }

        /// <summary>
        /// Config schema version is higher than supported
        /// </summary>
        /// <param name="currentVer"></param>
        /// <param name="recommendedVer"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException ConfigSchemaVersionIsHigherThanSupported(System.Version currentVer, System.Version recommendedVer)
        {
            return new PlatformException(
                MODULE,
                CONFIG_SCHEMA_VERSION_IS_HIGHER_THAN_SUPPORTED,
                string.Format(
                    TR.Translate("CONFIG_SCHEMA_VERSION_IS_HIGHER_THAN_SUPPORTED", "The configuration schema version '{0}' is higher than the supported '{1}'. The platform must be updated to work correctly with the database. The server will be terminated."),
                    currentVer,
                    recommendedVer
                    )
                );
        }

        /// <summary>
        /// Configurationbook is corrupted
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="innerException"></param>
        ///<returns><see cref="PlatformException"/></returns>
        public static PlatformException ConfigurationBookFileWasCorrupted(string fileName, Exception innerException)
        {
            return new PlatformException(
                MODULE,
                CONFIGURATIONBOOK_FILE_CORRUPTED,
                string.Format(
                    TR.Translate("CObVkA-60",
                    "Unfortunately, the configuration file is corrupted. This file will be moved to the backup, and a new empty file will be created in its place.\r\nFile: {0}"),
                    fileName
                    ),
                innerException);
        }

        /// <summary>
        /// Database id is not specified
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException DatabaseIdNotSpecified()
        {
            // Code 4 is written inline instead of as a named constant like codes 1 to 3.
            return new PlatformException(
                MODULE,
                4,
                TR.Translate("CqNUJw-85", "The database ID is not specified")
                );
        }

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_GROUP_NOT_FOUND"/>.
        /// </summary>
        /// <param name="groupName">Group name</param>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_GROUP_NOT_FOUND"/>.</returns>
        public static PlatformException CustomSettingsGroupNotFound(string groupName)
            => new(
                MODULE,
                CUSTOM_SETTINGS_GROUP_NOT_FOUND,
                string.Format(TR.Translate("B9SoKA-3", "Setting group '{0}' not found."), groupName)
            );

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_NO_READ_ACCESS"/>.
        /// </summary>
        /// <param name="settingName">Setting name</param>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_NO_READ_ACCESS"/>.</returns>
        public static PlatformException CustomSettingsNoReadAccess(string settingName)
            => new(
                MODULE,
                CUSTOM_SETTINGS_NO_READ_ACCESS,
                string.Format(TR.Translate("B9SoOg-4", "No access to read setting '{0}'."), settingName),
                403
            );

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_NO_WRITE_ACCESS"/>.
        /// </summary>
        /// <param name="settingName">Setting name</param>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_NO_WRITE_ACCESS"/>.</returns>
        public static PlatformException CustomSettingsNoWriteAccess(string settingName)
            => new(
                MODULE,
                CUSTOM_SETTINGS_NO_WRITE_ACCESS,
                string.Format(TR.Translate("B9SoSQ-5", "No access to write setting '{0}'."), settingName),
                403
            );

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_SETTING_VALUE_ALREADY_EXISTS"/>.
        /// </summary>
        /// <param name="uid">Value UID</param>
        /// <param name="uidSettingName">UID setting name</param>
        /// <param name="existingSettingName">Existing setting name</param>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_SETTING_VALUE_ALREADY_EXISTS"/>.</returns>
        public static PlatformException CustomSettingsSettingValueAlreadyExists(string uid, string uidSettingName, string existingSettingName)
            => new(
                MODULE,
                CUSTOM_SETTINGS_SETTING_VALUE_ALREADY_EXISTS,
                string.Format(
                    TR.Translate("B_hIcQ-6", "Setting value with UID = '{0}' and name = '{1}' can not be set because this setting value is already exists in setting with name = '{2}'."),
                    uid,
                    uidSettingName,
                    existingSettingName
                ),
                409
            );

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_SETTING_VALUE_CANT_CHANGE_ATTRIBUTES"/>.
        /// </summary>
        /// <param name="uid">Value UID</param>
        /// <param name="uidSettingName">Setting name</param>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_SETTING_VALUE_CANT_CHANGE_ATTRIBUTES"/>.</returns>
        public static PlatformException CustomSettingsSettingValueCantChangeAttributes(string uid, string uidSettingName)
            => new(
                MODULE,
                CUSTOM_SETTINGS_SETTING_VALUE_CANT_CHANGE_ATTRIBUTES,
                string.Format(
                    TR.Translate("B_hIsg-7", "Setting value with UID = '{0}' and name = '{1}' can not change attribute list."),
                    uid,
                    uidSettingName
                ),
                409
            );

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_SETTING_VALUE_NOT_FOUND_BY_UID_AND_NO_NAME"/>.
        /// </summary>
        /// <param name="uid">Value UID</param>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_SETTING_VALUE_NOT_FOUND_BY_UID_AND_NO_NAME"/>.</returns>
        public static PlatformException CustomSettingsSettingValueUIDNotFound(string uid)
            => new(
                MODULE,
                CUSTOM_SETTINGS_SETTING_VALUE_NOT_FOUND_BY_UID_AND_NO_NAME,
                string.Format(TR.Translate("B_hI6Q-8", "Setting value with UID = '{0}' not found. And no setting name specified."), uid),
                409
            );

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_SETTING_VALUE_NO_VALUE_OR_NAME"/>.
        /// </summary>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_SETTING_VALUE_NO_VALUE_OR_NAME"/>.</returns>
        public static PlatformException CustomSettingsSettingValueNoUIDOrName()
            => new(
                MODULE,
                CUSTOM_SETTINGS_SETTING_VALUE_NO_VALUE_OR_NAME,
                string.Format(TR.Translate("B_hJFA-9", "No either name or UID specified for the setting value.")),
                400
            );

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_SETTING_NOT_FOUND"/>.
        /// </summary>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_SETTING_NOT_FOUND"/>.</returns>
        public static PlatformException CustomSettingsSettingNotFound()
            => new(
                MODULE,
                CUSTOM_SETTINGS_SETTING_NOT_FOUND,
                TR.Translate("B3BwiQ-2680", "Custom setting not found")
            );

        /// <summary>
        /// Create exception of <see cref="CUSTOM_SETTINGS_ATTRIBUTE_NOT_FOUND"/>.
        /// </summary>
        /// <returns>Exception of <see cref="CUSTOM_SETTINGS_ATTRIBUTE_NOT_FOUND"/>.</returns>
        public static PlatformException CustomSettingsAttributeNotFound()
            => new(
                MODULE,
                CUSTOM_SETTINGS_ATTRIBUTE_NOT_FOUND,
                TR.Translate("B3BwlA-2681", "Custom setting group attribute not found")
            );

        /// <summary>
        /// Constructs a new PlatformException with a standard error message (Servers.json file could not be found), code 200
        /// </summary>
        /// <returns>PlatformException with automatically generated message and code 200</returns>
        public static PlatformException FileNotFound()
        {
            return new PlatformException(
                MODULE,
                200,
                TR.Translate("Bqv8pQ-71", "The servers.json file could not be found.")
                );
        }

        /// <summary>
        /// Constructs a new PlatformException with a standard error message (Servers.json file is corrupt), code 201
        /// </summary>
        /// <returns>PlatformException with automatically generated message and code 201</returns>
        public static PlatformException FileCorrupted()
        {
            return new PlatformException(
                MODULE,
                201,
                TR.Translate("Bqv8pg-73", "The servers.json file is corrupted.")
                );
        }

        /// <summary>
        /// Constructs a new PlatformException with a standard error message (Specified version of the server was not found in the servers.json file), code 202
        /// </summary>
        /// <returns>PlatformException with automatically generated message and code 202</returns>
        public static PlatformException VersionNotExists()
        {
            return new PlatformException(
                MODULE,
                202,
                TR.Translate("Bqv8pQ-72", "The specified server version is not specified in the servers.json file.")
                );
        }

        /// <summary>
        /// Constructs a new PlatformException with a standard error message (SSL certificate is missing), code 203
        /// </summary>
        /// <returns>PlatformException with automatically generated message and code 203</returns>
        public static PlatformException SSLCertificateMissing(string message)
        {
            // The caller's message is used as given, with no translation added.
            return new PlatformException(
                MODULE,
                203,
                message
                );
        }

        /// <summary>
        /// Constructs a new PlatformException with a standard error message (SSL certificate is missing), code 203
        /// </summary>
        /// <returns>PlatformException with automatically generated message and code 203</returns>
        public static PlatformException SSLCertificateMissing(Exception ex, string message)
        {
            return new PlatformException(
                MODULE,
                203,
                message,
                ex
                );
        }


        /// <summary>
        /// Constructs a new PlatformException with a standard error message (Database Not Found), code 204
        /// </summary>
        /// <returns>PlatformException with automatically generated message and code 204</returns>
        public static PlatformException DatabaseNotFound(string message)
        {
            return new PlatformException(
                MODULE,
                204,
                message
                );
        }

        /// <summary>
        /// Database folder is missing
        /// </summary>
        /// <returns></returns>
        public static PlatformException DatabaseFolderIsMissing(string folder)
        {
            return new PlatformException(
                MODULE,
                DATABASE_FOLDER_IS_MISSING,
                string.Format(TR.Translate("Cfd9xo-231", "The database folder {0} does not exist."), folder)
                );
        }

        /// <summary>
        /// The appSettings.json file is corrupted
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException AppSettingsCorrupted()
        {
            return new PlatformException(
                MODULE,
                APPSETTINGS_CORRUPTED,
                TR.Translate("APPSETTINGS_CORRUPTED", "The appSettings.json file is corrupted")
                );
        }

        /// <summary>
        /// Table does not contain any fields
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException TableDoesNotContainAnyField(string tableName)
        {
            return new PlatformException(
                MODULE,
                TABLE_DOES_NOT_CONTAIN_ANY_FIELD,
                string.Format(
                    TR.Translate("CPlbkQ-61", "Table '{0}' does not contain any fields"),
                    tableName
                    )
                );
        }

        /// <summary>
        /// If the plugin does not contain a description file of the product and version
        /// </summary>
        /// <param name="folderPath">Path to the plugin</param>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException CantFindAppDescription(string folderPath)
        {
            return new PlatformException(
                MODULE, 
                401,
                string.Format(
                    TR.Translate("AXsJTA-15", "No application description file in folder '{0}'."),
                    folderPath
                    )
                );
        }

        /// <summary>
        /// Json deserialization exception.
        /// </summary>
        /// <param name="exception">Inner (operating) exception.</param>
        /// <param name="json">Json text.</param>
        /// <returns>Platform exception</returns>
        public static Exception JSONDeserializationException(Exception exception, string json)
        {
            return new PlatformException(
                MODULE,
                402,
                string.Format(
                    TR.Translate("CuFWtA-107", "Deserialization of the following text resulted in an exception: \n '{0}'\n"),
                    json
                    ),
                exception);
        }


        /// <summary>
        /// Json serialization exception.
        /// </summary>
        /// <param name="exception">Inner (operating) exception</param>
        /// <returns>Platform exception</returns>
        public static Exception JSONSerializationException(Exception exception)
        {
            return new PlatformException(
                MODULE,
                403,
                TR.Translate("CuFWtg-108", "Serialization of the object resulted in an exception"),
                exception);
        }

        /// <summary>
        /// Xml deserialization exception.
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <param name="xml">XML text</param>
        /// <returns>Platform exception</returns>
        public static Exception XMLDeserializationException(Exception exception, string xml)
        {
            // This shares its translation key and text with the JSON deserialization error; only
            // the code, 404 against 402, tells them apart.
            return new PlatformException(
                MODULE,
                404,
                string.Format(
                    TR.Translate("CuFWtA-107", "Deserialization of the following text resulted in an exception: \n '{0}'\n"),
                    xml
                    ),
                exception);
        }

        /// <summary>
        /// Xml serialization exception.
        /// </summary>
        /// /// <param name="exception">Inner (operating) exception</param>
        /// <returns>Platform exception</returns>
        public static Exception XMLSerializationException(Exception exception)
        {
            // This shares its text with the JSON serialization error; the codes 403 and 405
            // separate them.
            return new PlatformException(
                MODULE,
                405,
                TR.Translate("CuFWtg-108", "Serialization of the object resulted in an exception"),
                exception);
        }

        /// <summary>
        /// This means the product is locked and cannot be changed.
        /// The product has two levels of protection: the first level prevents modification of predefined objects,
        /// the second level prevents changes at the code level by the developer. This error indicates that the product has the second protection level enabled.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException AppConfigurationLocked()
        {
            return new PlatformException(
                MODULE,
                APP_CONFIGURATION_LOCKED,
                TR.Translate("C7azbg-101", "This product configuration is protected from changes.")
                );
        }

        /// <summary>
        /// This means someone changed some the product files that should have stayed unchanged.
        /// </summary>
        /// <param name="databaseName">The name of the database in which the integrity check failed</param>
        /// <returns>Platform exception</returns>
        public static PlatformException IntegrityCheckFailed(string databaseName)
        {
            return new PlatformException(
                MODULE,
                INTEGRITY_CHECK_FAILED,
                string.Format(TR.Translate("LIC0100", "In the database '{0}' changes to existing operations or addition of new ones were detected. Restore the files to their original state or reinstall the product."), databaseName));
        }
    }

    /// <summary>
    /// Debugging module.
    /// </summary>
    public static class DBG
    {
        private const string Module = "DBG";
        /// <summary>
        /// Port {0} is busy. Debugging to the server or android client may already be running in another control panel. Close it before starting a new one.
        /// </summary>
        /// <param name="port">Port number</param>
        /// <returns>Platform exception</returns>
        public static PlatformException DebuggerPortInPanelBusy(int port)
        {
            return new PlatformException(
                Module,
                1,
                string.Format(
                    TR.Translate("CjuZpQ-81", "Port {0} is busy. Debugging to the server or android client may already be running in another control panel. Close it before starting a new one."),
                    port
                    )
                );
        }

        /// <summary>
        /// Port {0} is busy. Debugging to the server or android client may already be running in another control panel. Close it before starting a new one.
        /// </summary>
        /// <param name="port">Port number</param>
        /// <param name="ex">Network exception</param>
        /// <returns>Platform exception</returns>
        public static PlatformException DebuggerPortInPanelBusy(int port, Exception ex)
        {
            // The exception is passed only as a format argument; the template uses just {0}, so it
            // is not shown and is not kept as the inner exception.
            return new PlatformException(
                Module,
                1,
                string.Format(
                    TR.Translate("CjuZpQ-81", "Port {0} is busy. Debugging to the server or android client may already be running in another control panel. Close it before starting a new one."),
                    port, ex
                    )
                );
        }

        /// <summary>
        /// Unable to connect debugger because it is already running in another program.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException DebuggerPipeInPanelBusy()
        {
            return new PlatformException(
                Module,
                2,
                TR.Translate("CjuZqg-83", "Unable to connect debugger because it is already running in another program")
                );
        }

        /// <summary>
        /// The client for PC is not installed.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException WinClientNotInstalled()
        {
            return new PlatformException(
                Module, 
                3, 
                TR.Translate("CjuZqg-84", "The Alnotor Platform client for PC is not installed.")
                );
        }

        /// <summary>
        /// Unable to connect to PC client.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectToWinClient(Exception ex)
        {
            return new PlatformException(
                Module,
                4,
                TR.Translate("CjuZqg-85", "Unable to connect to PC client"), ex
                );
        }

        /// <summary>
        /// Debugging is disabled.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException DebuggingDisabled(Exception ex)
        {
            return new PlatformException(
                Module,
                5,
                TR.Translate("CjuZqg-86", "Debugging is disabled. Check the database settings"),
                ex
                );
        }

        /// <summary>
        /// Failed to connect to the client on the mobile device at {0}:{1} for debugging.
        /// </summary>
        /// <param name="ip">IP</param>
        /// <param name="port">Port</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectToAndroidDevice(string ip, int port, Exception ex)
        {
            return new PlatformException(
                Module,
                6,
                string.Format(TR.Translate("CjuZqg-87", "Failed to connect to the client on the mobile device at {0}:{1} for debugging"), ip, port),
                ex
                );
        }

        /// <summary>
        /// Failed to connect to the Alnotor Platform server at {0}:{1} for debugging.
        /// </summary>
        /// <param name="ip">IP</param>
        /// <param name="port">Port</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectToServer(string ip, int port, Exception ex)
        {
            return new PlatformException(
                Module,
                7,
                string.Format(TR.Translate("CjuZqg-88", "Failed to connect to the Alnotor Platform server at {0}:{1} for debugging."), ip, port),
                ex
                );
        }

        /// <summary>
        /// Failed to connect to the Alnotor Platform server at {0} for debugging.
        /// </summary>
        /// <param name="host">Host address or DNS name</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectToServer(string host, Exception ex)
        {
            // This overload shares code 7 with the IP and port overload but uses a different
            // translation key.
            return new PlatformException(
                Module,
                7,
                string.Format(TR.Translate("CjuZqH-90", "Failed to connect to the Alnotor Platform server at {0} for debugging."), host),
                ex
                );
        }

        /// <summary>
        /// Actions with the same ID are detected in the configuration.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException FoundActionWithSameId()
        {
            return new PlatformException(
                Module,
                8,
                TR.Translate("CjuZqg-89", "Actions with the same ID are detected in the configuration.\nOpen the configuration in the control panel and save it again")
                );
        }

        /// <summary>
        /// The connection to the device ({0}) is established, but the device cannot establish a reverse connection to ({1}:{2}).
        /// </summary>
        /// <param name="currentAddress">Current address of the device for which the connection was made</param>
        /// <param name="panelIP">IP address of the network interface of the node on which the control panel is installed</param>
        /// <param name="panelPort">Port number on which the control panel is listening</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CantReverseConnectSocketFromDevice(string currentAddress, string panelIP, int panelPort, Exception ex)
        {
            return new PlatformException(
                Module,
                9,
                string.Format(
                    TR.Translate("CjuZpw-82", "The connection to the device ({0}) is established, but the device cannot establish a reverse connection to ({1}:{2})."),
                    currentAddress, panelIP, panelPort), ex
                );
        }

        /// <summary>
        /// The connection to the windows client is established, but the client cannot establish a reverse connection to control panel.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException CantReverseConnectSocketFromDevice(Exception ex)
        {
            return new PlatformException(
                Module,
                10,
                TR.Translate("CjuZqg-90", "The connection to the windows client is established, but the client cannot establish a reverse connection to control panel."),
                ex
                );
        }

        /// <summary>
        /// The connection to the windows client is established, but the client cannot establish a reverse pipe connection to control panel.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException CantReverseConnectToPipe(Exception ex)
        {
            return new PlatformException(
                Module,
                11, 
                TR.Translate("CjuZqg-91", "The connection to the windows client is established, but the client cannot establish a reverse pipe connection to control panel."),
                ex
                );
        }

        /// <summary>
        /// The connection to the device ({0}) is established, but the device cannot establish a reverse connection to ({1}:{2}).
        /// </summary>
        /// <param name="currentAddress">Current address of the device for which the connection was made</param>
        /// <param name="panelIP">IP address of the network interface of the node on which the control panel is installed</param>
        /// <param name="panelPort">Port number on which the control panel</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectDebuggerBecauseUnknownError(string currentAddress, string panelIP, int panelPort, Exception ex)
        {
            return new PlatformException(
                Module,
                12,
                string.Format(
                    TR.Translate("CjuZpw-82", "The connection to the device ({0}) is established, but the device cannot establish a reverse connection to ({1}:{2})."),
                currentAddress, panelIP, panelPort), ex
                );
        }

        /// <summary>
        /// The connection to the windows client is established, but the client cannot establish a reverse connection to control panel.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectDebuggerBecauseUnknownError(Exception ex)
        {
            return new PlatformException(
                Module,
                13,
                TR.Translate("CjuZqg-90", "The connection to the windows client is established, but the client cannot establish a reverse connection to control panel."),
                ex
                );
        }

        /// <summary>
        /// The connection to the client is established, but the client cannot establish a reverse connection to control panel.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectDebuggerWithoutErrorClient()
        {
            return new PlatformException(
                Module,
                14,
                TR.Translate("CjuZqg-92", "The connection to the client is established, but the client cannot establish a reverse connection to control panel.")
                );
        }

        /// <summary>
        /// The connection to the server is established, but the server cannot establish a reverse connection to control panel.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectDebuggerWithoutErrorServer()
        {
            // This uses code 14, the same code as the client variant above it, so the full code
            // alone does not tell the two apart.
            return new PlatformException(
                Module,
                14,
                TR.Translate("CjuZqg-93", "The connection to the server is established, but the server cannot establish a reverse connection to control panel.")
                );
        }

        /// <summary>
        /// The connection to the windows client cant be established because pipe connection error.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException CantConnectToPipe(Exception ex)
        {
            return new PlatformException(
                Module,
                15,
                TR.Translate("CjuZqg-94", "The connection to the windows client cant be established because pipe connection error."),
                ex
                );
        }

        /// <summary>
        /// The database is not selected in the client.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException DatabaseNotSelected()
        {
            return new PlatformException(
                Module,
                16,
                TR.Translate("CjuZqg-95", "The database is not selected in the client.")
                );
        }

        /// <summary>
        /// When trying to connect, a discrepancy was found between the configuration opened in the panel and the configuration on the PC client.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException WrongDatabaseSelectedWinClient()
        {
            return new PlatformException(
                Module,
                17,
                TR.Translate("CjuZqg-96", "When trying to connect, a discrepancy was found between the configuration opened in the panel and the configuration on the PC client.")
                );
        }

        /// <summary>
        /// When trying to connect to the address '{0}' port '{1}', a discrepancy between the configuration opened in the panel and the configuration on the mobile device was detected.
        /// </summary>
        /// <param name="ip">IP</param>
        /// <param name="port">Port</param>
        /// <returns>Platform exception</returns>
        public static PlatformException WrongDatabaseSelectedAndroidDevice(string ip, int port)
        {
            return new PlatformException(
                Module,
                17,
                string.Format(
                    TR.Translate("CjuZqg-97", "When trying to connect to the address '{0}' port '{1}', a discrepancy between the configuration opened in the panel and the configuration on the mobile device was detected.\r\nCheck the address of the debug connection port for the database on the mobile device."),
                    ip, port
                    )
                );
        }

        /// <summary>
        /// When trying to connect to the address '{0}' port '{1}', a discrepancy between the configuration opened in the panel and the configuration on the server was detected.
        /// </summary>
        /// <param name="ip">IP</param>
        /// <param name="port">Port</param>
        /// <returns>Platform exception</returns>
        public static PlatformException WrongDatabaseSelectedServer(string ip, int port)
        {
            return new PlatformException(
                Module,
                17,
                string.Format(
                    TR.Translate("CjuZqg-98", "When trying to connect to the address '{0}' port '{1}', a discrepancy between the configuration opened in the panel and the configuration on the server was detected.\r\nCheck the debug connection port for the database using the server administration utility."),
                    ip, port
                    )
                );
        }

        /// <summary>
        /// The connection to the device ({0}) is established, but the device cannot establish a reverse connection to ({1}:{2}).
        /// </summary>
        /// <param name="currentAddress">Current address of the device for which the connection was made</param>
        /// <param name="panelIP">IP address of the network interface of the node on which the control panel is installed</param>
        /// <param name="panelPort">Port number on which the control panel is listening</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CantReverseConnectSocketFromServer(string currentAddress, string panelIP, int panelPort, System.Exception ex)
        {
            return new PlatformException(
                Module,
                18,
                string.Format(
                    TR.Translate("CjuZpw-82", "The connection to the device ({0}) is established, but the device cannot establish a reverse connection to ({1}:{2})."),
                    currentAddress, panelIP, panelPort), ex
                );
        }

        /// <summary>
        /// Access denied binding to port {0}. Try running as administrator.
        /// </summary>
        /// <param name="panelPort">The port on which the control panel is listening.</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CantBindPort(int panelPort, System.Exception ex)
        {
            return new PlatformException(
                Module,
                19,
                string.Format(
                    TR.Translate("Cjw9Kw-98", "Access denied binding to port {0}. Try running as administrator"),
                    panelPort), ex
                );
        }

        /// <summary>
        /// Trying to send a packet that is too large {0}.
        /// </summary>
        /// <param name="size">Size in bytes (B)</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CreateTooBigPayloadClient(long size)
        {
            return new PlatformException(
                Module,
                101,
                string.Format(TR.Translate("CI6zLw-33", "Trying to send a packet that is too large: {0}"), size)
                );
        }

        /// <summary>
        /// Got a packet that is too large {0}.
        /// </summary>
        /// <param name="size">Размер пакета в байтах (Б)</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CreateTooBigPayloadServer(long size)
        {
            return new PlatformException(
                Module,
                102,
                string.Format(TR.Translate("CI6zMg-34", "Got a packet that is too large: {0}"), size)
                );
        }
    }

    /// <summary>
    /// Database structure export (ECC) module
    /// </summary>
    public class ECC
    {
        //Module code
        private const string MODULE = "ECC";

        /// <summary>
        /// Returns <see cref="PlatformException"/> "Error while executing server task '{0}', function '{1}'."
        /// </summary>
        /// <param name="exc">Inner exception</param>
        /// <param name="name">Task name</param>
        /// <param name="handler">Name of task handler</param>
        /// <returns>Returns PlatformException "Error while executing server task '{0}', function '{1}'."</returns>
        public static PlatformException TaskExecutionException(System.Exception exc, string name, string handler)
        {
            return new PlatformException(
                MODULE, 1, 
                string.Format(TR.Translate("BfZe0Q-457", "Error while executing server task '{0}', function '{1}'."), name, handler),
                exc
                );
        }

        /// <summary>
        /// CustomSettings error
        /// </summary>
        public static PlatformException InvalidCustomSettingsSyntax()
        {
            return new PlatformException(
                MODULE,
                100,
                TR.Translate("B5lcMQ-547", "Invalid CustomSettings syntax.")
            );
        }

        /// <summary>
        /// Cannot delete from containers
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException ContainersDeleteNotImplemented()
        {
            return new PlatformException(
                MODULE,
                200,
                TR.Translate("CEybFQ-565", "Cannot delete from Containers.")
            );
        }

        /// <summary>
        /// There was an error adding new unit of measure for new inventory item to the collaborative document inventory.
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="newPackingBarcode">New unit of measure barcode in the inventory</param>
        /// <param name="newInventoryItemId">ID of the item to which the new unit of measure was added in the inventory</param>
        /// <param name="docId">Collaborative document ID</param>
        /// <returns>Platform exception</returns>
        public static PlatformException FailedToSaveNewUnitOfMeasureToDocumentInventory(Exception ex, string newPackingBarcode, string newInventoryItemId, string docId)
        {
            // The inner exception argument is passed to the constructor; the
            // barcode, item ID and document ID only appear in the message.
            return new PlatformException(
                MODULE,
                4,
                string.Format(TR.Translate("FAILED_TO_SAVE_NEW_UNIT_OF_MEASURE_TO_DOCUMENT_INVENTORY-0",
                    "There was an error adding new unit of measure with barcode '{0}' to the inventory item with id '{1}' to the collaborative document inventory '{2}'."),
                    newPackingBarcode, newInventoryItemId, docId),
                ex
                );
        }

        /// <summary>
        /// There was an error adding new inventory item to the collaborative document inventory.
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="newInventoryItemId">Inventory item ID in the inventory</param>
        /// <param name="docId">Collaborative document ID</param>
        /// <returns>Platform exception</returns>
        public static PlatformException FailedToSaveNewInventoryItemToDocumentInventory(Exception ex, string newInventoryItemId, string docId)
        {
            // The inner exception is attached here too; the item ID fills the barcode
            // placeholder in the text.
            return new PlatformException(
                MODULE,
                5,
                string.Format(TR.Translate("FAILED_TO_SAVE_NEW_NVENTORY_ITEM_TO_DOCUMENT_INVENTORY-0",
                    "There was an error adding new inventory item with barcode '{0}' to the collaborative document inventory '{1}'."),
                    newInventoryItemId, docId),
                ex
                );
        }
    }

    /// <summary>
    /// External interfaces exceptions
    /// </summary>
    public static class IAE
    {
        //Module code
        private const string MODULE = "IAE";
        /// <summary>
        /// Empty base path
        /// </summary>
        private const int EMPTY_BASE_PATH = 1;
        /// <summary>
        /// Moy sklad credentials data are missing
        /// </summary>
        private const int MOYSKLAD_CREDENTIALS_MISSING = 1201;

        /// <summary>
        /// The 11xx codes are used for Odoo errors, apart from the 1201 credentials code above.
        /// </summary>
        private const int ODOO_COMMON_ERROR = 1100;
        private const int ODOO_MODULE_NOT_INSTALLED = 1101;
        private const int ODOO_SERVER_NOT_FOUND = 1102;
        private const int ODOO_DATABASE_NOT_FOUND = 1103;
        private const int ODOO_ACCESS_DENIED = 1104;
        private const int ODOO_EXCHANGE_FATAL_ERROR = 1199;

        /// <summary>
        /// Empty base path error
        /// </summary>
        /// <returns><see cref="PlatformException"/></returns>
        public static PlatformException EmptyBasePathError()
        {
            // This is a PlatformTtlException with a one-hour lifetime, returned through the base
            // type.
            return new PlatformTtlException(
                MODULE,
                EMPTY_BASE_PATH,
                TR.Translate("CGoPmg-19", "Inventory Api web service URL empty."),
                TimeSpan.FromHours(1)
                );
        }

        /// <summary>
        /// Authorization token (Credentials) not specified
        /// </summary>
        /// <returns></returns>
        public static PlatformException AuthorizationTokenNotSpecified()
            => new(
                    MODULE,
                    MOYSKLAD_CREDENTIALS_MISSING,
                    TR.Translate("CUGAqw-01", "Credentials are not specified")
            );

        /// <summary>
        /// Create exceptoion of <see cref="ODOO_COMMON_ERROR"/>.
        /// </summary>
        /// <returns>Exception of <see cref="ODOO_COMMON_ERROR"/>.</returns>
        public static PlatformException OdooCommonError(string details)
            => new(
                    MODULE,
                    ODOO_COMMON_ERROR,
                    string.Format(TR.Translate("CXzzuQ-75", "Odoo server returned an error: {0}"), details)
            );

        /// <summary>
        /// Create exceptoion of <see cref="ODOO_MODULE_NOT_INSTALLED"/>.
        /// </summary>
        /// <returns>Exception of <see cref="ODOO_MODULE_NOT_INSTALLED"/>.</returns>
        public static PlatformException OdooModuleNotFound()
            => new(
                    MODULE,
                    ODOO_MODULE_NOT_INSTALLED,
                    TR.Translate("CLdAtw-57", "Connection to the Odoo server established, but the 'clv_api' module for integration with Alnotor not found.")
            );

        /// <summary>
        /// Create exceptoion of <see cref="ODOO_SERVER_NOT_FOUND"/>.
        /// </summary>
        /// <returns>Exception of <see cref="ODOO_SERVER_NOT_FOUND"/>.</returns>
        public static PlatformException OdooInvalidServerAddress()
            => new(
                    MODULE,
                    ODOO_SERVER_NOT_FOUND,
                    TR.Translate("CXzzYw-74", "Invalid Odoo server address")
            );

        /// <summary>
        /// Create exceptoion of <see cref="ODOO_DATABASE_NOT_FOUND"/>.
        /// </summary>
        /// <returns>Exception of <see cref="ODOO_DATABASE_NOT_FOUND"/>.</returns>
        public static PlatformException OdooDatabaseNotFound()
            => new(
                    MODULE,
                    ODOO_DATABASE_NOT_FOUND,
                    TR.Translate("CXzzAQ-71", "The database was not found on the Odoo server")
            );

        /// <summary>
        /// Create exceptoion of <see cref="ODOO_ACCESS_DENIED"/>.
        /// </summary>
        /// <returns>Exception of <see cref="ODOO_ACCESS_DENIED"/>.</returns>
        public static PlatformException OdooAccessDenied()
            => new(
                    MODULE,
                    ODOO_ACCESS_DENIED,
                    TR.Translate("CXzzFw-72", "Authentication on the Odoo server failed with the provided credentials")
            );

        /// <summary>
        /// Create exceptoion of <see cref="ODOO_EXCHANGE_FATAL_ERROR"/>.
        /// </summary>
        /// <returns>Exception of <see cref="ODOO_EXCHANGE_FATAL_ERROR"/>.</returns>
        public static PlatformException OdooExchangeFatalError()
            => new(
                    MODULE,
                    ODOO_EXCHANGE_FATAL_ERROR,
                    TR.Translate("CXzzPA-73", "A fatal error occurred during data exchange with the Odoo server")
            );
    }

    /// <summary>
    /// Internet exchange service module
    /// </summary>
    public class IES
    {
        //Module code
        private const string MODULE = "IES";
        /// <summary>
        /// Error loading document file
        /// </summary>
        public const int LOADING_DOCUMENT_FILE_ERROR = 600;
        /// <summary>
        /// Failed to decrypt param from settings
        /// </summary>
        public const int FAILED_TO_DECRYPT_PARAM_FROM_SETTINGS = 500;
        /// <summary>
        /// The database ID does not match
        /// </summary>
        public const int DATABASE_CODE_DOES_NOT_MATCH = 501;
        /// <summary>
        /// Failed to share database
        /// </summary>
        public const int FAILED_TO_SHARE_DATABASE = 900;
        /// <summary>
        /// Timeout sharing database
        /// </summary>
        public const int TIMEOUT_SHARING_DATABASE = 901;
        /// <summary>
        /// API instance router - get server instance error 
        /// </summary>
        public const int API_INSTANCE_ROUTER_GET_SERVER_INSTANCE_ERROR = 700;
        /// <summary>
        /// Error sending device info
        /// </summary>
        public const int ERROR_SENDING_DEVICE_INFO = 701;
        /// <summary>
        /// Error getting device information list
        /// </summary>
        public const int ERROR_GETTING_DEVICE_INFO_LIST = 702;
        /// <summary>
        /// Common error without code - for new errors or customers
        /// </summary>
        public const int UNDEFINED_COMMON_ERROR = 0;

        /// <summary>
        /// Failed to share the database in the internet. There may be no connection to the server.
        /// </summary>
        /// <returns>Platform exception for not joining database</returns>
        public static PlatformException FailedToShareDatabaseInTheInternetMaybeNoConnection()
        {
            return new PlatformException(
                    MODULE,
                    FAILED_TO_SHARE_DATABASE,
                    TR.Translate("BNjClt-223", "Failed to share the database in the internet. There may be no connection to the server.")
                );
        }

        ///<inheritdoc cref="FailedToShareDatabaseInTheInternetMaybeNoConnection()"/>
        public static PlatformException FailedToShareDatabaseInTheInternetMaybeNoConnection(System.Exception ex)
        {
            return new PlatformException(
                    MODULE,
                    FAILED_TO_SHARE_DATABASE,
                    TR.Translate("BNjClt-223", "Failed to share the database in the internet. There may be no connection to the server."),
                    ex
                );
        }

        /// <summary>
        /// Timeout for sharing database in the Internet has been exceeded.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException SharingInTheInternetTimeout()
        {
            return new PlatformException(
                    MODULE,
                    TIMEOUT_SHARING_DATABASE,
                    TR.Translate("BLoMnT-224", "Timeout for sharing database in the Internet has been exceeded.")
                );
        }

        ///<inheritdoc cref="SharingInTheInternetTimeout()"/>
        public static PlatformException SharingInTheInternetTimeout(System.Exception ex)
        {
            return new PlatformException(
                    MODULE,
                    TIMEOUT_SHARING_DATABASE,
                    TR.Translate("BLoMnT-224", "Timeout for sharing database in the Internet has been exceeded."),
                    ex
                );
        }

        /// <summary>
        /// Return platform error.
        /// </summary>
        /// <returns>Platform exception.</returns>
        public static PlatformException UndefinedCommonError(string errorText, System.Exception innerException)
        {
            return new PlatformException(
                    MODULE,
                    UNDEFINED_COMMON_ERROR,
                    errorText,
                    innerException
                );
        }

        ///<inheritdoc cref="UndefinedCommonError(string, System.Exception)"/>
        public static PlatformException UndefinedCommonError(string errorText)
        {
            // This forwards a null inner exception, so both overloads produce code 0 with the
            // caller's text left untranslated.
            return UndefinedCommonError(errorText, null);
        }

        /// <summary>
        /// Failed to decrypt param from settings.
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <returns>Platform exception</returns>
        public static PlatformException FailedToDecryptParamFromSettings(System.Exception exception)
        {
            return new PlatformException(
                    MODULE,
                    FAILED_TO_DECRYPT_PARAM_FROM_SETTINGS,
                    TR.Translate("COHWDQ-99", "Failed to decrypt the connection parameters for the Internet exchange service."),
                    exception
                );
        }

        /// <summary>
        /// The current database code does not match the database code from the Internet exchange settings.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException DataBaseCodeNotMatchWithSettings()
        {
            return new PlatformException(
                    MODULE,
                    DATABASE_CODE_DOES_NOT_MATCH,
                    TR.Translate("COHWER-100", "The current database code does not match the database code from the Internet exchange settings.")
                );
        }

        /// <summary>
        /// Error retrieving a server instance from the balancer.
        /// </summary>
        /// <param name="innerException">Error internal exception</param>
        /// <returns>Platform exception</returns>
        public static PlatformException ErrorRetrievingServerInstanceFromApiInstanceRouter(System.Exception innerException)
        {
            return new PlatformException(
                    MODULE,
                    API_INSTANCE_ROUTER_GET_SERVER_INSTANCE_ERROR,
                    TR.Translate("CPQJAG-101", "Error retrieving a server instance from the balancer server."),
                    innerException
                );
        }

        /// <summary>
        /// Error sending device information.
        /// </summary>
        /// <param name="statusCode">Server response status code</param>
        /// <returns>Platform exception</returns>
        public static PlatformException ErrorSendingDeviceInfo(System.Net.HttpStatusCode statusCode)
        {
            return new PlatformException(
                    MODULE,
                    ERROR_SENDING_DEVICE_INFO,
                    string.Format(
                        TR.Translate("CPoBdH-102", "Error sending device information. Status code: '{0}'"),
                        statusCode
                        )
                );
        }

        /// <summary>
        /// Error getting device information list
        /// </summary>
        /// <param name="statusCode">Server response status code</param>
        /// <returns>Platform exception</returns>
        public static PlatformException ErrorGettingDeviceInfoList(System.Net.HttpStatusCode statusCode)
        {
            return new PlatformException(
                    MODULE,
                    ERROR_GETTING_DEVICE_INFO_LIST,
                    string.Format(
                        TR.Translate("CPlcFk-103", "Error getting device information. Status code: '{0}'"),
                        statusCode
                        )
                );
        }

        /// <summary>
        /// The chunked header is not supported.
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <returns>Platform exception</returns>
        public static PlatformException UnsupportedChunkedHeader(System.Exception ex)
        {
            // This message is not passed through TR.Translate, so it is always in English.
            return new PlatformException(
                    MODULE,
                    703,
                    "The chunked header is not supported",
                    ex
                );
        }

        /// <summary>
        /// If an error occurs when downloading a document file.
        /// </summary>
        /// <param name="innerException">Exception</param>
        /// <param name="additionalInfo">Additional context to clarify the cause of the error</param>
        /// <returns>Platform exception</returns>
        public static PlatformException FailedToLoadDocumentFile(System.Exception innerException, string additionalInfo)
        {
            string errorText = TR.Translate("CKMPDB-101", "An error occurred while downloading the document file to the device.");
            // The extra detail is added after a single space only when it is not null or empty;
            // otherwise the text is just the translated message.
            if (!string.IsNullOrEmpty(additionalInfo)) errorText += " " + additionalInfo;
            
            return new PlatformException(
                MODULE, LOADING_DOCUMENT_FILE_ERROR, errorText, innerException
            );
        }
    }

    /// <summary>
    /// External interfaces exceptions
    /// </summary>
    public class IEX
    {
        //Module code
        private const string MODULE = "IEX";
        /// <summary>
        /// Base packing not found
        /// </summary>
        private const int BASE_PACKING_NOT_FOUND = 3;

        /// <summary>
        /// The automatically generated location identifier already exists.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException AutogeneratedLocationIdExists(string generatedLocationId)
        {
            return new PlatformException(
                MODULE,
                1,
                string.Format(
                    TR.Translate("CFpFjA-599", "The automatically generated location identifier '{0}' already exists."),
                    generatedLocationId
                    )
                );
        }

        /// <summary>
        /// The location with the given identifier has already been sent for import.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException LocationWasAlreadyAddedToImport(string locationId)
        {
            return new PlatformException(
                MODULE,
                2,
                string.Format(
                    TR.Translate("CFkLdB-600", "The location with identifier '{0}' has already been sent for import."),
                    locationId
                    )
                );
        }

        /// <summary>
        /// Base packing not found
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="barcode"></param>
        /// <param name="basePackingId"></param>
        /// <returns></returns>
        public static PlatformException BasePackingNotFound(string productId, string barcode, string basePackingId)
            => new(
                    MODULE,
                    BASE_PACKING_NOT_FOUND,
                    string.Format(TR.Translate("C9TlKA-1", "The product '{0}' with barcode '{1}' references base packing '{2}', but this packing was not found in the uploaded item or current product storage."), productId, barcode, basePackingId ?? string.Empty),
                    400
            );
    }

    /// <summary>
    /// Server infrastructure module
    /// </summary>
    public static class INT
    {
        private const string MODULE = "INT";
        /// <summary>
        /// Checking for available updates failed
        /// </summary>
        private const int UPDATE_AVAILABLE_FAILED = 600;

        /// <summary>
        /// Server startup failed.
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException StartupFailed(string message)
        {
            // The one-argument form forwards a null inner exception, so both overloads give the
            // same code.
            return StartupFailed(message, null);
        }

        ///<inheritdoc cref="StartupFailed(string)"/>
        public static PlatformException StartupFailed(string message, Exception exception)
        {
            return new PlatformException(
                MODULE,
                1,
                message,
                exception
                );
        }

        /// <summary>
        /// Assemblies registration failed.
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException RegisterAssembliesFailed(string message)
        {
            return RegisterAssembliesFailed(message, null);
        }

        ///<inheritdoc cref="RegisterAssembliesFailed(string)"/>
        public static PlatformException RegisterAssembliesFailed(string message, Exception exception)
        {
            return new PlatformException(
                MODULE,
                2,
                message,
                exception
                );
        }

        /// <summary>
        /// Assembly registration failed.
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException RegisterAssemblyFailed(string message)
        {
            return RegisterAssemblyFailed(message, null);
        }

        ///<inheritdoc cref="RegisterAssemblyFailed(string)"/>
        public static PlatformException RegisterAssemblyFailed(string message, Exception exception)
        {
            return new PlatformException(
                MODULE,
                3,
                message,
                exception
                );
        }

        /// <summary>
        /// Unable to determine server version.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException UnableDetermineServerVersion()
        {
            return new PlatformException(
                MODULE,
                100,
                TR.Translate("Bq1P4g-192", "Unable to determine server version.")
                );
        }

        /// <summary>
        /// Error parsing cron expression.
        /// </summary>
        /// <param name="ex">Inner exception</param>
        /// <param name="expression">Cron expression</param>
        /// <returns>Platform exception</returns>
        public static PlatformException ParseCronExpressionException(Exception ex, string expression)
        {
            return new PlatformException(
                MODULE,
                200,
                string.Format(
                    TR.Translate("B-2Fpw-19", "Error parsing cron expression '{0}'."),
                    expression
                    ),
                ex
                );
        }

        /// <summary>
        /// Failed to load the main configuration file '{0}'. The server will be terminated.
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <returns>Platform exception</returns>
        public static PlatformException FailedToLoadMainConfFile(string filePath)
        {
            // The path-only form passes a null inner exception to the two-argument overload.
            return FailedToLoadMainConfFile(filePath, null);
        }

        ///<inheritdoc cref="FailedToLoadMainConfFile(string)"/>
        public static PlatformException FailedToLoadMainConfFile(string filePath, Exception ex)
        {
            return new PlatformException(
                MODULE,
                300,
                string.Format(
                    TR.Translate("FAILED_TO_LOAD_MAIN_CONF_FILE", "Failed to load the main configuration file '{0}'. The server will be terminated."),
                    filePath
                    ),
                ex
                );
        }

        /// <summary>
        /// Could not find the file or directory of the data server.
        /// </summary>
        /// <param name="filePath">Path to the file or directory</param>
        /// <returns>Platform exception</returns>
        public static PlatformException DataServiceNotFound(string filePath)
        {
            return new PlatformException(
                MODULE,
                400,
                string.Format(
                    TR.Translate("Bqv8mw-70", "Could not find the file or directory of the data server: {0}."),
                    filePath
                    )
                );
        }

        /// <summary>
        /// The file is locked by another process.
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <param name="processName">Name of the process that locked the file</param>
        /// <param name="exception">IO exception</param>
        /// <returns>Platform exception</returns>
        public static PlatformException FileLocked(string filePath, string processName, System.IO.IOException exception)
        {
            return new PlatformException(
                MODULE,
                500,
                string.Format(
                    TR.Translate("CI6zTQ-35", "Cannot access file with path: {0}, because process {1} locked it"),
                    filePath,
                    processName
                    ),
                exception
                );
        }

        /// <summary>
        /// The file is corrupted.
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <returns>Platform exception</returns>
        public static PlatformException FileCorrupted(string filePath)
        {
            return new PlatformException(
                MODULE,
                501,
                string.Format(
                    TR.Translate("Cq3dYA-82", "The file on the path {0} is corrupted, probably it happened after the power loss"),
                    filePath
                    )
                );
        }

        /// <summary>
        /// Unexpected error checking if updates are available.
        /// </summary>
        /// <param name="innerException">Inner exception</param>
        /// <returns>Platform exception with a time to live</returns>
        public static PlatformTtlException UpdateAvailableFailedException(Exception innerException)
        {
            // The returned exception carries a ten-minute lifetime together with the inner
            // exception.
            return new PlatformTtlException(
                MODULE,
                UPDATE_AVAILABLE_FAILED,
                TR.Translate("CF9kdA-63", "There was an unexpected error checking if updates are available."),
                TimeSpan.FromMinutes(10),
                innerException
                );
        }

        /// <summary>
        /// Unknown error.
        /// </summary>
        /// <param name="innerException">Inner exception</param>
        /// <returns>Platform exception</returns>
        public static PlatformException UnknownError(Exception innerException)
        {
            return new PlatformException(
                MODULE,
                9999,
                TR.Translate("Bqv8mw-71", "Unknown error"),
                innerException
                );
        }

        /// <summary>
        /// The product region does not match the platform installation region.
        /// </summary>
        /// <param name="databaseRegion">Product region</param>
        /// <param name="platformRegion">Platform installation region</param>
        /// <returns>Platform exception</returns>
        public static PlatformException RegionMismatch(string databaseRegion, string platformRegion)
        {
            return new PlatformException(
                MODULE,
                602,
                string.Format(
                    TR.Translate("Cxx1yQ-111", "The product region ({0}) does not match the platform installation region ({1})"),
                    databaseRegion,
                    platformRegion
                    )
                );
        }

        /// <summary>
        /// The file with the regional settings could not be read.
        /// </summary>
        /// <param name="innerException">Inner exception</param>
        /// <returns>Platform exception</returns>
        public static PlatformException RegionSettingsReadingFailed(Exception innerException)
        {
            return new PlatformException(
                MODULE,
                603,
                TR.Translate("Cxx1xg-109", "The file with the regional settings could not be read"),
                innerException
                );
        }

        /// <summary>
        /// The file with the regional settings could not be read.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static Exception RegionSettingsReadingFailed()
        {
            // This variant has no inner exception and uses code 604, while the overload above with
            // an inner exception uses 603 for the same text.
            return new PlatformException(
                MODULE,
                604,
                TR.Translate("Cxx1xg-109", "The file with the regional settings could not be read")
                );
        }

        /// <summary>
        /// The regional settings file contains an incorrect value.
        /// </summary>
        /// <param name="key">Setting key</param>
        /// <param name="value">Setting value</param>
        /// <returns>Platform exception</returns>
        public static PlatformException RegionSettingsInvalid(string key, string value)
        {
            return new PlatformException(
                MODULE,
                605,
                string.Format(
                    TR.Translate("Cxx1yA-110", "The file with incorrect regional settings for the key `{0}` = `{1}`"),
                    key,
                    value
                    )
                );
        }
    }

    /// <summary>
    /// Licensing module
    /// </summary>
    public class LIC
    {
        //Module code
        public const string MODULE = "LIC";
        /// <summary>
        /// Online exchange feature is not available
        /// </summary>
        private const int ONLINE_EXCHANGE_FEATURE_IS_NOT_AVAILABLE = 105;

        /// <summary>
        /// The online exchange feature is not available at the current product level.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException UnableToUseOnlineExchange()
        {
            // Code 105 is the only named code in this class; the others are written inline.
            return new PlatformException(
                MODULE,
                ONLINE_EXCHANGE_FEATURE_IS_NOT_AVAILABLE,
                TR.Translate("BfTo0Q-52", "The online exchange feature was detected to be configured or activated through a connector to the accounting system. This feature is not available at the current product level. Contact your service provider to utilize this feature.")
                );
        }

        /// <summary>
        /// No license files found in folders.
        /// </summary>
        /// <param name="licenseFolders">License folders</param>
        /// <returns>License exception</returns>
        public static LicensePlatformTtlException NoLicenseFilesFoundInFolders(string[] licenseFolders)
        {
            // The folders are joined with "; ", so two folders give "a; b"; the license exception
            // lifetime is one day.
            return new LicensePlatformTtlException(
                MODULE,
                110,
                string.Format(
                    TR.Translate("CpeJKg-86", "No license files found in folders: {0}."),
                    string.Join("; ", licenseFolders)
                    ),
                TimeSpan.FromDays(1)
                );
        }

        /// <summary>
        /// No license folder found under paths.
        /// </summary>
        /// <param name="licenseFolders">License folders</param>
        /// <returns>License exception</returns>
        public static LicensePlatformTtlException NoLicenseFoldersFoundInPaths(string[] licenseFolders)
        {
            return new LicensePlatformTtlException(
                MODULE,
                111,
                string.Format(
                    TR.Translate("CpeJKQ-85", "No license folder found under paths: '{0}'"),
                    string.Join("; ", licenseFolders)
                    ),
                TimeSpan.FromDays(1)
                );
        }

        /// <summary>
        /// No license files found in folders, the device works in demo mode.
        /// </summary>
        /// <param name="licenseFolders">License folders</param>
        /// <param name="terminalId">Terminal ID</param>
        /// <param name="deviceName">Device name</param>
        /// <returns>License exception</returns>
        public static LicensePlatformTtlException NoLicenseFilesFoundInFolders(string[] licenseFolders, string terminalId, string deviceName)
        {
            // This factory throws the exception itself instead of returning it, so a call never
            // returns a value; the terminal ID goes in as the module code, and the terminal ID
            // joined with the device name is the last argument.
            throw new LicensePlatformTtlException(
                terminalId,
                112,
                string.Format(
                    TR.Translate("CpeJKw-87", "No license files found in the folders: {0}. {2} '{1}' works in demo mode!"),
                    string.Join("; ", licenseFolders),
                    terminalId,
                    deviceName
                    ),
                TimeSpan.FromDays(1),
                terminalId + deviceName
                );
        }
    }

    /// <summary>
    /// Connector Migration module
    /// </summary>
    public class MIG
    {
        private const string Module = "MIG";


        /// <summary>
        /// Failed to start connector migration.
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException StartMigrationFailed(string message)
        {
            // This forwards null, so the exception has no inner exception.
            return StartMigrationFailed(message, null);
        }

        ///<inheritdoc cref="StartMigrationFailed(string)"/>
        public static PlatformException StartMigrationFailed(string message, Exception exception)
        {
            return new PlatformException(
                    Module,
                    1,
                    message,
                    exception
                );
        }

        /// <summary>
        /// Failed to load the main configuration file '{0}'. The server will be terminated.
        /// </summary>
        /// <param name="filePath">Path to the file</param>
        /// <returns>Platform exception</returns>
        public static PlatformException FailedToLoadMainConfFile(string filePath)
        {
            return FailedToLoadMainConfFile(filePath, null);
        }

        ///<inheritdoc cref="FailedToLoadMainConfFile(string)"/>
        public static PlatformException FailedToLoadMainConfFile(string filePath, System.Exception ex)
        {
            // This uses the same translation key as INT's FailedToLoadMainConfFile, so both show
            // the same text under different module codes.
            return new PlatformException(Module,
                2,
                string.Format(
                    TR.Translate("FAILED_TO_LOAD_MAIN_CONF_FILE", "Failed to load the main configuration file '{0}'. The server will be terminated."),
                    filePath
                  ),
                ex
                );
        }

        /// <summary>
        /// Migration failed due to duplicate operation names.
        /// </summary>
        /// <param name="operationName">Duplicated operation name</param>
        /// <returns>Platform exception</returns>
        public static PlatformException DuplicatedOperationNames(string operationName)
        {
            return new PlatformException(
                Module,
                3,
                string.Format(
                    TR.Translate("CQ5IpA-62", "Migration failed due to duplicate operation names: {0}."),
                    operationName));
        }

        /// <summary>
        /// Migrating a locked database.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException LockedDatabaseMigrationFailed()
        {
            return new PlatformException(
                Module,
                4, 
                TR.Translate("MIG_LOCKED_DATABASE_MIGRATION_FAILED", "Cannot migrate a locked database. The database structure will be modified during migration and the database will not start."));
        }

        /// <summary>
        /// Creating Locations BriteRen database failed
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CreateLocationsHYDBMigrationFailed(string message)
        {
            return CreateLocationsHYDBMigrationFailed(message, null);
        }

        ///<inheritdoc cref="CreateLocationsHYDBMigrationFailed(string)"/>
        public static PlatformException CreateLocationsHYDBMigrationFailed(string message, Exception exception)
        {
            return new PlatformException(
                Module,
                100,
                message,
                exception
                );
        }

        /// <summary>
        /// Creating Tables BriteRen database failed
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CreateTablesHYDBMigrationFailed(string message)
        {
            return CreateTablesHYDBMigrationFailed(message, null);
        }

        ///<inheritdoc cref="CreateTablesHYDBMigrationFailed(string)"/>
        public static PlatformException CreateTablesHYDBMigrationFailed(string message, Exception exception)
        {
            return new PlatformException(
                Module,
                101,
                message,
                exception
                );
        }

        /// <summary>
        /// Creating Inventory BriteRen database failed
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CreateInventoryHYDBMigrationFailed(string message)
        {
            return CreateInventoryHYDBMigrationFailed(message, null);
        }

        ///<inheritdoc cref="CreateInventoryHYDBMigrationFailed(string)"/>
        public static PlatformException CreateInventoryHYDBMigrationFailed(string message, Exception exception)
        {
            return new PlatformException(
                Module,
                102,
                message,
                exception
                );
        }

        /// <summary>
        /// Migration Locations table BriteRen database failed
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException MigrateLocationsFailed(string message)
        {
            return MigrateLocationsFailed(message, null);
        }

        ///<inheritdoc cref="MigrateLocationsFailed(string)"/>
        public static PlatformException MigrateLocationsFailed(string message, Exception exception)
        {
            return new PlatformException(
                Module,
                200,
                message,
                exception
                );
        }

        /// <summary>
        /// Migration Authorization BriteRen database failed
        /// </summary>
        /// <param name="message">Error message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException MigrateAuthorizationFailed(string message)
        {
            return MigrateAuthorizationFailed(message, null);
        }

        ///<inheritdoc cref="MigrateAuthorizationFailed(string)"/>
        public static PlatformException MigrateAuthorizationFailed(string message, Exception exception)
        {
            return new PlatformException(
                Module,
                300,
                message,
                exception
                );
        }
    }

    /// <summary>
    /// Quickbooks module
    /// </summary>
	public static class QBO
	{
        private const string MODULE = "QBO";
        private const int REVOKE_TOKEN_ERROR_CODE = 1;

        /// <summary>
        /// Revoke token error
        /// </summary>
        /// <param name="errorDescription"></param>
        /// <returns></returns>
        public static PlatformException RevokeTokenError(string errorDescription)
        {
            // This method throws rather than returns, so a caller's own throw statement is never
            // reached; the description is added after the translated prefix without translation.
            throw new PlatformException(
                MODULE,
                REVOKE_TOKEN_ERROR_CODE,
                TR.Translate("CGoPzA-20", "RevokeToken call error. ") + errorDescription);
        }
    }

    /// <summary>
    /// Structure update module
    /// </summary>
    public static class RST
    {
        private const string Module = "RST";

        /// <summary>
        /// Error creating/deleting table
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CreateDeleteTableFailed(string message)
        {
            return CreateDeleteTableFailed(message, null);
        }

        ///<inheritdoc cref="CreateDeleteTableFailed(string)"/>
        public static PlatformException CreateDeleteTableFailed(string message, Exception exception)
        {
            return new PlatformException(
                    Module, 
                    1, 
                    message,
                    exception
                );
        }

        /// <summary>
        /// Table '{0}' update not compleated
        /// A table data update process has already been started. Wait for the current process to complete and try again.
        /// </summary>
        /// <returns>Platform exception</returns>
        public static PlatformException CreateTableUpdateInProgress(string tableName)
        {
            // The 409 argument becomes ODataHttpCode, which is only settable through the
            // constructor without an inner exception.
            return new PlatformException(
                        Module,
                        301,
                    string.Format(
                        TR.Translate("C-3gVw-1","The table data update for table '{0}' is still in progress. Finish the current update process and try again."),
                        tableName),
                409
                );
        }

        /// <summary>
        /// Invalid model state.
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <returns>Platform exception</returns>
        public static PlatformException CreateInvalidModelState(string message)
        {
            return new PlatformException(
                Module,
                200,
                message
                );
        }

        /// <summary>
        /// Deserialization error.
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <param name="key">Key</param>
        /// <returns>Exception</returns>
        public static Exception CreateInvalidModelState(string key, Exception exception)
        {
            // This overload builds a plain Exception and not a PlatformException, so it has no
            // module or error code and its message gets no "#RST" prefix.
            return new Exception(
                    string.Format(
                        TR.Translate("CpeJeA-88", "Error '{0}' when deserializing a value with key: '{1}'"),
                        exception.Message,
                        key
                        )
                );
        }

		/// <summary>
		/// It is not allowed to change setting 'X' name to 'Y'.
		/// </summary>
		/// <param name="currentName">Setting current name</param>
		/// <param name="newName">Setting new name</param>
		/// <returns>Platform exception</returns>
		public static PlatformException CustomSettingsCantUpdateSettingName(string currentName, string newName)
		{
			// Code 300 comes after the 200 and 301 codes in this class; codes are not in order
			// here.
			return new PlatformException(Module, 300,
				string.Format(TR.Translate("CBQuCQ-11", "It is not allowed to change setting '{0}' name to '{1}'."),
							 currentName, newName));
		}
	}
}
